/*
 * Drives the gun forge panel. ShowUI resolves its child objects and reads the equipped gun and
 * player state. It then shows the panel, or, while the next weapon level is still -1, keeps it
 * hidden while UpdateForgeInfo requests forge info. UpdateForgeInfo refreshes the material counts,
 * the essence bar and tick, the bet labels and the gun model, then derives a status code that
 * OnClick uses either to alert or to send a forge request. PlaySuccessAni and PlayFailAni play
 * result effects and, after a timed delay, refresh the panel and show a result alert.
 */
using UnityEngine;
using System.Collections.Generic;
using PokerCommon.Msg;
using PokerCommon.Util;
using PokerCommon.Music;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.UITool;

namespace Happy_BuYu.Lobby
{
	internal class UI_Forge : BY_BasePanel
	{
		private const string TAG = "UI_Forge ";
		/// <summary>
		/// Set in Awake and cleared in DestroyUI; SendMessageAfterShow does nothing while it is
		/// null.
		/// </summary>
		public static UI_Forge self;
		public UIButton   btn_close;
		public UIButton   forge_btn;
		private GameObject btn_effect;

		public UILabel    match_score_lab;
		public UISprite   spr_bar;
		public UILabel    lab_needSuff;
		public UISprite   tick_spr_Bg;
		public UISprite   tick_spr;

		public GameObject cannon_gun;
		public Animation  cannon_gun_anim;
		public GameObject gun_Model;
		private GameObject eff_qianghua;
		public GameObject eff_QHCG;
		public GameObject eff_QHSB;
		private UILabel next_forge_lab;
		public  UILabel lab_temp_1;
		/// <summary>
		/// The four material slots; ShowUI fills these from children material_bg0 to material_bg3,
		/// and their length drives every material loop except the one in UpdateForgeButton, which
		/// counts to 4 directly.
		/// </summary>
		public UILabel[] lab_needMSuffArr = new UILabel[4];
		public GameObject[] lab_eff_material_Arr = new GameObject[4];
		public GameObject[] lab_eff_material_1Arr= new GameObject[4];
		private UILabel lab_top_next_1_level;
		private UILabel lab_top_next_2_level;
		private GameObject lab_top_next_eff;
		private Animation lab_top_anim;
		private Animation top_num_anim;
		private Delay top_num_delay;

		/// <summary>
		/// Needed and held counts per slot, rebuilt by UpdateMaterialsInfo and read by
		/// UpdateForgeButton, so the button status is only as fresh as the last materials refresh.
		/// </summary>
		private int[]     iNeedMaterials = new int[4];
		private int[]     iCurMaterials = new int[4];
		/// <summary>
		/// Essence amount passed to PlayFailAni, kept until HideFailAni shows it in the failure
		/// alert.
		/// </summary>
		private int 	  m_iFailGetEssence;
		/// <summary>
		/// Status from UpdateForgeButton: 0 gun bet below the privilege minimum, 1 materials short,
		/// 2 materials met but essence tick off, 3 everything met, 4 at max. The starting -1
		/// matches no OnClick case, so the forge button does nothing before the first refresh.
		/// </summary>
		private int       m_iCurForgeStatus = -1;
		private BY_LbPlayerNode pLBPlayerNode;
		/// <summary>
		/// Prop ID of the first equipped entry found in ShowUI; UpdateBetInfo loads the gun prefab
		/// named from it and maps -1 to 1000.
		/// </summary>
		private int       curGunNum;
		/// <summary>
		/// ShowUI replaces this with a text-library entry; it is shown as the top label when a next
		/// level exists and after a failed forge.
		/// </summary>
		private string    curStr = "当前是      倍炮";

		#region Lib
		public UILabel   lab_success_libtext;
		public UILabel   lab_score_libtext;
		public UISprite  spr_font_libpic;
		public UISprite  spr_alert_libpic;
		#endregion 

		#region Test 
		public int tempId = 1000;

		#endregion

		#region -->Override Interface
		public override void Awake()
		{
			self = this;
			base.Awake();
		}

		public override void Start()
		{
			base.Start();
		}

		public override void HideUI()
		{
			base.HideUI();
			// Pairs with the Enter_FullScreenUI_Hide call made when the panel becomes visible in
			// ShowUI or SendMessageAfterShow.
			MyRoot.Exit_FullScreenUI_Show();
			gameObject.SetActive(false);
		}
		
