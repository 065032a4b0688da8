/*
 * Builds the game scene in a fixed order. Load caches AO_GameMain and the lobby player node,
 * creates the UI panels, then creates the FishManager, BulletManager and AO_SpecialUse singletons.
 * Next it reads the equipped item to choose the gun, shot and net prefabs, and computes a shared
 * gun position and rotation. The loaders then create the background, fish data, a hidden shot
 * template, three guns, the seat, the net template and effect templates, storing each on
 * AO_GameMain for AO_Bullet, AO_Gun and others to use. LoadUI saves the pause, alert and tips
 * singletons it replaces, and Clear writes them back.
 */
using UnityEngine;
using System.Collections.Generic;
using Happy_BuYu.Lobby;
using Happy_BuYu.Game;

/// <summary>
/// 加载资源,组装对象
/// </summary>
public class AO_Load
{
	private const string TAG = "AO_Load ";

	/// <summary>
	/// 用于Load
	/// </summary>
	private static AO_GameMain self;
	/// <summary>
	/// 服务器一些数据
	/// </summary>
	private static BY_LbPlayerNode lobbyPlayerNode;
	/// <summary>
	/// 从0.1.2切座位
	/// </summary>
	private static int seatNum;

	/// <summary>
	/// These are default prefab numbers. SetLoadParameter always sets bgNum to 5, and it replaces
	/// the other three only if an equipped item is found.
	/// </summary>
	private static int bgNum = 2;
	private static int shotNum = 1000;
	private static int gunNum = 1101;
	private static int netNum = 1101;

	/// <summary>
	/// One position and one rotation are shared by the guns, the shot template, the seat and the
	/// violent effect.
	/// </summary>
	private static Vector3 gunVPos;
	private static Vector3 gunVAngle;

	/// <summary>
	/// 备份其它类
	/// </summary>
	private static float fishHitGunWorld_x;
	/// <summary>
	/// These hold the singletons that were current before LoadUI created new panels, so Clear can
	/// restore them.
	/// </summary>
	private static UI_GamePause rememberGamePause;
	private static BY_AlertPanel rememberAlertPanel;
	private static BY_LbTipsPanel rememberTipsPanel;

	public static void LoadUI()
	{
		//panel 和 layout 在 sence上 
		const string fb = "BY/SGamePrefab/AdvanceOn/";
		GameObject go;

		//----------------------------AO专用界面----------------------------
		go = Sdk.Tools.makeInstance(fb + "AO_MyRoot",
			AO_GameMain.self.transform.parent,
			Vector3.zero, Quaternion.identity, Vector3.one);
		go.name = "AO_MyRoot";

		// The remaining AO panels are parented under anchors on AO_MyRoot.self. The top and bottom
		// bars are offset 360 units toward their own edge.
		go = Sdk.Tools.makeInstance(fb + "AO_BottomUI",
			AO_MyRoot.self.bottomAnchor, new Vector3(0, 360, 0), Quaternion.identity, Vector3.one);
		go.name = "AO_BottomUI";
		// Panel depth sets draw order: 0 for the bars, 10 for the center panels, 11 for the alert,
		// 20 for win and fail, and 900 for tips. Higher values draw above lower ones.
		go.GetComponent<UIPanel>().depth = 0;

		go = Sdk.Tools.makeInstance(fb + "AO_DropPanel",
			AO_MyRoot.self.centerAnchor, Vector3.zero, Quaternion.identity, Vector3.one);
		go.name = "AO_DropPanel";
		// Saved because LoadOther parents the drop item under it and takes its score children.
		self.bf_DropPanel = go;
		go.GetComponent<UIPanel>().depth = 10;

		go = Sdk.Tools.makeInstance(fb + "AO_OperationUI",
			AO_MyRoot.self.centerAnchor, Vector3.zero, Quaternion.identity, Vector3.one);
		go.name = "AO_OperationUI";
		go.GetComponent<UIPanel>().depth = 10;

		go = Sdk.Tools.makeInstance(fb + "AO_ShowFishInfoUI",
			AO_MyRoot.self.centerAnchor, Vector3.zero, Quaternion.identity, Vector3.one);
		go.name = "AO_ShowFishInfoUI";
		go.GetComponent<UIPanel>().depth = 10;

		go = Sdk.Tools.makeInstance(fb + "AO_WinUI",
			AO_MyRoot.self.centerAnchor, Vector3.zero, Quaternion.identity, Vector3.one);
		go.name = "AO_WinUI";
		// The win and fail screens start hidden.
		go.SetActive(false);
		go.GetComponent<UIPanel>().depth = 20;

		go = Sdk.Tools.makeInstance(fb + "AO_FailUI",
			AO_MyRoot.self.centerAnchor, Vector3.zero, Quaternion.identity, Vector3.one);
		go.name = "AO_FailUI";
		go.SetActive(false);
		go.GetComponent<UIPanel>().depth = 20;

		go = Sdk.Tools.makeInstance(fb + "AO_TopUI",
			AO_MyRoot.self.topAnchor, new Vector3(0, -360, 0), Quaternion.identity, Vector3.one);
		go.name = "AO_TopUI";
		go.GetComponent<UIPanel>().depth = 0;

		//----------------------------共用界面----------------------------
		rememberGamePause = UI_GamePause.self;
		//暂停界面
		go = Sdk.Tools.makeInstance("BY/UIPrefab/GamePause/UI_GamePause",
			AO_MyRoot.self.centerAnchor, Vector3.zero, Quaternion.identity, Vector3.one);
		go.name = "UI_GamePause";
		go.AddComponent<UI_GamePause>();
		go.GetComponent<UIPanel>().depth = 10;
		go.SetActive(false);

		rememberAlertPanel = BY_AlertPanel.m_instance;
		go = Sdk.Tools.makeInstance("BY/Common/ui/prefab/BY_AlertPanel",
			AO_MyRoot.self.centerAnchor, Vector3.zero, Quaternion.identity, Vector3.one);
		go.name = "BY_AlertPanel";
		go.AddComponent<BY_AlertPanel>();
		go.GetComponent<UIPanel>().depth = 11;
		go.SetActive(false);

		rememberTipsPanel = BY_LbTipsPanel.self;
		go = Sdk.Tools.makeInstance("BY/Common/ui/prefab/Lobby/BY_LbTipsPanel",
			AO_MyRoot.self.centerAnchor, Vector3.zero, Quaternion.identity, Vector3.one);
		go.name = "BY_LbTipsPanel";
		go.AddComponent<BY_LbTipsPanel>();
		// Unlike the pause and alert panels, the tips panel is left active.
		go.GetComponent<UIPanel>().depth = 900;
	}

