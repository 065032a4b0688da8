/*
 * Drives one slot of the bag grid in the UI_Bag screen. InitPropInfo binds the slot's GameObject
 * and fills the public UI-typed fields by reflection. SetShowPropInfo then loads an item into the
 * slot. RealeaseAllObjInfo returns the slot to its empty look. Update is called from outside each
 * frame, because the class is not a MonoBehaviour; it reads the player node and the panel shared
 * through UI_Bag.self to refresh the highlight, count, equipped badge and time limit. InitPropInfo
 * must run before the other methods, because they dereference the sprite fields it binds.
 */
using UnityEngine;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.UITool;

namespace Happy_BuYu.Lobby
{
	public class ObjPropInfo 
	{
		private UI_Bag m_pBackPackCS;

		public GameObject singleObjGoods;
		public UISprite goods_spr;
		public UISprite equip_spr;
		public UILabel goods_num_lab;
		public UISprite new_spr;
		public UISprite timelimit_spr;
		public UILabel lab_limit_time;
		public UISprite spr_bg_noSelect;
		public GameObject spr_bg_Select;

		//处理外部需要用的
		public int m_iIndex;
		/// <summary>
		/// Holds -1 for the red packet coupon, 0 after a reset, and IDs above 2000 are handled as
		/// fish backgrounds.
		/// </summary>
		public int m_iShowGoodsID;
		/// <summary>
		/// Nonzero means the item has a UUID; Update uses it as the key into m_dicEquipment and
		/// shows no count for it.
		/// </summary>
		public uint m_iShowUUID;
		/// <summary>
		/// Stored in seconds (UpdateTime multiplies it by 1000); 0 means the item has no time
		/// limit.
		/// </summary>
		public int iEndTimeStamp;
		/// <summary>
		/// Looked up lazily from "tm/eff_zhuangbei" by PlayEquipAnim or SetAnimFinish and then
		/// cached.
		/// </summary>
		private GameObject eff_zhuangbei = null;
		private Animation equip_anim;
		
		public ObjPropInfo(UI_Bag pPack)
		{
			m_pBackPackCS = pPack;
		}
		
		/// <summary>
		/// While true, Update stops after syncing the panel's equipped badge, and SetAnimFinish
		/// does nothing.
		/// </summary>
		public bool m_bNullProp = true;
		public int select_state = -1;//选中状态，先是null-0,然后0-1，然后在1-0

		/// <summary>
		/// Only the two flags and the visible child groups change; IDs and bound sprites keep their
		/// values for reuse.
		/// </summary>
		public void RealeaseAllObjInfo()
		{
			m_bNullProp = true;
			select_state = -1;
			if(singleObjGoods != null)
			{
				singleObjGoods.transform.FindChild("tm").gameObject.SetActive(false);
				singleObjGoods.transform.FindChild("spr_empty").gameObject.SetActive(true);
			}
		}

		/// <summary>
		/// The slot must have children "tm", "spr_empty" and "tm/spr_bg_Select", because FindChild
		/// results are dereferenced directly.
		/// </summary>
		public void InitPropInfo(GameObject go, int iIndex)
		{
			go.transform.FindChild("tm").gameObject.SetActive(true);
			go.transform.FindChild("spr_empty").gameObject.SetActive(false);
			
			spr_bg_Select = go.transform.FindChild("tm/spr_bg_Select").gameObject;

			singleObjGoods = go;
			m_iIndex = iIndex;
			// Renames the slot after its index, so index 3 becomes "3".
			singleObjGoods.name = System.Convert.ToString(m_iIndex);

			// Passing true also collects inactive children, so sprites that are currently hidden
			// still get bound.
			Component[] comps = singleObjGoods.GetComponentsInChildren<Component>(true);
			System.Reflection.FieldInfo[] infos = this.GetType().GetFields();
			for (int k = 0; k < infos.Length; k++)
			{
				// Only fields whose type name starts with "UI" are bound, so GameObject fields are
				// skipped; that is why spr_bg_Select is assigned by hand above.
				if (infos[k].FieldType.Name.Substring(0,2) != "UI")
					continue;
				for (int i = 0; i < comps.Length; i++)
				{
					// A child binds only if both its name equals the field name and its exact type
					// matches; for example, field goods_spr takes the UISprite on the child named
					// "goods_spr", and the first match wins.
					if (infos[k].Name == comps[i].name && infos[k].FieldType == comps[i].GetType())
					{
						infos[k].SetValue(this, comps[i]);
						break;
					}
				}
			}

			// Must follow the binding loop, because HidePropSomeInfo dereferences the bound
			// sprites.
			HidePropSomeInfo();
			LabReadMoreFormLib();
			select_state = 0;
		}

