namespace Happy_BuYu.Game
{
    /// <summary>
    /// A fish killed by the last shot result, with what it dropped; kept in the table item for
    /// the fish, gold and music handlers.
    /// </summary>
    public class LogicFishDeadInfo
    {
        public int iMainID;
        public int iSubID;
        public int iFishType;
        public int iPropOneId;
        public int iPropOneNum;
        public int iPropOneClickId;
        public int iPropTwoId;
        public int iPropTwoNum;
        public int iPropTwoClickId;
        public int iEquipmentID;
        public int iEquipClickID;
        public int iExtraGoldNum;
        public int sPropID1Extra;
        public int sPropID2Extra;
        public bool bDoubleMatchScore;
    }
}
