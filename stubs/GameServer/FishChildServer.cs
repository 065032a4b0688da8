// Stand-in for the game's fish child server (the "UDP" protocol over TCP, game port + 2 + (table
// - 1) / FishRooms.MAX_TABLE_FOR_ONE_PORT): the login of a seated player with the level and the
// fish swimming, the players at the table and their cannons, the place a player takes, bets and
// their unlocking, the cannon fired with, shots and the fish they catch, the heartbeat with the
// level's frame (a level over starts again) and the player's level. Bodies are plain and start
// with their one-byte type; multi-byte fields are in host order.
using System;
using System.Collections.Generic;
using System.Threading;
using Happy_BuYu.Game;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Lobby;
using Happy_BuYu.Util;
using PokerUtil;

namespace GameServer
{
    public class FishChildServer : TcpFrameServer
    {
        /// <summary> Logic frames are 50 ms; the heartbeat goes out every second </summary>
        public const int FRAME_MS = 50;
        private const int HEART_MS = 1000;

        private const int UDP_LOGIN_REQ = 1;
        private const int UDP_LOGIN_RES = 2;
        private const int UDP_HEART_BEAT_NOTICE = 3;
        private const int UDP_PLAYER_LEVEL = 42;
        private const int PLAYER_EXTRA_INFO_NOTICE = (int)UdpMsgDef.UdpMsgNoteDef.PLAYER_EXTRA_INFO_NOTICE;
        private const int USE_EQUIPMENT_NOTICE = (int)UdpMsgDef.UdpMsgNoteDef.USE_EQUIPMENT_NOTICE;
        private const int CHANGE_BET = (int)UdpMsgDef.UdpMsgNoteDef.CHANGE_BET_RES;
        private const int SELECT_SEAT = (int)UdpMsgDef.UdpMsgNoteDef.SELECT_SEAT_RES;
        private const int EXTRA_INFO_RES = (int)UdpMsgDef.UdpMsgNoteDef.EXTRA_INFO_RES;
        private const int UNLOCK_BET = (int)UdpMsgDef.UdpMsgNoteDef.NEXT_BET_SCORE_RES;
        private const int CHANGE_GUN = (int)UdpMsgDef.UdpMsgNoteDef.CHANGE_EQUIPMENT_RES;
        private const int SHOT = (int)UdpMsgDef.UdpMsgNoteDef.SHOT_REQ;
        private const int HIT = (int)UdpMsgDef.UdpMsgNoteDef.SHOT_RESP;
        private const int SHOT_FAIL_NOTICE = (int)UdpMsgDef.UdpMsgNoteDef.SHOT_FAIL_NOTICE;
        private const int TOLL_GATE_NOTICE = 8;
        /// <summary> UdpShotFailNoticeDef.cFailType: the shot is refused, the client shows the real gold </summary>
        private const byte SHOT_FAIL_RESYNC = 2;
        /// <summary> Experience a level takes </summary>
        private const int EXP_PER_LEVEL = 100;
        /// <summary> UseEquipmentReq.cErrorType: the cannon is not the player's, or the one taken off is not equipped </summary>
        private const byte CHANGE_GUN_NOT_OWNED = 1;
        /// <summary> NextUnlockBetRes.cResult: too few diamonds; no higher bet to unlock </summary>
        private const sbyte UNLOCK_NO_GEM = 1;
        private const sbyte UNLOCK_NO_MORE = 2;
        /// <summary> Gold an unlock gives for each point of the unlocked bet </summary>
        private const int UNLOCK_AWARD_PER_BET = 10;

        private readonly FishRooms m_rooms;
        /// <summary> Which of the child ports this is: it serves tables iIndex * MAX_TABLE_FOR_ONE_PORT + 1 .. </summary>
        private readonly int m_iIndex;
        private readonly Timer m_heart;

        public FishChildServer(Server server, FishRooms rooms, int iIndex, int port)
            : base(server, rooms, port, "FishChildServer", false)
        {
            m_rooms = rooms;
            m_iIndex = iIndex;
            m_heart = new Timer(_ => Heartbeat(), null, HEART_MS, HEART_MS);
        }