	public static void Load()
	{
		// Every private loader reads this cached AO_GameMain, so Load must run before any of them.
		self = AO_GameMain.self;
		// The player node is shared with AO_GameMain; SetLoadParameter reads its equipment.
		lobbyPlayerNode = PokerCommon.Util.GDUtil.myPlay as BY_LbPlayerNode;
		self.lobbyPlayerNode = lobbyPlayerNode;

		//界面
		LoadUI();
		//单例
		FishManager.Self();
		// The singletons are created before the loaders run; LoadOther calls
		// AO_SpecialUse.self.Load.
		BulletManager.Self();
		AO_SpecialUse.Self();
		//多颗子弹渲染队表
		self.fishContain.AddComponent<AO_FishAnimManage>();

		//参数
		SetLoadParameter();

		// Order matters: SetLoadParameter must come first, because it sets the prefab numbers and
		// gunVPos these loaders use. LoadOther needs the drop panel from LoadUI.
		LoadSceneBg();
		LoadFishData();
		LoadButtle();
		LoadGunRelate();
		LoadOther();

		//记录炮帽HP
		self.SetGunHpToMax();
	}

	private static void SetLoadParameter()
	{
		bgNum = 5;
		foreach (KeyValuePair<uint, EquipmentInfoDef> pair in lobbyPlayerNode.m_dicEquipment)
		{
			// The first equipped item sets all three prefab numbers to its prop id. If none is
			// equipped, the previous values stay, which start as 1000, 1101 and 1101.
			if (pair.Value.iIsEquiped == 1)
			{
				gunNum = (int)pair.Value.iPropID;
				shotNum = (int)pair.Value.iPropID;
				netNum = (int)pair.Value.iPropID;
				break;
			}
		}

		// x comes from the bullet camera's world point for the screen's bottom-left corner, moved
		// 0.1 left; y is fixed at -98 and z at 0.
		gunVPos = self.CameraGunBullet.ScreenToWorldPoint(new Vector3(0, 0, 0));
		gunVPos.x -= 0.1f;
		gunVPos.y = -98;
		gunVPos.z = 0;
		// 90 degrees around Y, the same value GunLogic stores as each gun's starting remembered
		// angle.
		gunVAngle = new Vector3(0, 90.0f, 0);
	}

