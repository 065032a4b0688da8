// Stand-in for the game's lobby web API: the bag and the forge (props and equipment 8, sell or
// open a box 24, equip a cannon 13, equip a gun seat 45, equip a fish scene skin 86, decompose
// material 55, the nickname of a gift's target 35, present a gift 32, forge info 53, forge 54),
// and the bag that follows the authentication reply.
using System;
using System.Collections.Generic;
using System.IO;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Lobby;
using Happy_BuYu.Login;
using PokerCommon.Model.Msg;
using PokerUtil;
using Utilities;

namespace GameServer
{
    public static class BagApi
    {
        private const int OK = 0;
        private const int FAIL = 1;
        /// <summary> Forge result: the forge the request asks for is not the player's next one. </summary>
        private const int FORGE_CHANGED = 3;
        private const int FORGE_FAILED = 2;
        /// <summary> The forge materials (350, then 351..353) and the essence. </summary>
        private const int MATERIAL = BY_PropManage.m_sc_iBlueCrystal;
        private const int ESSENCE = BY_PropManage.m_sc_iCrystalEssence;

        /// <summary> Essence (354) one piece of each forge material (350..353) decomposes into. </summary>
        private static readonly Dictionary<int, int> ESSENCE_PER_PIECE = new Dictionary<int, int> { { 350, 1 }, { 351, 2 }, { 352, 3 }, { 353, 5 } };

        /// <summary>
        /// The forge ladder: from the cannon bet in column 0 to the bet in column 1, the pieces of
        /// each material (350..353), the essence that makes it certain, the chance in percent of a
        /// forge without essence, and the essence a failed forge pays back.
        /// </summary>
        private static readonly int[,] FORGE =
        {
            { 1000, 1500, 10, 10, 10, 10, 50, 30, 5 },
            { 1500, 2000, 15, 15, 15, 15, 80, 25, 8 },
            { 2000, 3000, 20, 20, 20, 20, 120, 20, 12 },
            { 3000, 4000, 30, 30, 30, 30, 200, 15, 20 },
            { 4000, 5000, 40, 40, 40, 40, 300, 10, 30 },
        };

        /// <summary> The props of the client's config (propCof.xml), by id. </summary>
        private static Dictionary<int, PropDescription> s_dicProps = new Dictionary<int, PropDescription>();

        public static void Register(Server server, LobbyWeb web)
        {
            s_dicProps = ReadProps(server.AssetsDir);
            web.On((int)PokerEProtocol.GET_PROPSANDEQUIPMENT, (user, data) => PropAndEquipment(user));
            web.On((int)PokerEProtocol.FISH_PROP_OPEN_BOX, (user, data) => OpenBox(user, XConvert.ToObject<PropOpenReqDef>(data)));
            web.On(13, (user, data) => BitConverter.GetBytes(EquipGun(user, XConvert.ToObject<EquipGunReqDef>(data).iGunUUID)));
            web.On((int)PokerEProtocol.EQUIP_GUN_SEAT, (user, data) => XConvert.ToByte(new EquipGunSeatResDef { iResult = EquipGunSeat(user, XConvert.ToObject<EquipGunSeatReqDef>(data).iPropId) }));
            web.On((int)PokerEProtocol.FISH_BAG, (user, data) => BitConverter.GetBytes(EquipFishBg(user, XConvert.ToObject<UI_Bag_SecondInfoUI.sendMsg>(data).num)));
            web.On((int)PokerEProtocol.FISH_DECOMPOSE_MATERIAL, (user, data) => Decompose(user, XConvert.ToObject<DecomposeMaterialReqDef>(data)));
            web.On((int)PokerEProtocol.GET_USER_NICK_NAME, (user, data) => NickName(server, XConvert.ToObject<GetNickNameReqDef>(data).iUserID));
            web.On((int)PokerEProtocol.PRESENT_GIFT, (user, data) => XConvert.ToByte(new PresentGiftResDef { iResult = Present(server, user, XConvert.ToObject<PresentGiftReqDef>(data)) }));
            web.On((int)PokerEProtocol.FISH_GUN_FORGE_GM, (user, data) => ForgeInfo(user));
            web.On((int)PokerEProtocol.FISH_GUN_FORGE_GD, (user, data) => Forge(user, XConvert.ToObject<ForgeGunReqDef>(data)));
        }

