/*
 * Fills the bag's detail panel for the selected slot and picks which action buttons it shows.
 * InitSelectPropInfo binds the UI fields by reflection, the same way ObjPropInfo does, and records
 * three button positions in UI_Bag.m_vecBtnPos. On each selection, SetSelectPropInfo takes the ID,
 * UUID and icon from UI_Bag, copies amount, new and equipped state from the given ObjPropInfo,
 * lays out the labels, and calls SelectProp. SelectProp writes name and description and arranges
 * buttons by item category. ObjPropInfo.Update in turn reads m_iSelectPropID and isPlayEquipAnim
 * and writes this panel's badge and time sprites.
 */
using UnityEngine;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.UITool;
using PokerCommon.Music;
using PokerCommon.Util;

namespace Happy_BuYu.Lobby
{
	public class ObjSelectPropInfo 
	{
		private UI_Bag m_pBackPackCS;

		public GameObject singleObjSelectPropInfo;
		public UIButton BtnSell;
		public UIButton BtnEquip;
		public UIButton BtnUnEquip;
		public UIButton BtnPresent;
		public UIButton BtnEquipGunSeat;
		public UIButton BtnUse;
		public UIButton BtnDecompose;
		public UISprite spr_font_Sell;
		public UISprite spr_font_Equip;
		public UISprite spr_font_UnEquip;
		public UISprite spr_font_Present;
		public UISprite spr_font_EquipGunSeat;
		public UISprite spr_font_Use;
		public UISprite spr_font_Decompose;

		/// <summary>
		/// Its type name starts with "UI", so the reflection loop examines it, but no component has
		/// an array type, so it keeps this array.
		/// </summary>
		public UIButton[] btn_B_Arr = new UIButton[5];

		public UILabel goods_name_lab;
		public UILabel goods_des_lab;
		public UISprite select_prop_spr;

		public UILabel lab_amount_r;
		public UILabel lab_amountNumber_r;
		public UILabel lab_price_r;
		public UILabel lab_priceNumber_r;
		public UISprite spr_priceicon_r;
		
		/// <summary>
		/// Refreshed on each SetSelectPropInfo and fetched lazily in SelectProp; CheckIsHaveGive
		/// needs it to be set already.
		/// </summary>
		private BY_LbPlayerNode pLBPlayerNode;
		private string selectIconName = string.Empty;

		//外部需要用的
		public int m_iSelectPropID;
		public uint m_iSelectUUID;
		/// <summary>
		/// Cleared on every selection; ObjPropInfo.Update plays the equip animation only while it
		/// is true.
		/// </summary>
		public bool isPlayEquipAnim;
		private ObjPropInfo propInfo;
		public UISprite spr_timelimit_r;
		public UILabel lab_limit_time_r;
		public UISprite spr_new_r;
		public UISprite spr_haveEquip_r;
		public UILabel lab_haveEquip;

		
		public ObjSelectPropInfo(UI_Bag pPack)
		{
			m_pBackPackCS = pPack;
		}

