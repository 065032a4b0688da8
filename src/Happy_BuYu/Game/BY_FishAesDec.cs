using PokerCommon.Net.Interface;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Codec of the fish child port: its frames travel unencrypted (frame flag 1), so data passes
    /// through unchanged both ways.
    /// </summary>
    public class BY_FishAesDec : IAesDec
    {
        #region IAesDec 成员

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
            return false;
        }

        public bool IsDec()
        {
            return false;
        }

        #endregion
    }
}
