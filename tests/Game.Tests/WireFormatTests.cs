/*
 * Checks XConvert's fixed-layout binary encoding of message structs and DataPackDefault's framing.
 * XConvert writes fields in declaration order, pads strings to fixed widths and reads records back
 * from a moving offset. DataPackDefault adds a four-byte header, then splits or rebuilds frames
 * from arbitrary chunks through PushData and GetData.
 */
using System;
using System.Net;
using PokerCommon.Model.Msg;
using PokerCommon.Net.Defaultimpl;
using PokerUtil;
using Xunit;
using Happy_BuYu.Login;

namespace Game.Tests
{
    public class WireFormatTests
    {
        [Fact]
        public void XConvertWritesFieldsInOrderWithFixedLengthStringsAndReadsThemBack()
        {
            UserLoginReqDef req = new UserLoginReqDef { szQQOpenId = "open-1", szQQOpenKey = "key", iPid = 4, guestUserId = -2, phoneInfo = "StandIn" };
            req.msgHead.iMsgType = 3;
            req.msgHead.iUserID = 42;
            req.msgHead.szUserToken = "token";
            byte[] bytes = XConvert.ToByte(req);

            // The head is iMsgType, iUserID and a 64-byte token (72 bytes). Then come two 64-byte
            // strings (offsets 72 and 136), iPid at 200, guestUserId at 204 and a 256-byte
            // phoneInfo, for 464 bytes in total.
            Assert.Equal(4 + 4 + 64 + 64 + 64 + 4 + 4 + 256, bytes.Length);
            Assert.Equal(XConvert.GetObjectSize<UserLoginReqDef>(), bytes.Length);
            Assert.Equal(3, BitConverter.ToInt32(bytes, 0));
            Assert.Equal(42, BitConverter.ToInt32(bytes, 4));
            Assert.Equal((byte)'t', bytes[8]);
            // A string shorter than its width is ended by a zero byte, here at offset 13 after the
            // five token characters.
            Assert.Equal(0, bytes[8 + "token".Length]);
            Assert.Equal((byte)'o', bytes[72]);
            Assert.Equal(-2, BitConverter.ToInt32(bytes, 204));

            UserLoginReqDef back = XConvert.ToObject<UserLoginReqDef>(bytes);
            Assert.Equal("token", back.msgHead.szUserToken);
            Assert.Equal("open-1", back.szQQOpenId);
            Assert.Equal(4, back.iPid);
            Assert.Equal(-2, back.guestUserId);
            Assert.Equal("StandIn", back.phoneInfo);
        }

        [Fact]
        public void XConvertReadsRecordsOneAfterAnotherAndCutsLongStrings()
        {
            LBMsgHeadDef head = new LBMsgHeadDef { iMsgType = 3, iUserID = 42, szUserToken = new string('t', 80) };
            byte[] one = XConvert.ToByte(head);
            byte[] two = new byte[one.Length * 2];
            Array.Copy(one, two, one.Length);
            Array.Copy(XConvert.ToByte(new LBMsgHeadDef { iMsgType = 5, szUserToken = "x" }), 0, two, one.Length, one.Length);

            int offset = 0;
            // Each read moves offset on by one record size, so two reads end exactly at the end of
            // the buffer.
            LBMsgHeadDef first = XConvert.ToObject<LBMsgHeadDef>(two, ref offset);
            LBMsgHeadDef second = XConvert.ToObject<LBMsgHeadDef>(two, ref offset);
            Assert.Equal(two.Length, offset);
            Assert.Equal(42, first.iUserID);
            // The 80-character token is cut to its 64-byte width.
            Assert.Equal(64, first.szUserToken.Length);
            Assert.Equal(5, second.iMsgType);
            Assert.Equal("x", second.szUserToken);
        }

        static byte[] Frame(params byte[] body)
        {
            return new DataPackDefault().Pack(body, true);
        }

        [Fact]
        public void DataPackFramesWithVersionFlagAndBigEndianLength()
        {
            byte[] frame = Frame(1, 2, 3);
            // Byte 0 is the version 3, byte 1 is 0 when the second Pack argument is true, and
            // bytes 2–3 hold the whole frame length big-endian: 4 header bytes plus 3 body bytes
            // gives 7.
            Assert.Equal(new byte[] { 3, 0, 0, 7, 1, 2, 3 }, frame);
            Assert.Equal(1, new DataPackDefault().Pack(new byte[0], false)[1]);
            Assert.Equal(7, IPAddress.NetworkToHostOrder(BitConverter.ToInt16(frame, 2)));
        }

        [Fact]
        public void DataPackSplitsJoinedFramesAndJoinsSplitOnes()
        {
            DataPackDefault pack = new DataPackDefault();
            byte[] a = Frame(1, 2, 3);
            byte[] b = Frame(9);
            byte[] joined = new byte[a.Length + b.Length];
            a.CopyTo(joined, 0);
            b.CopyTo(joined, a.Length);
            // PushData returns how many complete frames it now holds, and GetData hands them out
            // in order, then null.
            Assert.Equal(2, pack.PushData(joined, joined.Length));
            Assert.Equal(new byte[] { 1, 2, 3 }, pack.GetData());
            Assert.Equal(new byte[] { 9 }, pack.GetData());
            Assert.Null(pack.GetData());

            // One frame arriving in three pieces, the header itself cut in two.
            byte[] c = Frame(4, 5, 6, 7);
            // Two bytes are only half the header, three more complete it plus one body byte, and
            // the last three bytes finish the 8-byte frame.
            Assert.Equal(0, pack.PushData(c, 2));
            Assert.Equal(0, pack.PushData(new[] { c[2], c[3], c[4] }, 3));
            byte[] rest = new byte[c.Length - 5];
            Array.Copy(c, 5, rest, 0, rest.Length);
            Assert.Equal(1, pack.PushData(rest, rest.Length));
            Assert.Equal(new byte[] { 4, 5, 6, 7 }, pack.GetData());
        }

        [Fact]
        public void DataPackRefusesABadVersionByteOrLength()
        {
            byte[] bad = Frame(1, 2);
            // A version byte other than 3 makes PushData return -1.
            bad[0] = 2;
            Assert.Equal(-1, new DataPackDefault().PushData(bad, bad.Length));

            byte[] shortLength = Frame(1, 2);
            // A length of 3 is less than the 4-byte header alone, so the frame is refused.
            shortLength[3] = 3;
            Assert.Equal(-1, new DataPackDefault().PushData(shortLength, shortLength.Length));
        }
    }
}
