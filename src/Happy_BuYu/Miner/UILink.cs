using UnityEngine;

namespace Happy_BuYu.Miner
{
    /// <summary>
    /// Ties a golden miner grid object to the record it shows: a carried good, an energy shop
    /// entry, a prop shop entry or a level's target fish.
    /// </summary>
    public class UILink : MonoBehaviour
    {
        public BY_MinerGoodsBase BY_MinerGoodsBase;
        public BY_MinerStoreItem BY_MinerStoreItem;
        public MinerStoreData BY_MinerStoreProp;
        public BY_MinerTargetFish BY_MinerTargetFish;
    }
}
