/*
 * Converts between bytes and the hex text carried in HTTP requests: Pack writes two uppercase hex
 * digits per byte, and unPack reads them back.
 */
using PokerCommon.Net.Interface;
using UnityEngine;

namespace PokerCommon.Net.HttpImpl
{
    public class HttpDataPackDefault : IHttpDataPack
    {

        public static string[] strTable = new string[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "A", "B", "C", "D", "E", "F" };

        #region IHttpDataPack 成员

        public string Pack(byte[] bytes)
        {
            System.Text.StringBuilder szRes = new System.Text.StringBuilder();
            for (int i = 0; i < bytes.Length; i++)
            {
                // High nibble first, so 0x3C becomes "3" then "C".
                szRes.Append(strTable[bytes[i] >> 4]);
                szRes.Append(strTable[bytes[i] & 15]);
            }
            return szRes.ToString();
        }

        public byte[] unPack(string strData)
        {
            // Accepts upper or lower case hex digits. An odd trailing character is ignored, so
            // "3c5" gives the single byte 0x3C.
            int iLen = strData.Length / 2;
            byte[] bytes = new byte[iLen];
            byte[] bTemps = new byte[2];

            for (int i = 0; i < iLen; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    if (strData[i * 2 + j] >= '0' && strData[i * 2 + j] <= '9')
                    {
                        bTemps[j] = (byte)(strData[i * 2 + j] - '0');
                    }
                    else if (strData[i * 2 + j] >= 'A' && strData[i * 2 + j] <= 'F')
                    {
                        bTemps[j] = (byte)(strData[i * 2 + j] - 'A' + 0x0a);
                    }
                    else if (strData[i * 2 + j] >= 'a' && strData[i * 2 + j] <= 'f')
                    {
                        bTemps[j] = (byte)(strData[i * 2 + j] - 'a' + 0x0a);
                    }
                }
                // Combines the two nibbles: 3 and 12 give (3 << 4) | 12 = 0x3C.
                bytes[i] = (byte)((bTemps[0] << 4) | bTemps[1]);
            }
            return bytes;
        }
        #endregion
    }
}