		public override void DestroyUI()
		{
			base.DestroyUI();
			MyRoot.Exit_FullScreenUI_Show();
			self = null;
		}
		
		public override void ShowUI(object objEx)
		{
			base.ShowUI(objEx);
			Sdk.Tools.SetUICloseBtnBoxCollider(btn_close);
			// The cast result is used without a null check, so the current player must be a
			// BY_LbPlayerNode.
			pLBPlayerNode = GDUtil.myPlay as BY_LbPlayerNode;
			curStr = TextLib.GetText("alert_429");

			// Takes the iPropID of the first equipped item in dictionary order; if none is
			// equipped, curGunNum keeps its previous value.
			foreach (KeyValuePair<uint, EquipmentInfoDef> kvPair in pLBPlayerNode.m_dicEquipment)
			{
				if (kvPair.Value.iIsEquiped == 1)
				{
					curGunNum = kvPair.Value.iPropID;
					break;
				}
			}
			#region Get Components 
			// These lookups must run before SetAnimAndEff_Hide and UpdateForgeInfo below, which
			// use the fields they set; a missing child path throws here.
			eff_qianghua     = transform.FindChild("eff_qianghua").gameObject;
			eff_QHCG         = transform.FindChild("eff_qianghua/eff_QHCG").gameObject;
			eff_QHSB         = transform.FindChild("eff_qianghua/eff_QHSB").gameObject;
			cannon_gun		 = transform.FindChild("cannon_gun").gameObject;
			cannon_gun_anim  = cannon_gun.GetComponent<Animation>();
			
			next_forge_lab       = transform.FindChild("top/tf_top/next_forge_lab").GetComponent<UILabel>();
			lab_top_next_1_level = transform.FindChild("top/tf_top/next_level_lab/lab/1").GetComponent<UILabel>();
			lab_top_next_2_level = transform.FindChild("top/tf_top/next_level_lab/lab/2").GetComponent<UILabel>();
			lab_top_next_eff     = transform.FindChild("top/tf_top/next_level_lab/lab/eff_gxgg_glow").gameObject;
			lab_top_anim         = transform.FindChild("top/tf_top").GetComponent<Animation>();
			top_num_anim         = transform.FindChild("top/tf_top/next_level_lab/lab").GetComponent<Animation>();
			top_num_delay        = transform.FindChild("top/tf_top/next_level_lab/lab").GetComponent<Delay>();

			for(int i=0;i<lab_needMSuffArr.Length;i++)
			{
				Transform tmpT = transform.FindChild("material_bg"+i);
				lab_needMSuffArr[i] = tmpT.FindChild("lab_needMSuff").GetComponent<UILabel>();
				lab_eff_material_Arr[i] = tmpT.FindChild("eff_material").gameObject;
				lab_eff_material_1Arr[i] = tmpT.FindChild("eff_material_1").gameObject;
			}
			btn_effect           = transform.FindChild("6/eff_btn_GoPlay").gameObject;
			#endregion

			#region Initialize UI
			SetAnimAndEff_Hide();	
			lab_temp_1.text = string.Empty;
			#endregion

			#region Update Info
			// When the next weapon level is still -1, UpdateForgeInfo only sends the info request
			// and the panel stays hidden; otherwise the panel is shown and full-screen mode
			// entered.
			UpdateForgeInfo();
			if(pLBPlayerNode.m_iNextWeaponLevel == -1)
			{
				gameObject.SetActive(false);
			}
			else
			{
				gameObject.SetActive(true);
				MyRoot.Enter_FullScreenUI_Hide();
			}
			#endregion

			LabReadMoreFormLib();
		}

		#endregion

		#region -->UpdateForgeInfo
		public void UpdateForgeInfo()
		{
			// Hidden first so it stays hidden on the early-return path; UpdateMaterialsInfo turns
			// it back on.
			lab_needSuff.gameObject.SetActive(false);
			if(pLBPlayerNode.m_iNextWeaponLevel == -1)
			{
				BY_LbHttpMsgReq.SendForgeGunInfoReq();
				return;
			}

			MatchPrivilege pMatchPrivilege = BY_MatchProfiles.GetMatchPrivilege();
			int iCurBet   = pLBPlayerNode.m_iGunBetValue;
			int iNextBet  = pLBPlayerNode.m_iNextWeaponLevel;

			// The tick is cleared before UpdateMaterialsInfo, so afterwards it is on only when
			// held essence exceeds the requirement. UpdateForgeButton then reads both the tick and
			// the material arrays, which is why it runs last.
			tick_spr.gameObject.SetActive(false);
			UpdateMaterialsInfo(iNextBet);
			UpdateBetInfo(iCurBet,iNextBet);
			UpdateForgeButton();
		}
		