		/// <summary>
		/// Static, so it is shared by all instances; SetSelectPropInfo resets it to -1 after each
		/// selection.
		/// </summary>
		static int sendEquipFishBgNum = -1;//记录点击装备的鱼背景
		/// <summary>
		/// Binds UIButton, UISprite and UILabel fields to children with the same name and exact
		/// type; the GameObject field is skipped by the "UI" prefix test.
		/// </summary>
		public void InitSelectPropInfo(GameObject go)
		{
			singleObjSelectPropInfo = go;
			
			Component[] comps = singleObjSelectPropInfo.GetComponentsInChildren<Component>(true);
			System.Reflection.FieldInfo[] infos = this.GetType().GetFields();
			for (int k = 0; k < infos.Length; k++)
			{
				if (infos[k].FieldType.Name.Substring(0,2) != "UI")
					continue;
				for (int i = 0; i < comps.Length; i++)
				{
					if (infos[k].Name == comps[i].name && infos[k].FieldType == comps[i].GetType())
					{
						infos[k].SetValue(this, comps[i]);
						break;
					}
				}
			}
			//保存位置
			UI_Bag.m_vecBtnPos[0] = BtnEquip.gameObject.transform.localPosition;
			// Slot 0 is the Equip button's authored position, 1 is Present and 2 is Sell; these
			// are captured before SelectProp moves any button, and SelectProp reuses them and
			// their midpoints for every layout.
			UI_Bag.m_vecBtnPos[1] = BtnPresent.gameObject.transform.localPosition;
			UI_Bag.m_vecBtnPos[2] = BtnSell.gameObject.transform.localPosition;

			LabReadMoreFormLib();
		}
		
		
		public void SetSelectPropInfo(ObjPropInfo propInfo)
		{
			pLBPlayerNode = GDUtil.myPlay as BY_LbPlayerNode;
			isPlayEquipAnim = false;

			// UI_Bag must have its selection set before this call, since the ID and UUID come from
			// it and not from propInfo.
			m_iSelectPropID = UI_Bag.self.GetSelectPropID();
			m_iSelectUUID = UI_Bag.self.GetSelectUUID();
			selectIconName = UI_Bag.selectIconName;
			this.propInfo = propInfo;

			//数量位置调整, 不显示lab就设为空
			string str = (propInfo).GetGoodsAmountStr();
			lab_amount_r.gameObject.SetActive(!string.IsNullOrEmpty(str));
			lab_amountNumber_r.text = str;
			// Places the number at an x equal to the label's width; for example, a label 60 wide
			// puts the number at x 60.
			lab_amountNumber_r.transform.localPosition = new Vector3(lab_amount_r.width, lab_amountNumber_r.transform.localPosition.y, lab_amountNumber_r.transform.localPosition.z);
			
			spr_new_r.gameObject.SetActive((propInfo).IsNew());//是否new
			spr_haveEquip_r.gameObject.SetActive((propInfo).IsEquip());//是否装备中

			// A price of 0 hides the price label, though the number text is still written.
			int price = BY_PropManage.GetPropSellPrice(m_iSelectPropID);
			lab_price_r.gameObject.SetActive(price > 0);
			lab_priceNumber_r.text = price.ToString();
			// The icon goes at the label width and the number after both; for example, label 50
			// and icon 24 put the number at x 74.
			spr_priceicon_r.transform.localPosition = new Vector3(lab_price_r.width, spr_priceicon_r.transform.localPosition.y, spr_priceicon_r.transform.localPosition.z);
			lab_priceNumber_r.transform.localPosition = new Vector3(lab_price_r.width + spr_priceicon_r.width, lab_priceNumber_r.transform.localPosition.y, lab_priceNumber_r.transform.localPosition.z);

			// Hiding here matters because SelectProp can return false before its own hide, which
			// leaves every button hidden.
			HideChoosePropShowInfo();
			//设置操作按钮
			SelectProp();

			sendEquipFishBgNum = -1;
		}
				
		private void HideChoosePropShowInfo()
		{
			BtnSell.gameObject.SetActive(false);
			BtnEquip.gameObject.SetActive(false);
			BtnUnEquip.gameObject.SetActive(false);
			BtnPresent.gameObject.SetActive(false);
			BtnEquipGunSeat.gameObject.SetActive(false);
			BtnUse.gameObject.SetActive(false);
			BtnDecompose.gameObject.SetActive(false);
		}

