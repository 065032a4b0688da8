using System;
using System.Security.Cryptography;
using System.Text;

namespace PokerUtil
{
    /// <summary>
    /// AES (ECB, PKCS7) over a whole message body. The key string is taken as its UTF-8 bytes,
    /// zero padded (or cut) to 16, 24 or 32 bytes, the smallest that holds it; an empty key is
    /// therefore sixteen zero bytes.
    /// </summary>
    public class AesCrypt
    {
        public static byte[] Encrypt(byte[] data, string key)
        {
            using (Aes aes = Create(key))
            {
                return aes.EncryptEcb(data, PaddingMode.PKCS7);
            }
        }

        public static byte[] Decrypt(byte[] data, string key)
        {
            using (Aes aes = Create(key))
            {
                return aes.DecryptEcb(data, PaddingMode.PKCS7);
            }
        }

        private static Aes Create(string key)
        {
            byte[] keyBytes = Encoding.UTF8.GetBytes(key ?? string.Empty);
            int size = keyBytes.Length <= 16 ? 16 : (keyBytes.Length <= 24 ? 24 : 32);
            byte[] realKey = new byte[size];
            Array.Copy(keyBytes, realKey, Math.Min(keyBytes.Length, size));
            Aes aes = Aes.Create();
            aes.Key = realKey;
            return aes;
        }
    }
}