		private void UpdateMaterialsInfo(int iNextBet)
		{
			iNeedMaterials    =new int[4];
			iNeedMaterials[0] = pLBPlayerNode.m_iNeedMaterial0;
			iNeedMaterials[1] = pLBPlayerNode.m_iNeedMaterial1;
			iNeedMaterials[2] = pLBPlayerNode.m_iNeedMaterial2;
			iNeedMaterials[3] = pLBPlayerNode.m_iNeedMaterial3;

			iCurMaterials    = new int[4];
			// Held counts for the four slots come from prop IDs 350 to 353, in slot order.
			iCurMaterials[0] = pLBPlayerNode.GetPropNum(350);
			iCurMaterials[1] = pLBPlayerNode.GetPropNum(351);
			iCurMaterials[2] = pLBPlayerNode.GetPropNum(352);
			iCurMaterials[3] = pLBPlayerNode.GetPropNum(353);

			tick_spr.gameObject.SetActive(false);
			if(iNextBet>0)
			{
				for(int i=0;i<lab_needMSuffArr.Length;i++)
				{
					// Shows held/needed in two colours, e.g. 3 held of 5 needed gives 3/5; both
					// glow objects light only when held is at least needed.
					lab_needMSuffArr[i].text = "[ffc027]"+iCurMaterials[i]+"[00feb3]/"+iNeedMaterials[i]+"[-]";
					lab_eff_material_1Arr[i].SetActive(iCurMaterials[i]>=iNeedMaterials[i]);
					lab_eff_material_Arr[i].SetActive(iCurMaterials[i]>=iNeedMaterials[i]);
				}
				int iCurEssence  = pLBPlayerNode.GetPropNum(354);
				lab_needSuff.text = iCurEssence+"[ffeb00]/"+pLBPlayerNode.m_iSucNeedEssence+"[-]";
				lab_needSuff.gameObject.SetActive(true);
				if(iCurEssence>0)
				{
					spr_bar.gameObject.SetActive(true);
					// Fraction of the required essence held: 10 of 20 gives 0.5 and a bar 76 wide;
					// 30 of 20 gives 1.5, clamped to 1, so the bar stops at 152 and the tick turns
					// on. Holding exactly 20 gives 1, which does not pass the greater-than check,
					// so the tick stays off.
					float fPer = (float)iCurEssence/pLBPlayerNode.m_iSucNeedEssence;
					if(fPer>1f)
					{
						fPer = 1f;
						tick_spr.gameObject.SetActive(true);
					}
					spr_bar.width   = (int)(152f*fPer);
				}
				else
				{
					spr_bar.gameObject.SetActive(false);
				}
			}
			else
			{
				// With no next level, slots show placeholders, and the glows, the bar and the
				// essence text are all cleared.
				for(int i=0;i<lab_needMSuffArr.Length;i++)
				{
					lab_needMSuffArr[i].text = "--/--";
					lab_eff_material_Arr[i].SetActive(false);
					lab_eff_material_1Arr[i].SetActive(false);
				}
				lab_needSuff.text = string.Empty;
				lab_needSuff.gameObject.SetActive(true);
				spr_bar.gameObject.SetActive(false);
			}
		}
		private void UpdateBetInfo(int iCurBet,int iNextBet)
		{
			MatchPrivilege pMatchPrivilege = BY_MatchProfiles.GetMatchPrivilege();
			if(iNextBet>0)
			{
				next_forge_lab.text       = curStr;
				lab_top_next_1_level.text = iCurBet.ToString();
				lab_top_next_2_level.text = iNextBet.ToString();
				// At the maximum gun bet the bonus is the fixed maximum; otherwise it is the steps
				// above the minimum times the per-step bonus.
				if(iNextBet == BY_LBGlobalParam.m_iMaxGunBet)
				{
					match_score_lab.text      = "+"+pMatchPrivilege.m_iMaxAdd.ToString()+"%";
				}
				else
				{
					// Integer division truncates before the multiply: next 550, minimum 100, step
					// 100, per-step 2 gives (450/100)*2 = 8, shown as +8%.
					match_score_lab.text      = "+"+((iNextBet - pMatchPrivilege.m_iMinBetAdd)/pMatchPrivilege.m_iPerBetAdd*pMatchPrivilege.m_iPerAdd)+"%";
				}
			}
			else
			{
				next_forge_lab.text       = TextLib.GetText("alert_580");
				lab_top_next_1_level.text = string.Empty;
				lab_top_next_2_level.text = string.Empty;
				match_score_lab.text      = "+"+pMatchPrivilege.m_iMaxAdd+"%";
				
				SetAnimAndEff_Hide();
			}
			lab_top_anim.enabled = false;
			lab_top_next_eff.SetActive(false);
			
			// -1 falls back to gun 1000. On every refresh the old model is destroyed and a fresh
			// one is loaded and parented to cannon_gun, with its local transform reset so it sits
			// at the mount.
			int iGunPropID = curGunNum;
			if(iGunPropID == -1)
			{
				iGunPropID = 1000;
			}
			GameObject.DestroyImmediate(gun_Model);
			gun_Model        = AssetUtil.GetAsset(AssetType.PrefabObj,"Game/gunInfo/prefabNew/gun_"+iGunPropID) as GameObject;
			gun_Model.transform.parent         = cannon_gun.transform;
			gun_Model.transform.localPosition  = Vector3.zero;
			gun_Model.transform.localEulerAngles = Vector3.zero;
			gun_Model.transform.localScale     = Vector3.one;
			gun_Model.SetActive(true);
		}
		
