/*
 * Tracks the timed props currently in effect and shows them as a row of icons, each with a
 * countdown label and a fill mask. AddMinerProp reuses or creates a Grid_MinerProp slot, applies
 * the prop's effect through BY_GunsightBase, and lays the row out again with SortMinerProp, which
 * returns the slot's position. Remaining time drops either on a 50 ms repeating invoke
 * (time-limited levels, started by StartInvoke) or once per call to ReducePropStep (step-limited
 * levels). At zero the effect is stopped, the goods count is decremented and the emptied slot is
 * cleared and re-sorted. All state lives on the static self set in Awake, and UseProp reads
 * limitType and rateValue when a prop is applied, so StartInvoke should run for the level first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Happy_BuYu.Miner;
using Happy_BuYu;
using Sdk;

public class UI_OperationProp : MonoBehaviour
{
	const string TAG = "UI_OperationProp ";

	public static UI_OperationProp self;
	/// <summary>
	/// Amount taken off validTime on each timer tick; it matches the 0.05 s invoke interval. With
	/// rateValue 1000, validTime is in milliseconds, so a prop worth 10 holds 10000 and expires
	/// after 200 ticks.
	/// </summary>
	const int propCdTime_Change = 50;

	/// <summary>
	/// Template instantiated under this transform for each slot by Grid_MinerProp.Init.
	/// </summary>
	public GameObject clone_Obj;
	/// <summary>
	/// Slots stay in the list after CleanProp with a null propGoods, so AddMinerProp can reuse them
	/// and SortMinerProp moves them to the end.
	/// </summary>
	private List<Grid_MinerProp> list_MinerProp = new List<Grid_MinerProp>();

	private BY_MinerLevelBase.PassLevelLimitType limitType = BY_MinerLevelBase.PassLevelLimitType.PASSTYPE_TIME;
	/// <summary>
	/// 1000 in time-limited levels, so validTime counts milliseconds; 1 otherwise, so validTime
	/// counts steps.
	/// </summary>
	private int rateValue = 1;
	
	void Awake()
	{
		self = this;
	}

	/// <summary>
	/// Returns the first slot's prop that has effect data, the requested effect type and time left.
	/// It returns null when none matches or when there is no instance.
	/// </summary>
	public static BY_MinerPropGoods PropIsUsing(BY_MinerPropGoods.PropEffectType effectType)
	{
		if(self == null)
			return null;
		for(int i = 0;i < self.list_MinerProp.Count;i++)
		{
			BY_MinerPropGoods propGoods = self.list_MinerProp[i].propGoods;
			if(propGoods != null)
			{	
				if(propGoods.m_GoodsEffect != null && propGoods.effectType == effectType && self.list_MinerProp[i].validTime > 0)
					return propGoods;
			}
		}
		return null;
	}

	//手动使用道具
	public static bool UseActiveProp(BY_MinerGoodsBase propGoods)
	{
		if(propGoods == null || self == null)
			return false;
		// The goods must be a BY_MinerPropGoods; any other subtype throws InvalidCastException
		// here.
		BY_MinerPropGoods minerProp = (BY_MinerPropGoods)propGoods;
		// Bombs never take a slot; the result is whatever HandBomb reports.
		if(minerProp.m_GoodsEffect != null && minerProp.effectType == BY_MinerPropGoods.PropEffectType.EFFECTTYPE_BOMB)
		{
			return BY_GunsightBase.GetInstance().HandBomb();
		}
		// An effect of the same type that is still running rejects the use, so the caller keeps
		// the prop.
		if(PropIsUsing(((BY_MinerPropGoods)propGoods).effectType) != null)
			return false;
		AddMinerProp ((BY_MinerPropGoods)propGoods, true);
		return true;
	}

	public static void StopInvoke()
	{
		if(self == null)
			return;
		self.CancelInvoke("InvokeMethod");
	}

	public static void StartInvoke(BY_MinerLevelBase.PassLevelLimitType limitType)
	{
		if(self == null)
			return;
		self.limitType = limitType;
		if(self.limitType == BY_MinerLevelBase.PassLevelLimitType.PASSTYPE_TIME)
		{
			// Cancelling first keeps a second StartInvoke from running two timers. The first call
			// and the interval are both 0.05 s.
			self.CancelInvoke("InvokeMethod");
			self.InvokeRepeating("InvokeMethod", 50 * 0.001f, 50 * 0.001f);
			self.rateValue = 1000;
		}
		else
			self.rateValue = 1;
	}

	/// <summary>
	/// Runs every 0.05 s in time-limited levels. Props with a global cycle are not counted down,
	/// but any slot whose goods count has reached zero is cleared.
	/// </summary>
	void InvokeMethod()
	{
		for(int i = 0;i < self.list_MinerProp.Count;i++)
		{
			BY_MinerPropGoods propGoods = self.list_MinerProp[i].propGoods;
			if(propGoods != null)
			{
				if(self.list_MinerProp[i].validTime > 0 && self.list_MinerProp[i].propGoods.LimitCycle != BY_MinerPropGoods.PropCycleType.CycleType_Global)
				{
					self.list_MinerProp[i].validTime -= propCdTime_Change;
					if( self.list_MinerProp[i].validTime <= 0)
					{
						self.list_MinerProp[i].validTime = 0;
						// AddMinerProp forces the count to 1, so one expiry brings it to 0 and the
						// check below clears the slot on the same tick.
						propGoods.m_GoodsCount--;
						self.list_MinerProp[i].StopEffect();
					}
					self.list_MinerProp[i].RefreshInfo();
				}
				if(propGoods.m_GoodsCount <= 0)
				{
					self.list_MinerProp[i].CleanProp();
					SortMinerProp();
				}

			}
		}
	}

	//每步减少一个道具时间
	public static void ReducePropStep()
	{
		// Needs self to exist. In step levels rateValue is 1, so each call removes exactly one
		// step. For example, a prop with 3 steps expires on the third call.
		if (self.limitType == BY_MinerLevelBase.PassLevelLimitType.PASSTIME_STEP)
		{
			for(int i = 0;i < self.list_MinerProp.Count;i++)
			{
				BY_MinerPropGoods propGoods = self.list_MinerProp[i].propGoods;
				if(propGoods != null)
				{
					if(self.list_MinerProp[i].validTime > 0 && self.list_MinerProp[i].propGoods.LimitCycle != BY_MinerPropGoods.PropCycleType.CycleType_Global)
					{
						self.list_MinerProp[i].validTime--;
						if( self.list_MinerProp[i].validTime <= 0)
						{
							self.list_MinerProp[i].validTime = 0;
							propGoods.m_GoodsCount--;
							self.list_MinerProp[i].StopEffect();
						}
						self.list_MinerProp[i].RefreshInfo();
					}
					if(propGoods.m_GoodsCount <= 0)
					{
						self.list_MinerProp[i].CleanProp();
						SortMinerProp();
					}
				}
			}
		}
	}

	/// <summary>
	/// Takes the first slot that is empty or holds the same goods number or effect type, and
	/// reinitialises it, which restarts its timer. Otherwise it appends a new slot indexed by the
	/// current list count. The goods count is set to 1, so a single expiry consumes the prop.
	/// </summary>
	public static Vector3 AddMinerProp(BY_MinerPropGoods propGoods, bool sort = true)
	{
		if(propGoods == null || self == null)
			return Vector3.zero;
		bool haveSameProp = false;
		for(int i = 0;i < self.list_MinerProp.Count;i++)
		{
			BY_MinerPropGoods obtainGoods = self.list_MinerProp[i].propGoods;
			// The loop stops at the first match, so an empty slot earlier in the list is reused
			// ahead of a later slot of the same type.
			if(obtainGoods == null || obtainGoods.m_GoodsNum == propGoods.m_GoodsNum || obtainGoods.effectType == propGoods.effectType)
			{
				propGoods.m_GoodsCount = 1;
				self.list_MinerProp[i].Init(propGoods);
				self.list_MinerProp[i].UseProp();
				haveSameProp = true;
				break;
			}
		}
		if(!haveSameProp)
		{
			propGoods.m_GoodsCount = 1;
			Grid_MinerProp grid = new Grid_MinerProp(propGoods, self.list_MinerProp.Count);
			grid.UseProp();
			self.list_MinerProp.Add(grid);
		}
		return SortMinerProp(propGoods);
	}

	/// <summary>
	/// Slot objects are hidden by CleanProp rather than destroyed, and the countdown timer is
	/// cancelled with the list.
	/// </summary>
	public static void RemoveAllProp()
	{
		if(self != null)
		{
			for(int i = 0;i < self.list_MinerProp.Count;i++)
			{
				self.list_MinerProp[i].CleanProp();
			}
			self.list_MinerProp.Clear();
			self.CancelInvoke("InvokeMethod");
		}
	}

	public static void CleanAll()
	{
		// Afterwards, static methods that check self return early; ReducePropStep and
		// SortMinerProp do not check it.
		self.list_MinerProp = null;
		self = null;
	}

	/// <summary>
	/// Never returns 0: equal scores give -1.
	/// </summary>
	public static int ComparMinerProp(Grid_MinerProp x, Grid_MinerProp y)
	{
		if(x.GetSortValue() >= y.GetSortValue())
			return -1;
		return 1;
	}

	/// <summary>
	/// An occupied slot scores 10000 - index*1000 and an empty one 0. Index 0 gives 10000 and index
	/// 2 gives 8000, so occupied slots come first in ascending index. From index 10 on, an occupied
	/// slot scores at or below an empty one.
	/// </summary>
	public static int GetSortValue(Grid_MinerProp x)
	{
		int sortType = 0;
		if(x.propGoods != null)
		{
			sortType += 10000;
			sortType -= x.index * 1000;
		}
		return sortType;
	}

	public static Vector3 SortMinerProp(BY_MinerPropGoods propGoods = null)
	{	
		Vector3 showPos = Vector3.zero;
		// OrderByDescending is stable, so slots with equal scores keep their order.
		self.list_MinerProp = self.list_MinerProp.OrderByDescending(a => GetSortValue(a)).ToList();
		for(int i = 0;i < self.list_MinerProp.Count;i++)
		{
			Vector3 pos = Vector3.zero;
			// The row runs right to left from x 420 in steps of 80: slot 0 at 420, slot 1 at 340,
			// slot 2 at 260.
			pos.x = 420 - i * 80;
			pos.y = 280;
			self.list_MinerProp[i].obj_Prop.transform.localPosition = pos;
			if(propGoods != null)
			{
				BY_MinerPropGoods seachGoods = self.list_MinerProp[i].propGoods;
				if(seachGoods != null)
				{
					if(seachGoods.m_GoodsNum == propGoods.m_GoodsNum || seachGoods.effectType == propGoods.effectType)
					{
						// When several slots match, the last one wins. The result stays zero when
						// propGoods is null or nothing matches.
						showPos = pos;
					}
				}
			}
		}
		return showPos;
	}

	public class Grid_MinerProp
	{
		public GameObject obj_Prop;
		public BY_MinerPropGoods propGoods;
		public UISprite spr_icon;
		public UISprite spr_mask;
		public UILabel lab_validTime;
		public int index;
		public float validTime = 0;
		/// <summary>
		/// Set together with validTime in UseProp; their ratio drives the mask fill.
		/// </summary>
		public float maxValidTime = 0;

		public Grid_MinerProp(BY_MinerPropGoods initProp, int index)
		{
			// Init runs before index is assigned, so the view exists before the slot has a
			// position in the order.
			Init(initProp);
			this.index = index;
		}

		public void Init(BY_MinerPropGoods initProp)
		{
			// The view and its children are created and looked up only once and reused by later
			// Init calls on the same slot.
			if(obj_Prop == null)
			{
				obj_Prop = Tools.Instantiate(UI_OperationProp.self.clone_Obj, UI_OperationProp.self.transform
				, Vector3.zero, Vector3.one);
			}
			obj_Prop.SetActive(true);
			propGoods = initProp;
			if(spr_icon == null)
			{
				spr_icon = obj_Prop.transform.FindChild("spr_Icon").GetComponent<UISprite>();
				spr_mask = obj_Prop.transform.FindChild("spr_Mask").GetComponent<UISprite>();
			}
			if(lab_validTime == null)
			{
				lab_validTime = obj_Prop.transform.FindChild("lab_validTime").GetComponent<UILabel>();
				lab_validTime.gameObject.SetActive(false);
			}
			PicLib.SetUISpriteByNum(spr_icon, propGoods.m_GoodsIcon);
			spr_icon.transform.localScale = Vector3.one * 0.53f;
		}

		/// <summary>
		/// Applies the effect only when the goods count is positive and effect data exists. The
		/// duration comes from row 0 of m_GoodsEffect, at the column given by the limitType byte
		/// minus one, scaled by rateValue. For example, a limitType byte of 2 reads column 1.
		/// Effect types not listed here leave validTime unchanged.
		/// </summary>
		public void UseProp()
		{
			if(propGoods.m_GoodsCount > 0 && propGoods.m_GoodsEffect != null)
			{
				if(propGoods.effectType == BY_MinerPropGoods.PropEffectType.EFFECTTYPE_GOLDHOOK)
				{
					BY_GunsightBase.GetInstance().GoldHand();
					validTime = propGoods.m_GoodsEffect[0][((byte)UI_OperationProp.self.limitType) - 1] * UI_OperationProp.self.rateValue;
					maxValidTime = propGoods.m_GoodsEffect[0][((byte)UI_OperationProp.self.limitType) - 1] * UI_OperationProp.self.rateValue;
				}
				else if(propGoods.effectType == BY_MinerPropGoods.PropEffectType.EFFECTTYPE_SIGHTGLASS)
				{
					BY_GunsightBase.GetInstance().aimMirrorHand(true);
					validTime = propGoods.m_GoodsEffect[0][((byte)UI_OperationProp.self.limitType) - 1]* UI_OperationProp.self.rateValue;
					maxValidTime = propGoods.m_GoodsEffect[0][((byte)UI_OperationProp.self.limitType) - 1]* UI_OperationProp.self.rateValue;
				}
			        else if (propGoods.effectType == BY_MinerPropGoods.PropEffectType.EFFECTTYPE_FROZEN)
				{
					BY_GunsightBase.GetInstance().HandleAddFreeze();
					validTime = propGoods.m_GoodsEffect[0][((byte)UI_OperationProp.self.limitType) - 1]* UI_OperationProp.self.rateValue;
					maxValidTime = propGoods.m_GoodsEffect[0][((byte)UI_OperationProp.self.limitType) - 1]* UI_OperationProp.self.rateValue;
				}
				else if (propGoods.effectType == BY_MinerPropGoods.PropEffectType.EFFECTTYPE_BUNGEBEDSTRAWHERB)
				{
					BY_GunsightBase.GetInstance().HandClover();
					// This effect always reads column 0, whatever the limit type.
					validTime = propGoods.m_GoodsEffect[0][0]* UI_OperationProp.self.rateValue;
					maxValidTime = propGoods.m_GoodsEffect[0][0]* UI_OperationProp.self.rateValue;
				}
				else if (propGoods.effectType == BY_MinerPropGoods.PropEffectType.EFFECTTYPE_ADDTIME)
				{
					validTime = propGoods.m_GoodsEffect[0][((byte)UI_OperationProp.self.limitType) - 1]* UI_OperationProp.self.rateValue;
					maxValidTime = propGoods.m_GoodsEffect[0][((byte)UI_OperationProp.self.limitType) - 1]* UI_OperationProp.self.rateValue;
					// The unscaled value is also added to the level's time.
					UI_GoldenMiner.self.AddCurTime(propGoods.m_GoodsEffect[0][((byte)UI_OperationProp.self.limitType) - 1]);
				}
				else if (propGoods.effectType == BY_MinerPropGoods.PropEffectType.EFFECTTYPE_HANDSLOW)
				{
					// These two effects read the column equal to the limitType byte itself, one
					// further along than the others.
					validTime = propGoods.m_GoodsEffect[0][((byte)UI_OperationProp.self.limitType)]* UI_OperationProp.self.rateValue;
					maxValidTime = propGoods.m_GoodsEffect[0][((byte)UI_OperationProp.self.limitType)]* UI_OperationProp.self.rateValue;
					BY_GunsightBase.GetInstance().HandSlowSpeed(propGoods);
				}
				else if (propGoods.effectType == BY_MinerPropGoods.PropEffectType.EFFECTTYPE_QUICKBACK)
				{
					validTime = propGoods.m_GoodsEffect[0][((byte)UI_OperationProp.self.limitType)]* UI_OperationProp.self.rateValue;
					maxValidTime = propGoods.m_GoodsEffect[0][((byte)UI_OperationProp.self.limitType)]* UI_OperationProp.self.rateValue;
					BY_GunsightBase.GetInstance().HandSlowSpeed(propGoods);
				}
				RefreshInfo();
			}
		}

		public void RefreshInfo()
		{
			if(UI_OperationProp.self.limitType == BY_MinerLevelBase.PassLevelLimitType.PASSTYPE_TIME)
			{
				// Milliseconds are shown as whole seconds rounded up: 2950 / 1000 = 2.95 shows
				// "3".
				lab_validTime.text = Mathf.CeilToInt(validTime / UI_OperationProp.self.rateValue) + "";
			}
			else if(UI_OperationProp.self.limitType == BY_MinerLevelBase.PassLevelLimitType.PASSTIME_STEP)
			{
				lab_validTime.text =  validTime + "";
			}
			if(validTime <= 0)
			{
				lab_validTime.gameObject.SetActive(false);
			}
			else
			{
				lab_validTime.gameObject.SetActive(true);
			}
			// The mask is hidden for expired and global-cycle props. Otherwise its fill is the
			// remaining fraction, so 2500 of 10000 fills 0.25.
			if(validTime <= 0 || propGoods.LimitCycle == BY_MinerPropGoods.PropCycleType.CycleType_Global)
			{
				spr_mask.gameObject.SetActive(false);
			}
			else
			{
				spr_mask.fillAmount = validTime / maxValidTime;
				spr_mask.gameObject.SetActive(true);
			}
		}

		public void CleanProp()
		{
			// StopEffect reads propGoods, so it must run before propGoods is nulled.
			StopEffect();
			index = 0;
			propGoods = null;
			if(obj_Prop != null)
			{
				obj_Prop.SetActive(false);
			}
		}

		/// <summary>
		/// Reverses what UseProp applied. The time-add and herb effects have no removal. Both
		/// slow-speed effects share RemoveSlowSpeed, as they share HandSlowSpeed.
		/// </summary>
		public void StopEffect()
		{
			if(propGoods != null && propGoods.m_GoodsEffect != null)
			{
				if(propGoods.effectType == BY_MinerPropGoods.PropEffectType.EFFECTTYPE_GOLDHOOK)
				{
					BY_GunsightBase.GetInstance().RemoveGoldHand();
				}
				else if(propGoods.effectType == BY_MinerPropGoods.PropEffectType.EFFECTTYPE_SIGHTGLASS)
				{
					BY_GunsightBase.GetInstance().RemoveMirrorHand(true);
				}
                                else if (propGoods.effectType == BY_MinerPropGoods.PropEffectType.EFFECTTYPE_FROZEN)
                                {
                                        BY_GunsightBase.GetInstance().RemoveFreeze();
                                }
				else if (propGoods.effectType == BY_MinerPropGoods.PropEffectType.EFFECTTYPE_HANDSLOW)
				{
					BY_GunsightBase.GetInstance().RemoveSlowSpeed();
				}
				else if (propGoods.effectType == BY_MinerPropGoods.PropEffectType.EFFECTTYPE_QUICKBACK)
				{
					BY_GunsightBase.GetInstance().RemoveSlowSpeed();
				}
			}
		}

		/// <summary>
		/// Same score as the static GetSortValue; it is the one ComparMinerProp uses.
		/// </summary>
		public int GetSortValue()
		{
			int sortType = 0;
			if(propGoods != null)
			{
				sortType += 10000;
				sortType -= index * 1000;
			}
			return sortType;
		}
	}
}
