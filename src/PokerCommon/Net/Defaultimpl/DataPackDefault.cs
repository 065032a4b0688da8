/*
 * Wraps outgoing payloads in a 4-byte header and rebuilds incoming frames from a byte stream that
 * may split or merge them. The header is a version byte (3), an encryption flag and a big-endian
 * 16-bit total length that includes the header. PushData keeps an unfinished frame in buffer and
 * length between calls and adds each completed payload, header removed, to list. GetData then
 * hands the payloads out oldest first. The carried-over bytes are per instance, so each stream
 * needs its own instance.
 */
using System;
using System.Net;
using System.Collections;

using PokerCommon.Net.Interface;
using UnityEngine;

namespace PokerCommon.Net.Defaultimpl
{
    public class DataPackDefault : IDataPack
    {
        #region IDataPack 成员
        const int MESSAGE_VER = 3;
        /// <summary>
        /// Upper limit for a whole frame, header included; a larger declared length makes PushData
        /// return -1.
        /// </summary>
        const int BUFFER_SIZE = 40 * 1024;
        const int HEADER_SIZE = 4;




        //封包协议～~
        public byte[] Pack(byte[] data, bool bEncrypt)
        {
            // The total must fit in a short. Example: a 10-byte payload gives 14, written as bytes
            // 0x00 0x0E at offsets 2 and 3.
            short len = (short)(data.Length + HEADER_SIZE);
            byte[] real = new byte[len];

            real[0] = MESSAGE_VER;
            // The flag is 0 when the payload is encrypted and 1 when it is not.
            real[1] = (byte)(bEncrypt ? 0 : 1);
            len = System.Net.IPAddress.HostToNetworkOrder(len);
            byte[] lenByte = System.BitConverter.GetBytes(len);
            System.Array.Copy(lenByte, 0, real, 2, lenByte.Length);
            System.Array.Copy(data, 0, real, 4, data.Length);

            return real;
        }


        /// <summary>
        /// length counts the bytes of an unfinished frame held at the start of buffer; 0 means
        /// nothing is carried over.
        /// </summary>
        int length = 0;
        byte[] buffer = new byte[BUFFER_SIZE];
        ArrayList list = new ArrayList();
        /// <summary>
        /// Returns the number of payloads waiting in list, 0 while a frame is still incomplete, or
        /// -1 on a bad version byte, an out-of-range length or an exception. Leftover bytes are
        /// kept for the next call.
        /// </summary>
        public int PushData(byte[] data, int len)
        {
            byte[] tempData = null;
            int pos = 0;
            int tempLen = 0;



            try
            {
                if (0 < length)
                {
                    tempLen = length + len;
                    // Even with the new bytes the header is still incomplete, so the bytes are
                    // only stored.
                    if (HEADER_SIZE > tempLen)
                    {
                        if (BUFFER_SIZE >= tempLen)
                        {
                            System.Array.Copy(data, 0, buffer, length, len);
                            length = tempLen;
                        }
                        else
                        {
                            return -1;
                        }

                        return 0;
                    }

                    // Takes just enough bytes to finish the header. Example: length 1 and len 10
                    // give pos 3, which leaves length 4 and len 7.
                    if (HEADER_SIZE > length)
                    {
                        pos = HEADER_SIZE - length;
                        System.Array.Copy(data, 0, buffer, length, pos);
                        length = length + pos;
                        len = len - pos;
                    }

                    if (MESSAGE_VER == buffer[0])
                    {

                        int tempshort = BitConverter.ToInt16(buffer, 2);
                        tempshort = IPAddress.NetworkToHostOrder((short)tempshort);
                        // Rejects a declared length outside 4 to BUFFER_SIZE, and a frame that
                        // already holds more bytes than it declares.
                        if (HEADER_SIZE > tempshort || BUFFER_SIZE < tempshort || length > tempshort)
                        {
                            return -1;
                        }

                        // Example: a declared length of 20, with 11 bytes held and 12 arriving,
                        // gives tempLen 9. The 16-byte payload is built from 7 buffered and 9 new
                        // bytes, leaving pos 9 and len 3 for the loop below.
                        if (length + len >= tempshort)
                        {
                            tempLen = tempshort - length;
                            tempData = new byte[tempshort - HEADER_SIZE];
                            System.Array.Copy(buffer, HEADER_SIZE, tempData, 0, length - HEADER_SIZE);
                            System.Array.Copy(data, pos, tempData, length - HEADER_SIZE, tempLen);

                            pos = pos + tempLen;
                            len = len - tempLen;

                            list.Add(tempData);
                        }
                        else
                        {
                            tempLen = length + len;
                            if (BUFFER_SIZE >= tempLen)
                            {
                                System.Array.Copy(data, pos, buffer, length, len);
                                length = tempLen;
                            }
                            else
                            {
                                return -1;
                            }
                            // Returns 0 here even if earlier payloads are still waiting in list.
                            return 0;
                        }
                    }
                    else
                    {
                        return -1;
                    }
                }

                System.Int16 framelen;
                byte[] cache;
                // Each pass needs a full header at pos. A frame whose header is present but whose
                // body is incomplete breaks out of the loop and is kept as leftover.
                while (HEADER_SIZE <= len)
                {
                    if (MESSAGE_VER == data[pos])
                    {
                        framelen = System.BitConverter.ToInt16(data, pos + 2);
                        framelen = System.Net.IPAddress.NetworkToHostOrder(framelen);
                        if (BUFFER_SIZE < framelen || HEADER_SIZE > framelen)
                        {
                            return -1;
                        }

                        if (len >= framelen)
                        {
                            cache = new byte[framelen - HEADER_SIZE];
                            System.Array.Copy(data, pos + HEADER_SIZE, cache, 0, cache.Length);

                            pos = pos + framelen;
                            len = len - framelen;

                            if (null != cache)
                            {
                                list.Add(cache);
                            }
                            else
                            {
                                return -1;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        return -1;
                    }
                }

                // Moves the unused tail, which may be under 4 bytes, to the front of buffer; when
                // len is 0 this resets length to 0.
                System.Array.Copy(data, pos, buffer, 0, len);
                length = len;

            }
            catch (Exception e)
            {
                Debug.Log("NetConnection.OnRead, exp: " + e.Message);
                return -1;
            }

            return list.Count;
        }

        /// <summary>
        /// Removes and returns the oldest payload, or null when none is waiting.
        /// </summary>
        public byte[] GetData()
        {
            byte[] data = null;
            if (list.Count > 0)
            {
                data = (byte[])list[0];
                list.RemoveAt(0);
            }

            return data;
        }

        #endregion
    }
}
