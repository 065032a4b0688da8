/*
 * Shows a panel for one bag item with its icon, name, description and the action buttons that item
 * allows, and turns button clicks into server requests or further dialogs. ShowUI either takes a
 * ready string array or reads the current selection from UI_Bag and runs SelectProp, which fills
 * the text and places the allowed buttons on three fixed slots. OnClick checks player state on
 * BY_LbPlayerNode before each action. Fish-background equip and unequip go through the static
 * SendMsg and HandleInfoRes pair, which share sendEquipFishBgNum as a pending-request marker.
 */
using UnityEngine;
using System;
using PokerCommon.Util;
using PokerCommon.Model.Msg;
using System.Runtime.InteropServices;
using Happy_BuYu.UITool;
using Happy_BuYu.GlobalVO;
using PokerCommon.Music;
namespace Happy_BuYu.Lobby
{
	/// <summary>
	/// 二级物品栏，显示物品信息，可以进行物品操作
	/// </summary>
	public class UI_Bag_SecondInfoUI : BY_BasePanel
	{
		/// <summary>
		/// Set in Awake and cleared in DestroyUI; the static HandleInfoRes hides the panel only
		/// while this is non-null.
		/// </summary>
		public static UI_Bag_SecondInfoUI self = null;
		//左侧内容物坐标
		private Vector3[] m_vecBtnPos = new Vector3[] { new Vector3(-230, -210, 0), new Vector3(0, -210, 0), new Vector3(230, -210, 0) };
		public UIButton	BtnSell;		//出售按钮
		public UIButton BtnEquip;		//装备
		public UIButton BtnUnEquip;	//卸下
		public UIButton BtnPresent;	//赠送按钮
		public UIButton BtnEquipGunSeat;	//装备炮座
		public UIButton BtnUse;		//启用水晶精华
		public UIButton BtnDecompose;	//分解
		public UIButton close_btn;


		public UISprite spr_font_Sell;
		public UISprite spr_font_Equip;
		public UISprite spr_font_UnEquip;
		public UISprite spr_font_Present;
		public UISprite spr_font_EquipGunSeat;
		public UISprite spr_font_Use;
		public UISprite spr_font_Decompose;


		public UISprite	goods_title_spr;//物品展示文字背景
		public UILabel	goods_name_lab;	//物品展示文字名字
		public UILabel	goods_des_lab;	//物品展示文字描述
		public UISprite	select_prop_spr;
		
		public static Color m_sc_lightBlue = new Color(137.0f / 255, 208.0f / 255, 244.0f / 255);

		/// <summary>
		/// Taken from GDUtil.myPlay on each ShowUI; SelectProp and the click handlers read counts
		/// and equip state from it, so ShowUI must run before them.
		/// </summary>
		private BY_LbPlayerNode pLBPlayerNode;
	
		/// <summary>
		/// Copied from UI_Bag.selectIconName on the selection path of ShowUI and used by SelectProp
		/// for select_prop_spr.
		/// </summary>
		private string selectIconName = string.Empty;

		/// <summary>
		/// 当前选择物品配置ID
		/// </summary>
		public int		m_iSelectPropID;
		
		/// <summary>
		/// 当前选择物品UUID
		/// </summary>
		public uint		m_iSelectUUID;//为0表明为场景物品和经典炮倍材料

		/// <summary>
		/// 装备动画专用
		/// ture表示此时是在播放装备动画
		/// false表示在装备动画播完、炮台大小换完、聊天框文字显示了。
		/// </summary>
		public bool isPlayEquipAnim;
		
		public override void Awake ()
		{
			self = this;
			base.Awake ();
		}