	/// <summary>
	/// 加载背景
	/// </summary>
	private static void LoadSceneBg()
	{
		GameObject bg_go;
		bg_go = Sdk.Tools.makeInstance("BY/Game/bg/prefab/bg_" + bgNum, self.bgContain.transform, new Vector3(0, -107, 5), false, false);
		bg_go.transform.localEulerAngles = new Vector3(300f, 180, 0);
		bg_go.transform.localScale = Vector3.one * 1.9f;//1.9
		// Gives every child the root's own layer.
		Sdk.Tools.setLayerRecursively(bg_go, bg_go.layer);
		bg_go.SetActive(true);
	}

	/// <summary>
	/// 加载鱼前端数据
	/// </summary>
	private static void LoadFishData()
	{
		AO_Custom.CreateCustomAddList();
		AO_Custom.SetCurCustom();
	}

	/// <summary>
	/// 加载子弹
	/// </summary>
	private static void LoadButtle()
	{
		GameObject  shot_go;
		// This hidden shot is the template AO_Bullet clones for each new bullet.
		shot_go = Sdk.Tools.makeInstance("BY/Game/shot/prefab/shot_" + shotNum, 
                                         self.bulletContain.transform, gunVPos);
		shot_go.transform.localEulerAngles = gunVAngle;
		shot_go.transform.localScale = Vector3.one;
		// The TweenPosition is added to the template, so every clone has the tween that AO_Bullet
		// reads.
		TweenPosition tween = shot_go.AddComponent<TweenPosition>();
		tween.from = shot_go.transform.localPosition;
		Sdk.Tools.setLayerRecursively(shot_go, self.bulletContain.layer);
		shot_go.SetActive(false);

		self.shot_clone = shot_go;
	}

	private static void LoadGunRelate()
	{
		List<GameObject[]> gunArr = new List<GameObject[]>();
		// Three guns are built for triple fire; only gun 0 starts active.
		for (int i = 0; i < 3; i++)
		{
			GameObject[] gameArr = new GameObject[5];
			GameObject gun_go;
			gun_go = Sdk.Tools.makeInstance("BY/Game/gunInfo/prefab/gun_barrel_" + gunNum, self.gunContain.transform, gunVPos);
			gun_go.transform.localEulerAngles = gunVAngle;
			gun_go.transform.localScale = Vector3.one;
			Sdk.Tools.setLayerRecursively(gun_go, self.gunContain.layer);

			// Both spare effects start hidden.
			gun_go.transform.FindChild("gun_scale/eff_spare_2").gameObject.SetActive(false);
			gun_go.transform.FindChild("gun_scale/eff_spare_3").gameObject.SetActive(false);

			GameObject gun_fireAni_go = gun_go.transform.FindChild("gun_scale/gunInfo_plane/gunInfo_1").gameObject;
            gun_fireAni_go.SetActive(true);
			GameObject gun_fireAni_go2 = gun_go.transform.FindChild("gun_scale/gunInfo_plane/gunInfo_2").gameObject;
            gun_fireAni_go2.SetActive(false);

			GameObject gun_fire_go = gun_go.transform.FindChild("gun_scale/m_fireEff").gameObject;
			GameObject gun_fireAni = gun_go.transform.FindChild("gun_scale/gunInfo_plane").gameObject;
			gun_fire_go.SetActive(false);

			if (i == 0)
			{
				gun_go.SetActive(true);
			}
			else
			{
				gun_go.SetActive(false);
				
			}
			
			// Slot layout read by AO_Gun: 0 barrel, 1 fire effect, 2 animated plane, 3 single-gun
			// glow, 4 triple-gun glow.
			gameArr[0] = gun_go;
			gameArr[1] = gun_fire_go;
			gameArr[2] = gun_fireAni;
			gameArr[3] = gun_fireAni_go;
			gameArr[4] = gun_fireAni_go2;
			gunArr.Add(gameArr);
		}
		// Guns 1 and 2 sit one unit to either side of gun 0 along z.
		gunArr[1][0].transform.localPosition = new Vector3(gunVPos.x, gunVPos.y, gunVPos.z + 1);
		gunArr[2][0].transform.localPosition = new Vector3(gunVPos.x, gunVPos.y, gunVPos.z - 1);
		
		self.gunList = gunArr;

		GameObject gunSeat_go;
		gunSeat_go = Sdk.Tools.makeInstance("BY/Game/gunBase/prefab/gunBase_"
		                                   + seatNum, self.gunContain.transform, gunVPos);
		gunSeat_go.transform.localEulerAngles = gunVAngle;
		gunSeat_go.transform.localScale = Vector3.one;
		// The seat starts on the single-gun base, matching HideMoreGun.
		gunSeat_go.transform.FindChild("gunBase_2").gameObject.SetActive(false);
		Sdk.Tools.setLayerRecursively(gunSeat_go, self.gunContain.layer);
		gunSeat_go.SetActive(true);
		
		self.gunSeat = gunSeat_go;

		{
			GameObject go;
			go = Sdk.Tools.makeInstance("BY/Game/net/prefab/net_" + netNum,
			                            self.gunContain.transform, Vector3.one);
			go.transform.localEulerAngles = Vector3.zero;
			go.transform.localScale = Vector3.one;
			TweenColor tween = go.AddComponent<TweenColor>();
			// The net fades over 3 seconds, and AO_Bullet releases a bullet only when this fade
			// finishes.
			tween.duration = 3.0f;
			Sdk.Tools.setLayerRecursively(go, self.gunContain.layer);
			go.SetActive(false);
			self.fishNet = go;
		}


		// Builds a narrow screen-space box around gun 0, spanning a full screen height above and
		// below it. Example: a gun at (40, 100) on a 720-pixel screen gives x from 19 to 41 and y
		// from -620 to 820.
		List<CollisionPoint> gunScreenBoxList = new List<CollisionPoint>();
		Vector3 gun = self.CameraGunBullet.WorldToScreenPoint(AO_Gun.GetGun(0).transform.localPosition);
		int gun_px = (int)gun.x;
		int gun_py = (int)gun.y;
		int height = 1;
		int height2 = Happy_BuYu.GlobalVO.BY_GlobalData.h_Screen;
		gunScreenBoxList.Add(new CollisionPoint(gun_px - height - 20, gun_py + height2));
		gunScreenBoxList.Add(new CollisionPoint(gun_px + height, gun_py + height2));
		gunScreenBoxList.Add(new CollisionPoint(gun_px - height - 20, gun_py - height2));
		gunScreenBoxList.Add(new CollisionPoint(gun_px + height, gun_py - height2));

		self.gunScreenBoxList = gunScreenBoxList;

		self.gunEff_Violent = Sdk.Tools.makeInstance("BY/Game/effect/gunStatus/prefab/gun_status_10",
													 self.gunContain.transform, gunVPos);
		self.gunEff_Violent.SetActive(false);
	}

