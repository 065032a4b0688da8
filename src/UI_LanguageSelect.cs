/*
 * Shows a language picker with four buttons. The index of the pressed button becomes
 * BY_CenterServerManage.languageType, and then the login UI opens. The login panel later indexes
 * its text and sprite tables with that value.
 */
using UnityEngine;
using System.Collections.Generic;
using Happy_BuYu.UITool;
using Happy_BuYu.GlobalVO;

/// <summary>
/// 语言选择界面
/// (选择的是游戏界面文字语言)
/// </summary>
public class UI_LanguageSelect : BY_BasePanel
{
    private const string TAG = "UI_LanguageSelect ";
	
	[HideInInspector]
	public static bool isHaveSelectLanguage = true;

	public UIButton btn_0;
	public UIButton btn_1;
	public UIButton btn_2;
	public UIButton btn_3;

	private List<UIButton> btnArr;

	public static void OpenUI()
    {
		string uiName = "UI_LanguageSelect";
		string info = "UI_LanguageSelect";
		UIManager.OpenUI("-106", "UIPrefab_Line/" + uiName, info);
	}


	public override void Awake()
	{
		base.Awake();
		
		// List order defines the language index: btn_0 maps to enum value 0 and btn_3 to value 3.
		btnArr = new List<UIButton>();
		btnArr.Add(btn_0);
		btnArr.Add(btn_1);
		btnArr.Add(btn_2);
		btnArr.Add(btn_3);
	}

	public override void Start()
	{
		base.Start();
		
		if(GameLogo_Root.self != null)
		{
			// The game logo is hidden while this picker is shown.
			GameLogo_Root.self.gameObject.SetActive(false);
		}
	}

	protected override void OnClick(GameObject go)
	{
		CPrint.printString(TAG + "OnClick() go=" + go.name);
		for(int i = 0; i < btnArr.Count; i++)
		{
			if(go == btnArr[i].gameObject)
			{
				isHaveSelectLanguage = true;
				BY_CenterServerManage.languageType = (BY_CenterServerManage.LanguageType)i;
				CPrint.printString(TAG + "选择的语言是" + BY_CenterServerManage.languageType);
				UI_LoginBase.OpenUI();
                break;
            }
        }
    }
}