        public new void Dispose()
        {
            m_heart.Dispose();
            base.Dispose();
        }

        protected override void OnMessage(Connection conn, int iMsgType, byte[] body)
        {
            switch (iMsgType)
            {
                case UDP_LOGIN_REQ:
                    Login(conn, XConvert.ToObject<UdpLoginReqDef>(body));
                    break;
                case UDP_PLAYER_LEVEL:
                    {
                        FishTable.Seat seat = SeatOf(conn);
                        if (seat != null)
                        {
                            conn.Send(UDP_PLAYER_LEVEL, Level(seat));
                        }
                        break;
                    }
                case SELECT_SEAT:
                    SelectSeat(conn, XConvert.ToObject<SelectSeatReq>(body));
                    break;
                case CHANGE_BET:
                    ChangeBet(conn, XConvert.ToObject<ChangeBetReq>(body));
                    break;
                case UNLOCK_BET:
                    UnlockBet(conn);
                    break;
                case CHANGE_GUN:
                    ChangeGun(conn, XConvert.ToObject<UseEquipmentReq>(body));
                    break;
                case SHOT:
                    Shot(conn, XConvert.ToObject<UdpShotReqDef>(body));
                    break;
                case HIT:
                    Hit(conn, body);
                    break;
                default:
                    break;
            }
        }

        protected override void OnClose(Connection conn)
        {
            FishTable.Seat seat = SeatOf(conn);
            if (seat != null)
            {
                seat.m_child = null;
            }
        }

        /// <summary>
        /// A player seated at that table (iTableID counts from 0) with the lobby's token logs in:
        /// the reply carries the table's level, its frame, and the fish already swimming.
        /// </summary>
        private void Login(Connection conn, UdpLoginReqDef req)
        {
            User user = m_server.m_users.Find(req.iUserID, req.szUserToken);
            FishTable.Seat seat = user != null ? m_rooms.SeatOf(user) : null;
            if (seat == null || seat.m_table.m_iTableNum != req.iTableID + 1 || !Serves(seat.m_table))
            {
                Console.WriteLine("FishChildServer login user " + req.iUserID + " table " + (req.iTableID + 1) + " refused");
                conn.Send(UDP_LOGIN_RES, new UdpLoginResDef());
                return;
            }
            Console.WriteLine("FishChildServer login user " + user.m_iUserId + " table " + seat.m_table.m_iTableNum);
            RestartIfOver(seat.m_table);
            conn.m_user = user;
            seat.m_child = conn;
            conn.SendBytes(UDP_LOGIN_RES, LoginRes(seat.m_table));

            // The newcomer learns who already plays at the table and with which cannon; the
            // others learn the newcomer's cannon, then the newcomer (whose cannon appears once
            // the newcomer has chosen the seat); last the newcomer's own data.
            foreach (FishTable.Seat other in seat.m_table.m_seats)
            {
                if (other == null || other == seat || other.m_child == null)
                {
                    continue;
                }
                conn.Send(PLAYER_EXTRA_INFO_NOTICE, ExtraInfo(other));
                conn.SendBytes(USE_EQUIPMENT_NOTICE, Equipment(other));
                other.m_child.SendBytes(USE_EQUIPMENT_NOTICE, Equipment(seat));
                other.m_child.Send(PLAYER_EXTRA_INFO_NOTICE, ExtraInfo(seat));
            }
            conn.Send(PLAYER_EXTRA_INFO_NOTICE, ExtraInfo(seat));
            conn.Send(EXTRA_INFO_RES, MyselfExtra(seat.m_user));
        }

        /// <summary>
        /// The bet the player may unlock next: the game's next bet above the player's highest, up
        /// to the highest one that is bought (BY_GlobalData.m_maxBetValueCanBuy); 0 when none is
        /// left. It costs one diamond a bet point and gives UNLOCK_AWARD_PER_BET gold a point.
        /// </summary>
        public static int NextBet(int iMaxBet)
        {
            foreach (int bet in BY_GlobalData.m_allBet)
            {
                if (bet > iMaxBet)
                {
                    return bet <= BY_GlobalData.m_maxBetValueCanBuy ? bet : 0;
                }
            }
            return 0;
        }

