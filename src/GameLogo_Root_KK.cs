/*
 * Runs a two-step splash: on wake it hides any loading screen and shows kakaogame, and on start it
 * sets the asset folder and source, stops background music, plays a jingle and schedules LoadLogin
 * 2.2 seconds later. LoadLogin then swaps kakaogame for brilevan, attaches BY_LoginMain to God and
 * resumes background music.
 */
using UnityEngine;
using Happy_BuYu.Login;
using PokerUtil;
using PokerCommon.Music;
using PokerCommon.Util;
using PokerCommon;

public class GameLogo_Root_KK : GameLogo_Root
{
	private const string TAG = "GameLogo_Root_KK ";

	public static GameLogo_Root_KK self;

	public GameObject God;
	public GameObject kakaogame;
	public GameObject brilevan;

	void Awake()
	{
		self = this;
		bool isLoad = UI_Loading.IsLoading();
		Debug.Log("GameLogo_Root_KK isLoading=" + isLoad);
		if (isLoad)
		{
			UI_Loading.HideLoading();
		}

		kakaogame.SetActive(true);
		brilevan.SetActive(false);
	}

	void Start()
	{
		AssetUtil.resRelativeDir = "BY/";
		AssetUtil.SetAsset(AssetUtil.AssetFrom.Excel);

		MusicManage.StopMusic(MusicManage.AudioSourceType.Type_BgMusic);

		MusicManage.PlayMusic("Lobby/music/bg/Kaoaogame", MusicManage.AudioSourceType.Type_Sound,-1);
		// Cancelling first leaves only one pending LoadLogin call.
		CancelInvoke("LoadLogin");
		Invoke("LoadLogin", 2.2f);

	}

	void LoadLogin()
	{
		kakaogame.SetActive(false);
		brilevan.SetActive(true);

		// BY_LoginMain is added only if God lacks it, so God never carries a second copy.
		if (God.GetComponent<BY_LoginMain>() == null)
		{
			God.AddComponent<BY_LoginMain>();
		}

		MusicManage.ResumeMusic(MusicManage.AudioSourceType.Type_BgMusic);

	}
}