		/// <summary>
		/// Returns false when the item is no longer held (count below 1, no UUID, ID 2000 or less);
		/// otherwise it fills the texts and buttons and returns true.
		/// </summary>
		public bool SelectProp()
		{
			if (pLBPlayerNode == null)
			{
				pLBPlayerNode = GDUtil.myPlay as BY_LbPlayerNode;
			}

			int goodsID = m_iSelectPropID;
			uint uuid = m_iSelectUUID;

			int goodsCount = pLBPlayerNode.GetPropNum(goodsID);
			if (goodsCount < 1 && uuid == 0 && goodsID <= 2000)
				return false;
			HideChoosePropShowInfo();
			
			//设置商品信息
			PicLib.SetUISpriteByNum(select_prop_spr, selectIconName, false);
			if (uuid == 0 && goodsID <= 2000)//勋章、消耗品
			{
				PropDescription info = BY_PropManage.GetPropDes(goodsID);
				if (info != null)
				{
					goods_name_lab.text = info.GetPropName();
					goods_des_lab.text = info.GetNoteByIndex(1);
				}
				MusicManage.PlayMusicByNum("by_equiped_medal");
			}
			else//炮台或鱼背景
			{
				string name = string.Empty;
				string des = string.Empty;
				int endTime = 0;
				long leftTime = 0;
				if (goodsID > 2000)//鱼背景
				{
					SpecialGroundAttribute pCS = BY_SpecialGroundProfiles.GetGroundBaseAtt(goodsID);
					if (pCS != null)
					{
						name = pCS.GetName();
						des = pCS.GetInfo();
						EquipmentInfoDef pInfo = pLBPlayerNode.GetFishBgById(goodsID);
						// GetFishBgById must return an entry here, because its iEndTimeStamp is
						// read directly.
						endTime = pInfo.iEndTimeStamp;
						leftTime = Sdk.Tools.JavaTimeToUnityTime(pInfo.iEndTimeStamp * 1000L) - BY_GlobalData.GetServerTime();
					}
				}
				else//炮台
				{
					SpecialGunAttribute pCS = BY_SpecialGunProfiles.GetEquipmentBaseAtt(goodsID);
					if (pCS != null)
					{
						name = pCS.GetName();
						des = pCS.GetInfo();
						EquipmentInfoDef pInfo = UI_Bag.self.GetEquipById(goodsID);
						endTime = pInfo.iEndTimeStamp;
						leftTime = Sdk.Tools.JavaTimeToUnityTime(endTime * 1000L) - BY_GlobalData.GetServerTime();//剩余时间
					}
				}
				goods_name_lab.text = name;
				// The time text uses the same thresholds as ObjPropInfo.UpdateTime (expired, up to
				// one hour, under one day, days) but is appended to the description after the
				// alert_553 text.
				if (endTime == 0)//配置表中的永久道具
				{
					goods_des_lab.text = des;
				}
				else//时限道具
				{
					if (leftTime <= 0)
					{
						goods_des_lab.text = des + "\n" + TextLib.GetText("alert_012");//已过期
					}
					else if (leftTime <= 3600000)
					{
						goods_des_lab.text = des + "\n" + TextLib.GetText("alert_553") + 1 + TextLib.GetText("alert_579");
					}
					else if (leftTime < 86400000)
					{
						// When not reading from the library, the character 时 in the formatted time
						// is replaced by the alert_579 text.
						if (!BY_BasePanel.isReadFromLib)
						{
							string timeStr = Sdk.Tools.getTimeStr3(leftTime, 1).Replace("时", TextLib.GetText("alert_579"));
							goods_des_lab.text = des + "\n" + TextLib.GetText("alert_553") + timeStr;
						}
						else
						{
							string timeStr = Sdk.Tools.getTimeStr3(leftTime, 1);
							goods_des_lab.text = des + "\n" + TextLib.GetText("alert_553") + timeStr;
						}
					}
					else
					{
						string timeStr = Sdk.Tools.getTimeStr3(leftTime, 0);
						goods_des_lab.text = des + "\n" + TextLib.GetText("alert_553") + timeStr;
					}
				}
				MusicManage.PlayMusicByNum("by_equiped_medal");
			}
			//设置操作按钮
			if (goodsID > 2000)//鱼背景
			{
				// Fish backgrounds show a single toggle at slot 1: Unequip if this background is
				// equipped, Equip otherwise.
				if(pLBPlayerNode.GetEquipFishSceneBgNum() == goodsID){
					BtnUnEquip.gameObject.SetActive(true);
					BtnUnEquip.gameObject.transform.localPosition = UI_Bag.m_vecBtnPos[1];
				}else{
					BtnEquip.gameObject.SetActive(true);
					BtnEquip.gameObject.transform.localPosition = UI_Bag.m_vecBtnPos[1];
				}
			}
			else if (m_iSelectUUID == 0 && BY_PropManage.GetPropDes(m_iSelectPropID).iPropType == PropDescription.PropType.Type_Gun)//炮台，后端没有uuid
			{
				// ID 609 gets only the equip toggle at slot 1; other guns without a UUID get
				// Present at 1, the toggle at 0 and Sell at 2.
				if (m_iSelectPropID == 609)//金钻10秒炮台
				{
					if(pLBPlayerNode.m_iEquipGunSeatId == m_iSelectPropID)
					{
						BtnUnEquip.gameObject.SetActive(true);
						BtnUnEquip.gameObject.transform.localPosition = UI_Bag.m_vecBtnPos[1];
					}
					else
					{
						BtnEquipGunSeat.gameObject.SetActive(true);
						BtnEquipGunSeat.gameObject.transform.localPosition = UI_Bag.m_vecBtnPos[1];
					}
					//装备
				}
				else
				{
					BtnPresent.gameObject.SetActive(true);
					BtnPresent.gameObject.transform.localPosition = UI_Bag.m_vecBtnPos[1];
					//赠送
					if(pLBPlayerNode.m_iEquipGunSeatId == m_iSelectPropID)
					{
						BtnUnEquip.gameObject.SetActive(true);
						BtnUnEquip.gameObject.transform.localPosition = UI_Bag.m_vecBtnPos[0];
					}
					else
					{
						BtnEquipGunSeat.gameObject.SetActive(true);
						BtnEquipGunSeat.gameObject.transform.localPosition = UI_Bag.m_vecBtnPos[0];
						//装备
					}
					//装备、赠送、出售
					BtnSell.gameObject.SetActive(true);
					BtnSell.gameObject.transform.localPosition = UI_Bag.m_vecBtnPos[2];
					//出售
				}
			}
			else if (m_iSelectUUID != 0)//带uuid的道具
			{
				// A UUID item that is already equipped shows no buttons at all.
				if (!pLBPlayerNode.IsEquiped(uuid))
				{
					BtnEquip.gameObject.SetActive(true);
					BtnEquip.gameObject.transform.localPosition = UI_Bag.m_vecBtnPos[1];
					//装备
				}
			}
			else if (BY_PropManage.GetPropDes(m_iSelectPropID).iPropType == PropDescription.PropType.Type_ForgeMaterial)
			{
				BtnUse.gameObject.SetActive(true);
				BtnUse.gameObject.transform.localPosition = UI_Bag.m_vecBtnPos[2];
				//合成
				BtnDecompose.gameObject.SetActive(true);
				BtnDecompose.gameObject.transform.localPosition = UI_Bag.m_vecBtnPos[0];
				//拆分
				BtnPresent.gameObject.SetActive(true);
				BtnPresent.gameObject.transform.localPosition = UI_Bag.m_vecBtnPos[1];
				//赠送
			}
			else if (BY_PropManage.GetPropDes(m_iSelectPropID).iPropType == PropDescription.PropType.Type_CrystalEssence)
			{
				BtnUse.gameObject.SetActive(true);
				// Midpoints center two buttons between three slots; for example, slots at x -200,
				// 0 and 200 put Use at 100 and Present at -100.
				BtnUse.gameObject.transform.localPosition = (UI_Bag.m_vecBtnPos[1] + UI_Bag.m_vecBtnPos[2])/2;
				//使用
				BtnPresent.gameObject.SetActive(true);
				BtnPresent.gameObject.transform.localPosition = (UI_Bag.m_vecBtnPos[0] + UI_Bag.m_vecBtnPos[1])/2;
				//赠送
			}
			else if (BY_PropManage.GetPropDes(m_iSelectPropID).iPropType == PropDescription.PropType.Type_Resource)
			{
				// ID 51 shows only Use and ID 368 shows no button; other resources show Present.
				// Types not listed in this chain also show no buttons.
				if (m_iSelectPropID == 51)//体力
				{
					BtnUse.gameObject.SetActive(true);
					BtnUse.gameObject.transform.localPosition = UI_Bag.m_vecBtnPos[1];
					//使用
				}
				else if (m_iSelectPropID == 368)//宙斯
				{}
				else
				{
					BtnPresent.gameObject.SetActive(true);
					BtnPresent.gameObject.transform.localPosition = UI_Bag.m_vecBtnPos[1];
					//赠送
				}
			}
			else if (BY_PropManage.GetPropDes(m_iSelectPropID).iPropType == PropDescription.PropType.Type_Box)
			{
				// Boxes use the same two-button midpoint layout, with Sell and Present.
				BtnSell.gameObject.SetActive(true);
				BtnSell.gameObject.transform.localPosition = (UI_Bag.m_vecBtnPos[1] + UI_Bag.m_vecBtnPos[2])/2;
				//出售
				BtnPresent.gameObject.SetActive(true);
				BtnPresent.gameObject.transform.localPosition = (UI_Bag.m_vecBtnPos[0] + UI_Bag.m_vecBtnPos[1])/2;
				//赠送
			}
			return true;
		}


