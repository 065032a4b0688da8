/*
 * Reply to a payment receipt submission, holding only a four-byte result code.
 */
using System.Runtime.InteropServices;

namespace PokerData
{
    /// <summary>
    /// 提交支付凭证返回.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class SubmitReceiptResDef
    {
        public int iResult;                     // 0 凭证有效
    }
}
