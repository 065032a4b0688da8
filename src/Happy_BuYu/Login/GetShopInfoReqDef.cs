/*
 * Shop data request that sends the lobby message head and nothing else.
 */
using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Login
{
    /// <summary>
    /// 2-1-3-1-8A 获取商城数据请求 (HTTP 11)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class GetShopInfoReqDef
    {
        public LBMsgHeadDef msgHead = new LBMsgHeadDef();
    }
}