		private void UpdateForgeButton()
		{
			MatchPrivilege pMatchPrivilege = BY_MatchProfiles.GetMatchPrivilege();
			int iStatus = 0;
			bool canForge_1 = true;
			bool canForge_2 = true;
			bool canForge_3 = true;   
			// Checked first: a gun bet below the privilege minimum yields status 0 even when the
			// later checks would mean max level.
			if (pLBPlayerNode.m_iGunBetValue < pMatchPrivilege.m_iMinBetAdd)
			{
				canForge_1 = false;   // You can not strengthen!
			}
			for(int i=0;i<4;i++)
			{
				if(iCurMaterials[i]<iNeedMaterials[i])
				{
					canForge_2 = false;   // You don not have enough materials 
					break;
				}
			}
			// Essence counts as ready only through the tick's visibility, which the player can
			// toggle in OnClick, not through the held amount itself.
			if(tick_spr.gameObject.activeSelf == false)
			{
				canForge_3 = false;   // You don not have enough Turret intensifies essence 
			}
			// The button glow is off by default and lit only for statuses 2 and 3, the two that
			// OnClick lets forge.
			btn_effect.SetActive(false);
			if(canForge_1 == false)
			{
				iStatus = 0;
			}
			else 
			{
				// Status 4 when no next level exists or the gun bet is already 5000 or more.
				if(pLBPlayerNode.m_iNextWeaponLevel <= 0)
				{
					iStatus = 4;  // Forge max! 
				}
				else if(pLBPlayerNode.m_iGunBetValue>=5000)
				{
					iStatus = 4;   // Forge max!
				}
				else if(canForge_2 == false)  // You don not have enough materials 
				{ 
					iStatus = 1;
				}
				else if(canForge_3 == false)  // You don not have enough Turret intensifies essence 
				{
					iStatus = 2;
					btn_effect.SetActive(true);
				}
				else  // all can forge 
				{
					iStatus = 3;
					btn_effect.SetActive(true);
				} 
			}
			m_iCurForgeStatus = iStatus;
		}
		#endregion

