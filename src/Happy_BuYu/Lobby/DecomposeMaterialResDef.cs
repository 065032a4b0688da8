/*
 * Reply to material decomposition: a result code and the amount of essence gained, with no message
 * head in front.
 */
using System.Runtime.InteropServices;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// 2-1-3-1-55B 分解材料返回 (PokerEProtocol.FISH_DECOMPOSE_MATERIAL)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class DecomposeMaterialResDef
    {
        public int iResult;
        public int iAddEssenceNum;              // 获得的枪魂
    }
}
