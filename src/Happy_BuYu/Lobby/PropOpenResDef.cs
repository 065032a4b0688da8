/*
 * Reply to opening prop boxes: a result, the boxes and keys left, then the award's type, prop id
 * and value, with no head.
 */
using System.Runtime.InteropServices;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// 2-1-1-2-9B 打开道具宝箱返回 (PokerEProtocol.FISH_PROP_OPEN_BOX)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class PropOpenResDef
    {
        public int iResult;                     // 0 成功
        public int iLeftBoxNum;                 // 剩余宝箱数
        public int iLeftKeyNum;                 // 剩余钥匙数
        public int iAwardType;
        public int iAwardPropID;
        public int iAwardValue;
    }
}
