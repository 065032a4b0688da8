/*
 * Drives one dropped prop from spawn to collection. SetDropPropInfo places a pooled object, picks
 * its art and optional light, then hides it. Update then steps a small state machine from
 * DELAY_ADD through PROP_NORMAL to PROP_WAIT_CLICK and PROP_MOVE_TARGET. The item picks itself up
 * once its jump count runs out and flies to the aim position, and DoTweenCallBack announces
 * arrival and releases everything through Destroy. For the local player's own drops, pickup also
 * credits the prop locally and sends a PICKPROP request to the server. Subclasses reshape the show
 * tween, the effect prefab, the sprite name and the flight.
 */
using System;
using System.Collections;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.CustomActivity;
using PokerCommon.Util;
using UnityEngine;

namespace Happy_BuYu.Game
{
	public class BY_Item : BY_PropBase,IMyTweenCallBack
	{
		public const string ITEM_REACH_TARGET = "itemReachTarget";
		public const string GUN_BASE_ADD = "gunBaseAdd";
		
		protected GameObject m_goLight;
		/// <summary>
		/// Shared by all items. It is taken from the first pooled light fetched and then applied to
		/// every later light, so pooled instances keep one scale.
		/// </summary>
		protected static Vector3 m_goLightScale = Vector3.zero;
		/// <summary>
		/// Scale that RestItem leaves an object at before it goes back to the pool.
		/// </summary>
		protected static Vector3 m_globalScale = new Vector3(0.8f,0.8f,0.8f);
		/// <summary>
		/// Added to a gun-base piece's 0.1 starting scale in BY_Porp_GunBase.
		/// </summary>
		protected static Vector3 m_globalGunBaseScale = new Vector3(0.8f,0.8f,0.8f);
		
		/// <summary>
		/// Static, so every SetDropPropInfo call rewrites it for all items: 14 after an own drop is
		/// set up, 7 after another player's.
		/// </summary>
		private static int m_iItemJumpMaxTime = 7;
		/// <summary>
		/// Update calls an item may spend in PROP_WAIT_CLICK or PROP_MOVE_TARGET before
		/// DoTweenCallBack is forced.
		/// </summary>
		private const int m_iItemMaxFrame = 100;
		/// <summary>
		/// Calls of extra wait granted per unit of AddWaitClickTime's delay.
		/// </summary>
		private const int m_iOtherItemMaxTime = 20;
		private static int m_iReadyAppearTime = 5;
		
		/// <summary>
		/// Guards DoTweenCallBack so the tween completion and the frame timeout cannot both report
		/// arrival.
		/// </summary>
		private bool m_bIsAlreadyCallBack = false;
		private int m_iCurReadyAppearTime = 0;
		private int m_iCurJumpTime = 0;
		private int m_iCurFrame = 0;
		private int m_iCurOtherItem = 0;
		
		private bool m_bIsGunBase = false;
		
		private GameObject eff_daoju_baochu_1;

		
		public BY_Item()
		{
			
		}

