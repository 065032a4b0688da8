/*
 * Decomposition request that names the prop id and how many to break down, placed after the lobby
 * head.
 */
using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Login
{
    /// <summary>
    /// 2-1-3-1-55B 分解材料请求 (HTTP 55)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class DecomposeMaterialReqDef
    {
        public LBMsgHeadDef msgHead = new LBMsgHeadDef();
        public int iPropId;
        public int iPropNum;
    }
}
