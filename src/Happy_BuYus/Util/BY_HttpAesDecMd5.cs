using PokerCommon.Net.Interface;

namespace Happy_BuYus.Util
{
    /// <summary>
    /// Cipher step of the lobby web API. The code holds no key material, so, as in
    /// HttpAesDecDefault, the body goes out and comes back unchanged.
    /// </summary>
    public class BY_HttpAesDecMd5 : IAesDec
    {
        public byte[] Encrypt(byte[] data)
        {
            return data;
        }

        public byte[] Decrypt(byte[] data)
        {
            return data;
        }

        public bool IsEnc()
        {
            return true;
        }

        public bool IsDec()
        {
            return false;
        }
    }
}
