/*
 * Runs the lobby's room-selection panel, which lists the servers under key 10 of
 * BY_CenterServerManage.m_mapFishLobbyInfo and a fixed set of tables, and sends a check-table
 * message when a table is picked. Awake builds the table entries once from a hidden template and
 * then hides the panel. ShowUI selects server 0 on the first show. It then either starts the
 * room-server connection and returns early, or refreshes the lists and shows the panel. Picking a
 * server copies its addresses into BY_GlobalData and reconnects the room-list dispatcher. The
 * static self reference, set in Awake and cleared in DestroyUI, lets OpenUI and the entry classes
 * reach the instance.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.UITool;
using Happy_BuYus.Util;
using PokerCommon.Util;

namespace Happy_BuYu.Lobby
{
    public class UI_ChooseRoomPanel : BY_BasePanel
    {
        private const string TAG = "UI_ChooseRoomPanel ";

        public const string LB_CONNECT_ROOM_SERVER = "lbConnectRoomServer";

        /// <summary>
        /// ShowRoomInfo.Init and ShowServerInfo.Init call AddClick through this reference, and
        /// ShowServerInfo reads m_listChooseRoomServer and m_iChooseServerIndex through it.
        /// </summary>
        public static UI_ChooseRoomPanel self;

        public UIPanel serverShowPanel;

        /// <summary>
        /// Holds one entry per table, created in Awake. The list position equals the table index,
        /// which is how OnClick and RefreshRoomInfo index it from 0 to m_iRoomDetailTables - 1.
        /// </summary>
        private List<ShowRoomInfo> m_listShowRoomInfo = new List<ShowRoomInfo>();

        /// <summary>
        /// Grown or shrunk by RefreshServerInfo to match m_listChooseRoomServer, with the same
        /// positions.
        /// </summary>
        private List<ShowServerInfo> m_listShowServerInfo = new List<ShowServerInfo>();

        public UIPanel roomShowPanel;

        public UITable roomTable;

        public GameObject roomInfo;

        public UIGrid serverGrid;

        public GameObject serverInfo;

        public UIButton close_btn;

        /// <summary>
        /// 快速进入..
        /// </summary>
        public UIButton btn_fastEnterm;

        /// <summary>
        /// Guards the first-show default selection of server 0. It is only set false in Awake, so
        /// later shows keep the player's choice.
        /// </summary>
        private bool m_bInit;

        /// <summary>
        /// Selected position in both server lists; ShowServerInfo.SetInfo compares entries against
        /// it.
        /// </summary>
        public int m_iChooseServerIndex;

        public List<FishLobbyInfoDef> m_listChooseRoomServer;

        /// <summary>
        /// Hidden by RefreshServerInfo when there are fewer than three servers.
        /// </summary>
        private GameObject serverShow_collier;

        public UILabel lab_1_libText;

        public UILabel lab_2_libText;

        public UILabel lab_3_libText;

        /// <summary>
        /// 快速进入..
        /// </summary>
        public UILabel lab_fastEnterm;

        public UISprite spr_title_libpic;

        #region Function 功能函数区..

        /// <summary>
        /// 打开选房界面..
        /// </summary>
        public static void OpenUI()
        {
            // When the panel does not exist yet or is hidden, it is opened through UIManager;
            // otherwise the lists are refreshed in place.
            if (self == null || self.gameObject.activeSelf == false)
            {
                UIManager.OpenUI("167", null);
            }
            else
            {
                self.RefreshServerInfo();
                self.RefreshRoomInfo();
            }
        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        public override void Awake()
        {
            // self is assigned before anything else because CreateObjRoomInfo below calls
            // ShowRoomInfo.Init, which uses self.AddClick.
            self = this;
            base.Awake();
            roomInfo = roomTable.transform.Find("roomInfo").gameObject;
            // The templates sit under the table and grid, so they are hidden and only their active
            // clones take part as entries.
            roomInfo.SetActive(false);
            serverInfo = serverGrid.transform.Find("serverInfo").gameObject;
            serverInfo.SetActive(false);
            this.serverShow_collier = this.transform.FindChild("serverShow_collier").gameObject;
            m_bInit = false;
            //获得当前的依赖类
            BY_LbPlayerNode ChoosePlay = GDUtil.myPlay as BY_LbPlayerNode;
            ChoosePlay.m_bShowChooseRoom = false;
            //初始化房间信息
            for (int i = 0; i < BY_LBGlobalParam.m_iRoomDetailTables; i++)
            {
                CreateObjRoomInfo(i);
            }
            // Asks the table to lay out the new entries on its next update.
            this.roomTable.repositionNow = true;

            this.gameObject.SetActive(false);
        }

        public override void HideUI()
        {
            base.HideUI();
            // Any exception from the cast or the flag write is swallowed, so the panel is still
            // deactivated below.
            try
            {
                //获得当前的依赖类
                BY_LbPlayerNode ChoosePlay = GDUtil.myPlay as BY_LbPlayerNode;
                ChoosePlay.m_bShowChooseRoom = false;
            }
            catch (Exception)
            {
            }

            this.gameObject.SetActive(false);
        }

        public static void HideUI_obj()
        {
            if (self != null)
            {
                self.HideUI();
            }
        }

        public override void DestroyUI()
        {
            base.DestroyUI();
            self = null;
        }

        public override void ShowUI(object objEx)
        {
            base.ShowUI(objEx);

            //更新关闭界面BoxCollider的大小
            Sdk.Tools.SetUICloseBtnBoxCollider(this.close_btn);

            this.PlayUIOpenVClose(0);

            // Reread on every show so that the first-show block and later server clicks use the
            // current list.
            this.m_listChooseRoomServer = BY_CenterServerManage.m_mapFishLobbyInfo[10];
            if (this.m_bInit == false)
            {
                this.m_bInit = true;
                // The index is set before RefreshServerInfo because each entry's SetInfo compares
                // itself against it; server 0 must exist.
                this.m_iChooseServerIndex = 0;
                BY_GlobalData.m_szIp = this.m_listChooseRoomServer[0].szServerIp;
                BY_GlobalData.m_iPort = (uint)this.m_listChooseRoomServer[0].iServerPort;
                BY_GlobalData.g_szIntranetIp = this.m_listChooseRoomServer[0].szIntranetIp;
                BY_GlobalData.g_iIntranetPort = this.m_listChooseRoomServer[0].iIntranetPort;
                this.RefreshServerInfo();
            }

            // With no room-list dispatcher yet, the method starts the connection and returns
            // before the language text is read and before it activates the panel here.
            // m_bShowChooseRoom is set true only on the other path.
            if (DispatcherUtil.GetDispatcher(BY_LBGlobalParam.m_strRoomListKey) == null)//连接对象
            {
                //连接共享底层，请求房间信息
                BY_LbMainCommand.ConnectRoomServer();
                return;
            }
            else
            {
                //获得当前的依赖类
                BY_LbPlayerNode ChoosePlay = GDUtil.myPlay as BY_LbPlayerNode;
                ChoosePlay.m_bShowChooseRoom = true;
                this.RefreshRoomInfo();
                serverGrid.repositionNow = true;
                this.ResetPos();
            }
            
            LabReadMoreFormLib();

            this.gameObject.SetActive(true);
        }

        #endregion

        /// <summary>
        /// Syncs the entries with the server list and then updates each status. For example, with 2
        /// entries and 5 servers, entries 2, 3 and 4 are created. With 5 entries and 3 servers, the
        /// loop runs for j = 5 and 4 and removes two entries from the end.
        /// </summary>
        public void RefreshServerInfo()
        {
            //获取房间列表信息
            this.m_listChooseRoomServer = BY_CenterServerManage.m_mapFishLobbyInfo[10];
            if (this.m_listChooseRoomServer.Count < 3)
            {
                this.serverShow_collier.SetActive(false);
            }
            if (this.m_listChooseRoomServer.Count > this.m_listShowServerInfo.Count)
            {
                for (int i = this.m_listShowServerInfo.Count; i < this.m_listChooseRoomServer.Count; i++)
                {
                    this.CreateObjServerInfo(i);
                }
            }
            else
            {
                for (int j = this.m_listShowServerInfo.Count; j > this.m_listChooseRoomServer.Count; j--)
                {
                    DestoryOneObjServerInfo();
                }
            }
            for (int k = 0; k < this.m_listChooseRoomServer.Count; k++)
            {
                this.m_listShowServerInfo[k].SetInfo(this.m_listChooseRoomServer[k].sRoomOnLineNum);
            }
        }

        public void ResetPos()
        {
            // Springs both scroll panels back to their origin with strength 100 and re-lays out
            // the server grid.
            SpringPanel.Begin(this.serverShowPanel.gameObject, new Vector3(0f, 0f, 0f), 100f);
            SpringPanel.Begin(this.roomShowPanel.gameObject, new Vector3(0f, 0f, 0f), 100f);
            this.serverGrid.repositionNow = true;
        }

        private void CreateObjRoomInfo(int iIndex)
        {
            ShowRoomInfo sStation = new ShowRoomInfo();
            GameObject gameObject = UnityEngine.Object.Instantiate(this.roomInfo);
            if (sStation == null || gameObject == null)
            {
                return;
            }
            gameObject.SetActive(true);
            sStation.Init(gameObject, iIndex);
            // The clone is parented after Init. Its local scale is then forced to 1 because
            // assigning transform.parent keeps the world scale, which can change the local scale.
            gameObject.transform.parent = this.roomTable.transform;
            gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
            // Registers the clone for clicks on the panel itself, alongside the registration
            // ShowRoomInfo.Init makes through self.
            base.AddClick(gameObject);
            this.m_listShowRoomInfo.Add(sStation);
        }

        private void CreateObjServerInfo(int iIndex)
        {
            ShowServerInfo sStation = new ShowServerInfo();
            GameObject gameObject = UnityEngine.Object.Instantiate(this.serverInfo);
            if (sStation == null || gameObject == null)
            {
                return;
            }
            gameObject.SetActive(true);
            sStation.Init(gameObject, iIndex);
            gameObject.transform.parent = this.serverGrid.transform;
            gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
            base.AddClick(gameObject);
            this.m_listShowServerInfo.Add(sStation);
        }

        private void DestoryOneObjServerInfo()
        {
            // Always removes the last entry and destroys its GameObject; it is called only while
            // the list is longer than the server list.
            int index = this.m_listShowServerInfo.Count - 1;
            this.m_listShowServerInfo[index].RealeaseAllObjInfo();
            this.m_listShowServerInfo.RemoveAt(index);
        }

        /// <summary>
        /// Clicks are tested in order: table entries, server entries, the close button, then fast
        /// enter. A table hit returns immediately. On a full table (4 or more seats) alert_029 is
        /// shown. Otherwise g_iChooseTableNum gets the one-based number and the message gets the
        /// zero-based index, for example the third table gives 3 and 2. Message 194 goes out on the
        /// room-list dispatcher, and a result of -1 shows alert_047.
        /// </summary>
        protected override void OnClick(GameObject go)
        {
            if (CPrint.isPrint)
            {
                Debug.Log("UI_ChooseRoomPanel OnClick() go=" + go.name);
            }

            //进入房间列表
            for (int i = 0; i < BY_LBGlobalParam.m_iRoomDetailTables; i++)
            {
                // Assumes m_listShowRoomInfo holds m_iRoomDetailTables entries, as Awake creates.
                if (go == this.m_listShowRoomInfo[i].ObjRoomInfo)
                {
                    var myPlay = GDUtil.globalParams as BY_LBGlobalParam;
                    if (myPlay.m_cRoomNums[i] >= 4)
                    {
                        BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_029"), null, null, true, null, 10, null, 0);
                        return;
                    }
                    BY_GlobalData.g_iChooseTableNum = i + 1;
                    ClientRoomCheckTableMsgDef gcmd = new ClientRoomCheckTableMsgDef();
                    BY_LbPlayerNode ProfPlay = GDUtil.myPlay as BY_LbPlayerNode;
                    gcmd.iTableNum = i;
                    if (CPrint.isPrint)
                    {
                        Debug.Log("UI_ChooseRoomPanel send CLIENT_ROOM_CHECK_TABLE_MSG ==== ");
                    }
                    int len_SendData = DispatcherUtil.SendMsg(194, gcmd, BY_LBGlobalParam.m_strRoomListKey);
                    if (CPrint.isPrint)
                    {
                        Debug.Log("UI_ChooseRoomPanel len_SendData=" + len_SendData);
                    }
                    if (len_SendData == -1)
                    {
                        BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_047"), null, null, false, null, 10, null, 0);
                        
                    }
                    return;
                }
            }

            //选择服务器
            for (int j = 0; j < this.m_listShowServerInfo.Count; j++)
            {
                if (go == this.m_listShowServerInfo[j].ObjServerInfo)
                {
                    // Clicking the server that is already selected does nothing, so there is no
                    // reconnect.
                    if (this.m_iChooseServerIndex == j)
                    {
                        return;
                    }
                    // The old entry is unselected before the index changes, because NotChoose is
                    // looked up through the current m_iChooseServerIndex.
                    this.m_listShowServerInfo[this.m_iChooseServerIndex].NotChoose();
                    this.m_listShowServerInfo[j].Choose();
                    //选中到哪个服务器内容
                    SpringPanel.Begin(this.roomShowPanel.gameObject, new Vector3(0f, 0f, 0f), 100f);
                    this.m_iChooseServerIndex = j;
                    //将对应的IP和端口保存起来
                    BY_GlobalData.m_szIp = this.m_listChooseRoomServer[j].szServerIp;
                    BY_GlobalData.m_iPort = (uint)this.m_listChooseRoomServer[j].iServerPort;
                    BY_GlobalData.g_szIntranetIp = this.m_listChooseRoomServer[j].szIntranetIp;
                    // ChangeConnect receives both stored ports minus one; the values kept in
                    // BY_GlobalData are left as stored.
                    BY_GlobalData.g_iIntranetPort = this.m_listChooseRoomServer[j].iIntranetPort;
                    //断开重连
                    DispatcherUtil.GetDispatcher(BY_LBGlobalParam.m_strRoomListKey).ChangeConnect(
                        BY_GlobalData.m_szIp, 
                        BY_GlobalData.m_iPort - 1,
                        BY_GlobalData.g_szIntranetIp, 
                        (uint)(BY_GlobalData.g_iIntranetPort - 1));
                    // The loop breaks instead of returning, so the close and fast-enter checks
                    // still run but cannot match a server object.
                    break;
                }
            }
            if (go == this.close_btn.gameObject)
            {
                // Passes the name of the private Close method along with the closing animation.
                this.PlayUIOpenVClose(1, "Close");
                return;
            }
            if (go == this.btn_fastEnterm.gameObject)
            {
                // Full tables are skipped; the first table with a free seat is requested.
                for (int k = 0; k < BY_LBGlobalParam.m_iRoomDetailTables; k++)
                {
                    var myPlay = GDUtil.globalParams as BY_LBGlobalParam;
                    if (myPlay.m_cRoomNums[k] >= 4)
                    {
                        continue;
                    }
                    // Same numbering as a table click: the global number is one-based and
                    // iTableNum is zero-based.
                    BY_GlobalData.g_iChooseTableNum = k + 1;
                    ClientRoomCheckTableMsgDef gcmd = new ClientRoomCheckTableMsgDef();
                    BY_LbPlayerNode ProfPlay = GDUtil.myPlay as BY_LbPlayerNode;
                    gcmd.iTableNum = k;
                    int len_SendData = DispatcherUtil.SendMsg(194, gcmd, BY_LBGlobalParam.m_strRoomListKey);
                    if (CPrint.isPrint)
                    {
                        Debug.Log("UI_ChooseRoomPanel len_SendData=" + len_SendData);
                    }
                    if (len_SendData == -1)
                    {
                        BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_047"), null, null, false, null, 10, null, 0);
                    }
                    return;
                }
                // Reached only when every table is full.
                BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_247"), null, null, true, null, 10, null, 0);
            }
        }

        /// <summary>
        /// 关闭房间界面..
        /// </summary>
        private void Close()
        {
            //界面上数据不用清除
            UIManager.HideUI(this.Num);
        }

        /// <summary>
        /// Redraws every table entry from the current seat counts; OpenUI and ShowUI call it.
        /// </summary>
        private void RefreshRoomInfo()
        {
            for (int i = 0; i < BY_LBGlobalParam.m_iRoomDetailTables; i++)
            {
                this.m_listShowRoomInfo[i].SetRoomInfo();
            }
        }

        /// <summary>
        /// 从语言库读取语言..
        /// </summary>
        private void LabReadMoreFormLib()
        {
            // isReadFromLib comes from the base panel; when it is false, the labels and title keep
            // their scene content.
            if (!isReadFromLib)
            {
                return;
            }

            this.lab_1_libText.text = TextLib.GetText("alert_472");

            this.lab_2_libText.text = TextLib.GetText("alert_473");

            this.lab_3_libText.text = TextLib.GetText("alert_474");

            this.lab_fastEnterm.text = TextLib.GetText("button_text_019");

            this.spr_title_libpic.SetPicUISprite("by_xf_title", true);
        }
    }
}
