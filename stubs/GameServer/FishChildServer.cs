// Stand-in for the game's fish child server (the "UDP" protocol over TCP, game port + 2 + (table
// - 1) / FishRooms.MAX_TABLE_FOR_ONE_PORT): the login of a seated player with the level and the
// fish swimming, the players at the table and their cannons, the place a player takes, bets and
// their unlocking, the cannon fired with, shots and the fish they catch, the heartbeat with the
// level's frame (a level over starts again; a boss comes into each level) and the player's level;
// props, skills, relief, the award pool's lottery and shouts; a fast match's shots, points and
// end (FastMatch). Bodies are plain and start with their one-byte type; multi-byte fields are in
// host order.
using System;
using System.Collections.Generic;
using System.Linq;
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
        /// <summary> A special fish (the boss) comes into the level: its type, main id (above the level's), track and frame </summary>
        private const int SPE_FISH_CREATE = 21;
        private const int BOSS_TYPE = 55;
        private const int BOSS_MAIN_ID = 10001;
        private const int BOSS_TRACK = 1;
        private const int BOSS_FRAME = 200;
        /// <summary> UdpShotFailNoticeDef.cFailType: the shot is refused, the client shows the real gold </summary>
        private const byte SHOT_FAIL_RESYNC = 2;
        /// <summary> UdpShotFailNoticeDef.cFailType: a match shot refused, none left; the client shows its shots </summary>
        private const byte SHOT_FAIL_NO_SHOTS = 1;
        /// <summary> UdpShotFailNoticeDef.cFailType: a shot at a bet not the seat's, refunded; at a locked bet (1) the cannon also turns to the room's least bet </summary>
        private const byte SHOT_FAIL_BET = 0;
        private const byte SHOT_FAIL_LOCKED_BET = 1;
        /// <summary> Experience a level takes </summary>
        private const int EXP_PER_LEVEL = 100;
        /// <summary> UseEquipmentReq.cErrorType: the cannon is not the player's, or the one taken off is not equipped </summary>
        private const byte CHANGE_GUN_NOT_OWNED = 1;
        /// <summary> NextUnlockBetRes.cResult: too few diamonds; no higher bet to unlock </summary>
        private const sbyte UNLOCK_NO_GEM = 1;
        private const sbyte UNLOCK_NO_MORE = 2;
        /// <summary> Gold an unlock gives for each point of the unlocked bet </summary>
        private const int UNLOCK_AWARD_PER_BET = 10;

        // Props and skills (Play): the prop use (its reply goes to the table), the freeze shot an
        // ice prop fires, the gourd thrown, a prop bought, a skill, an n-bomb's blast; the gun
        // and fish statuses they bring.
        private const int USE_PROP = 24;
        private const int FREEZE = (int)UdpMsgDef.UdpMsgNoteDef.FREEZE_REQ;
        private const int GOURD = (int)UdpMsgDef.UdpMsgNoteDef.USE_PROP_RES;
        private const int BUY_PROP = (int)UdpMsgDef.UdpMsgNoteDef.BUY_PROP_RES;
        private const int SKILL = (int)UdpMsgDef.UdpMsgNoteDef.SKILL_NOTICE;
        private const int BOMB = (int)UdpMsgDef.UdpMsgNoteDef.SHOT_NET_ALL_RESP;
        private const int GUN_STATUS_APPEAR = (int)UdpMsgDef.UdpMsgNoteDef.GUN_STATUS_APPEAR_NOTICE;
        private const int FISH_STATUS_APPEAR = 55;
        /// <summary> UsePropReq result (low nibble): none of the prop left; not usable now </summary>
        private const int USE_NONE_LEFT = 1;
        private const int USE_REFUSED = 3;
        /// <summary> BuyPropReq.cErrorType: not sold here; too few diamonds </summary>
        private const byte BUY_NOT_SOLD = 1;
        private const byte BUY_NO_GEM = 2;
        /// <summary> RealseFishReq.cErrorType: no gourd left; the throw points the client knows (BY_GunMediator) </summary>
        private const byte GOURD_NONE_LEFT = 1;
        private const int GOURD_THROW_POINTS = 5;
        /// <summary> UseSkillNoticeDef.cMsgInfo: the skill is used and paid for (high nibble 1); refused </summary>
        private const byte SKILL_PAID = 0x10;
        private const byte SKILL_REFUSED = 0;
        /// <summary> Seconds a lock, a skill and a freeze last </summary>
        private const int LOCK_SECONDS = 10;
        private const int SKILL_SECONDS = 10;
        private const int FREEZE_SECONDS = 5;
        /// <summary> FishSpeStatus.FREEZE_FISH_STATUS </summary>
        private const uint FISH_FREEZE = 2;

        // Relief (Play): a player's broke check, its relief.
        private const int BROKE = 17;
        private const int RELIEF = (int)UdpMsgDef.UdpMsgNoteDef.RELIEF_RES;
        /// <summary> ReliefRes.cReliefType: gold given; refused </summary>
        private const byte RELIEF_GIVEN = 2;
        private const byte RELIEF_REFUSED = 0;
        /// <summary> Reliefs a day (BY_PlaneInfoPanel counts the waits from 3 - uses left + 1) and the gold one gives </summary>
        private const int RELIEF_TIMES = 3;
        private const int RELIEF_GOLD = 2000;

        // Award pool and free lottery (Play): the draw asked for, the card chosen.
        private const int LOTTERY = 48;
        private const int LOTTERY_CHOOSE = (int)UdpMsgDef.UdpMsgNoteDef.LOTTERY_CHOOSE_REQ;
        /// <summary> Award fish a free lottery takes; a fish paying this multiple or more is an award fish </summary>
        private const int AWARD_FISH_NEED = 5;
        private const int AWARD_FISH_MULTIPLE = 10;
        /// <summary> LotteryChooseReq result (low 6 bits): no draw to choose from </summary>
        private const int LOTTERY_NO_DRAW = 1;

        // Shouts (Play): a shout bought with diamonds, sent then on the game port.
        private const int SHOUT = 9;
        /// <summary> Diamonds a shout costs (MyselfExtraRes.cBuyShoutSecondMoney) </summary>
        private const int SHOUT_PRICE = 5;
        /// <summary> The newcomer's guide pauses the level (SuspendTollGateDef.cPause 1) or runs it on (0) </summary>
        private const int SUSPEND = 71;

        /// <summary> ShoutReq.cResult: too few diamonds; banned from chatting </summary>
        private const byte SHOUT_NO_GEM = 1;
        private const byte SHOUT_BANNED = 2;

        private readonly FishRooms m_rooms;
        /// <summary> The listed server, and which of its child ports this is: it serves its tables iIndex * MAX_TABLE_FOR_ONE_PORT + 1 .. </summary>
        private readonly int m_iServer;
        private readonly int m_iIndex;
        private readonly Timer m_heart;

        public FishChildServer(Server server, FishRooms rooms, int iServer, int iIndex, int port)
            : base(server, rooms, port, "FishChildServer", false)
        {
            m_rooms = rooms;
            m_iServer = iServer;
            m_iIndex = iIndex;
            m_heart = new Timer(_ => Heartbeat(), null, HEART_MS, HEART_MS);
        }

        public override void Dispose()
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
                case USE_PROP:
                    UseProp(conn, XConvert.ToObject<UsePropReq>(body));
                    break;
                case FREEZE:
                    Freeze(conn, XConvert.ToObject<UdpFreezeReqDef>(body));
                    break;
                case GOURD:
                    Gourd(conn, XConvert.ToObject<RealseFishReq>(body));
                    break;
                case BUY_PROP:
                    BuyProp(conn, XConvert.ToObject<BuyPropReq>(body));
                    break;
                case SKILL:
                    Skill(conn, XConvert.ToObject<UseSkillReqDef>(body));
                    break;
                case BOMB:
                    Bomb(conn, body);
                    break;
                case BROKE:
                    Broke(conn);
                    break;
                case RELIEF:
                    Relief(conn);
                    break;
                case LOTTERY:
                    Lottery(conn, XConvert.ToObject<LotteryReq>(body));
                    break;
                case LOTTERY_CHOOSE:
                    ChooseLottery(conn);
                    break;
                case SHOUT:
                    Shout(conn);
                    break;
                case SUSPEND:
                    Suspend(conn, XConvert.ToObject<SuspendTollGateDef>(body));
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
            m_rooms.m_match.Seated(seat);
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

        /// <summary> What only the player learns of itself: the bets it has and may unlock, its relief uses, its award pool. </summary>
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
                cPhoneAwardStepCatched = (byte)Math.Min(user.m_iAwardFish, AWARD_FISH_NEED),
                cPhoneAwardStepNeedCatch = AWARD_FISH_NEED,
                uiPhoneAwardPool = (uint)user.m_iAwardPool,
                cBuyShoutSecondMoney = SHOUT_PRICE,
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
            int iTurnBet = m_rooms.m_match.TurnBet(seat.m_user);
            if (iTurnBet > 0 ? req.cBetValue == iTurnBet : Array.IndexOf(BY_GlobalData.m_allBet, (int)req.cBetValue) >= 0 && req.cBetValue <= seat.m_user.m_iGunBetValue)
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
            foreach (FishLevel.Fish f in m_rooms.m_level.m_lisFish.Concat(table.m_lisBoss))
            {
                if (fish.Count < 63 && Swimming(table, f.iMainID, iFrame) != null && !table.m_setCaught.Contains(f.iMainID))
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
        /// gold it really has; a shot at a bet that is not the seat's is refused for a refund.
        /// </summary>
        private void Shot(Connection conn, UdpShotReqDef req)
        {
            FishTable.Seat seat = SeatOf(conn);
            if (seat == null)
            {
                return;
            }
            User user = seat.m_user;
            if (m_rooms.m_match.Of(user) != null)
            {
                // A match shot costs one of the match's shots, no gold.
                if (!m_rooms.m_match.Fire(user))
                {
                    conn.Send(SHOT_FAIL_NOTICE, new UdpShotFailNoticeDef { cPos = (byte)seat.m_iPos, cShotID = req.cShotID, cFailType = SHOT_FAIL_NO_SHOTS });
                    return;
                }
                seat.m_dicShots[req.cShotID] = seat.m_iBet;
                req.cPos = (byte)seat.m_iPos;
                req.usBetValue = (ushort)seat.m_iBet;
                ToTable(seat.m_table, SHOT, req);
                return;
            }
            if (req.usBetValue != seat.m_iBet)
            {
                conn.Send(SHOT_FAIL_NOTICE, new UdpShotFailNoticeDef { cPos = (byte)seat.m_iPos, cShotID = req.cShotID, cFailType = req.usBetValue > user.m_iGunBetValue ? SHOT_FAIL_LOCKED_BET : SHOT_FAIL_BET });
                return;
            }
            int iCost = seat.m_iBet * Math.Max(1, (int)req.cShotLevel) * Math.Max(1, (int)req.cPenetrateNum);
            if (user.m_iMoney < iCost)
            {
                conn.Send(SHOT_FAIL_NOTICE, new UdpShotFailNoticeDef { cPos = (byte)seat.m_iPos, cShotID = req.cShotID, cFailType = SHOT_FAIL_RESYNC, iRealMoney = (uint)user.m_iMoney });
                return;
            }
            user.m_iMoney -= iCost;
            if (user.m_iMoney < BY_GlobalData.m_allBet[0] && seat.m_dtBroke == DateTime.MinValue)
            {
                seat.m_dtBroke = DateTime.UtcNow;
            }
            seat.m_dicShots[req.cShotID] = seat.m_iBet;
            RewardsApi.CountRoomPlay(user, Task.T_Shoot_times);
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
            int iAwardFish = seat.m_user.m_iAwardFish;
            int iAwardPool = seat.m_user.m_iAwardPool;
            FastMatch.Match match = m_rooms.m_match.Of(seat.m_user);
            int iPoint = match != null ? match.m_dicPoints[seat.m_user] : 0;
            List<UdpShotDeadFishInfoDef> caught = new List<UdpShotDeadFishInfoDef>();
            for (int i = 0; i < req.cFishNum && bShot; i++)
            {
                UdpShotDeadFishInfoDef info = XConvert.ToObject<UdpShotDeadFishInfoDef>(body, ref iOffset);
                FishLevel.Fish fish = Swimming(table, (int)info.iFishMainID, iFrame);
                if (fish == null || table.m_setCaught.Contains(fish.iMainID))
                {
                    continue;
                }
                int iMultiple = m_rooms.m_level.Multiple(fish.iFishType);
                if (iMultiple <= 0 || m_rooms.m_rnd.NextDouble() * iMultiple >= 1)
                {
                    continue;
                }
                caught.Add(Catch(seat, fish, info.cFishSubID, iBet));
            }
            if (caught.Count > 0)
            {
                Console.WriteLine("FishChildServer user " + seat.m_user.m_iUserId + " catches " + caught.Count + " fish, gold " + seat.m_user.m_iMoney);
            }
            // A match shot (cIsMatchShot 0) carries the points before its catch, which the client
            // adds itself, and the shots left.
            List<object> parts = new List<object>();
            parts.Add(new UdpShotNetReqDef { cPos = (byte)seat.m_iPos, cShotID = req.cShotID, usBetValue = (ushort)iBet, cIsMatchShot = (byte)(match != null ? 0 : 1), cFishNum = (byte)caught.Count,
                cPhoneAwardFishNumAdd = (byte)(seat.m_user.m_iAwardFish - iAwardFish), uiPhoneAwardPoolAdd = (uint)(seat.m_user.m_iAwardPool - iAwardPool),
                usCurMatchPoint = (ushort)iPoint, usCurMatchShotNum = (ushort)(match != null ? match.m_dicShots[seat.m_user] : 0) });
            parts.AddRange(caught.ConvertAll(c => (object)c));
            byte[] reply = LobbyWeb.Join(parts.ToArray());
            foreach (FishTable.Seat other in table.m_seats)
            {
                if (other != null && other.m_child != null)
                {
                    other.m_child.SendBytes(HIT, (byte[])reply.Clone());
                }
            }
            if (match != null && caught.Count > 0)
            {
                m_rooms.m_match.Ranks(match);
            }
        }

        /// <summary>
        /// The player catches the fish with a bet: it pays its multiple times the bet, and
        /// experience; a big fish counts towards the free lottery, and the bet goes into the
        /// player's award pool.
        /// </summary>
        private UdpShotDeadFishInfoDef Catch(FishTable.Seat seat, FishLevel.Fish fish, byte cSubID, int iBet)
        {
            int iMultiple = m_rooms.m_level.Multiple(fish.iFishType);
            seat.m_table.m_setCaught.Add(fish.iMainID);
            User user = seat.m_user;
            if (m_rooms.m_match.Score(user, iMultiple * iBet))
            {
                // In a match the catch scores points, no gold.
                return new UdpShotDeadFishInfoDef { iFishMainID = (uint)fish.iMainID, cFishSubID = cSubID, sFishType = (ushort)fish.iFishType };
            }
            user.m_iMoney += iMultiple * iBet;
            RewardsApi.CountRoomPlay(user, Task.T_KillFish_Bei_amount, iMultiple);
            seat.m_dtBroke = DateTime.MinValue;
            if (iMultiple >= AWARD_FISH_MULTIPLE && user.m_iAwardFish < AWARD_FISH_NEED)
            {
                user.m_iAwardFish++;
            }
            user.m_iAwardPool += iBet;
            user.m_iExp += iMultiple;
            user.m_iLevel = Math.Max(user.m_iLevel, 1 + user.m_iExp / EXP_PER_LEVEL);
            return new UdpShotDeadFishInfoDef { iFishMainID = (uint)fish.iMainID, cFishSubID = cSubID, sFishType = (ushort)fish.iFishType };
        }

        /// <summary>
        /// The player uses a prop it has (one is taken): everyone at the table sees it; a lock
        /// locks the player's cannon on fish for a while, ice lets the player fire one freeze
        /// shot, an n-bomb (VIP 2 and up) falls where the player aimed. Without the prop, or
        /// for a prop not used this way, only the player is told.
        /// </summary>
        private void UseProp(Connection conn, UsePropReq req)
        {
            FishTable.Seat seat = SeatOf(conn);
            if (seat == null)
            {
                return;
            }
            User user = seat.m_user;
            int iResult = 0;
            int iHave;
            user.m_dicProps.TryGetValue(req.iPropID, out iHave);
            if (req.iPropID != FishProps.LOCK && req.iPropID != FishProps.ICE && req.iPropID != FishProps.NBOMB)
            {
                iResult = USE_REFUSED;
            }
            else if (req.iPropID == FishProps.NBOMB && ShopApi.VipLevel(user.m_iTotalInfullNum) < FishProps.NBOMB_VIP)
            {
                iResult = USE_REFUSED;
            }
            else if (iHave <= 0)
            {
                iResult = USE_NONE_LEFT;
            }
            req.cPosResult = (byte)(seat.m_iPos << 4 | iResult);
            if (iResult != 0)
            {
                conn.Send(USE_PROP, req);
                return;
            }
            user.m_dicProps[req.iPropID] = iHave - 1;
            Console.WriteLine("FishChildServer user " + user.m_iUserId + " uses prop " + req.iPropID + ", " + (iHave - 1) + " left");
            if (req.iPropID == FishProps.NBOMB)
            {
                seat.m_queBombs.Enqueue(seat.m_iBet);
                req.iExtraDataC = seat.m_iBet;
            }
            ToTable(seat.m_table, USE_PROP, req);
            if (req.iPropID == FishProps.LOCK)
            {
                ToTable(seat.m_table, GUN_STATUS_APPEAR, GunStatus(seat, BY_GlobalData.GUN_STATUS_ACCRATE_LOCK, 10, LOCK_SECONDS));
            }
            else if (req.iPropID == FishProps.ICE)
            {
                seat.m_bFreezeDue = true;
            }
        }

        /// <summary>
        /// A gun status of the player's seat for some seconds: the player may still fire, change
        /// the cannon and use props and skills; shots cost and pay the level (tenths) times the bet.
        /// </summary>
        private static GunStatusAppearNoticeDef GunStatus(FishTable.Seat seat, int iStatus, int iLevelTenths, int iSeconds)
        {
            uint iAll = 1u << 9 | 1u << 8 | 1u << 7 | 1u << 6;
            return new GunStatusAppearNoticeDef
            {
                iExtraData = (uint)seat.m_iPos << 30 | (uint)iStatus << 23 | iAll | (uint)iLevelTenths,
                cContinuedTime = (byte)iSeconds,
            };
        }

        /// <summary>
        /// The freeze shot of a used ice prop: everyone at the table sees it fired, and every fish
        /// swimming (not caught) stops for a while. A freeze shot without an ice prop is dropped.
        /// </summary>
        private void Freeze(Connection conn, UdpFreezeReqDef req)
        {
            FishTable.Seat seat = SeatOf(conn);
            if (seat == null || !seat.m_bFreezeDue)
            {
                return;
            }
            seat.m_bFreezeDue = false;
            req.cPos = (byte)seat.m_iPos;
            ToTable(seat.m_table, FREEZE, req);
            FishTable table = seat.m_table;
            int iFrame = table.Frame();
            int iFrozen = 0;
            foreach (FishLevel.Fish fish in m_rooms.m_level.m_lisFish.Concat(table.m_lisBoss))
            {
                if (Swimming(table, fish.iMainID, iFrame) != null && !table.m_setCaught.Contains(fish.iMainID))
                {
                    ToTable(table, FISH_STATUS_APPEAR, new FishStatusAppearNoticeDef { iMainID = (uint)fish.iMainID, cContinuedTime = FREEZE_SECONDS, iExtraData = FISH_FREEZE << 25 | 1u << 24 });
                    iFrozen++;
                }
            }
            Console.WriteLine("FishChildServer user " + seat.m_user.m_iUserId + " freezes " + iFrozen + " fish");
        }

        /// <summary>
        /// The player throws a gourd it has (one is taken) at one of the throw points: everyone at
        /// the table sees it. Without a gourd only the player is told.
        /// </summary>
        private void Gourd(Connection conn, RealseFishReq req)
        {
            FishTable.Seat seat = SeatOf(conn);
            if (seat == null)
            {
                return;
            }
            User user = seat.m_user;
            int iHave;
            user.m_dicProps.TryGetValue(req.usUseID, out iHave);
            req.cPos = (byte)seat.m_iPos;
            if (req.usUseID != FishProps.GOURD || iHave <= 0)
            {
                req.cErrorType = GOURD_NONE_LEFT;
                conn.Send(GOURD, req);
                return;
            }
            user.m_dicProps[req.usUseID] = iHave - 1;
            req.cErrorType = 0;
            req.cThrowPoint = (byte)(1 + m_rooms.m_rnd.Next(GOURD_THROW_POINTS));
            Console.WriteLine("FishChildServer user " + user.m_iUserId + " throws a gourd at point " + req.cThrowPoint);
            ToTable(seat.m_table, GOURD, req);
        }

        /// <summary>
        /// The player buys a prop the room sells with diamonds (the price a buy of the shop's
        /// number): everyone at the table sees it. A prop not sold, or too few diamonds, is
        /// refused to the player alone.
        /// </summary>
        private void BuyProp(Connection conn, BuyPropReq req)
        {
            FishTable.Seat seat = SeatOf(conn);
            if (seat == null)
            {
                return;
            }
            User user = seat.m_user;
            int[] entry = m_rooms.m_props.Shop(req.usBuyPropID);
            req.cPos = (byte)seat.m_iPos;
            req.cErrorType = entry == null ? BUY_NOT_SOLD : user.m_iIntegral < entry[0] ? BUY_NO_GEM : (byte)0;
            if (req.cErrorType != 0)
            {
                conn.Send(BUY_PROP, req);
                return;
            }
            user.m_iIntegral -= entry[0];
            int iHave;
            user.m_dicProps.TryGetValue(req.usBuyPropID, out iHave);
            user.m_dicProps[req.usBuyPropID] = iHave + entry[1];
            req.usBuyPropNum = (ushort)entry[1];
            req.usCostMoney = (ushort)entry[0];
            Console.WriteLine("FishChildServer user " + user.m_iUserId + " buys prop " + req.usBuyPropID + " for " + entry[0] + " diamonds");
            ToTable(seat.m_table, BUY_PROP, req);
        }

        /// <summary>
        /// The player uses a skill its VIP level gives (violent: its cannon's level times two or
        /// three; avatar: penetrating shots) and pays its diamonds: everyone at the table sees it,
        /// with the gun status it brings. A skill the player doesn't have, or can't pay, is
        /// refused to the player alone.
        /// </summary>
        private void Skill(Connection conn, UseSkillReqDef req)
        {
            FishTable.Seat seat = SeatOf(conn);
            if (seat == null)
            {
                return;
            }
            User user = seat.m_user;
            int iVip = ShopApi.VipLevel(user.m_iTotalInfullNum);
            int iSkill = req.cSkillId;
            bool bViolent = iSkill >= 106 && iSkill <= FishProps.Violent(iVip);
            bool bAvatar = iSkill >= 104 && iSkill <= 105 && iSkill <= FishProps.Avatar(iVip);
            int iPrice = m_rooms.m_props.SkillPrice(iSkill);
            UseSkillNoticeDef notice = new UseSkillNoticeDef { cPos = (byte)seat.m_iPos, SkillId = req.cSkillId, cMsgInfo = SKILL_REFUSED };
            if (!(bViolent || bAvatar) || iPrice < 0 || user.m_iIntegral < iPrice)
            {
                conn.Send(SKILL, notice);
                return;
            }
            user.m_iIntegral -= iPrice;
            notice.cMsgInfo = SKILL_PAID;
            Console.WriteLine("FishChildServer user " + user.m_iUserId + " uses skill " + iSkill + " for " + iPrice + " diamonds");
            ToTable(seat.m_table, SKILL, notice);
            ToTable(seat.m_table, GUN_STATUS_APPEAR, bViolent
                ? GunStatus(seat, BY_GlobalData.GUN_STATUS_PLASMA, iSkill == 107 ? 30 : 20, SKILL_SECONDS)
                : GunStatus(seat, BY_GlobalData.GUN_STATUS_PASSIVE_SKILL_TIMELESS, 10, SKILL_SECONDS));
        }

        /// <summary>
        /// An n-bomb the player threw went off: each fish it names still swimming (not caught) is
        /// caught and pays at the bet the bomb went off with. Everyone at the table sees the
        /// catch; a blast without a thrown bomb catches nothing.
        /// </summary>
        private void Bomb(Connection conn, byte[] body)
        {
            FishTable.Seat seat = SeatOf(conn);
            if (seat == null)
            {
                return;
            }
            int iOffset = 0;
            BombFishReq req = XConvert.ToObject<BombFishReq>(body, ref iOffset);
            bool bBomb = seat.m_queBombs.Count > 0;
            int iBet = bBomb ? seat.m_queBombs.Dequeue() : 0;
            FishTable table = seat.m_table;
            int iFrame = table.Frame();
            int iAwardFish = seat.m_user.m_iAwardFish;
            int iAwardPool = seat.m_user.m_iAwardPool;
            List<UdpShotDeadFishInfoDef> caught = new List<UdpShotDeadFishInfoDef>();
            for (int i = 0; i < (req.cPosAndcNum & 0x1f) && bBomb; i++)
            {
                UdpShotDeadFishInfoDef info = XConvert.ToObject<UdpShotDeadFishInfoDef>(body, ref iOffset);
                FishLevel.Fish fish = Swimming(table, (int)info.iFishMainID, iFrame);
                if (fish != null && !table.m_setCaught.Contains(fish.iMainID))
                {
                    caught.Add(Catch(seat, fish, info.cFishSubID, iBet));
                }
            }
            Console.WriteLine("FishChildServer user " + seat.m_user.m_iUserId + " bombs " + caught.Count + " fish, gold " + seat.m_user.m_iMoney);
            List<object> parts = new List<object>();
            parts.Add(new UdpShotNetReqDef { cPos = (byte)seat.m_iPos, cShotID = req.cShotId, usBetValue = (ushort)iBet, cIsMatchShot = 1, cFishNum = (byte)caught.Count,
                cPhoneAwardFishNumAdd = (byte)(seat.m_user.m_iAwardFish - iAwardFish), uiPhoneAwardPoolAdd = (uint)(seat.m_user.m_iAwardPool - iAwardPool) });
            parts.AddRange(caught.ConvertAll(c => (object)c));
            byte[] reply = LobbyWeb.Join(parts.ToArray());
            foreach (FishTable.Seat other in table.m_seats)
            {
                if (other != null && other.m_child != null)
                {
                    other.m_child.SendBytes(BOMB, (byte[])reply.Clone());
                }
            }
        }

        /// <summary> The player reports being broke: when it truly can't fire, everyone at the table is told. </summary>
        private void Broke(Connection conn)
        {
            FishTable.Seat seat = SeatOf(conn);
            if (seat == null || seat.m_user.m_iMoney >= BY_GlobalData.m_allBet[0])
            {
                return;
            }
            Console.WriteLine("FishChildServer user " + seat.m_user.m_iUserId + " is broke");
            ToTable(seat.m_table, BROKE, new BrokeReq { cPos = (byte)seat.m_iPos });
        }

        /// <summary>
        /// A broke player (it can't fire the smallest bet) with reliefs left today gets relief gold
        /// once it has waited the relief's time since its last gold went (a second less, for the
        /// link): everyone at the table sees it. Otherwise only the player is told no.
        /// </summary>
        private void Relief(Connection conn)
        {
            FishTable.Seat seat = SeatOf(conn);
            if (seat == null)
            {
                return;
            }
            User user = seat.m_user;
            int iWait = m_rooms.m_props.ReliefWait(RELIEF_TIMES - user.m_iRemainReceiveTimes + 1);
            bool bBroke = user.m_iMoney < BY_GlobalData.m_allBet[0] && seat.m_dtBroke != DateTime.MinValue;
            if (user.m_iRemainReceiveTimes <= 0 || !bBroke || (DateTime.UtcNow - seat.m_dtBroke).TotalSeconds < iWait - 1)
            {
                Console.WriteLine("FishChildServer user " + user.m_iUserId + " relief refused");
                conn.Send(RELIEF, new ReliefRes { cPos = (byte)seat.m_iPos, cReliefType = RELIEF_REFUSED });
                return;
            }
            user.m_iRemainReceiveTimes--;
            user.m_iMoney += RELIEF_GOLD;
            seat.m_dtBroke = DateTime.MinValue;
            Console.WriteLine("FishChildServer user " + user.m_iUserId + " gets relief, " + user.m_iRemainReceiveTimes + " left");
            ToTable(seat.m_table, RELIEF, new ReliefRes { cPos = (byte)seat.m_iPos, cReliefType = RELIEF_GIVEN, uiAddMoney = RELIEF_GOLD });
        }

        /// <summary>
        /// A player with the award fish a lottery takes draws one of a level with prizes: the
        /// others at the table see the player drawing. Otherwise nothing is drawn.
        /// </summary>
        private void Lottery(Connection conn, LotteryReq req)
        {
            FishTable.Seat seat = SeatOf(conn);
            if (seat == null || seat.m_user.m_iAwardFish < AWARD_FISH_NEED || m_rooms.m_props.Lottery(req.cAwardLvl) == null)
            {
                return;
            }
            seat.m_user.m_iLotteryLvl = req.cAwardLvl;
            Console.WriteLine("FishChildServer user " + seat.m_user.m_iUserId + " draws lottery " + req.cAwardLvl);
            ToTable(seat.m_table, LOTTERY, new LotteryReadyNotice { cPos = (byte)seat.m_iPos });
        }

        /// <summary>
        /// The player picks a card of its drawn lottery: chance decides which of the level's prizes
        /// it is (gold, diamonds or a prop), the player gets it and starts collecting award fish
        /// again. Everyone at the table sees the prize; without a draw only the player is told no.
        /// </summary>
        private void ChooseLottery(Connection conn)
        {
            FishTable.Seat seat = SeatOf(conn);
            if (seat == null)
            {
                return;
            }
            User user = seat.m_user;
            List<int[]> prizes = user.m_iLotteryLvl > 0 ? m_rooms.m_props.Lottery(user.m_iLotteryLvl) : null;
            if (prizes == null)
            {
                conn.Send(LOTTERY_CHOOSE, new LotteryChooseReq { cPosResult = (byte)(seat.m_iPos << 6 | LOTTERY_NO_DRAW) });
                return;
            }
            int iIndex = Math.Min(prizes.Count - 1, (int)(m_rooms.m_rnd.NextDouble() * prizes.Count));
            int[] prize = prizes[iIndex];
            if (prize[0] == 0)
            {
                user.m_iMoney += prize[1];
            }
            else if (prize[0] == 1)
            {
                user.m_iIntegral += prize[1];
            }
            else
            {
                int iHave;
                user.m_dicProps.TryGetValue(prize[0], out iHave);
                user.m_dicProps[prize[0]] = iHave + prize[1];
            }
            user.m_iLotteryLvl = 0;
            user.m_iAwardFish = 0;
            RewardsApi.CountRoomPlay(user, Task.T_Lottery_times);
            Console.WriteLine("FishChildServer user " + user.m_iUserId + " wins prize " + prize[0] + " x" + prize[1]);
            ToTable(seat.m_table, LOTTERY_CHOOSE, new LotteryChooseReq
            {
                cPosResult = (byte)(seat.m_iPos << 6),
                cLotteryResult = (byte)iIndex,
                uiPropID = (uint)prize[0],
                uiPropNum = (uint)prize[1],
                cNeedFish = AWARD_FISH_NEED,
                uiCurPoolAwardNum = (uint)user.m_iAwardPool,
            });
        }

        /// <summary>
        /// The player buys a shout with diamonds: everyone at the table sees it paid, and the game
        /// port then sends the player's shout. Too few diamonds, or a chat ban, is refused to the
        /// player alone.
        /// </summary>
        private void Shout(Connection conn)
        {
            FishTable.Seat seat = SeatOf(conn);
            if (seat == null)
            {
                return;
            }
            User user = seat.m_user;
            byte cResult = user.m_lBanMsgUntil > DateTimeOffset.UtcNow.ToUnixTimeSeconds() ? SHOUT_BANNED : user.m_iIntegral < SHOUT_PRICE ? SHOUT_NO_GEM : (byte)0;
            if (cResult != 0)
            {
                conn.Send(SHOUT, new ShoutReq { cPos = (byte)seat.m_iPos, cResult = cResult });
                return;
            }
            user.m_iIntegral -= SHOUT_PRICE;
            user.m_iShoutsPaid++;
            Console.WriteLine("FishChildServer user " + user.m_iUserId + " buys a shout");
            ToTable(seat.m_table, SHOUT, new ShoutReq { cPos = (byte)seat.m_iPos });
        }

        /// <summary>
        /// The newcomer's guide pauses the level while it talks, and runs it on after: only a
        /// player alone at the table may, as the level is everyone's at the table.
        /// </summary>
        private void Suspend(Connection conn, SuspendTollGateDef req)
        {
            FishTable.Seat seat = SeatOf(conn);
            if (seat == null || seat.m_table.PlayerCount > 1)
            {
                return;
            }
            seat.m_table.Pause(req.cPause == 1);
            Console.WriteLine("FishChildServer user " + seat.m_user.m_iUserId + (req.cPause == 1 ? " pauses" : " resumes") + " the level at frame " + seat.m_table.Frame());
        }

        /// <summary>
        /// Every second: a table whose level is over starts it again, and each player logged in
        /// here gets the table's frame.
        /// </summary>
        private void Heartbeat()
        {
            lock (m_rooms)
            {
                m_rooms.m_match.Tick();
                foreach (FishTable table in m_rooms.m_tables)
                {
                    if (!Serves(table))
                    {
                        continue;
                    }
                    RestartIfOver(table);
                    SendBoss(table);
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

        /// <summary> Once the level reaches the boss's frame, the boss comes in; the table's players are told. </summary>
        private void SendBoss(FishTable table)
        {
            if (table.m_lisBoss.Count > 0 || table.Frame() < BOSS_FRAME)
            {
                return;
            }
            table.m_lisBoss.Add(new FishLevel.Fish { iMainID = BOSS_MAIN_ID, iFishType = BOSS_TYPE, iTrackID = BOSS_TRACK, iFrame = BOSS_FRAME, iFrames = m_rooms.m_level.TrackFrames(BOSS_TRACK) });
            ToTable(table, SPE_FISH_CREATE, new SpeFishCreateNoticeDef { iMainID = BOSS_MAIN_ID, sFishType = BOSS_TYPE, iCreateFrame = BOSS_FRAME, iTrackOrScript = BOSS_TRACK });
        }

        /// <summary> The fish of that main id swimming at the frame, of the level or the table's boss, or null. </summary>
        private FishLevel.Fish Swimming(FishTable table, int iMainID, int iFrame)
        {
            FishLevel.Fish boss = table.m_lisBoss.Find(f => f.iMainID == iMainID && f.iFrame <= iFrame && iFrame < f.iFrame + f.iFrames);
            return boss ?? m_rooms.m_level.Swimming(iMainID, iFrame);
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
            return table.m_iServer == m_iServer && (table.m_iTableNum - 1) / FishRooms.MAX_TABLE_FOR_ONE_PORT == m_iIndex;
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
