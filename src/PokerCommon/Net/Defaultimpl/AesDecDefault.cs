/*
 * Default IAesDec for the socket path: both directions are delegated to PokerUtil.AesCrypt with
 * fixed key strings, and both IsEnc and IsDec report true.
 */
using PokerCommon.Net.Interface;

namespace PokerCommon.Net.Defaultimpl
{
    public class AesDecDefault : IAesDec
    {
        #region IAesDec 成员

        public byte[] Encrypt(byte[] data)
        {
            return PokerUtil.AesCrypt.Encrypt(data, "YOUR_AES_KEY");
        }

        public byte[] Decrypt(byte[] data)
        {
            return PokerUtil.AesCrypt.Decrypt(data, "");
        }

        public bool IsEnc()
        {
            return true;
        }

        public bool IsDec()
        {
            return true;
        }

        #endregion
    }
}