		#region -->HideEffAndAnim
		/// <summary>
		/// Puts every animation and effect in its idle state; called on show and when no next level
		/// exists.
		/// </summary>
		private void SetAnimAndEff_Hide()
		{
			cannon_gun_anim.enabled = false;
			lab_top_anim.enabled    = false;
			top_num_anim.enabled    = false;
			top_num_delay.enabled    = false;
			lab_top_next_eff.SetActive(false);
			lab_top_next_eff.GetComponent<Delay>().enabled = true;
			eff_qianghua.SetActive(false);
			top_num_anim.GetComponent<Delay>().enabled = false;
			for(int i=0;i<lab_needMSuffArr.Length;i++)
			{
				lab_eff_material_Arr[i].SetActive(false);
				lab_eff_material_1Arr[i].SetActive(false);
			}
			top_num_delay.enabled    = false;
			lab_top_next_eff.SetActive(false);
			eff_qianghua.SetActive(false);
		}
		#endregion

		#region OnClick
		protected override void OnClick(GameObject go)
		{
			// The tick background toggles whether essence is spent on the forge.
			if (go == tick_spr_Bg.gameObject) 
			{
				if(tick_spr.gameObject.activeSelf)
				{
					tick_spr.gameObject.SetActive(false);
					UpdateForgeButton();
				}
				else
				{
					// Turning the tick on needs held essence of at least the requirement; a
					// shortfall is reported with its size, e.g. 20 needed and 12 held gives 8.
					int iLack = pLBPlayerNode.m_iSucNeedEssence - pLBPlayerNode.GetPropNum(354);
					if(iLack>0)
					{
						BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_087",new object[]{iLack}),null,null,false,null,10,null,0);
					}
					else if(m_iCurForgeStatus == 4)  // Forge max!
					{
						BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_088"),null,null,false,null,10,null,0);
					}
					else
					{
						tick_spr.gameObject.SetActive(true);
						UpdateForgeButton();	
					}
				}
			}
			else if (go == forge_btn.gameObject)
			{
				// Statuses 2 and 3 both send the request; with status 2 the tick is off, so
				// SendForgeGunReq reports no essence used.
				switch(m_iCurForgeStatus)
				{
				case 0:
					BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_086"),null,null,false,null,10,null,0);
					break;
				case 1:
					BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_089"),null,null,false,null,10,null,0);
					break;
				case 2:
				case 3:
					SendForgeGunReq();
					break;
				case 4:
					BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_088"),null,null,false,null,10,null,0);
					break;
				}
				// The tick is reset after every press, whatever the status, so the next forge
				// needs it turned on again unless a refresh sets it.
				tick_spr.gameObject.SetActive(false);
			}
			else if (go == btn_close.gameObject)
			{
				GlobalVO.UIManager.DestroyUI("131");
			}
		}
		#endregion

		#region SendForgeGunReq
        /// <summary>
        /// Refreshes and reveals the open panel; with no instance it does nothing.
        /// </summary>
        public static void SendMessageAfterShow()
		{
			if(self != null)
			{
				self.UpdateForgeInfo();
				self.gameObject.SetActive(true);
				Task.AddTaskTimes(17,self.pLBPlayerNode.m_iGunBetValue,null);
				MyRoot.Enter_FullScreenUI_Hide();
			}
		}

		private void SendForgeGunReq()
		{
			// Essence to spend is the full requirement when ticked and 0 otherwise; it is stored
			// on the player node as well as sent.
			pLBPlayerNode.m_iUseEssence = (tick_spr.gameObject.activeSelf?pLBPlayerNode.m_iSucNeedEssence:0);
			BY_LbHttpMsgReq.SendForgeGunReq(pLBPlayerNode.m_iNextWeaponLevel,pLBPlayerNode.m_iNeedMaterial0,pLBPlayerNode.m_iNeedMaterial1,
			                             pLBPlayerNode.m_iNeedMaterial2,pLBPlayerNode.m_iNeedMaterial3,pLBPlayerNode.m_iUseEssence);
		}
		#endregion

		#region PlaySuccessAni
		public void PlaySuccessAni()
		{
			BY_LbScreenColliderPanel.OpenUI();
			MusicManage.PlayMusicByNum("labby_forge",-1);
			eff_QHCG.SetActive(true);
			eff_QHSB.SetActive(false);
			// Freezes the old level number in lab_temp_1 until Hide_lab_temp_1 clears it after the
			// Delay's delayTime.
			lab_temp_1.text = lab_top_next_1_level.text;
			// Cancelling before each Invoke keeps repeated calls from stacking timers.
			CancelInvoke("Hide_lab_temp_1");
			Invoke("Hide_lab_temp_1",top_num_delay.delayTime);
			SetAnimAndEff_Success();
			CancelInvoke("HideSuccessAni");
			// After 2.5 s, HideSuccessAni resets the labels and refreshes the panel from player
			// data.
			Invoke("HideSuccessAni",2.5f);
		}