		public override void SetDropPropInfo(PropGeneralInfo generalInfo, Vector3 vAimPos, GameObject parent)
		{
			base.SetDropPropInfo(generalInfo,vAimPos, parent);

			m_iDropPropStatus = PROP_STATUS.DELAY_ADD;
			m_propFlayType = BY_GameGlobalParam.PropFlayClassType.PROP_FLAY_NORMAL;
			
			// Positions past an edge are mirrored back inside by the same distance: x -600 becomes
			// -500, x 600 becomes 400, y 300 becomes 200, y -350 becomes -250.
			if(m_vAppearPos.x < -550)
			{
				m_vAppearPos = new Vector3(-1100-m_vAppearPos.x,m_vAppearPos.y,m_vAppearPos.z);
			}
			if(m_vAppearPos.x > 500)
			{
				m_vAppearPos = new Vector3(1000-m_vAppearPos.x,m_vAppearPos.y,m_vAppearPos.z);
			}
			if(m_vAppearPos.y > 250)
			{
				m_vAppearPos = new Vector3(m_vAppearPos.x,500-m_vAppearPos.y,m_vAppearPos.z);
			}
			if(m_vAppearPos.y < -300)
			{
				m_vAppearPos = new Vector3(m_vAppearPos.x,-600-m_vAppearPos.y,m_vAppearPos.z);
			}
			
			m_key = GetKey();
			m_dropPropObj = BY_GameContain.Instance().GetGameObject(m_key);
			m_dropPropObj.transform.parent = m_parent.transform;
			
			UISprite propSp = m_dropPropObj.GetComponent<UISprite>();
			UITexture propTex = m_dropPropObj.GetComponent<UITexture>();
			// Some prefabs carry the sprite on a child named prop rather than on the root.
			if (propSp == null)
			{
				propSp = m_dropPropObj.transform.Find("prop").GetComponent<UISprite>();
				propTex = m_dropPropObj.transform.Find("prop").GetComponent<UITexture>();
			}
			Transform roomFrame = PokerUtil.TransforUtil.GetBone("spr_Bg", m_dropPropObj.transform);
			if (roomFrame != null)
			{
				UISprite spr_Bg = roomFrame.GetComponent<UISprite>();
				if (spr_Bg != null)
				{
					// Red gems and frameless props hide the background. Framed props show it and
					// size the icon to 85 by 85 without pixel-perfect.
					if(this is BY_RedGem)
					{
						spr_Bg.gameObject.SetActive(false);
						SetUISpriteByNum(propSp, propTex, spr_Bg);
					}
					else if (BY_PropManage.IsAddFrame(m_iPropId))
					{
						spr_Bg.gameObject.SetActive(true);
						SetUISpriteByNum(propSp, propTex, spr_Bg, false, 85, 85);
					}
					else
					{
						spr_Bg.gameObject.SetActive(false);
						SetUISpriteByNum(propSp, propTex, spr_Bg);
					}
				}
				else
				{
					SetUISpriteByNum(propSp, propTex, spr_Bg);
				}
			}
			else
			{
				SetUISpriteByNum(propSp, propTex, null);
			}
			
			m_dropPropObj.transform.localPosition = m_vAppearPos;
			m_dropPropObj.SetActive(true);
			propSp.alpha = 1.0f;
			m_dropPropObj.transform.localScale = Vector3.one;
			
			AddShowTween();
			
			if(m_bSelf)
			{
				if(BY_PropManage.IsCrystal(m_iPropId) || m_iPropId == 51)
				{
					PokerCommon.Music.MusicManage.PlayMusicByNum("ding");
				}
			}
			
			if(m_bSelf)
			{
				m_goLight = BY_GameContain.Instance().GetGameObject(GetEffectKey());
				m_goLight.transform.parent = m_dropPropObj.transform;
				m_goLight.transform.localPosition = Vector3.zero;
				if(m_goLightScale == Vector3.zero)
				{
					m_goLightScale = m_goLight.transform.localScale;
				}
				m_goLight.transform.localScale = m_goLightScale;
				
				m_goLight.SetActive(true);
			}
			else
			{
				m_goLight = null;
			}
			
			m_iCurReadyAppearTime = 0;
			m_iCurJumpTime = 0;
			m_iCurFrame = 0;
			m_iCurOtherItem = 0;
			m_bIsAlreadyCallBack = false;
			
			// Without delayed show the counter starts full, so the first Update makes the item
			// visible.
			if(!generalInfo.m_bIsDelayShow)
			{
				m_iCurReadyAppearTime = m_iReadyAppearTime;
			}
			
			m_bIsGunBase = false;
			// Gun bases and boxes announce GUN_BASE_ADD on appearing only when m_iExtraData is 0.
			if (BY_PropManage.CheckPropIfGunBase(m_iPropId) || BY_PropManage.IsBox(m_iPropId))
			{
				if(generalInfo.m_iExtraData == 0)
					m_bIsGunBase = true;
			}

			if(m_bSelf)
			{
				m_iItemJumpMaxTime = 14;
			}
			else
			{
				m_iItemJumpMaxTime = 7;
			}
			
			// Stays hidden until Update's DELAY_ADD step reactivates it, while the burst effect
			// below shows at once at the appear position.
			m_dropPropObj.SetActive(false);
			if(generalInfo.iPropId == 606 ||
				generalInfo.iPropId == 607 ||
				generalInfo.iPropId == 608 ||
			   generalInfo.iPropId == 609)
			{
				// Created once per item instance and destroyed in Destroy rather than pooled.
				if(eff_daoju_baochu_1 == null)
				{
					string fileName = "Game/uieffect/prefab/eff_daoju_baochu_1";
					GameObject goPrefab = GameObject.Instantiate(PokerCommon.Util.AssetUtil.GetAsset((int)PokerCommon.Common.DoType.GAME, fileName)) as GameObject;
					eff_daoju_baochu_1 = goPrefab;
				}
				
				eff_daoju_baochu_1.SetActive(false);
				eff_daoju_baochu_1.transform.parent = m_parent.transform;
				eff_daoju_baochu_1.transform.localPosition = m_vAppearPos;
				eff_daoju_baochu_1.transform.localScale = Vector3.one;
				eff_daoju_baochu_1.SetActive(true);
			}
		}
		