	private static void LoadOther()
	{
		FishTrackUtil.LoadAllTrackData();
		// Three hit-effect templates, numbered 1 to 3 in the prefab names, shrunk to 0.3 and
		// placed on the Effect layer.
		self.hitGunbombArr = new GameObject[3];
		for (int i = 0; i < self.hitGunbombArr.Length; i++)
		{
			GameObject effectClone = Sdk.Tools.makeInstance("BY/Game/effect/gun/prefab/eff_gun_shouji_" + (i + 1), 
			                                                self.fishContain.transform, Vector3.one);
			effectClone.transform.localScale = Vector3.one * 0.3f;
			Happy_BuYus.Util.BY_GameObjectUtil.SetLayer(effectClone.transform, "Effect");
			effectClone.SetActive(false);
			self.hitGunbombArr[i] = effectClone;
		}

		{
			GameObject go = Sdk.Tools.makeInstance("BY/Game/item/prefab/prop_2_1", 
			                                       self.bf_DropPanel.transform, Vector3.zero);
			go.transform.localScale = Vector3.one;

			GameObject effect = Sdk.Tools.makeInstance("BY/Game/uieffect/prefab/effect_zhiyuan_tixing", 
			                                           go.transform, Vector3.zero);
			// The effect is scaled by 3600 inside the drop item.
			effect.transform.localScale = Vector3.one * 3600;
			// The sprite depths put the prop and its background above the drop panel's other
			// widgets.
			go.transform.FindChild("prop").GetComponent<UISprite>().depth = 25;
			go.transform.FindChild("prop/spr_Bg").GetComponent<UISprite>().depth = 26;
			go.SetActive(false);
			self.dropItem_clone = go;
		}

		// The score label and particle templates are existing children of the drop panel, not new
		// instances.
		self.dropScore_clone = self.bf_DropPanel.transform.FindChild("score_num_lab").gameObject;
		self.dropScoreAnim_clone = self.bf_DropPanel.transform.FindChild("eff_AO_lizi_fly").gameObject;
		self.dropScore_clone.GetComponent<UILabel>().depth = 30;

		// AO_SpecialUse loads last, after all the AO_GameMain fields above are set.
		AO_SpecialUse.self.Load();
	}

	/// <summary>
	/// 还原其它类数据
	/// </summary>
	public static void Clear()
	{
		// If LoadUI never ran, the saved fields are still null and these singletons are set to
		// null.
		UI_GamePause.self = rememberGamePause;
		BY_AlertPanel.m_instance = rememberAlertPanel;
		BY_LbTipsPanel.self = rememberTipsPanel;
	}
}