		private void HideSuccessAni()
		{
			// Resets the level labels that the success animation moved and faded, so the next
			// refresh starts from rest.
			lab_top_next_1_level.alpha = 1f;
			lab_top_next_1_level.transform.localPosition = Vector3.zero;
			lab_top_next_1_level.transform.localScale     = Vector3.one;
			lab_top_next_2_level.alpha = 0f;
			UpdateForgeInfo();
			GlobalVO.UIManager.HideUI("-104");
			MusicManage.PlayMusicByNum("labby_forge_down",-1);
			BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_090",new object[]{pLBPlayerNode.m_iGunBetValue}),string.Empty,null,false,null,10,null,false);

		}

		private void Hide_lab_temp_1()
		{
			lab_temp_1.text = string.Empty;
			next_forge_lab.text = TextLib.GetText("alert_457");
		}

		private void SetAnimAndEff_Success()
		{
			cannon_gun_anim.enabled = true;
			lab_top_anim.enabled    = true;
			top_num_anim.enabled    = true;

			// Stop before Play restarts each animation from its beginning instead of leaving a
			// running one in place.
			cannon_gun_anim.Stop();
			cannon_gun_anim.Play();
			lab_top_anim.Stop();
			lab_top_anim.Play();
			top_num_anim.Stop();
			top_num_anim.Play();
			// Disabling and then re-enabling makes Unity call the component's OnDisable and
			// OnEnable again, so any enable-time logic runs anew.
			top_num_anim.GetComponent<Delay>().enabled = false;
			top_num_anim.GetComponent<Delay>().enabled = true;
			top_num_delay.enabled = true;

			lab_top_next_eff.SetActive(true);
			// Deactivating and then activating the effect object replays it even if it was already
			// active.
			eff_qianghua.SetActive(false);
			eff_qianghua.SetActive(true);
		}
		#endregion

		#region PlayFailAni
		public void PlayFailAni(int iFailGetEssence)
		{
			BY_LbScreenColliderPanel.OpenUI();
			// Kept for the alert shown by HideFailAni 1.8 s later.
			this.m_iFailGetEssence = iFailGetEssence;
			MusicManage.PlayMusicByNum("labby_forge",-1);
			eff_QHCG.SetActive(false);
			eff_QHSB.SetActive(true);
			SetAnimAndEff_Fail();
			next_forge_lab.text = curStr;

			CancelInvoke("HideFailAni");
			Invoke("HideFailAni",1.8f);
		}

		private void HideFailAni()
		{
			UpdateForgeInfo();
			GlobalVO.UIManager.HideUI("-104");
			MusicManage.PlayMusicByNum("labby_forge_fail",-1);
			BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_091",new object[]{m_iFailGetEssence}),string.Empty,null,false,null,10,null,false);

		}

		/// <summary>
		/// Unlike success, only the shared effect replays; the level animations stay off, and
		/// eff_QHSB, activated by PlayFailAni, shows the outcome.
		/// </summary>
		private void SetAnimAndEff_Fail()
		{
			cannon_gun_anim.enabled = false;
			lab_top_anim.enabled    = false;
			top_num_anim.enabled    = false;
			
			top_num_anim.GetComponent<Delay>().enabled = false;
			top_num_delay.enabled    = false;
			lab_top_next_eff.SetActive(false);
			eff_qianghua.SetActive(false);
			eff_qianghua.SetActive(true);
		}
		#endregion

		#region Read More From lib
		private void LabReadMoreFormLib()
		{
			// Title, texts and font sprite are overridden from the text library only when
			// isReadFromLib is set.
			if(isReadFromLib==false)
			{return;}

			// title
			GameTools.SetPicUISprite(spr_alert_libpic,"dz_ui_7",true);

			// success
			lab_success_libtext.text = TextLib.GetText("alert_448");

			// score
			lab_score_libtext.text = TextLib.GetText("alert_456");

			// font
			GameTools.SetPicUISprite(spr_font_libpic,"by_dz_btn_dz",true);


		}


		#endregion
	}
}