		/// <summary>
		/// Zero-time punch. Subclasses replace this with their own entry animation or with none.
		/// </summary>
		protected virtual void AddShowTween()
		{
			Hashtable args = new Hashtable();
			args.Add("amount", new Vector3(0, 0.3f, 0));
			args.Add("time", 0f);
			args.Add("easetype", iTween.EaseType.linear);;
			iTween.PunchPosition(m_dropPropObj, args);
		}
		
		protected virtual string GetEffectKey()
		{
			return "Game/uieffect/prefab/effect_zhiyuan_tixing";
		}
		
		protected virtual string GetKey()
		{
			if(m_bSelf)
			{
				return "Game/item/prefab/prop_2_1";		
			}
			return "Game/item/prefab/prop_2_1";
		}
		
		protected virtual string GetSpriteName()
		{
			if(BY_PropManage.CheckPropIfGunBase(m_iPropId))
			{
			}
			
			// Boxes use the _1 variant: prop id 12 gives prop_12_1 for a box, prop_12 otherwise.
			if(BY_PropManage.IsBox(m_iPropId))
			{
				return "prop_"+m_iPropId+"_1";
			}
			
			return "prop_"+m_iPropId;
		}
		
		/// <summary>
		/// Each call advances one tick of the state machine; all timing here is counted in calls,
		/// not seconds.
		/// </summary>
		public override void Update()
		{
			if(m_iDropPropStatus == PROP_STATUS.DELAY_ADD)
			{
				m_iCurReadyAppearTime++;
				if(m_iCurReadyAppearTime >= m_iReadyAppearTime)
				{
					m_dropPropObj.SetActive(true);
					m_iDropPropStatus = PROP_STATUS.PROP_NORMAL;
					
					if(m_bIsGunBase)
					{
						object[] paras = new object[3]{m_iPropId, m_iPropNum, m_iPos};
						InsideMsgUtil.SendInsideMsg(GUN_BASE_ADD, paras, (GDUtil.globalParams as BY_GameGlobalParam).m_strFishChildKey);
					}
				}
			}
			else if(m_iDropPropStatus == PROP_STATUS.PROP_NORMAL)
			{
				m_iCurJumpTime++;
				if(m_iCurJumpTime >= m_iItemJumpMaxTime)
				{
					m_iDropPropStatus = PROP_STATUS.PROP_WAIT_CLICK;
					// Passes its own object, which clears both checks in PickUp, so every item
					// collects itself once the jump count is reached.
					PickUp(m_dropPropObj);
				}
			}
			else if(m_iDropPropStatus == PROP_STATUS.PROP_WAIT_CLICK || m_iDropPropStatus == PROP_STATUS.PROP_MOVE_TARGET)
			{
				m_iCurFrame++;
				// Fallback for when the scale tween never reports completion. AddWaitClickTime can
				// push m_iCurFrame negative to extend this wait.
				if(m_iCurFrame >= m_iItemMaxFrame)
				{
					DoTweenCallBack(null);
				}
			}
		}
		
		public override void PickUp(GameObject go)
		{
			// Ignores calls outside PROP_WAIT_CLICK and calls for another object, so an item is
			// picked up at most once.
			if(m_iDropPropStatus != PROP_STATUS.PROP_WAIT_CLICK)
				return;
			
			if(m_dropPropObj != go)
				return;
			
			m_iDropPropStatus = PROP_STATUS.PROP_MOVE_TARGET;
			MoveTarget(0);
			
			// Other players' drops only fly; crediting and the server request happen for own
			// drops.
			if(!m_bSelf)
				return;
			
			HandleLogicItem(go);
		}
		