		public override void HideUI ()
		{
			base.HideUI ();
			gameObject.SetActive (false);
		}
		/// <summary>
		/// 摧毁面板（当只打开两个面板时，只存在一个面板时调用）
		/// </summary>
		public override void DestroyUI ()
		{
			base.DestroyUI();
			self = null;
		}
		/// <summary>
		/// 显示此面板
		/// </summary>
		public override void ShowUI (object objEx)
		{
			base.ShowUI (objEx);
			Sdk.Tools.SetUICloseBtnBoxCollider(close_btn);
			pLBPlayerNode = GDUtil.myPlay as BY_LbPlayerNode; 

			// Reset on every show; only the equip and gun-seat clicks set it to true.
			isPlayEquipAnim = false;

			//道具未选择，直接显示已有物品
			if (objEx != null)
			{
				// A non-null argument must be a string array of at least three entries: index 0 is
				// the name, 1 the icon name, 2 the description; this path shows no buttons.
				string[] tempStrrArray = (string[])objEx;
				HideChoosePropShowInfo();
				PicLib.SetUISpriteByNum(select_prop_spr,tempStrrArray[1]);
				// The prop_0 icon is forced to 90 by 90, while other icons take their native pixel
				// size.
				if( tempStrrArray[1].Equals("prop_0") )
				{
					select_prop_spr.width = 90;
					select_prop_spr.height = 90;
				}
				else
				{
					select_prop_spr.MakePixelPerfect();
				}
				goods_name_lab.text = tempStrrArray[0];
				goods_des_lab.text = tempStrrArray[2];
				goods_name_lab.MakePixelPerfect();
				// Title background width is max(name width + 150, 240): a 60-pixel name gives 240,
				// a 120-pixel name gives 270.
				goods_title_spr.SetDimensions(Mathf.Max(goods_name_lab.width + 150, 240),goods_title_spr.height);
				gameObject.SetActive(true);
			}
			else
			{
				// ID, UUID and icon come from the bag panel; if SelectProp finds nothing to show,
				// the panel is hidden instead.
				m_iSelectPropID = UI_Bag.self.GetSelectPropID();
				m_iSelectUUID	= UI_Bag.self.GetSelectUUID();
				selectIconName = UI_Bag.selectIconName;
				HideChoosePropShowInfo();
				if (SelectProp ())
				{
					gameObject.SetActive(true);
				}
				else
				{
					HideUI();
				}
				// Clears any pending fish-background marker so SendMsg accepts a new request.
				sendEquipFishBgNum = -1;
			}
			LabReadMoreFormLib();
		}
		/// <summary>
		/// 隐藏已选择道具操作界面
		/// </summary>
		private void HideChoosePropShowInfo()
		{
			BtnSell.gameObject			.SetActive(false);
			BtnEquip.gameObject			.SetActive(false);
			BtnUnEquip.gameObject		.SetActive(false);
			BtnPresent.gameObject		.SetActive(false);
			BtnEquipGunSeat.gameObject	.SetActive(false);
			BtnUse.gameObject			.SetActive(false);
			BtnDecompose.gameObject		.SetActive(false);
		}
		/// <summary>
		/// 选择物品
		/// </summary>
		public bool SelectProp()
		{
			// SelectProp returns false only for an item with no UUID, an ID of 2000 or less and a
			// count below one; everything else is shown.
			int		tI_PropID	= m_iSelectPropID;
			uint	tI_UUID		= m_iSelectUUID;
			int		tI_Num		= pLBPlayerNode.GetPropNum(tI_PropID);

			//不是卡片也没数量 且是1-2000的情况下。
			if(tI_Num < 1 && tI_UUID == 0 && tI_PropID <= 2000)
			{
				return false;
			}
			//隐藏已选择道具操作界面
			HideChoosePropShowInfo();

			//设图标
			PicLib.SetUISpriteByNum(select_prop_spr,selectIconName,true);

			//如果 此道具是可以在背包显示的材料
			if(tI_UUID == 0 && tI_PropID <= 2000)
			{
				//显示图标，设置展示文字
				PropDescription tagProp = BY_PropManage.GetPropDes(tI_PropID);
				// With no description, the labels keep their previous name and text.
				if(tagProp != null)
				{
					goods_name_lab.text = tagProp.GetPropName();
					goods_des_lab.text = tagProp.GetNoteByIndex(1);
					goods_name_lab.MakePixelPerfect();
					goods_title_spr.SetDimensions(Mathf.Max(goods_name_lab.width + 150, 240),goods_title_spr.height);
				}
				MusicManage.PlayMusicByNum("by_equiped_medal");
			}
			//不是道具,是个卡片
			else
			{
				//获取属性
				string	tstrName	= string.Empty;
				string	tstrInto	= string.Empty;
				int		tIendTime	= 0;
				// Remaining time: the end stamp is scaled by 1000 and converted, then the server
				// time is subtracted; the result is compared with millisecond thresholds below.
				long	tIendTid	= 0;
				//如果ID>2000,则是鱼场景炮台皮肤
				if(tI_PropID > 2000)
				{
					// IDs above 2000 are read from the ground profiles and the player's
					// fish-background list, the others from the gun profiles and the bag's
					// equipment list.
					SpecialGroundAttribute tagEquipTypePro = BY_SpecialGroundProfiles.GetGroundBaseAtt(tI_PropID);
					if(tagEquipTypePro != null)
					{
						tstrName = tagEquipTypePro.GetName();
						tstrInto = tagEquipTypePro.GetInfo();
						EquipmentInfoDef tagCardInfo = pLBPlayerNode.GetFishBgById(tI_PropID);
						// An entry for this ID is dereferenced directly, so one must exist
						// whenever the profile exists.
						tIendTime = tagCardInfo.iEndTimeStamp;						
						tIendTid = Sdk.Tools.JavaTimeToUnityTime(tagCardInfo.iEndTimeStamp*1000L) - BY_GlobalData.GetServerTime();
					}
				}
				//否则为普通装备
				else
				{
					SpecialGunAttribute taEquipPro = BY_SpecialGunProfiles.GetEquipmentBaseAtt(tI_PropID);
					if(taEquipPro != null)
					{
						tstrName = taEquipPro.GetName();
						tstrInto = taEquipPro.GetInfo();
						EquipmentInfoDef tagCardInfo = UI_Bag .self. GetEquipById(tI_PropID);
						tIendTime = tagCardInfo.iEndTimeStamp;					
						tIendTid = Sdk.Tools.JavaTimeToUnityTime(tagCardInfo.iEndTimeStamp*1000L) - BY_GlobalData.GetServerTime();
					}
				}
				goods_name_lab.text = tstrName;
				goods_name_lab.MakePixelPerfect();
				goods_title_spr.SetDimensions(Mathf.Max(goods_name_lab.width + 150, 240),goods_title_spr.height);
				//setText
				if(tIendTime == 0)
				{
					// An end stamp of zero means no expiry text is added.
					goods_des_lab.text = tstrInto;
				}
				//判断是否已经过期
				else if(tIendTid <= 0)
				{
					goods_des_lab.text = tstrInto + "\n" + TextLib.GetText("alert_012");
				}
				else if(tIendTid <= 3600*1000)
				{
					// At or below 3,600,000, one hour in milliseconds, a fixed 1 is placed between
					// the alert_553 and alert_579 texts instead of a computed time.
					goods_des_lab.text = tstrInto + "\n" + TextLib.GetText("alert_553") + "1" + TextLib.GetText("alert_579");
				}
				else if(tIendTid < 24*3600*1000)
				{
					// Below 86,400,000, one day in milliseconds, the one-argument format is used;
					// unless isReadFromLib is set, the character 时 in it is replaced with the
					// alert_579 text.
					if(!isReadFromLib)
					{
						string tstrInfo = Sdk.Tools.getTimeStr3(tIendTid,1).Replace("时",TextLib.GetText("alert_579"));
						goods_des_lab.text = tstrInto + "\n" + TextLib.GetText("alert_553") + tstrInfo;
					}
					else
					{
						string tstrInfo = Sdk.Tools.getTimeStr3(tIendTid,1);
						goods_des_lab.text = tstrInto + "\n" + TextLib.GetText("alert_553") + tstrInfo;
					}
				}
				else
				{
					string tsrtInfo = Sdk.Tools.getTimeStr3(tIendTid);
					goods_des_lab.text = tstrInto + "\n" + TextLib.GetText("alert_553") + tsrtInfo;
				}
				MusicManage.PlayMusicByNum("by_equiped_medal");
			}
			// IDs above 2000 get one centred button: unequip if it is the player's current
			// fish-scene background, otherwise equip.
			if(tI_PropID > 2000)
			{
				//是否已装备装备为该ID，如果是，只能显示卸载
				if(pLBPlayerNode.GetEquipFishSceneBgNum() == tI_PropID)
				{
					BtnUnEquip			.gameObject.SetActive(true);
					BtnUnEquip			.gameObject.transform.localPosition = m_vecBtnPos[1];
				}
				else
				{
					BtnEquip			.gameObject.SetActive(true);
					BtnEquip			.gameObject.transform.localPosition = m_vecBtnPos[1];
				}
			}
			else if(this.m_iSelectUUID == 0 && BY_PropManage.GetPropDes(this.m_iSelectPropID).iPropType == PropDescription.PropType.Type_Gun)
			{
				// Gun props without UUID: 609 only toggles the gun seat in the centre slot; other
				// gun props get sell left, seat toggle centre and present right.
				if(m_iSelectPropID == 609)
				{
					if(pLBPlayerNode.m_iEquipGunSeatId == m_iSelectPropID)
					{
						BtnUnEquip			.gameObject.SetActive(true);
						BtnUnEquip			.gameObject.transform.localPosition = m_vecBtnPos[1];
					}
					else
					{
						BtnEquipGunSeat			.gameObject.SetActive(true);
						BtnEquipGunSeat			.gameObject.transform.localPosition = m_vecBtnPos[1];
					}					
				}
				else
				{
					//赠送按钮布局
					BtnPresent			.gameObject.SetActive(true);
					BtnPresent			.gameObject.transform.localPosition = m_vecBtnPos[2];
					//炮座操作按钮布局
					if(pLBPlayerNode.m_iEquipGunSeatId == m_iSelectPropID)
					{
						BtnUnEquip			.gameObject.SetActive(true);
						BtnUnEquip			.gameObject.transform.localPosition = m_vecBtnPos[1];
					}
					else
					{
						BtnEquipGunSeat			.gameObject.SetActive(true);
						BtnEquipGunSeat			.gameObject.transform.localPosition = m_vecBtnPos[1];
					}
					//出售按钮布局
					BtnSell				.gameObject.SetActive(true);
					BtnSell				.gameObject.transform.localPosition = m_vecBtnPos[0];				
				}
			}
			else if(this.m_iSelectUUID!=0)
			{
				//如果没装备，则增加装备按钮
				if(!pLBPlayerNode.IsEquiped(tI_UUID))
				{
					// UUID cards get only an equip button, and only while not equipped; an
					// equipped card shows no buttons.
					BtnEquip			.gameObject.SetActive(true);
					BtnEquip			.gameObject.transform.localPosition = m_vecBtnPos[1];
				}
			}			
			else if(BY_PropManage.GetPropDes(m_iSelectPropID).iPropType == PropDescription.PropType.Type_ForgeMaterial)
			{
				// Forge materials fill all three slots: use, decompose, present.
				BtnUse				.gameObject.SetActive(true);
				BtnUse				.gameObject.transform.localPosition = m_vecBtnPos[0];
				BtnDecompose		.gameObject.SetActive(true);
				BtnDecompose		.gameObject.transform.localPosition = m_vecBtnPos[1];
				BtnPresent			.gameObject.SetActive(true);
				BtnPresent			.gameObject.transform.localPosition = m_vecBtnPos[2];
			}
			else if(BY_PropManage.GetPropDes(m_iSelectPropID).iPropType == PropDescription.PropType.Type_CrystalEssence)
			{
				BtnUse				.gameObject.SetActive(true);
				// With only two buttons, each sits midway between neighbouring slots, at
				// (-115,-210) and (115,-210).
				BtnUse				.gameObject.transform.localPosition = (m_vecBtnPos[0]+m_vecBtnPos[1])/2.0f;
				BtnPresent			.gameObject.SetActive(true);
				BtnPresent			.gameObject.transform.localPosition = (m_vecBtnPos[1]+m_vecBtnPos[2])/2.0f;
			}
			else if(BY_PropManage.GetPropDes(m_iSelectPropID).iPropType == PropDescription.PropType.Type_Jewel && m_iSelectPropID!=368)
			{
				BtnPresent			.gameObject.SetActive(true);
				BtnPresent			.gameObject.transform.localPosition = m_vecBtnPos[1];
			}
			
			// Other types show their info with no buttons and still count as shown.
			return true;
		}

