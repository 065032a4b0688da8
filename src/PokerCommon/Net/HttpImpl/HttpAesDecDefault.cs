/*
 * IAesDec for the HTTP path that leaves data unchanged: Encrypt and Decrypt return the same array
 * they receive. When HttpDispatcher is given this object, payloads go straight to hex encoding and
 * replies are read as received. The constructor stores the game id and turns m_strCode into a byte
 * array.
 */
using UnityEngine;

using PokerCommon;
using PokerCommon.Net.Interface;

namespace PokerCommon.Net.HttpImpl
{
    public class HttpAesDecDefault : IAesDec
    {
        private int m_iGameId;
        private byte[] m_strMD5Key;
        private string m_strCode = "YOUR_MD5_KEY";
        public static string[] m_strTable = new string[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "A", "B", "C", "D", "E", "F" };

        public HttpAesDecDefault(int iGameID)
        {
            m_iGameId = iGameID;

            m_strMD5Key = new byte[m_strCode.Length];
            for (int i = 0; i < m_strCode.Length; i++)
            {
                // Casting a char to byte keeps only its low 8 bits.
                m_strMD5Key[i] = (byte)m_strCode[i];
            }
        }

        #region IAesDec 成员

        public byte[] Encrypt(byte[] data)
        {
            return data;
        }

        public byte[] Decrypt(byte[] data)
        {
            return data;
        }

        public bool IsDec()
        {
            return false;
        }

        public bool IsEnc()
        {
            return true;
        }

        #endregion
    }
}