		public void SetShowPropInfo(int iGoodsID, uint iUUID, int iEndTimeStamp)
		{
			m_bNullProp = false;
			if (singleObjGoods != null)
			{
				singleObjGoods.transform.FindChild("tm").gameObject.SetActive(true);
				singleObjGoods.transform.FindChild("spr_empty").gameObject.SetActive(false);
			}
			// Sets only the ID and icon, then returns; Update's -1 branch handles count, equip and
			// time for this case.
			if(iGoodsID == -1)//红包卷
			{
				m_iShowGoodsID = iGoodsID;
				PicLib.SetUISpriteByNum(goods_spr, "by_jlhb_hb");
				goods_spr.gameObject.SetActive(true);
				return;
			}
			// Hides the icons and zeroes both IDs so nothing from the slot's previous item
			// remains; both IDs are set again further down.
			ResetPropInfo();
			//先找到后台的道具模板
			goods_spr.gameObject.SetActive(true);
			GameTools.SetGoodsIconUISprite(goods_spr, iGoodsID);
			// Box icons replace the generic goods icon with the sprite named "prop_" plus the ID.
			if (BY_PropManage.IsBox(iGoodsID))//宝箱
			{
				GameTools.SetPicUISprite(goods_spr, "prop_" + iGoodsID, false);
			}

			// The else branch restores the default position and scale, which is needed because
			// slots are reused and a transform keeps earlier tweaks.
			if (iGoodsID == 350 || iGoodsID == 351 || iGoodsID == 352 || iGoodsID == 353)//分享月卡
			{
				goods_spr.transform.localPosition = Sdk.Tools.GetVector3(2, -2, 0);
				goods_spr.transform.localScale = Vector3.one * 0.9f;
			}
			else if (iGoodsID == 354)//VIP月卡
			{
				goods_spr.transform.localPosition = Sdk.Tools.GetVector3(5, 1, 0);
				goods_spr.transform.localScale = Vector3.one;
			}
			else
			{
				goods_spr.transform.localPosition = Sdk.Tools.GetVector3(0, 1, 0);
				goods_spr.transform.localScale = Vector3.one;
			}
			
			
			// The "new" badge uses one PlayerPrefs key per item and user; writing 2 marks the item
			// as seen, so the badge appears only the first time. Guns with a UUID are keyed by
			// UUID; the others are keyed by goods ID.
			if(iGoodsID > 2000)//鱼背景
			{
                if(PlayerPrefs.GetInt("BY_newFishBg_" + iGoodsID + "_" + BY_GlobalData.m_iUserId) != 2)
                {
                    new_spr.gameObject.SetActive(true);
                    PlayerPrefs.SetInt("BY_newFishBg_" + iGoodsID + "_" + BY_GlobalData.m_iUserId, 2);
                    PlayerPrefs.Save();
                }
			}
			else if(iUUID != 0)//炮台
			{
				if(PlayerPrefs.GetInt("BY_newGun_" + iUUID + "_" + BY_GlobalData.m_iUserId) != 2)
				{
					new_spr.gameObject.SetActive(true);
					PlayerPrefs.SetInt("BY_newGun_" + iUUID + "_" + BY_GlobalData.m_iUserId, 2);
					PlayerPrefs.Save();
				}
			}
			else if (BY_PropManage.GetPropDes(iGoodsID).iPropType == PropDescription.PropType.Type_Gun)//没有uuid，就是888炮台
			{
				if(PlayerPrefs.GetInt("BY_newGunSeat_" + iGoodsID + "_" + BY_GlobalData.m_iUserId) != 2)
				{
					new_spr.gameObject.SetActive(true);
					PlayerPrefs.SetInt("BY_newGunSeat_" + iGoodsID + "_" + BY_GlobalData.m_iUserId, 2);
					PlayerPrefs.Save();
				}
			}

			m_iShowGoodsID = iGoodsID;
			m_iShowUUID = iUUID;

			// ID 51 gets a fixed 114x114 size; every other icon is sized to its sprite.
			if (iGoodsID == 51)
			{
				goods_spr.SetDimensions(114, 114);
			}
			else
			{
				goods_spr.MakePixelPerfect();
			}
			// m_bNullProp is already false here, so this call really does stop any running equip
			// effect.
			SetAnimFinish();
			this.iEndTimeStamp = iEndTimeStamp;
			// Hidden here; UpdateTime shows it again on the next Update if iEndTimeStamp is
			// nonzero.
			timelimit_spr.gameObject.SetActive(false);
			select_state = 0;

		}
		
		public void ResetPropInfo()
		{
			HidePropSomeInfo();
			m_iShowGoodsID = 0;
			m_iShowUUID = 0;
		}

