using System.Collections.Generic;
using UnityEngine;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.UITool;
using PokerCommon.Util;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// 选择渔场 (UI "-207"): knows the rooms behind the islands, checks whether the player may
    /// enter one, picks the fitting one and starts a game: it stores the chosen server in
    /// BY_GlobalData and sends the game start request (5), whose reply
    /// (PokerEProtocol.LOGIN_ENTERGAME) makes the mediator call StartLoadGame. Rooms are counted
    /// by room index, the index of the island (BY_LbIslandPanel.RoomIndexArr); m_iEnterRoomType
    /// is a BY_GlobalData.SERVER_ROOM_TYPE.
    /// </summary>
    public class BY_LbChooseScenePanel : BY_BasePanel
    {
        private const string TAG = "BY_LbChooseScenePanel ";

        public static BY_LbChooseScenePanel self;

        /// <summary>
        /// One room behind an island.
        /// </summary>
        public class SceneInfo
        {
            /// <summary> BY_GlobalData.SERVER_ROOM_TYPE </summary>
            public int iRoomType;
            /// <summary> 进入所需的最低炮倍 </summary>
            public int iMinGun;
        }

        /// <summary>
        /// Room type of each room index: 初级, 中级, 高级.
        /// </summary>
        private static readonly BY_GlobalData.SERVER_ROOM_TYPE[] m_arrRoomType = new BY_GlobalData.SERVER_ROOM_TYPE[]
        {
            BY_GlobalData.SERVER_ROOM_TYPE.ROOM_CHUJI,
            BY_GlobalData.SERVER_ROOM_TYPE.ROOM_ZHONGJI,
            BY_GlobalData.SERVER_ROOM_TYPE.ROOM_GAOJI
        };

        /// <summary> 选房按钮: opens the room and table chooser ("167") </summary>
        public UIButton btn_ChooseRoom;

        /// <summary> Room type the next game start enters </summary>
        public int m_iEnterRoomType = (int)BY_GlobalData.SERVER_ROOM_TYPE.ROOM_CHUJI;

        /// <summary> Rooms by room index </summary>
        public List<SceneInfo> m_lisSceneInfo = new List<SceneInfo>();

        /// <summary> Room index FindFitRoom chose last, -1 none </summary>
        private int m_iFitRoomIndex = -1;

        public static void LoadUI()
        {
            UIManager.OpenUI(UI_Id.UIId_Lb_ChooseScene, null, 0f, 0f);
        }

        #region -->Override Interface
        public override void Awake()
        {
            self = this;
            base.Awake();
        }

        public override void ShowUI(object objEx)
        {
            base.ShowUI(objEx);
        }

        public override void HideUI()
        {
            base.HideUI();
        }

        public override void DestroyUI()
        {
            base.DestroyUI();
            self = null;
        }

        protected override void OnClick(GameObject go)
        {
            CPrint.printString(TAG + "OnClick() go=" + go.name);
            if (btn_ChooseRoom != null && go == btn_ChooseRoom.gameObject)
            {
                InsideMsgUtil.SendInsideMsg("lbCallChooseRoomPanel", null);
            }
        }
        #endregion

        #region 初始化
        /// <summary>
        /// 进入大厅场景: the island lobby takes input again after a game.
        /// </summary>
        public void EnterScene()
        {
            BY_LbIslandPanel.ResetParameter();
        }

        /// <summary>
        /// Reads the rooms from the room profiles and chooses the fitting one.
        /// </summary>
        public void Init()
        {
            BuildSceneInfo();
            FindFitRoom(false);
            // 选房 is offered when the login listed servers of the room whose table the player
            // chooses (ROOM_ZHONGJI_CHOOSE, the servers UI_ChooseRoomPanel lists).
            btn_ChooseRoom.gameObject.SetActive(BY_CenterServerManage.m_mapFishLobbyInfo.ContainsKey((int)BY_GlobalData.SERVER_ROOM_TYPE.ROOM_ZHONGJI_CHOOSE));
        }

        /// <summary>
        /// The player's money changed: the fitting room is chosen again.
        /// </summary>
        public void ReChoose()
        {
            FindFitRoom(false);
        }

        private void BuildSceneInfo()
        {
            m_lisSceneInfo.Clear();
            for (int i = 0; i < m_arrRoomType.Length; i++)
            {
                SceneInfo info = new SceneInfo();
                info.iRoomType = (int)m_arrRoomType[i];
                info.iMinGun = BY_RoomProfiles.GetEnterMinGunBet(info.iRoomType);
                m_lisSceneInfo.Add(info);
            }
        }
        #endregion

        #region 选择房间
        /// <summary>
        /// Whether the player may enter the room: 0 yes; 1 the room is closed or has no server;
        /// 2 too little gold; 3 too much gold; 4 the cannon bet is below the room's minimum (the
        /// island is then shown locked). strErr gets the reason to show.
        /// </summary>
        public int CheckRoom(int iRoomIndex, ref string strErr)
        {
            if (m_lisSceneInfo.Count == 0)
            {
                BuildSceneInfo();
            }
            if (iRoomIndex < 0 || iRoomIndex >= m_lisSceneInfo.Count)
            {
                strErr = TextLib.GetText("alert_161");
                return 1;
            }

            SceneInfo info = m_lisSceneInfo[iRoomIndex];
            RoomAttribute attri = BY_RoomProfiles.GetRoomAttri(info.iRoomType);
            if ((attri != null && attri.m_isOpen != 1) || GetRoomServer(info.iRoomType) == null)
            {
                strErr = TextLib.GetText("alert_161");
                return 1;
            }

            BY_LbPlayerNode myPlay = GDUtil.myPlay as BY_LbPlayerNode;
            if (myPlay.m_iGunBetValue < info.iMinGun)
            {
                strErr = TextLib.GetText("alert_309", info.iMinGun);
                return 4;
            }

            int iGoldMin = BY_RoomProfiles.GetInitiativeGoldMin(info.iRoomType);
            if (iGoldMin > 0 && myPlay.m_iMoney < iGoldMin)
            {
                strErr = TextLib.GetText("alert_693", iGoldMin);
                return 2;
            }

            int iGoldMax = BY_RoomProfiles.GetInitiativeGoldMax(info.iRoomType);
            if (iGoldMax > 0 && myPlay.m_iMoney > iGoldMax)
            {
                strErr = TextLib.GetText("alert_694", iGoldMax);
                return 3;
            }

            strErr = string.Empty;
            return 0;
        }

        /// <summary>
        /// Chooses the room to play: the highest room the player may enter whose recommended gold
        /// the player has, else the highest room the player may enter. Returns its room index and
        /// makes it the room to enter; -1 when no room can be entered (with bShowTips the reason
        /// is shown).
        /// </summary>
        public int FindFitRoom(bool bShowTips)
        {
            if (m_lisSceneInfo.Count == 0)
            {
                BuildSceneInfo();
            }
            BY_LbPlayerNode myPlay = GDUtil.myPlay as BY_LbPlayerNode;

            int iEnterable = -1;
            int iRecommend = -1;
            string strFirstErr = string.Empty;
            for (int i = m_lisSceneInfo.Count - 1; i >= 0; i--)
            {
                string strErr = string.Empty;
                if (CheckRoom(i, ref strErr) != 0)
                {
                    strFirstErr = strErr;
                    continue;
                }
                if (iEnterable < 0)
                {
                    iEnterable = i;
                }
                int iRecommendGold = BY_RoomProfiles.GetRecommendationGoldMin(m_lisSceneInfo[i].iRoomType);
                if (iRecommendGold <= 0 || myPlay.m_iMoney >= iRecommendGold)
                {
                    iRecommend = i;
                    break;
                }
            }

            m_iFitRoomIndex = (iRecommend >= 0) ? iRecommend : iEnterable;
            if (m_iFitRoomIndex >= 0)
            {
                m_iEnterRoomType = m_lisSceneInfo[m_iFitRoomIndex].iRoomType;
            }
            else if (bShowTips)
            {
                BY_AlertPanel.m_instance.Display(strFirstErr, string.Empty);
            }
            CPrint.printString(TAG + "FindFitRoom() index=" + m_iFitRoomIndex + ",roomType=" + m_iEnterRoomType);
            return m_iFitRoomIndex;
        }

        public void SetEnterRoomType(int iRoomType)
        {
            m_iEnterRoomType = iRoomType;
        }

        /// <summary>
        /// An island was chosen: enters its room when the player may.
        /// </summary>
        public void GotoRoom(int iRoomIndex)
        {
            string strErr = string.Empty;
            if (CheckRoom(iRoomIndex, ref strErr) != 0)
            {
                BY_AlertPanel.m_instance.Display(strErr, string.Empty);
                return;
            }
            SetEnterRoomType(m_lisSceneInfo[iRoomIndex].iRoomType);
            CallEnterGame();
        }

        /// <summary>
        /// 开始游戏: enters the fitting room. With isSimulation the island lobby first turns to that
        /// room's island and takes no more input, as if the player had tapped it.
        /// </summary>
        public void GotoRoom_GoPlay(bool isSimulation)
        {
            int iRoomIndex = FindFitRoom(true);
            if (iRoomIndex < 0)
            {
                return;
            }

            BY_LbIslandPanel islandPanel = BY_LbIslandPanel.instance;
            if (isSimulation && islandPanel != null)
            {
                foreach (BY_LbIslandBase item in islandPanel.m_lisIslands)
                {
                    if (item.m_iRoomIndex == iRoomIndex)
                    {
                        islandPanel.m_iNowIslandID = item.m_iIslandID;
                        islandPanel.SetIsLandPos();
                        islandPanel.isEnterToFishSceneing = true;
                        break;
                    }
                }
            }
            GotoRoom(iRoomIndex);
        }

        /// <summary>
        /// 新手场: the newbie guide plays in the beginner room.
        /// </summary>
        public void GotoRoom_Newer()
        {
            SetEnterRoomType((int)BY_GlobalData.SERVER_ROOM_TYPE.ROOM_XINSHOU);
            CallEnterGame();
        }

        /// <summary>
        /// Back into the room type of the last game (after leaving it to pay).
        /// </summary>
        public void GotoNewRoom()
        {
            SetEnterRoomType((int)BY_GlobalData.m_serverRoomType);
            CallEnterGame();
        }

        public void ClickStartBtn()
        {
            GotoRoom_GoPlay(false);
        }

        /// <summary>
        /// Enters the room FindFitRoom chose last, when there was one.
        /// </summary>
        public void CallEnterGame2()
        {
            if (m_iFitRoomIndex < 0 || m_iFitRoomIndex >= m_lisSceneInfo.Count)
            {
                return;
            }
            SetEnterRoomType(m_lisSceneInfo[m_iFitRoomIndex].iRoomType);
            CallEnterGame();
        }

        /// <summary>
        /// 进入游戏: takes a server of m_iEnterRoomType from the login's room list, hands the
        /// player data to the game scene and asks the lobby server to start the game.
        /// </summary>
        public void CallEnterGame()
        {
            FishLobbyInfoDef server = GetRoomServer(m_iEnterRoomType);
            if (server == null)
            {
                CPrint.printError(TAG + "CallEnterGame() 无房间服务器 roomType=" + m_iEnterRoomType);
                BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_161"), string.Empty);
                return;
            }

            BY_GlobalData.m_serverRoomType = (BY_GlobalData.SERVER_ROOM_TYPE)m_iEnterRoomType;
            BY_GlobalData.m_szIp = server.szServerIp;
            BY_GlobalData.m_iPort = (uint)server.iServerPort;
            BY_GlobalData.g_szIntranetIp = server.szIntranetIp;
            BY_GlobalData.g_iIntranetPort = server.iIntranetPort;
            CPrint.printString(TAG + "CallEnterGame() roomType=" + m_iEnterRoomType + "," + server.szServerIp + ":" + server.iServerPort);

            BY_GlobalData.LBSetGlobalDate(GDUtil.myPlay as BY_LbPlayerNode);
            BY_LbHttpMsgReq.SendGameStartReq();
        }

        /// <summary>
        /// The server of a room type for the player's gold: the first whose gold limits hold, else
        /// the first one; null when the login listed none.
        /// </summary>
        private FishLobbyInfoDef GetRoomServer(int iRoomType)
        {
            List<FishLobbyInfoDef> lisServer;
            if (!BY_CenterServerManage.m_mapFishLobbyInfo.TryGetValue(iRoomType, out lisServer) || lisServer.Count == 0)
            {
                return null;
            }
            BY_LbPlayerNode myPlay = GDUtil.myPlay as BY_LbPlayerNode;
            for (int i = 0; i < lisServer.Count; i++)
            {
                FishLobbyInfoDef info = lisServer[i];
                if (myPlay.m_iMoney >= info.iMinMoneyLimit && (info.iMaxMoneyLimit <= 0 || myPlay.m_iMoney <= info.iMaxMoneyLimit))
                {
                    return info;
                }
            }
            return lisServer[0];
        }
        #endregion

        #region 进入渔场
        /// <summary>
        /// The game start was accepted: the lobby UI is put away and the fish scene loads.
        /// </summary>
        public void StartLoadGame()
        {
            CPrint.printString(TAG + "StartLoadGame() roomType=" + m_iEnterRoomType);
            MyRoot.EnterFishSenceHideUI();
            if (BY_LbIslandPanel.instance != null)
            {
                BY_LbIslandPanel.instance.StartLoadGame();
                return;
            }
            BY_LbCommMethod.LeaveLobby();
            CHeart.StopSendHeart();
            Application.LoadLevel(BY_GlobalData.unitySceneNameArr[2]);
        }
        #endregion
    }
}
