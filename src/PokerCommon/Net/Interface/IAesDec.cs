namespace PokerCommon.Net.Interface
{
    /// <summary>
    /// Cipher step between the logical message bytes and the transport framing.
    /// </summary>
    public interface IAesDec
    {
        byte[] Encrypt(byte[] data);

        byte[] Decrypt(byte[] data);

        /// <summary>
        /// Whether Encrypt really encrypts; DataPackDefault writes it into the frame flag
        /// (0 = encrypted).
        /// </summary>
        bool IsEnc();

        bool IsDec();
    }
}
