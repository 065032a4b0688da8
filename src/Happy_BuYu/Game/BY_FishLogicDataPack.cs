using PokerCommon.Net.Interface;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Logical header of the fish child port: every message starts with its one-byte type
    /// (cMsgType), which Pack writes and UnPack reads back.
    /// </summary>
    public class BY_FishLogicDataPack : ILogicDataPack
    {
        #region ILogicDataPack 成员

        public void Pack(byte[] pData, int msgType)
        {
            if (pData == null || pData.Length == 0)
            {
                return;
            }
            pData[0] = (byte)msgType;
        }

        public int UnPack(byte[] pData)
        {
            if (pData == null || pData.Length == 0)
            {
                return -1;
            }
            return pData[0];
        }

        #endregion
    }
}
