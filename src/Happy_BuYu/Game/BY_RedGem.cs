/*
 * Red-gem drops skip the entry animation and scatter their arrival. Each piece, the main object
 * included, waits an extra random 0 to 0.3 s before the same 0.8 s flight BY_Item uses. Their
 * frame background is hidden in BY_Item and BY_MultiItem for this type.
 */
using System;
using System.Collections;
using Happy_BuYu.GlobalVO;
using UnityEngine;
namespace Happy_BuYu.Game
{
	public class BY_RedGem : BY_MultiItem
	{
	
		
		public BY_RedGem()
		{
			
		}
		
		public override void SetDropPropInfo(PropGeneralInfo generalInfo, Vector3 vAimPos, GameObject parent)
		{
			base.SetDropPropInfo(generalInfo, vAimPos, parent);
			m_propFlayType = BY_GameGlobalParam.PropFlayClassType.RED_GEM_FLAY;
		}
		
		protected override void SubPropInit(GameObject subDropPropObj)
		{
			
		}
		
		protected override void AddShowTween()
		{
			SubPropInit(m_dropPropObj);
		}
		
		public override void MoveTarget(float fAddDelay)
		{
			base.MoveTarget(fAddDelay);
		}
		
		protected override void SubMoveTarget(float fAddDelay,GameObject subDropPropObj)
		{
			// Drawn separately per piece, so the pieces set off at different times; only the main
			// piece's scale tween reports completion.
			float fRandomTime = UnityEngine.Random.Range(0.0f,0.3f);
			
			Hashtable args = null;
			args = new Hashtable();
			args.Add("position", m_vAimPos);
			args.Add("time", 0.8f);
			args.Add("islocal", true);
			args.Add("delay", 0.3f + fRandomTime + fAddDelay);
			args.Add("easetype", iTween.EaseType.easeInBack);
			iTween.MoveTo(subDropPropObj, args);
			
			args = new Hashtable();
			args.Add ("scale", Vector3.one * 1.5f/3.0f);
			args.Add("time", 0.8f);
			args.Add("delay", 0.3f + fRandomTime + fAddDelay);
			args.Add("easetype", iTween.EaseType.linear);
			if(subDropPropObj == m_dropPropObj)
			{
				args.Add("myoncomplete", this);
			}
			iTween.ScaleTo(subDropPropObj, args);
		}
	}
}