		/// <summary>
		/// Credits the pickup against the per-room limit iMaxNum. Example with iMaxNum 10: holding
		/// 8 and picking 5 gives 13, so the full tip shows and only 2 are added. Holding 10 adds
		/// nothing and skips the server request. Picking 2 while holding 8 reaches exactly 10,
		/// still takes this branch, and adds 2.
		/// </summary>
		protected virtual void HandleLogicItem(GameObject go)
		{
			BY_GamePlayerNode gamePlayer = GDUtil.myPlay as BY_GamePlayerNode;
			BY_GameGlobalParam globalParam = GDUtil.globalParams as BY_GameGlobalParam;
			string propName = BY_PropManage.GetPropDes(m_iPropId).GetPropName();
			int iMaxNum = BY_PropManage.GetPropDes(m_iPropId).iMaxNum;
			int iCurNum = 0;
			if(gamePlayer.GetPropIDInfo(m_iPropId) != null)
			{
				iCurNum = gamePlayer.GetPropIDInfo(m_iPropId).iPropNum;
			}
			
			bool bIfSendServerPickProp = true;
			if(iCurNum + m_iPropNum >= iMaxNum && m_iPropId != 361)//法宝玉碎可能超出上限
			{
				// The tip is raised 30 and its x clamped to -280..280.
				Vector3 newPos = go.transform.localPosition + new Vector3(0,30,0);
				if(newPos.x < -280)
				{
					newPos = new Vector3(-280, newPos.y, newPos.z);
				}
				else if(newPos.x > 280)
				{
					newPos = new Vector3(280, newPos.y, newPos.z);
				}
				InsideMsgUtil.SendInsideMsg("subTipsShow", new object[]{propName+TextLib.GetText("alert_233"), newPos}, (GDUtil.globalParams as BY_GameGlobalParam).m_strFishChildKey);

				if(iCurNum < iMaxNum)//房间内能够领取的值
				{
					if(m_iPropId == (int)PROP_TYPE.PROP_TYPE_INTEGRAL)
					{
						gamePlayer.m_iIntegral += (iMaxNum - iCurNum);
					}
					else
					{
						gamePlayer.AddProp(m_iPropId, iMaxNum - iCurNum);
					}
				}
				else
				{
					bIfSendServerPickProp = false;
				}
			}
			else
			{
				// Under the limit the whole amount is credited. Integral goes to m_iIntegral, and
				// prop 299 sets the activity-coin flag instead of adding a prop.
				InsideMsgUtil.SendInsideMsg("subTipsShow", new object[]{propName+" ×"+ m_iPropNum, go.transform.localPosition + new Vector3(0, 70, 0)}, (GDUtil.globalParams as BY_GameGlobalParam).m_strFishChildKey);
				if(m_iPropId == (int)PROP_TYPE.PROP_TYPE_INTEGRAL)
				{
					gamePlayer.m_iIntegral += m_iPropNum;
				}
				else if(m_iPropId == 299)
				{
					GlobalVO.BY_GlobalData.g_bIsGetActivityCoin = true;
				}
				else
				{
					gamePlayer.AddProp(m_iPropId, m_iPropNum);
				}
			}

			if(m_iClickId == 0)
				Debug.Log("prop click id = 0, Type: "+ m_iPropId + " Num: " + m_iPropNum);

			// The request goes only when something was credited and the click id is positive.
			// m_iPos and m_iClickId are narrowed to bytes.
			if(bIfSendServerPickProp && m_iClickId > 0)
			{
				PickPropReq req = new PickPropReq();
				req.cMsgType = (byte)GameServerMsg.PICKPROP;
				req.cPos = (byte)m_iPos;
				req.iClickId = (byte)m_iClickId;
				PokerCommon.Util.DispatcherUtil.SendMsg((int)GameServerMsg.PICKPROP, req, (GDUtil.globalParams as BY_GameGlobalParam).m_strFishChildKey);
			}
		}
		
		/// <summary>
		/// Flies to m_vAimPos in local space over 0.8 s after a delay of 0.3 s plus fAddDelay,
		/// shrinking to half size (1.5/3). The scale tween carries this item as its completion
		/// target, which leads to DoTweenCallBack.
		/// </summary>
		public virtual void MoveTarget(float fAddDelay)
		{
			m_iDropPropStatus = PROP_STATUS.PROP_MOVE_TARGET;
			Hashtable args = null;
			args = new Hashtable();
			args.Add("position", m_vAimPos);
			args.Add("time", 0.8f);
			args.Add("islocal", true);
			args.Add("delay", 0.3f + fAddDelay);
			args.Add("easetype", iTween.EaseType.easeInBack);
			iTween.MoveTo(m_dropPropObj, args);
			
			args = new Hashtable();
			args.Add ("scale", Vector3.one * 1.5f/3.0f);
			args.Add("time", 0.8f);
			args.Add("delay", 0.3f + fAddDelay);
			args.Add("easetype", iTween.EaseType.linear);
			args.Add("myoncomplete", this);
			iTween.ScaleTo(m_dropPropObj, args);
		}
		