        /// <summary> What only the player learns of itself: the bets it has and may unlock, its relief uses. </summary>
        private static MyselfExtraRes MyselfExtra(User user)
        {
            int iNext = NextBet(user.m_iGunBetValue);
            return new MyselfExtraRes
            {
                usCurMaxBetValue = (ushort)user.m_iGunBetValue,
                usNextBetValue = (ushort)iNext,
                uiNextBetRedGem = (uint)iNext,
                uiNextBetAwardGold = (uint)(iNext * UNLOCK_AWARD_PER_BET),
                cCanReliefCount = (byte)user.m_iRemainReceiveTimes,
            };
        }

        /// <summary>
        /// The player buys the next bet with diamonds and gets its gold: everyone at the table
        /// sees it (with the bet after it); a refusal goes to the player alone.
        /// </summary>
        private void UnlockBet(Connection conn)
        {
            FishTable.Seat seat = SeatOf(conn);
            if (seat == null)
            {
                return;
            }
            User user = seat.m_user;
            int iNext = NextBet(user.m_iGunBetValue);
            sbyte cResult = 0;
            if (iNext == 0)
            {
                cResult = UNLOCK_NO_MORE;
            }
            else if (user.m_iIntegral < iNext)
            {
                cResult = UNLOCK_NO_GEM;
            }
            if (cResult != 0)
            {
                conn.Send(UNLOCK_BET, new NextUnlockBetRes { cPos = (byte)seat.m_iPos, cResult = cResult });
                return;
            }
            user.m_iIntegral -= iNext;
            user.m_iMoney += iNext * UNLOCK_AWARD_PER_BET;
            user.m_iGunBetValue = iNext;
            int iAfter = NextBet(iNext);
            Console.WriteLine("FishChildServer user " + user.m_iUserId + " unlocks bet " + iNext);
            ToTable(seat.m_table, UNLOCK_BET, new NextUnlockBetRes
            {
                cPos = (byte)seat.m_iPos,
                usCurBetValue = (ushort)iNext,
                usCurBetRedGemNum = (ushort)iNext,
                uiCurBetAwardGold = (uint)(iNext * UNLOCK_AWARD_PER_BET),
                usNextBetValue = (ushort)iAfter,
                uiNextBetRedGemNum = (uint)iAfter,
                uiNextBetAwardGold = (uint)(iAfter * UNLOCK_AWARD_PER_BET),
            });
        }

        /// <summary>
        /// The player takes a place for the cannon (0..3) no one else's cannon shows at; everyone
        /// at the table sees it. A taken place is refused to the player alone.
        /// </summary>
        private void SelectSeat(Connection conn, SelectSeatReq req)
        {
            FishTable.Seat seat = SeatOf(conn);
            if (seat == null)
            {
                return;
            }
            bool bFree = req.cSelectSeat >= 0 && req.cSelectSeat < FishRooms.SEAT_NUM;
            foreach (FishTable.Seat other in seat.m_table.m_seats)
            {
                if (other != null && other != seat && other.m_iDisplayPos == req.cSelectSeat)
                {
                    bFree = false;
                }
            }
            if (!bFree)
            {
                conn.Send(SELECT_SEAT, new SelectSeatReq { cPos = (byte)seat.m_iPos, cSelectSeat = (sbyte)seat.m_iDisplayPos, cCostMoney = -1 });
                return;
            }
            seat.m_iDisplayPos = req.cSelectSeat;
            Console.WriteLine("FishChildServer user " + seat.m_user.m_iUserId + " takes place " + seat.m_iDisplayPos);
            ToTable(seat.m_table, SELECT_SEAT, new SelectSeatReq { cPos = (byte)seat.m_iPos, cSelectSeat = (sbyte)seat.m_iDisplayPos, cCostMoney = 0 });
        }