		/// <summary>
		/// 确认分解
		/// </summary>
		public void ComfirmDecompose()
		{
			// Always decomposes 10; OnClick offers this confirmation only when the count is at
			// least 10.
			BY_LbHttpMsgReq.SendDecomposeMaterialReq(m_iSelectPropID,10);
		}

		/// <summary>
		/// 出售积分确认回调
		/// </summary>
		public void ConfirmSell()
		{
			// The ID is recorded on the player node first, and the whole current count is sent in
			// one request.
			pLBPlayerNode.m_iSellGunSeatID = m_iSelectPropID;
			int		tI_Num		= pLBPlayerNode.GetPropNum(m_iSelectPropID);
			
			BY_LbHttpMsgReq.SendPropOpenReq(m_iSelectPropID, tI_Num);
			HideUI();
		}

		/// <summary>
		/// 界面上按钮点击.
		/// </summary>
		/// <param name="go">Go.</param>
		protected override void OnClick (GameObject go)
		{
			CPrint.printString("click" + go.name);
			//---出售按钮
			if(go == BtnSell.gameObject)
			{
				// Sell is a separate if, so the chain below still runs for a sell click but none
				// of its cases match. ID 606 is refused below a gun bet value of 300; otherwise
				// the confirm dialog appears only when MsgTypeWhetherSendReq(24) is false.
				if(pLBPlayerNode.m_iGunBetValue < 300 && this.m_iSelectPropID == 606)
				{
					BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_010"));
				}
				else if (!BY_LbHttpMsgReq.MsgTypeWhetherSendReq(24) && go == BtnSell.gameObject)
				{
					BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_011", new object[] { BY_PropManage.GetPropDes(this.m_iSelectPropID).GetPropName() }), string.Empty, ConfirmSell, true, null, 0);
				}
			}
			//---装备按钮
			if (go == BtnEquip.gameObject)
			{
				// Refuses to equip when the description built by SelectProp ends with the literal
				// 过期.
				if (goods_des_lab.text.EndsWith("过期"))
				{
					BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_012"));
					return;
				}
				
				MusicManage.PlayMusicByNum("by_equip");

				//如果ime>2000则为场景装备,否则是炮皮肤
				if(this.m_iSelectPropID > 2000)
				{
					// Fish-background equips go through SendMsg and finish in HandleInfoRes;
					// others send an lbEquipMedal inside message and an equip request with the
					// UUID cast to int.
					isPlayEquipAnim = true;
					SendMsg(m_iSelectPropID);
				}
				else
				{
					isPlayEquipAnim = true;
					InsideMsgUtil.SendInsideMsg("lbEquipMedal", new object[] { true, m_iSelectUUID });
					BY_LbHttpMsgReq.SendEquipGunReq((int)m_iSelectUUID);
				}
				HideUI();//装备后直接隐藏，游戏开始才会出现
			}
			//---赠送按钮
			else if (go == BtnPresent.gameObject)
			{
				// Stored before any check, so these stay set even when a check below refuses.
				pLBPlayerNode.m_iPresentPropID = m_iSelectPropID;
				pLBPlayerNode.m_iPresentUUID = m_iSelectUUID;
				int	vipLv = BY_VipProfiles.GetVipLevel(pLBPlayerNode.m_iTotalInfullNum);
				vipLv = 1000; // 强制开放赠送功能 

				if (BY_GlobalData.IsGuest())
				{
					BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_654"), TextLib.GetText("alert_035"), UI_Lb_Bottom.self.CallBack_BackLogin, true, null, 0, UI_Lb_Bottom.self.CallBack_BackLogin);
				}
				else if (pLBPlayerNode.m_iGunBetValue < 300 && (this.m_iSelectPropID == 606 || this.m_iSelectPropID == 603))
				{
					BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_013"));
				}
				else if (vipLv < BY_GlobalData.presentLimitVipLv)
                {
                    // Because vipLv is forced to 1000, this refusal shows only when
                    // presentLimitVipLv exceeds 1000.
                    BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_330", new object[] {BY_GlobalData.presentLimitVipLv}));
                }
				else
				{
					//材料单个才弹提示
					if(pLBPlayerNode.GetPropNum(m_iSelectPropID) < 10 && BY_PropManage.GetPropDes(this.m_iSelectPropID).iPropType != PropDescription.PropType.Type_Gun)
					{
						// Non-gun props need at least 10 in stock, matching the quantity of 10
						// sent on the friend path.
						BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_014", new object[] { BY_PropManage.GetPropDes(this.m_iSelectPropID).GetPropName() }));
					}
					else
					{
						//如果是背包界面内的赠送，则直接赠送，否则打开赠送界面，由赠送界面完成赠送请求
						if( UI_Bag.isFromFriend != 0 )
						{
							// On the friend path the recipient is the friend chosen in the bag,
							// and the quantity is 1 for gun props and 10 otherwise.
							pLBPlayerNode.m_iPresentUserID = UI_Bag.friendIDGive;
							if( BY_PropManage.GetPropDes(pLBPlayerNode.m_iPresentPropID).iPropType == PropDescription.PropType.Type_Gun )
							{
								pLBPlayerNode.m_iPresentPropNum = 1;
							}
							else
							{
								pLBPlayerNode.m_iPresentPropNum = 10;
							}
							if(CheckIsHaveGive())
								BY_LbHttpMsgReq.SendGetNickNameReq( UI_Bag.friendIDGive );
						}
						else
						{
							if(CheckIsHaveGive())
								UIManager.OpenUI("141");
						}
						// Hides even when CheckIsHaveGive refuses.
						HideUI();
					}
				}
			}
			//---装备炮座
			else if(go == BtnEquipGunSeat.gameObject)
			{
				isPlayEquipAnim = true;
				// The seat is recorded locally before the request is sent.
				pLBPlayerNode.m_iEquipGunSeatId = m_iSelectPropID;
				BY_LbHttpMsgReq.SendEquipGunSeatReq(m_iSelectPropID);
				HideUI();//装备后直接隐藏，游戏开始才会出现
			}
			//---卸下
			else if(go == BtnUnEquip.gameObject)
			{
				if(this.m_iSelectPropID > 2000)
				{
					// Requests background 0; the panel is hidden when HandleInfoRes runs, not
					// here.
					SendMsg(0);
				}
				else
				{
					pLBPlayerNode.m_iEquipGunSeatId = 0;
					BY_LbHttpMsgReq.SendEquipGunSeatReq(0);
					HideUI();
				}
			}
			//---启动
			else if(go == BtnUse.gameObject)
			{
				// Use needs a gun bet value of at least 1000, then opens panel 131.
				if(pLBPlayerNode.m_iGunBetValue < 1000)
				{
					BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_015"));
				}
				else
				{
					UIManager.OpenUI("131");
					HideUI();
					
				}
			}
			//---分解
			else if(go == BtnDecompose.gameObject)
			{
				//检验材料数量是否大于10
				if(pLBPlayerNode.GetPropNum(this.m_iSelectPropID) < 10)
				{
					BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_016", new object[] { BY_PropManage.GetPropDes(this.m_iSelectPropID).GetPropName() }));
					return;
				}
				
				//显示界面
				pLBPlayerNode.m_iDecomposeMaterialId = this.m_iSelectPropID;
				BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_017", new object[] { BY_PropManage.GetPropDes(this.m_iSelectPropID).GetPropName() }), string.Empty, this.ComfirmDecompose, true, null, 0);
				HideUI();
			}
			//---关闭按钮
			else if(go == close_btn.gameObject)
			{
				HideUI();
			}
		}