		private void HidePropSomeInfo()
		{
			goods_spr.gameObject.SetActive(false);
			equip_spr.gameObject.SetActive(false);
			new_spr.gameObject.SetActive(false);
		}

		//处理接口
		public void Update()
		{
			// Runs before the empty-slot check, so the panel's equipped badge follows the selected
			// slot even when that slot is empty.
			if (UI_Bag.self.selectObjPropInfo != null && this == UI_Bag.self.selectObjPropInfo && UI_Bag.self.objSelectPropInfo != null && UI_Bag.self.objSelectPropInfo.spr_haveEquip_r != null)
			{
				UI_Bag.self.objSelectPropInfo.spr_haveEquip_r.gameObject.SetActive(IsEquip());
			}
			if (this.m_bNullProp)
				return;
			if (select_state == -1) return;
			if (select_state == 0)//直接idle
			{
				spr_bg_Select.gameObject.SetActive(false);
			}
			else if (select_state == 1)//直接显示
			{
				spr_bg_Select.gameObject.SetActive(true);
			}

			if(m_iShowGoodsID == -1)//红包卷
			{
				goods_num_lab.text = string.Empty;
				UpdateTime();
				equip_spr.gameObject.SetActive(false);
				timelimit_spr.gameObject.SetActive(false);
				return;
			}

			// Zero means ResetPropInfo has cleared the slot, so nothing more is drawn.
			if(m_iShowGoodsID == 0) return;

			BY_LbPlayerNode pLbPlayerNode = PokerCommon.Util.GDUtil.myPlay as BY_LbPlayerNode;
			if(pLbPlayerNode == null) return;

			int iGoodsCount = pLbPlayerNode.GetPropNum(m_iShowGoodsID);//剩余数量
			// When none of these hold (for example, a consumable whose count drops to 0), the slot
			// is reset, and later frames return at the ID 0 check.
			if (iGoodsCount > 0 || m_iShowUUID > 0 || m_iShowGoodsID > 2000)//uuid不为0说明是还在持有的炮台
			{
				if(m_iShowUUID == 0)//说明没有uuid，有uuid的道具不用显示数量
				{
					if(iGoodsCount <= 0){//鱼背景死亡后继续显示（需求对策）
						goods_num_lab.text = string.Empty;
					}else{
						goods_num_lab.text = System.Convert.ToString(iGoodsCount);
					}
					// The && binds tighter than ||, so this reads (fish background AND equipped
					// background) OR (ID equals the equipped gun seat).
					if(m_iShowGoodsID > 2000 && m_iShowGoodsID == pLbPlayerNode.GetEquipFishSceneBgNum() || m_iShowGoodsID == pLbPlayerNode.m_iEquipGunSeatId)//装备的鱼背景
					{
						// The equip animation fires only when the badge goes from hidden to shown,
						// the panel shows this same ID, and the panel has isPlayEquipAnim set.
						if(!equip_spr.gameObject.activeSelf && UI_Bag.self.objSelectPropInfo != null && (UI_Bag.self.objSelectPropInfo).m_iSelectPropID == m_iShowGoodsID && (UI_Bag.self.objSelectPropInfo).isPlayEquipAnim)
						{
							SetAnimFinish();
							PlayEquipAnim();
						}
						equip_spr.gameObject.SetActive(true);
					}
					else
					{
						equip_spr.gameObject.SetActive(false);
					}
				}
				else//带uuid的道具
				{
					// The dictionary indexer needs m_iShowUUID to be present in m_dicEquipment.
					EquipmentInfoDef tmpEquip = pLbPlayerNode.m_dicEquipment[m_iShowUUID];
					if((m_iShowGoodsID > 2000 && m_iShowGoodsID != pLbPlayerNode.GetEquipFishSceneBgNum()) || tmpEquip.iIsEquiped == 0)
					{
						equip_spr.gameObject.SetActive(false);
					}
					else
					{
						if(!equip_spr.gameObject.activeSelf && UI_Bag.self.objSelectPropInfo != null && (UI_Bag.self.objSelectPropInfo).m_iSelectPropID == m_iShowGoodsID && (UI_Bag.self.objSelectPropInfo).isPlayEquipAnim)
						{
							SetAnimFinish();
							PlayEquipAnim();
						}
						equip_spr.gameObject.SetActive(true);
					}
					goods_num_lab.text = string.Empty;
				}
				UpdateTime();
			}
			else
			{
				ResetPropInfo();
			}
		}

