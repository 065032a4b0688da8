using System;
using System.Text;

namespace Sdk
{
    /// <summary>
    /// Sequential reader over a reply body, from a start offset. Numbers are little-endian like
    /// the rest of the lobby wire format (PokerUtil.XConvert); a string is a fixed number of
    /// bytes, UTF-8, read up to the first zero. Reading past the end throws.
    /// </summary>
    public class DataInputStream
    {
        private byte[] m_data;
        private int m_iPos;

        public DataInputStream(byte[] data, int iStartPos)
        {
            m_data = data;
            m_iPos = iStartPos;
        }

        public byte ReadByte()
        {
            byte value = m_data[m_iPos];
            m_iPos += 1;
            return value;
        }

        public int ReadInt()
        {
            int value = BitConverter.ToInt32(m_data, m_iPos);
            m_iPos += 4;
            return value;
        }

        public string ReadString(int iLen)
        {
            if (m_iPos + iLen > m_data.Length)
            {
                throw new IndexOutOfRangeException("DataInputStream ReadString(" + iLen + ") at " + m_iPos + " of " + m_data.Length);
            }
            int len = Array.IndexOf(m_data, (byte)0, m_iPos, iLen) - m_iPos;
            if (len < 0)
            {
                len = iLen;
            }
            string value = Encoding.UTF8.GetString(m_data, m_iPos, len);
            m_iPos += iLen;
            return value;
        }
    }
}
