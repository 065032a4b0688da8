using PokerCommon.Net;
using Happy_BuYu.Game;
using UnityEngine;

namespace Happy_BuYu.Miner
{
	/// <summary>
	/// Static helper that attaches a UIEventListener when the object lacks one, then sets its
	/// onClick.
	/// </summary>
	public class BY_MinerTools
	{
		private	const	string			TAG				=	 "BY_MinerTools" ;

		static public void AddClick(GameObject gameObject,UIEventListener.VoidDelegate onClick)
		{
			if(gameObject.GetComponent<UIEventListener>()==null)
				gameObject.AddComponent<UIEventListener>();
			// Assignment replaces any click handler set earlier rather than adding to it.
			UIEventListener.Get(gameObject).onClick=onClick;
		}
	}
}
