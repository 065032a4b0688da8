/*
 * Shows a multi-count drop as the main item plus up to five extra copies scattered around it, all
 * using one key and effect prefab. The extras are built hidden in SetDropPropInfo and shown once
 * the base state machine reaches PROP_NORMAL. They are sent toward the target through the
 * SubMoveTarget hook, which does nothing here, so subclasses supply the flight. Destroy is
 * deferred: it switches to SOON_DESTROY, and Update later releases the extras, their lights and
 * finally the main item.
 */
using System;
using System.Collections.Generic;
using Happy_BuYu.GlobalVO;
using UnityEngine;
namespace Happy_BuYu.Game
{
	public class BY_MultiItem : BY_Item
	{
		private List<GameObject> m_lisDropPropObjects = new List<GameObject>();
		/// <summary>
		/// Filled only for own drops, one light per extra copy.
		/// </summary>
		private List<GameObject> m_lisLight = new List<GameObject>();
		
		protected int m_iMaxShowItem = 5;
		protected int m_iRangeRadius = 100;
		
		/// <summary>
		/// Update calls spent in SOON_DESTROY before RealyDestroy runs.
		/// </summary>
		protected int m_iDelayDestroyTime = 7;
		private bool m_bAlreadyActive = false;
		private int m_iCurSoonDestroyIndex = 0;
		
		public BY_MultiItem()
		{
			
		}
		
		public override void SetDropPropInfo(PropGeneralInfo generalInfo, Vector3 vAimPos, GameObject parent)
		{
			base.SetDropPropInfo(generalInfo,vAimPos, parent);
			m_propFlayType = BY_GameGlobalParam.PropFlayClassType.MULTI_ITEM_FLAY;
			
			m_bAlreadyActive = false;
			m_lisDropPropObjects.Clear();
			m_iCurSoonDestroyIndex = 0;
			
			// One copy is the main object, so extras are iPropNum-1 capped at m_iMaxShowItem: 3
			// gives 2 extras, 10 gives 5, and 1 or less gives none.
			int iShowNum = generalInfo.iPropNum-1;
			if(iShowNum > m_iMaxShowItem)
				iShowNum = m_iMaxShowItem;
			
			for (int i = 0; i < iShowNum; i++) 
			{
				// Integer Range excludes the upper bound, so offsets run from -100 to 99 on each
				// axis.
				int iRandomX = UnityEngine.Random.Range(-m_iRangeRadius,m_iRangeRadius);
				int iRandomY = UnityEngine.Random.Range(-m_iRangeRadius,m_iRangeRadius);
				
				GameObject goTemp = BY_GameContain.Instance().GetGameObject(m_key);
				goTemp.transform.parent = m_parent.transform;
				
				UISprite propSp = goTemp.GetComponent<UISprite>();
				
				if (propSp == null)
				{
					propSp = goTemp.transform.Find("prop").GetComponent<UISprite>();
				}
				
				PicLib.SetUISpriteByNum(propSp, GetSpriteName(), true, 0, 0);
				Transform roomFrame = PokerUtil.TransforUtil.GetBone("spr_Bg",goTemp.transform);
				if (roomFrame != null)
				{
					UISprite spr_Bg = roomFrame.GetComponent<UISprite>();
					if (spr_Bg != null)
					{
						if(this is BY_RedGem)
						{
							spr_Bg.gameObject.SetActive(false);
						}
						else if (BY_PropManage.IsAddFrame(m_iPropId))
						{
							spr_Bg.gameObject.SetActive(true);
						}
						else
						{
							spr_Bg.gameObject.SetActive(false);
						}
					}
				}
				
				goTemp.transform.localPosition = m_vAppearPos;
				goTemp.transform.localScale = Vector3.one;
				propSp.alpha = 1.0f;
				
				goTemp.SetActive(true);
				goTemp.transform.localPosition += new Vector3(iRandomX,iRandomY,0);
				
				// Runs after the random offset, so an override can replace the position.
				SubPropInit(goTemp);
				
				if(m_bSelf)
				{
					GameObject goLight = BY_GameContain.Instance().GetGameObject(GetEffectKey());
					goLight.transform.parent = goTemp.transform;
					goLight.transform.localPosition = Vector3.zero;
					goLight.transform.localScale = m_goLightScale;
					
					goLight.SetActive(true);
					m_lisLight.Add(goLight);
				}
				
				m_lisDropPropObjects.Add(goTemp);
				
				// Hidden until Update sees PROP_NORMAL.
				goTemp.SetActive(false);
			}
		}
		
		protected virtual void SubPropInit(GameObject subDropPropObj)
		{
			
		}
		
		protected override void AddShowTween()
		{
			
		}
		
		
		public override void  Update()
		{
			// The base Update has no branch for SOON_DESTROY, so only the countdown below runs in
			// that state.
			base.Update();
			
			if(m_iDropPropStatus == PROP_STATUS.PROP_NORMAL && m_bAlreadyActive == false)
			{
				for (int i = 0; i < m_lisDropPropObjects.Count; i++) 
				{
					m_lisDropPropObjects[i].SetActive(true);
				}
			}
			
			if(m_iDropPropStatus == PROP_STATUS.SOON_DESTROY)
			{
				m_iCurSoonDestroyIndex++;
				if(m_iCurSoonDestroyIndex >= m_iDelayDestroyTime)
				{
					RealyDestroy();
				}
			}
		}
		
		public override void MoveTarget(float fAddDelay)
		{
			m_iDropPropStatus = PROP_STATUS.PROP_MOVE_TARGET;
			for (int i = 0; i < m_lisDropPropObjects.Count; i++) 
			{
				SubMoveTarget(fAddDelay, m_lisDropPropObjects[i]);
				
			}
			// The main object goes last. Subclasses attach the completion callback only to it, so
			// arrival is reported once.
			SubMoveTarget(fAddDelay, m_dropPropObj);
		}
		
		protected virtual void SubMoveTarget(float fAddDelay,GameObject subDropPropObj)
		{
			
		}
		
		public override void Destroy()
		{
			// Replaces BY_Item's immediate release; the real release waits for Update's countdown.
			m_iDropPropStatus = PROP_STATUS.SOON_DESTROY;
			m_iCurSoonDestroyIndex = 0;
		}
		
		/// <summary>
		/// Returns the extras, reset by RestItem, and their lights to the pool. BY_Item.Destroy
		/// then handles the main object and its light.
		/// </summary>
		private void RealyDestroy()
		{
			for (int i = 0; i < m_lisDropPropObjects.Count; i++) 
			{
				RestItem(m_lisDropPropObjects[i]);
				
				m_lisDropPropObjects[i].SetActive(false);
				BY_GameContain.Instance().ReturnGameObject(GetKey(),m_lisDropPropObjects[i], true);
			}
			
			if(m_bSelf)
			{
				for (int i = 0; i < m_lisLight.Count; i++) 
				{
					m_lisLight[i].transform.parent = m_dropPropObj.transform.parent;
					BY_GameContain.Instance().ReturnGameObject(GetEffectKey(),m_lisLight[i], true);
				}
			}
			
			m_lisDropPropObjects.Clear();
			m_lisLight.Clear();
			
			base.Destroy();
		}
	}
}