		/// <summary>
		/// Refuses only when the give count has reached its maximum and the selected ID is in
		/// havePresentCount_LimitArr; other IDs pass whatever the count.
		/// </summary>
		public bool CheckIsHaveGive()
		{
			if(pLBPlayerNode.havePresentCount>=pLBPlayerNode.havePresentCount_max)
			{
				for(int i=0;i<BY_LbPlayerNode.havePresentCount_LimitArr.Length;i++)
				{
					if(this.m_iSelectPropID == BY_LbPlayerNode.havePresentCount_LimitArr[i])
					{
						BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_329", new object[] { pLBPlayerNode.havePresentCount_max }));
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Body for message 86: a header, then the background number. Sequential layout keeps the
		/// fields in declared order.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public class sendMsg
		{
			public LBMsgHeadDef msgHead = new LBMsgHeadDef();
			
			public int num;
		}
		/// <summary>
		/// -1 means no request is pending; any value of 0 or above is the number awaiting
		/// HandleInfoRes and blocks further SendMsg calls.
		/// </summary>
		private static int	sendEquipFishBgNum	= -1;
		/// <summary>
		/// 发送装备鱼背景消息
		/// </summary>
		/// <param name="num">Num.</param>
		public static void SendMsg(int num)
		{
			CPrint.printString(86 + "SendMsg---num=" + num);
			// A call before the reply is dropped: after SendMsg(0) sets the marker to 0,
			// SendMsg(2001) returns here until HandleInfoRes resets it to -1.
			if(sendEquipFishBgNum >= 0)
			{
				return;
			}
			sendEquipFishBgNum = num;
			
			sendMsg pAskMsg = new sendMsg();
			pAskMsg.num = num;
			BY_LbHttpMsgReq.HttpSendMsg(86,pAskMsg);
		}
		/// <summary>
		/// Applies the pending number to the player, hides this panel if one exists, clears the
		/// marker and refreshes the bag selection. The marker must still hold the sent value when
		/// this runs.
		/// </summary>
		public static void HandleInfoRes(byte[] pMsg)
		{
			BY_LbPlayerNode tagMyPlay = GDUtil.myPlay as BY_LbPlayerNode; 
			tagMyPlay.SetEquipFishSceneBgNum(sendEquipFishBgNum);
			
			if(self != null)
			{
				self.HideUI();
			}
			sendEquipFishBgNum = -1;

			if(UI_Bag.self != null)
			{
				UI_Bag.self.RefrushSelectPropInfo();
			}

		}



		/// <summary>
		/// Replaces the seven button-label sprites with library images only when isReadFromLib is
		/// set.
		/// </summary>
		private void LabReadMoreFormLib()
		{
			if(!isReadFromLib)
			{
				return;
			}
			GameTools.SetPicUISprite(spr_font_Sell,"by_bbsure_btn_cs",true);
			GameTools.SetPicUISprite(spr_font_Equip,"by_bbsure_btn_zb",true);
			GameTools.SetPicUISprite(spr_font_UnEquip,"by_bbsure_btn_xx",true);
			GameTools.SetPicUISprite(spr_font_Present,"by_bbsure_btn_send",true);
			GameTools.SetPicUISprite(spr_font_EquipGunSeat,"by_bbsure_btn_zb",true);
			GameTools.SetPicUISprite(spr_font_Use,"by_bbsure_btn_sy",true);
			GameTools.SetPicUISprite(spr_font_Decompose,"by_bbsure_btn_fj",true);
		}

	}
}
