/*
 * Extends the base miner fish with excelNo: SetFishData runs the shared base setup, then copies
 * fishData.num into excelNo, which the base class reads when a caught fish finishes its death
 * animation.
 */
using PokerCommon.Util;
using Happy_BuYu.Game;
using PokerCommon.Net;

namespace Happy_BuYu.Miner
{
	/// <summary>
	/// 普通钻石钱的鱼类.
	/// </summary>
	public class BY_MinerCommonFish : BY_MinerFishBase
	{
		private	const	string			TAG				=	 "BY_MinerCommonFish " ;
		
		public	int		excelNo;

        #region 重载

        public override bool SetFishData(MinerFishData fishData)
        {
            base.SetFishData(fishData);
            excelNo = fishData.num;
            return true;
        }

        #endregion
	}
}
