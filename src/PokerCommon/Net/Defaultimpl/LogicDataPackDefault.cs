/*
 * Writes and reads the message header at the front of a serialized message. Pack overwrites the
 * leading MsgHeadDef bytes in place with version 3 and the message type; UnPack reads the type
 * back from the same header.
 */
using System;

using PokerCommon.Net.Interface;
using PokerCommon.Model.Msg;

using PokerUtil;

namespace PokerCommon.Net.Defaultimpl
{
    public class LogicDataPackDefault : ILogicDataPack
    {
        #region ILogicDataPack 成员

        public void Pack(byte[] pData, int msgType)
        {
            MsgHeadDef pMsg = XConvert.ToObject<MsgHeadDef>(pData);
            pMsg.cVersion = 3;
            // Only the low 8 bits of msgType are kept.
            pMsg.cMsgType = (byte)msgType;

            byte[] hBytes = XConvert.ToByte(pMsg);
            // pData must be at least as long as the serialized header; the bytes after it are left
            // unchanged.
            Array.Copy(hBytes, pData, hBytes.Length);
        }



        public int UnPack(byte[] pData)
        {

            MsgHeadDef pMsg = XConvert.ToObject<MsgHeadDef>(pData);

            return pMsg.cMsgType;
        }

        #endregion
    }
}