        /// <summary>
        /// The player fires with another bet: one of the game's bets up to the highest the player
        /// has unlocked. Everyone at the table sees the bet the player fires with from now on (the
        /// old one when the new one is refused).
        /// </summary>
        private void ChangeBet(Connection conn, ChangeBetReq req)
        {
            FishTable.Seat seat = SeatOf(conn);
            if (seat == null)
            {
                return;
            }
            if (Array.IndexOf(BY_GlobalData.m_allBet, (int)req.cBetValue) >= 0 && req.cBetValue <= seat.m_user.m_iGunBetValue)
            {
                seat.m_iBet = (int)req.cBetValue;
            }
            Console.WriteLine("FishChildServer user " + seat.m_user.m_iUserId + " bet " + req.cBetValue + " -> " + seat.m_iBet);
            ToTable(seat.m_table, CHANGE_BET, new ChangeBetReq { cPos = (byte)seat.m_iPos, cBetValue = (uint)seat.m_iBet });
        }

        /// <summary>
        /// The player fires with another of its cannons: the equipped one goes back to the bag,
        /// the chosen one (one the player owns) is equipped; everyone at the table sees it. A
        /// cannon the player doesn't own is refused to the player alone.
        /// </summary>
        private void ChangeGun(Connection conn, UseEquipmentReq req)
        {
            FishTable.Seat seat = SeatOf(conn);
            if (seat == null)
            {
                return;
            }
            User user = seat.m_user;
            EquipmentInfoDef off = user.m_listEquipment.Find(e => e.iUUID == req.iUnUseEquipUWID && e.iPropID == req.iUnUseEquipmentID && e.iIsEquiped == 1);
            EquipmentInfoDef on = user.m_listEquipment.Find(e => e.iUUID == req.iWillUseEquipUWID && e.iPropID == req.iWillUseEquipmentID && e.iPropID <= RoomApi.MAX_CANNON_ID);
            req.cPos = (byte)seat.m_iPos;
            if (off == null || on == null)
            {
                req.cErrorType = CHANGE_GUN_NOT_OWNED;
                conn.Send(CHANGE_GUN, req);
                return;
            }
            off.iIsEquiped = 0;
            on.iIsEquiped = 1;
            req.cErrorType = 0;
            Console.WriteLine("FishChildServer user " + user.m_iUserId + " fires with cannon " + on.iPropID);
            ToTable(seat.m_table, CHANGE_GUN, req);
        }

        /// <summary> A message to everyone at the table logged in here. </summary>
        public static void ToTable(FishTable table, int iMsgType, object msg)
        {
            foreach (FishTable.Seat seat in table.m_seats)
            {
                if (seat != null && seat.m_child != null)
                {
                    seat.m_child.Send(iMsgType, msg);
                }
            }
        }

        /// <summary> A player's data at the table: gold, level, bet, place, gun seat. </summary>
        private static PlayerExtraInfoNoticeDef ExtraInfo(FishTable.Seat seat)
        {
            User user = seat.m_user;
            return new PlayerExtraInfoNoticeDef
            {
                cPos = (byte)seat.m_iPos,
                iUserID = (uint)user.m_iUserId,
                iGoldNum = (uint)user.m_iMoney,
                cCurExpLevel = (byte)user.m_iLevel,
                iCurExpValue = (uint)user.m_iExp,
                cBetValue = (uint)seat.m_iBet,
                cDisplayPos = (byte)(seat.m_iDisplayPos >= 0 ? seat.m_iDisplayPos : seat.m_iPos),
                sGunSeatPropId = (ushort)user.m_iEquipGunSeatId,
                cVipType = (byte)ShopApi.VipLevel(user.m_iTotalInfullNum),
                m_iCurMaxBetValue = user.m_iGunBetValue,
            };
        }

