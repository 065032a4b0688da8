/*
 * Gun-base drops pop in at fixed spots. The main object and up to two extras get set offsets, and
 * each starts at 0.1 scale and grows while bobbing. All of them fly to the target after a
 * one-second delay.
 */
using System.Collections;
using UnityEngine;
namespace Happy_BuYu.Game
{
	public class BY_Porp_GunBase : BY_MultiItem
	{
		private int m_iCurInitIndex = 0;
		
		public BY_Porp_GunBase()
		{
			
		}
		
		public override void SetDropPropInfo(PropGeneralInfo generalInfo, Vector3 vAimPos, GameObject parent)
		{
			// Reset before the base call because AddShowTween, run inside it, uses index 0 for the
			// main object. The extras then take 1 and 2, and any later ones keep their random
			// offset.
			m_iCurInitIndex = 0;
			
			base.SetDropPropInfo(generalInfo, vAimPos, parent);
			m_propFlayType = BY_GameGlobalParam.PropFlayClassType.GUN_BASE_FLAY;
		}
		
		protected override void SubPropInit(GameObject subDropPropObj)
		{
			if(m_iCurInitIndex == 0)
			{
				subDropPropObj.transform.localPosition = m_vAppearPos;
			}
			else if(m_iCurInitIndex == 1)
			{
				subDropPropObj.transform.localPosition = m_vAppearPos + new Vector3(60,60,0);
			}
			else if(m_iCurInitIndex == 2)
			{
				subDropPropObj.transform.localPosition = m_vAppearPos + new Vector3(-60,-60,0);
			}
			// ScaleAdd adds m_globalGunBaseScale, so the piece grows from 0.1 to 0.9 over 0.2 s.
			subDropPropObj.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
			
			Hashtable args = new Hashtable();
			args.Add("amount", new Vector3(0, 0.2f, 0));
			args.Add("time", 3f);
			args.Add("easetype", iTween.EaseType.linear);;
			iTween.PunchPosition(subDropPropObj, args);
			
			args = new Hashtable();
			args.Add("amount", m_globalGunBaseScale);
			args.Add("time", 0.2f);
			iTween.ScaleAdd(subDropPropObj, args);
			
			m_iCurInitIndex++;
		}
		
		protected override void AddShowTween()
		{
			SubPropInit(m_dropPropObj);
		}
		
		protected override void SubMoveTarget(float fAddDelay,GameObject subDropPropObj)
		{
			Hashtable args = null;
			args = new Hashtable();
			args.Add("position", m_vAimPos);
			args.Add("time", 0.8f);
			args.Add("islocal", true);
			args.Add("delay", 1.0f + fAddDelay);
			args.Add("easetype", iTween.EaseType.easeInBack);
			iTween.MoveTo(subDropPropObj, args);
			
			args = new Hashtable();
			args.Add ("scale", Vector3.one * 1.5f/3.0f);
			args.Add("time", 0.8f);
			args.Add("delay", 1.0f + fAddDelay);
			args.Add("easetype", iTween.EaseType.linear);
			// Only the main object reports completion, so DoTweenCallBack runs once for the group.
			if(subDropPropObj == m_dropPropObj)
			{
				args.Add("myoncomplete", this);
			}
			iTween.ScaleTo(subDropPropObj, args);
		}
	}
}