		/// <summary>
		/// Sends ITEM_REACH_TARGET with id, count and seat, and lets own items run extra handling.
		/// It then plays the drop-panel effect unless the operation panel takes the fly-to-count
		/// effect, and finally releases the item.
		/// </summary>
		public virtual void DoTweenCallBack(Hashtable hashParam)
		{
			if(m_bIsAlreadyCallBack)
				return;
			
			m_bIsAlreadyCallBack = true;
			
			object[] strPara = new object[3];
			strPara[0] = m_iPropId;
			strPara[1] = m_iPropNum;
			strPara[2] = m_iPos;
			
			InsideMsgUtil.SendInsideMsg(ITEM_REACH_TARGET, strPara, (GDUtil.globalParams as BY_GameGlobalParam).m_strFishChildKey);
			
			if(this.m_bSelf)
			{
				HandleOtherTweenCallBack(hashParam);
			}
			
			if(BY_OperationPanel.instance.PropFlyToCountEff(this.m_iPropId) == false)
			{
				BY_UIMediator.Instance.m_dropPanel.Eff_DropGet(this);
			}
			
			Destroy();
		}

		protected virtual void HandleOtherTweenCallBack(Hashtable hashParam)
		{
			// Prop 361 is spent through UseProp as soon as it arrives.
			if(m_iPropId == 361)
			{
				(GDUtil.myPlay as BY_GamePlayerNode).UseProp(m_iPropId); 
			}
		}
		
		/// <summary>
		/// Own drops hand back the pooled light, and every drop destroys its burst effect; the
		/// item itself is reset before the base class lets it go.
		/// </summary>
		public override void Destroy()
		{
			if(m_bSelf)
			{
				// The light is moved to the item's parent and returned under the same key it was
				// fetched with.
				m_goLight.transform.parent = m_dropPropObj.transform.parent;
				BY_GameContain.Instance().ReturnGameObject(GetEffectKey(),m_goLight, true);
				m_goLight = null;
			}
			if(eff_daoju_baochu_1 != null)
			{
				GameObject.DestroyImmediate(eff_daoju_baochu_1);
				eff_daoju_baochu_1 = null;
			}
			
			RestItem(m_dropPropObj);
			
			base.Destroy();
		}
		
		/// <summary>
		/// Shows either a downloaded texture or an atlas sprite, never both. Dynamic props hide the
		/// frame and load iconName.png from the activity URL for the current language, cached under
		/// activityTex. Other props turn the texture off and set the sprite from GetSpriteName,
		/// either pixel-perfect or at w by h.
		/// </summary>
		protected void SetUISpriteByNum(UISprite propSp, UITexture propTex, UISprite spr_Bg, bool isMakePixelPerfect = true, int w = 0, int h = 0)
		{
			if (BY_PropManage.IsDynamic(m_iPropId))
			{
				// 底框先关了...
				if (spr_Bg != null)
				{
					spr_Bg.gameObject.SetActive(false);
				}
				// 动态称号
				if (propTex == null)
				{
					// The texture is added on the sprite's object, at the sprite's depth, when the
					// prefab has none.
					propTex = propSp.gameObject.AddComponent<UITexture>();
					propTex.depth = propSp.depth;
					// 位置缩放是由外部控制，这里只设定大小
					propTex.SetDimensions(85, 85);
				}
                propTex.enabled = true;
                propSp.enabled = false;
				DownloadPicture.DownloadPic(UI_CustomizeActivity.staticUrl + "/" + (int)BY_CenterServerManage.languageType + "/" + BY_PropManage.GetPropDes(m_iPropId).iconName + ".png", GameSet.resFullPath + "activityTex/" + BY_PropManage.GetPropDes(m_iPropId).iconName + ".png", false, propTex, null, true);
			}
			else
			{
				// 静态称号
				if (propTex != null)
				{
                    propTex.enabled = false;
				}
                propSp.enabled = true;
				PicLib.SetUISpriteByNum(propSp, GetSpriteName(), isMakePixelPerfect, w, h);
			}
		}
		
		/// <summary>
		/// Removes every iTween on the object and its children, first resetting any renderer
		/// material to opaque white. It then restores m_globalScale so reused objects start from
		/// that scale.
		/// </summary>
		protected void RestItem(GameObject go)
		{
			iTween[] tweens = go.GetComponentsInChildren<iTween>();
			for (int i = 0; i < tweens.Length; i++) 
			{
				Renderer goRenderer = tweens[i].gameObject.GetComponent<Renderer>();
				if(goRenderer != null && goRenderer.material != null)
				{
					goRenderer.material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
				}
				
				GameObject.Destroy(tweens[i]);
			}
			go.transform.localScale = m_globalScale;
		}
		
		/// <summary>
		/// Adds the wait click time.
		/// </summary>
		public override void AddWaitClickTime(int delay)
		{
			// Each delay unit adds 20 calls: delay 2 moves m_iCurFrame back by 40, so the timeout
			// at 100 takes 40 more calls.
			m_iCurFrame -= delay*m_iOtherItemMaxTime;
		}
	}
}