        /// <summary> A player's cannons after the notice's header. </summary>
        private static byte[] Equipment(FishTable.Seat seat)
        {
            List<object> parts = new List<object>();
            List<UserWeapon> weapons = GameRoomServer.Weapons(seat.m_user);
            parts.Add(new UseEquipmentNotice { cPos = (byte)seat.m_iPos, iUserID = (uint)seat.m_user.m_iUserId, usEquipmentNum = (ushort)weapons.Count });
            parts.AddRange(weapons.ConvertAll(w => (object)w));
            return LobbyWeb.Join(parts.ToArray());
        }

        /// <summary>
        /// The table's level and frame, then the fish swimming now (not caught; at most 63, as
        /// the reply counts them in six bits), each with its main id, type, track and entry frame.
        /// </summary>
        private byte[] LoginRes(FishTable table)
        {
            int iFrame = table.Frame();
            List<object> fish = new List<object>();
            foreach (FishLevel.Fish f in m_rooms.m_level.m_lisFish)
            {
                if (fish.Count < 63 && m_rooms.m_level.Swimming(f.iMainID, iFrame) != null && !table.m_setCaught.Contains(f.iMainID))
                {
                    fish.Add(new UdpFishInTollGateDef
                    {
                        iMainIDAndFishType = (uint)(f.iMainID << 12 | f.iFishType),
                        iTrackAndExtra = (uint)((f.bCycle ? 1u << 31 : 0) | (uint)f.iTrackID << 15 | (uint)f.iFrame),
                    });
                }
            }
            int iSize = XConvert.GetObjectSize<UdpLoginResDef>() + fish.Count * XConvert.GetObjectSize<UdpFishInTollGateDef>();
            fish.Insert(0, new UdpLoginResDef
            {
                cResutAndTGID = (byte)(FishLevel.LEVEL_ID << 2 | 1),
                iTGNowFrameIndex = iFrame,
                cFishNumDataLen = (ushort)(iSize << 6 | fish.Count),
            });
            return LobbyWeb.Join(fish.ToArray());
        }

        /// <summary>
        /// A bullet is fired: it costs the bet the player fires with (times its level); everyone
        /// at the table sees it. Without the gold the shot is refused and the player shown the
        /// gold it really has.
        /// </summary>
        private void Shot(Connection conn, UdpShotReqDef req)
        {
            FishTable.Seat seat = SeatOf(conn);
            if (seat == null)
            {
                return;
            }
            User user = seat.m_user;
            int iCost = seat.m_iBet * Math.Max(1, (int)req.cShotLevel) * Math.Max(1, (int)req.cPenetrateNum);
            if (user.m_iMoney < iCost)
            {
                conn.Send(SHOT_FAIL_NOTICE, new UdpShotFailNoticeDef { cPos = (byte)seat.m_iPos, cShotID = req.cShotID, cFailType = SHOT_FAIL_RESYNC, iRealMoney = (uint)user.m_iMoney });
                return;
            }
            user.m_iMoney -= iCost;
            seat.m_dicShots[req.cShotID] = seat.m_iBet;
            req.cPos = (byte)seat.m_iPos;
            req.usBetValue = (ushort)seat.m_iBet;
            ToTable(seat.m_table, SHOT, req);
        }

