/*
 * Single-item drop with its own flight type and a card-style light effect. GetEffectKey serves
 * both fetching and returning the light, so the pool key matches.
 */
using UnityEngine;
namespace Happy_BuYu.Game
{
	public class BY_SpeItem : BY_Item
	{
		public BY_SpeItem()
		{
			
		}
		
		public override void SetDropPropInfo(PropGeneralInfo generalInfo, Vector3 vAimPos, GameObject parent)
		{
			base.SetDropPropInfo(generalInfo,vAimPos, parent);
			m_propFlayType = BY_GameGlobalParam.PropFlayClassType.SPE_FLAY_NORAML;
		}
		
		protected override string GetEffectKey()
		{
			return "Game/uieffect/prefab/effect_zhiyuan_card_tixing";
		}
	}
}
