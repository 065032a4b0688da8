/*
 * Stamps the HTTP message header in place. Pack reads the LBMsgHeadDef at the front of pData, sets
 * the message type and the user id and token given to the constructor, and writes it back over the
 * same bytes.
 */
using System;
using PokerCommon.Net.Interface;
using PokerCommon.Model.Msg;
using PokerUtil;

namespace PokerCommon.Net.HttpImpl
{
    public class HttpLogicDataPackDefault : ILogicDataPack
    {
        private int m_iUserID;
        private string m_szUserToken = string.Empty;

        public HttpLogicDataPackDefault(int iUserID, string szUserToken)
        {
            m_iUserID = iUserID;
            m_szUserToken = szUserToken;
        }
        #region ILogicDataPack 成员

        public void Pack(byte[] pData, int iMsgType)
        {
            LBMsgHeadDef pMsg = XConvert.ToObject<LBMsgHeadDef>(pData);
            pMsg.iMsgType = iMsgType;
            pMsg.iUserID = m_iUserID;
            pMsg.szUserToken = m_szUserToken;



            byte[] hBytes = XConvert.ToByte(pMsg);
            // pData must be at least as long as the serialized header; the bytes after it are
            // unchanged.
            Array.Copy(hBytes, pData, hBytes.Length);
        }
        public int UnPack(byte[] pData)
        {
            // Always returns 0; the type is not read from pData.
            return 0;
        }

        #endregion
    }
}