		/// <summary>
		/// 更新时间
		/// </summary>
		public void UpdateTime()
		{
			// A zero timestamp hides both this slot's timer and, if this slot is selected, the
			// panel's timer.
			if (iEndTimeStamp == 0)
			{
				timelimit_spr.gameObject.SetActive(false);
				if (select_state == 1 && UI_Bag.self.objSelectPropInfo != null && UI_Bag.self.objSelectPropInfo.spr_timelimit_r != null)
				{
					UI_Bag.self.objSelectPropInfo.spr_timelimit_r.gameObject.SetActive(false);
				}
				return;
			}
			timelimit_spr.gameObject.SetActive(true);
			// The GameObject stays active while the sprite stops rendering, so IsShowTime still
			// returns true while the new badge covers the timer.
			timelimit_spr.enabled = !new_spr.gameObject.activeSelf; //如果是最新，则隐藏
			// The 1000L makes the product a long, so large second counts such as 1,700,000,000 do
			// not overflow int when converted to milliseconds.
			long leftTime = Sdk.Tools.JavaTimeToUnityTime(iEndTimeStamp * 1000L) - BY_GlobalData.GetServerTime();//剩余时间
			if(leftTime <= 0)
			{
				lab_limit_time.text = TextLib.GetText("alert_012");
			}
			else if(leftTime <= 3600000)
			{
				lab_limit_time.text = "1" + TextLib.GetText("alert_579");
			}
			else if(leftTime < 86400000)
			{
				// Hours are floored: 5,400,000 ms (1.5 h) shows 1, and 23.9 h shows 23.
				lab_limit_time.text = (leftTime/(3600*1000)).ToString() + TextLib.GetText("alert_579");
			}
			else
			{
				// Days are floored and passed as the format argument, so 2.5 days shows 2.
				lab_limit_time.text = TextLib.GetText("alert_305", leftTime / (86400 * 1000));
			}

			// Only the selected slot itself writes to the panel's time label.
			if(UI_Bag.self.selectObjPropInfo != null && UI_Bag.self.selectObjPropInfo == this && UI_Bag.self.objSelectPropInfo != null && UI_Bag.self.objSelectPropInfo.spr_timelimit_r != null)//如果选中且是时限道具，刷新右侧的时间显示
			{
				UI_Bag.self.objSelectPropInfo.spr_timelimit_r.gameObject.SetActive(timelimit_spr.gameObject.activeSelf);
				UI_Bag.self.objSelectPropInfo.lab_limit_time_r.text = this.GetTimeStr();
			}
		}

		/// <summary>
		/// Needs singleObjGoods and equip_spr from InitPropInfo; the effect and Animation are
		/// cached after the first lookup.
		/// </summary>
		public void PlayEquipAnim()
		{
			if(eff_zhuangbei == null)
			{
				eff_zhuangbei = singleObjGoods.transform.FindChild("tm/eff_zhuangbei").gameObject;
			}
			if(equip_anim == null)
			{
				equip_anim = equip_spr.GetComponent<Animation>();
			}
			eff_zhuangbei.SetActive(true);
			equip_anim.enabled = true;
		}
		
		public void SetAnimFinish()
		{
			if(m_bNullProp) return;

			if (eff_zhuangbei == null)
			{
				eff_zhuangbei = singleObjGoods.transform.FindChild("tm/eff_zhuangbei").gameObject;
			}
			if(equip_anim == null)
			{
				equip_anim = equip_spr.GetComponent<Animation>();
			}
			eff_zhuangbei.SetActive(false);
			equip_anim.enabled = false;
		}


		/// <summary>
		/// 获得数量显示
		/// </summary>
		/// <returns></returns>
		public string GetGoodsAmountStr()
		{
			// A blank label (UUID items, or a fish background at count 0) is reported as "1"; the
			// red packet returns blank, which hides the panel's amount label.
			if (m_iShowGoodsID == -1)
				return string.Empty;
			string str = goods_num_lab.text;
			if (string.IsNullOrEmpty(str))
				str = "1";
			return str;
		}

		/// <summary>
		/// This getter and the next three read visibility set by Update and SetShowPropInfo, so
		/// they lag until Update has run.
		/// </summary>
		public bool IsShowTime()
		{
			return timelimit_spr.gameObject.activeSelf;
		}

		public string GetTimeStr()
		{
			return lab_limit_time.text;
		}

		public bool IsEquip()
		{
			return equip_spr.gameObject.activeSelf;
		}

		public bool IsNew()
		{
			return new_spr.gameObject.activeSelf;
		}

		/// <summary>
		/// Only when isReadFromLib is set is the time-limit sprite swapped to the library image.
		/// </summary>
		private void LabReadMoreFormLib()
		{
			if (!BY_BasePanel.isReadFromLib)
				return;
			GameTools.SetPicUISprite(timelimit_spr, "by_bb_xs");
		}


	}
}
