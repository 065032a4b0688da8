using System;

namespace Happy_BuYu.GlobalVO
{
    /// <summary>
    /// One prop of an operation pack (first-charge pack, month card) of BY_OperationProfiles.
    /// </summary>
    [Serializable]
    public class OperationPropAttribute
    {
        public int iPropID;
        public int iPropNum;
    }
}