        private static Dictionary<int, PropDescription> ReadProps(string assetsDir)
        {
            Dictionary<int, PropDescription> props = new Dictionary<int, PropDescription>();
            ConfFileReader reader = new ConfFileReader();
            reader.LoadStr(File.ReadAllText(Path.Combine(assetsDir, "Games_Resource/BY/Common/config/propCof.xml")));
            for (int i = 1; i <= 500; i++)
            {
                string line = reader.GetString("info", "index_" + i, string.Empty);
                if (!string.IsNullOrEmpty(line))
                {
                    PropDescription prop = new PropDescription();
                    prop.InitByConfig(new List<string>(line.Split('\t')));
                    props[prop.iPropID] = prop;
                }
            }
            return props;
        }

        /// <summary>
        /// The authentication reply with the user's bag after it: the equipped gun seat and skin,
        /// the props, then the cannons and skins.
        /// </summary>
        public static byte[] WithBag(User user, UserAuthenInsideResDef res)
        {
            res.iEquipGunSeatId = user.m_iEquipGunSeatId;
            EquipmentInfoDef skin = user.m_listEquipment.Find(e => e.iPropID > 2000 && e.iIsEquiped == 1);
            res.iEquipFishSceneBg = skin == null ? 0 : skin.iPropID;
            List<object> parts = new List<object> { res };
            res.iPropNum = AddRecords(user, parts, out res.iEquipmentNum);
            return LobbyWeb.Join(parts.ToArray());
        }

        /// <summary> Appends the props (those the player holds) and the equipment; returns the prop count. </summary>
        private static int AddRecords(User user, List<object> parts, out int iEquipmentNum)
        {
            int iPropNum = 0;
            foreach (KeyValuePair<int, int> prop in user.m_dicProps)
            {
                if (prop.Value > 0)
                {
                    parts.Add(new PropInfoDef { iPropID = prop.Key, iPropNum = prop.Value });
                    iPropNum++;
                }
            }
            parts.AddRange(user.m_listEquipment);
            iEquipmentNum = user.m_listEquipment.Count;
            return iPropNum;
        }

        private static byte[] PropAndEquipment(User user)
        {
            GetPropAndEquipmentResDef res = new GetPropAndEquipmentResDef { iMoney = user.m_iMoney, iIntegral = user.m_iIntegral, coupon = user.m_iCoupon };
            List<object> parts = new List<object> { res };
            res.iPropNum = AddRecords(user, parts, out res.iEquipmentNum);
            return LobbyWeb.Join(parts.ToArray());
        }

        private static int Count(User user, int iPropId)
        {
            int num;
            return user.m_dicProps.TryGetValue(iPropId, out num) ? num : 0;
        }

        /// <summary> Takes props off; a gun seat the player no longer holds is taken off its seat. </summary>
        private static void Take(User user, int iPropId, int iNum)
        {
            user.m_dicProps[iPropId] = Count(user, iPropId) - iNum;
            if (user.m_iEquipGunSeatId == iPropId && user.m_dicProps[iPropId] <= 0)
            {
                user.m_iEquipGunSeatId = 0;
            }
        }

        private static void Give(User user, int iPropId, int iNum)
        {
            user.m_dicProps[iPropId] = Count(user, iPropId) + iNum;
        }

        private static PropDescription Prop(int iPropId)
        {
            PropDescription prop;
            return s_dicProps.TryGetValue(iPropId, out prop) ? prop : null;
        }

