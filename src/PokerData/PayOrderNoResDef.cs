/*
 * Reply to an order-number request: a result code plus a 64-byte order number read up to its first
 * zero.
 */
using System.Runtime.InteropServices;

namespace PokerData
{
    /// <summary>
    /// 交易单号返回.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class PayOrderNoResDef
    {
        public int iResult;                     // 0 成功
        [MyAttribute(64)]
        public string szOrderNo;                // 中心服交易单号
    }
}