        /// <summary>
        /// A flying bullet's net caught fish: each fish still swimming is caught with the chance
        /// one in its gold multiple, and pays its multiple times the bullet's bet. Everyone at the
        /// table sees the catch (a bullet the server doesn't know catches nothing).
        /// </summary>
        private void Hit(Connection conn, byte[] body)
        {
            FishTable.Seat seat = SeatOf(conn);
            if (seat == null)
            {
                return;
            }
            int iOffset = 0;
            UdpShotNetReqDef req = XConvert.ToObject<UdpShotNetReqDef>(body, ref iOffset);
            int iBet;
            bool bShot = seat.m_dicShots.TryGetValue(req.cShotID, out iBet);
            seat.m_dicShots.Remove(req.cShotID);
            FishTable table = seat.m_table;
            int iFrame = table.Frame();
            List<UdpShotDeadFishInfoDef> caught = new List<UdpShotDeadFishInfoDef>();
            for (int i = 0; i < req.cFishNum && bShot; i++)
            {
                UdpShotDeadFishInfoDef info = XConvert.ToObject<UdpShotDeadFishInfoDef>(body, ref iOffset);
                FishLevel.Fish fish = m_rooms.m_level.Swimming((int)info.iFishMainID, iFrame);
                if (fish == null || table.m_setCaught.Contains(fish.iMainID))
                {
                    continue;
                }
                int iMultiple = m_rooms.m_level.Multiple(fish.iFishType);
                if (iMultiple <= 0 || m_rooms.m_rnd.NextDouble() * iMultiple >= 1)
                {
                    continue;
                }
                table.m_setCaught.Add(fish.iMainID);
                User user = seat.m_user;
                user.m_iMoney += iMultiple * iBet;
                user.m_iExp += iMultiple;
                user.m_iLevel = 1 + user.m_iExp / EXP_PER_LEVEL;
                caught.Add(new UdpShotDeadFishInfoDef { iFishMainID = (uint)fish.iMainID, cFishSubID = info.cFishSubID, sFishType = (ushort)fish.iFishType });
            }
            if (caught.Count > 0)
            {
                Console.WriteLine("FishChildServer user " + seat.m_user.m_iUserId + " catches " + caught.Count + " fish, gold " + seat.m_user.m_iMoney);
            }
            List<object> parts = new List<object>();
            parts.Add(new UdpShotNetReqDef { cPos = (byte)seat.m_iPos, cShotID = req.cShotID, usBetValue = (ushort)iBet, cIsMatchShot = 1, cFishNum = (byte)caught.Count });
            parts.AddRange(caught.ConvertAll(c => (object)c));
            byte[] reply = LobbyWeb.Join(parts.ToArray());
            foreach (FishTable.Seat other in table.m_seats)
            {
                if (other != null && other.m_child != null)
                {
                    other.m_child.SendBytes(HIT, (byte[])reply.Clone());
                }
            }
        }

        /// <summary>
        /// Every second: a table whose level is over starts it again, and each player logged in
        /// here gets the table's frame.
        /// </summary>
        private void Heartbeat()
        {
            lock (m_rooms)
            {
                foreach (FishTable table in m_rooms.m_tables)
                {
                    if (!Serves(table))
                    {
                        continue;
                    }
                    RestartIfOver(table);
                    foreach (FishTable.Seat seat in table.m_seats)
                    {
                        if (seat != null && seat.m_child != null)
                        {
                            seat.m_child.Send(UDP_HEART_BEAT_NOTICE, new UdpHeartBeatNoticeDef { iFrameInServer = table.Frame() });
                        }
                    }
                }
            }
        }

        /// <summary> A table whose level is over starts it again; its players are told. </summary>
        private void RestartIfOver(FishTable table)
        {
            if (table.Frame() >= m_rooms.m_level.Length)
            {
                table.RestartLevel();
                ToTable(table, TOLL_GATE_NOTICE, new UdpTollGateNoticeDef { cShowEffect = FishLevel.LEVEL_ID << 2 | 1 });
            }
        }

        private bool Serves(FishTable table)
        {
            return (table.m_iTableNum - 1) / FishRooms.MAX_TABLE_FOR_ONE_PORT == m_iIndex;
        }

        private FishTable.Seat SeatOf(Connection conn)
        {
            FishTable.Seat seat = conn.m_user != null ? m_rooms.SeatOf(conn.m_user) : null;
            return seat != null && seat.m_child == conn ? seat : null;
        }

        /// <summary> The player's level and experience at that seat. </summary>
        private static CurrentPlayerLevel Level(FishTable.Seat seat)
        {
            return new CurrentPlayerLevel
            {
                cPlayerPos = (byte)seat.m_iPos,
                iPlayerLevel = seat.m_user.m_iLevel,
                iPlayerExp = seat.m_user.m_iExp,
                sPresentPropID = new ushort[4],
                sPresentPropNum = new ushort[4],
            };
        }
    }
}