        /// <summary>
        /// Sells gun seats or opens boxes for gold: each piece is worth its config price; a prop
        /// without a price, or more pieces than held, is refused.
        /// </summary>
        private static byte[] OpenBox(User user, PropOpenReqDef req)
        {
            PropDescription prop = Prop(req.iBoxID);
            if (prop == null || prop.sellPrice <= 0 || req.iBoxNum < 1 || Count(user, req.iBoxID) < req.iBoxNum)
            {
                return XConvert.ToByte(new PropOpenResDef { iResult = FAIL, iLeftBoxNum = Count(user, req.iBoxID) });
            }
            Take(user, req.iBoxID, req.iBoxNum);
            int gold = prop.sellPrice * req.iBoxNum;
            user.m_iMoney += gold;
            return XConvert.ToByte(new PropOpenResDef { iLeftBoxNum = Count(user, req.iBoxID), iAwardValue = gold });
        }

        private static bool Expired(EquipmentInfoDef equip)
        {
            return equip.iEndTimeStamp > 0 && equip.iEndTimeStamp <= DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        /// <summary> Equips one of the player's cannons, taking the others off; an expired one is refused. </summary>
        private static int EquipGun(User user, int iUUID)
        {
            EquipmentInfoDef gun = user.m_listEquipment.Find(e => e.iUUID == iUUID && e.iPropID <= 2000);
            if (gun == null || Expired(gun))
            {
                return FAIL;
            }
            foreach (EquipmentInfoDef e in user.m_listEquipment)
            {
                if (e.iPropID <= 2000)
                {
                    e.iIsEquiped = e == gun ? 1 : 0;
                }
            }
            return OK;
        }

        /// <summary> Puts a gun seat the player holds on the cannon; 0 takes it off. </summary>
        private static int EquipGunSeat(User user, int iPropId)
        {
            if (iPropId != 0)
            {
                PropDescription prop = Prop(iPropId);
                if (prop == null || prop.iPropType != PropDescription.PropType.Type_Gun || Count(user, iPropId) < 1)
                {
                    return FAIL;
                }
            }
            user.m_iEquipGunSeatId = iPropId;
            return OK;
        }

        /// <summary> Equips a fish scene skin the player owns (unexpired); 0 takes the skin off. </summary>
        private static int EquipFishBg(User user, int iPropId)
        {
            EquipmentInfoDef skin = user.m_listEquipment.Find(e => e.iPropID == iPropId && e.iPropID > 2000);
            if (iPropId != 0 && (skin == null || Expired(skin)))
            {
                return FAIL;
            }
            foreach (EquipmentInfoDef e in user.m_listEquipment)
            {
                if (e.iPropID > 2000)
                {
                    e.iIsEquiped = e == skin ? 1 : 0;
                }
            }
            return OK;
        }

        /// <summary> Forge material decomposes into essence, piece by piece. </summary>
        private static byte[] Decompose(User user, DecomposeMaterialReqDef req)
        {
            int perPiece;
            if (!ESSENCE_PER_PIECE.TryGetValue(req.iPropId, out perPiece) || req.iPropNum < 1 || Count(user, req.iPropId) < req.iPropNum)
            {
                return XConvert.ToByte(new DecomposeMaterialResDef { iResult = FAIL });
            }
            Take(user, req.iPropId, req.iPropNum);
            int essence = perPiece * req.iPropNum;
            Give(user, ESSENCE, essence);
            return XConvert.ToByte(new DecomposeMaterialResDef { iAddEssenceNum = essence });
        }

        private static byte[] NickName(Server server, int iUserId)
        {
            User target = server.m_users.All().Find(u => u.m_iUserId == iUserId);
            if (target == null)
            {
                return XConvert.ToByte(new GetNickNameResDef { iResult = FAIL });
            }
            return XConvert.ToByte(new GetNickNameResDef { szNickName = target.m_szNickName });
        }

        /// <summary>
        /// Moves props the config lets be given from the player to another player, who finds them
        /// in the bag from the next reply on. Oneself, an unknown player, or more than held is
        /// refused.
        /// </summary>
        private static int Present(Server server, User user, PresentGiftReqDef req)
        {
            User target = server.m_users.All().Find(u => u.m_iUserId == req.iFriendID);
            PropDescription prop = Prop(req.iPropId);
            if (target == null || target == user || prop == null || prop.iCanPrecent <= 0 || req.iPropNum < 1 || Count(user, req.iPropId) < req.iPropNum)
            {
                return FAIL;
            }
            Take(user, req.iPropId, req.iPropNum);
            lock (target)
            {
                Give(target, req.iPropId, req.iPropNum);
            }
            return OK;
        }

        /// <summary> The ladder step from the user's bet, -1 past the top. </summary>
        private static int ForgeStep(User user)
        {
            for (int i = 0; i < FORGE.GetLength(0); i++)
            {
                if (user.m_iGunBetValue < FORGE[i, 1])
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary> What the next forge needs; past the top of the ladder the next level is 0. </summary>
        private static byte[] ForgeInfo(User user)
        {
            int step = ForgeStep(user);
            if (step < 0)
            {
                return XConvert.ToByte(new ForgeGunInfoResDef());
            }
            return XConvert.ToByte(new ForgeGunInfoResDef
            {
                iNextWeaponLevel = FORGE[step, 1],
                iNeedMaterial0 = FORGE[step, 2],
                iNeedMaterial1 = FORGE[step, 3],
                iNeedMaterial2 = FORGE[step, 4],
                iNeedMaterial3 = FORGE[step, 5],
                iSucNeedEssence = FORGE[step, 6],
            });
        }

        /// <summary>
        /// Forges the next level: a request for another level or other needs than the player's next
        /// forge is refused as changed; below the ladder's first bet, or short of the materials or
        /// the essence sent, it is refused. The materials and the essence sent are used up; the
        /// full essence makes it certain, otherwise it succeeds by chance and a failure pays some
        /// essence back.
        /// </summary>
        private static byte[] Forge(User user, ForgeGunReqDef req)
        {
            int step = ForgeStep(user);
            if (step < 0 || req.iNextWeaponLevel != FORGE[step, 1] || req.iNeedMaterial0 != FORGE[step, 2] || req.iNeedMaterial1 != FORGE[step, 3]
                || req.iNeedMaterial2 != FORGE[step, 4] || req.iNeedMaterial3 != FORGE[step, 5]
                || (req.iSucNeedEssence != 0 && req.iSucNeedEssence != FORGE[step, 6]))
            {
                return XConvert.ToByte(new ForgeGunResDef { iResult = FORGE_CHANGED });
            }
            int[] need = { FORGE[step, 2], FORGE[step, 3], FORGE[step, 4], FORGE[step, 5] };
            bool enough = user.m_iGunBetValue >= FORGE[0, 0] && Count(user, ESSENCE) >= req.iSucNeedEssence;
            for (int i = 0; i < need.Length; i++)
            {
                enough = enough && Count(user, MATERIAL + i) >= need[i];
            }
            if (!enough)
            {
                return XConvert.ToByte(new ForgeGunResDef { iResult = FAIL });
            }
            for (int i = 0; i < need.Length; i++)
            {
                Take(user, MATERIAL + i, need[i]);
            }
            Take(user, ESSENCE, req.iSucNeedEssence);
            if (req.iSucNeedEssence > 0 || user.m_rndForge.Next(100) < FORGE[step, 7])
            {
                user.m_iGunBetValue = FORGE[step, 1];
                return XConvert.ToByte(new ForgeGunResDef());
            }
            Give(user, ESSENCE, FORGE[step, 8]);
            return XConvert.ToByte(new ForgeGunResDef { iResult = FORGE_FAILED, iSucNeedEssence = FORGE[step, 8] });
        }
    }
}
