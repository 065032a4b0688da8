using System;
using PokerCommon.Model.GlobalData;
using Happy_BuYu.GlobalVO;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Settings of the fishing room: the game server and fish child-port addresses, the room type,
    /// the limits the child port reports for the local player (EXTRA_INFO_RES) and the fish kinds
    /// that get special handling.
    /// </summary>
    public class BY_GameGlobalParam : FactoryGlobalParams
    {
        /// <summary>
        /// Special statuses of a fish; the server sends the value in bits 25 and up of
        /// FishStatusAppearNoticeDef.iExtraData (0: none).
        /// </summary>
        public enum FishSpeStatus
        {
            ICE_FISH_STATUS = 1,
            FREEZE_FISH_STATUS = 2,
            ELECTRIC_FISH_STATUS = 3,
            DEFENSE_FISH_STATUS = 4,
            VIOLENT_FISH_STATUS = 5,
            Show_Fish_STATUS = 6,
        }

        /// <summary>
        /// Gun-base statuses that show a tip. Gun status ids 1 to 10 are the gun statuses the
        /// server sends (1 unlimited, 2 storm, 3 iron, 4 hot, 5 penetrate, 6 lock, 9 super, 10
        /// godspeed), so the gun-base ones follow them.
        /// </summary>
        public enum GunStatus
        {
            GUNBASE_SPEED_STATUS = 11,
            GUNBASE_TOPSPEED_STATUS = 12,
            GUNBASE_DOUBLESHOT_STATUS = 13,
            GUNBASE_TRIBLESHOT_STATUS = 14,
        }

        /// <summary>
        /// Kinds of support effect (0: none).
        /// </summary>
        public enum SupportClassType
        {
            SUPPORT_NUCLEAR = 1,
            SUPPORT_MINE = 2,
            SUPPORT_GUARD = 3,
        }

        public enum ShotClassType
        {
            SHOT_NORMAL = 0,
            SHOT_PENETRATE = 1,
            SHOT_FREEZE = 2,
        }

        /// <summary>
        /// Kinds of net (0: the net of a real hit).
        /// </summary>
        public enum NetClassType
        {
            NET_VIRTUAL = 1,
        }

        /// <summary>
        /// How a drop flies to its seat.
        /// </summary>
        public enum PropFlayClassType
        {
            GLOD_FLAY = 0,
            GLOD_FOUNTAIN = 1,
            RED_GEM_FLAY = 2,
            PROP_FLAY_NORMAL = 3,
            SPE_FLAY_NORAML = 4,
            MULTI_ITEM_FLAY = 5,
            GUN_BASE_FLAY = 6,
        }

        /// <summary>
        /// Boss fish: the two dragons, 55 with its own entrance, and 1000-1002 (nine-tail fish,
        /// lion, eagle), the special spawns with their own appear music.
        /// </summary>
        private static readonly int[] BOSS_FISH_TYPES =
        {
            (int)BY_FishTypeOfGame.GOLD_DRAGON, (int)BY_FishTypeOfGame.SMALL_JUMP_DRAGON, 55, 1000, 1001, 1002
        };

        /// <summary>
        /// Fish types whose body is not driven by the shared animation manager; no shipped fish
        /// type needs it.
        /// </summary>
        private static readonly int[] NO_ANI_MANAGE_FISH_TYPES = new int[0];

        public BY_GlobalData.SERVER_ROOM_TYPE m_iRoomType;
        public bool m_bIsMatchRoom = false;
        public bool m_bIsFastMatchRoom = false;

        /// <summary>
        /// Child-port layout, stored from DETAIL_INFO_BUYU_RES; null until then.
        /// </summary>
        public ServerUdpInfoRes serverUdpInfo;

        //子端口
        public string m_strFishChildKey = string.Empty;
        public string m_strFishChildIp = string.Empty;
        public uint m_iFishChildPort = 0;
        public string m_strFishChildIntranetIp = string.Empty;
        public uint m_iFishChildIntranetPort = 0;

        /// <summary>
        /// Dispatcher key of the fishing scene's HTTP connection (payment, heartbeat, share).
        /// </summary>
        public string m_strFishHttpKey = "fishHttpKey";
        public string m_strIOSInfullKey = string.Empty;

        //EXTRA_INFO_RES
        public int m_iFireSpeed;
        public float m_fMoveSpeed;
        public int m_iShotMaxNum;
        public float m_fShotMoveMaxSpeed;
        public int m_iPowerMaxNum;
        public int m_iBuyFrenzySecondMoney;
        public int m_iBuyShoutSecondMoney;

        /// <summary>
        /// Sets the fish child-port address; its dispatcher key is "ip:port" like the game
        /// server's.
        /// </summary>
        public void SetFishChildInfo(string strIp, uint iPort, string strIntranetIp, uint iIntranetPort)
        {
            m_strFishChildIp = strIp;
            m_iFishChildPort = iPort;
            m_strFishChildIntranetIp = strIntranetIp;
            m_iFishChildIntranetPort = iIntranetPort;
            m_strFishChildKey = strIp + ":" + iPort.ToString();
        }

        public bool IsMatchRoom()
        {
            return BY_GlobalData.IsMatchRoom((int)m_iRoomType);
        }

        public bool IsFastMatchRoom()
        {
            return BY_GlobalData.IsFastMatchRoom((int)m_iRoomType);
        }

        public static bool IsBossFish(int iFishType)
        {
            return Array.IndexOf(BOSS_FISH_TYPES, iFishType) >= 0;
        }

        /// <summary>
        /// The lightning fish (electric eel) takes related fish with it when it dies.
        /// </summary>
        public static bool IsRelatedFish(int iFishType)
        {
            return iFishType == (int)BY_FishTypeOfGame.LIGHTNING;
        }

        public static bool IsRedPacketFish(int iFishType)
        {
            return iFishType == (int)BY_FishTypeOfGame.FISH_PACKET_LEVEL1
                || iFishType == (int)BY_FishTypeOfGame.FISH_PACKET_LEVEL2;
        }

        /// <summary>
        /// A fish with no gold value pays out a gun base instead.
        /// </summary>
        public static bool IsGunBaseFish(int iFishType)
        {
            return BY_FishProfiles.GetFishGoldNum(iFishType) == 0;
        }

        public bool NoNeedAniManageFish(int iFishType)
        {
            return Array.IndexOf(NO_ANI_MANAGE_FISH_TYPES, iFishType) >= 0;
        }
    }
}
