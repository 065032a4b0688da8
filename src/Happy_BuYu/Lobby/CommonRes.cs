using System.Runtime.InteropServices;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// Body of a lobby base error (the reply whose first byte is 0xff).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class CommonRes
    {
        public byte cErrorFlag;             // 0xff
        public int iErrorCode;              // BY_LBGlobalParam.BaseErrorCode
    }
}