		/// <summary>
		/// 赠送
		/// </summary>
		/// <returns></returns>
		public bool CheckIsHaveGive()
		{
			// The block applies only once the present count has reached its maximum, and then only
			// to IDs in havePresentCount_LimitArr; those show an alert with the maximum and return
			// false.
			if (pLBPlayerNode.havePresentCount >= pLBPlayerNode.havePresentCount_max)
			{
				for (int i = 0; i < BY_LbPlayerNode.havePresentCount_LimitArr.Length; i ++)
				{
					if (m_iSelectPropID == BY_LbPlayerNode.havePresentCount_LimitArr[i])
					{
						BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_329", pLBPlayerNode.havePresentCount_max), string.Empty);
						return false;
					}
				}
			}
			return true;
		}


		/// <summary>
		/// Only when isReadFromLib is set are the button captions and labels replaced; Equip and
		/// EquipGunSeat share one sprite name.
		/// </summary>
		private void LabReadMoreFormLib()
		{
			if (!BY_BasePanel.isReadFromLib)
				return;
			GameTools.SetPicUISprite(spr_font_Sell, "by_bb_cs");
			GameTools.SetPicUISprite(spr_font_Equip, "by_bb_zbz");
			GameTools.SetPicUISprite(spr_font_UnEquip, "by_bb_xx");
			GameTools.SetPicUISprite(spr_font_Present, "by_bb_zs");
			GameTools.SetPicUISprite(spr_font_EquipGunSeat, "by_bb_zbz");
			GameTools.SetPicUISprite(spr_font_Use, "by_bb_sy");
			GameTools.SetPicUISprite(spr_font_Decompose, "by_bbsure_btn_fj");

			lab_amount_r.text = TextLib.GetText("alert_618") + ":";
			lab_price_r.text = TextLib.GetText("alert_656") + ":";
			lab_haveEquip.text = TextLib.GetText("alert_643");
		}
	}
}
