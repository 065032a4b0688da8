/*
 * Builds and drives the lobby's three-island carousel. On Start, Init loads the background and the
 * island prefabs, wraps each in a BY_LbIslandBase chosen by BY_LbIslands.GetIslandClass, selects
 * the island for the player's best fitting room and lays the islands out with SetIsLandPos. Update
 * turns a mouse press and release into either a horizontal swipe, which calls MoveIsland to tween
 * the ring one step, or a raycast click, which goes through ClickIsland to DirectStartGame.
 * m_iNowIslandID holds the selection; isMoveing blocks input until a tween callback re-lays the
 * ring, and isEnterToFishSceneing blocks it once entry has begun.
 */
using UnityEngine;
using System.Collections;
using System;
using Happy_BuYu.GlobalVO;
using PokerCommon.MsgIntercept;
using System.Collections.Generic;
using PokerCommon.Util;
using Happy_BuYus.Util;

namespace Happy_BuYu.Lobby
{
    public class BY_LbIslandPanel : MonoBehaviour, IMyTweenCallBack
    {
        #region 成员变量
        private const string TAG = "BY_LbIslandPanel ";
        public static BY_LbIslandPanel instance = null;


        /// <summary>
        /// RoomIDArr, RoomIDStrArr and RoomIndexArr are parallel: index i gives the island ID, its
        /// prefab suffix and its room index, and Init builds the island list in this same order.
        /// </summary>
        public static readonly int[] RoomIDArr = new int[] { 1, 2, 3 };
        
        public static readonly string[] RoomIDStrArr = new string[] { "A", "B", "C" };
        public static readonly int[] RoomIndexArr = new int[] { 0, 1, 2 };
        /// <summary>
        /// Slot offsets added to an island's rest position: [0] is the +9 x side, [1] the centre
        /// (zero), [2] the -9 x side; MoveIsland also uses [0] and [2] as the shift for one step.
        /// </summary>
        public static readonly Vector3[] RoomVecArr = new Vector3[] { new Vector3(9, 0, 0), new Vector3(0, 0, 0), new Vector3(-9, 0, 0) };//火山->左
        /// <summary>
        /// Per-island rest positions at the centre slot, indexed like RoomIDArr.
        /// </summary>
        public static readonly Vector3[] RoomEndVecArr = new Vector3[] { new Vector3(-0.93f, 0.06f, 1.15f), new Vector3(-1.1f, 0.2f, 0.9f), new Vector3(-0.93f, 0.06f, 1.15f) };

        private Camera m_MainCamera = null;
        public GameObject m_goIsland = null;

        /// <summary>
        /// -1 means no selection; no island has that ID, so GetSelectedIsland returns null and
        /// SetVisible does not reopen UI 203.
        /// </summary>
        public int m_iNowIslandID = -1;//当前选中的岛屿

        public List<BY_LbIslandBase> m_lisIslands = new List<BY_LbIslandBase>();

        private long m_iLastUpdateTime = 0;

        private RaycastHit hit;
        private Ray ray;

        /// <summary>
        /// True from the start of MoveIsland until a tween completion callback; while set, Update
        /// and further MoveIsland calls do nothing.
        /// </summary>
        public bool isMoveing = false;

        /// <summary>
        /// Set by DirectStartGame; blocks Update and clicks until ResetParameter clears it.
        /// </summary>
        public bool isEnterToFishSceneing = false;

        /// <summary>
        /// Set only on a press that passed the click checks, so a release is acted on only after
        /// such a press.
        /// </summary>
        public bool isDown = false;
        //滑动岛屿参数--------------------
        private float move_startX = -10000;//滑动起始点
        /// <summary>
        /// Compared with the raw x difference of Input.mousePosition, which is in screen pixels, so
        /// drags of 10 pixels or more count as swipes.
        /// </summary>
        private float move_distance = 10;//提升判定百分比
        //---------------------

        //灰色shader
        public Shader grayShader;

        //背景
        public Transform scene001_BG_tm;
        public Transform tm_parent;

        #endregion

        #region 静态函数
        /// <summary>
        /// 加载岛屿
        /// </summary>
        public static void LoadIslandPrefab()
        {
            for (int i = 0; i < RoomIDArr.Length-1; ++i)
            {
                //加载资源到池类
                GameObject goIsland = AssetUtil.GetAsset(AssetUtil.BYASSETS, "NewLobby/island/new_island_" + RoomIDStrArr[i]) as GameObject;
            }
        }

        #endregion


        void Start()
        {
            // instance is set before Init so static helpers and the mediator reach this panel as
            // soon as it starts; UI 203 is opened whether or not an island got selected.
            instance = this;
            Init();

            UIManager.OpenUI("203", null, 0f, 0f);
        }

        #region

        public void SetVisible(bool show)
        {
            // With no background root nothing changes; showing reopens UI 203 only when an island
            // is selected, while hiding always closes it.
            if (m_goIsland != null)
            {
                if (show == true)
                {
                    m_goIsland.SetActive(true);
                    if (m_iNowIslandID >= 0)
                        UIManager.OpenUI("203", null, 0f, 0f);
                }
                else
                {
                    m_goIsland.SetActive(false);
                    UIManager.HideUI("203");
                }
            }
        }

        public static void Set_IslandCamera(bool show)
        {
            if (instance != null)
            {
                // m_MainCamera is looked up in Init, so this relies on Start having run on the
                // instance.
                instance.m_MainCamera.enabled = show;
            }
        }
        #endregion

        public void Init()
        {
            LMTools.LoadLightmaps("BY/Lobby/lightmap/LightmapFar-0");

            m_iNowIslandID = -1;
           

            //------加载ght和背景
            m_goIsland = AssetUtil.GetAsset(AssetUtil.BYASSETS, "NewLobby/island/new_island_bg") as GameObject;
            // Moves the background root one level up its transform hierarchy, which needs the
            // loaded object to have a parent that has its own parent.
            m_goIsland.transform.parent = m_goIsland.transform.parent.parent;

            tm_parent = m_goIsland.transform.FindChild("tm_parent");

            scene001_BG_tm = m_goIsland.transform.FindChild("tm_parent/scene001_BG");
            // Scales the backdrop to the screen from a 1200x720 base with 0.1 extra height: a
            // 1920x1080 screen gives (1.6, 1.6, 1).
            scene001_BG_tm.localScale = new Vector3(BY_GlobalData.w_Screen / 1200f, (BY_GlobalData.h_Screen / 720f)+0.1f, 1f);

            m_goIsland.transform.localPosition = Vector3.zero;
            m_goIsland.SetActive(true);

            m_lisIslands.Clear();


            grayShader = Shader.Find("FragShader/Gray");

            // Islands whose prefab fails to load are skipped; SetIsLandPos and MoveIsland expect
            // one list entry per RoomIDArr element, in the same order.
            for (int i = 0; i < RoomIDArr.Length; ++i)
            {
                GameObject go = AssetUtil.GetAsset(AssetUtil.BYASSETS, "NewLobby/island/new_island_" + RoomIDStrArr[i]) as GameObject;
                if (go != null)
                {
                    // The name island_<id> is what Update compares with the raycast hit's object
                    // name.
                    go.name = "island_" + RoomIDArr[i];
                    go.transform.parent = tm_parent;
                    go.transform.localPosition = Vector3.zero;
                    
					BY_GameObjectUtil.SetLayer(go.transform, "LBIsland");

                    go.SetActive(true);

                    bool available = true;
                    string err = null;
                    // A CheckRoom result of 4 marks an island unavailable, except the first;
                    // unavailable islands still appear but answer a click with a message instead
                    // of entering.
                    int fitRoom = BY_LbChooseScenePanel.self.CheckRoom(RoomIndexArr[i], ref err);
                    if (i != 0 && fitRoom == 4)//第一个岛永远是自动进入，不能设置不可用
                    {
                        if(CPrint.isPrint)
                            Debug.LogError("房间" + RoomIndexArr[i] + "不能进入，理由=" + err);
                        available = false;
                    }
                    // Init passes only IDs 1 to 3, all of which GetIslandClass maps to a class, so
                    // item is not null here.
                    BY_LbIslandBase item = BY_LbIslands.GetIslandClass(go, RoomIDArr[i], RoomIndexArr[i], Vector3.zero, available);
                    item.SetInvalid();
                    m_lisIslands.Add(item);
                }
            }          

            m_iLastUpdateTime = 0;

            // The camera must be a child named Camera of the background root; Update raycasts
            // through it.
            m_MainCamera = m_goIsland.transform.Find("Camera").GetComponent<Camera>();

            // Selection must be chosen before SetIsLandPos, which places the islands around the
            // selected one.
            AutoClickHighestRoom();
            SetIsLandPos();
            isMoveing = false;
        }

        public void SetIsLandPos()
        {
            // leftIndex ends up holding the selected island's list position; it stays 0 when
            // nothing matches m_iNowIslandID, and then only the two neighbours of index 0 are
            // placed.
            int leftIndex = 0;

            for (int i = 0; i < m_lisIslands.Count; ++i)
            {
                if (m_lisIslands[i].m_iIslandID == m_iNowIslandID)
                {
                    m_lisIslands[i].SetIslandPos(RoomEndVecArr[i] + RoomVecArr[1]);
                    leftIndex = i;
                    break;
                }
            }

            // Neighbours wrap around the ring of three: selected index 0 gives LeftNode 2 and
            // RightNode 1, selected index 2 gives LeftNode 1 and RightNode 0. The lower neighbour
            // goes to the +9 x slot and the higher one to the -9 x slot.
            int LeftNode = leftIndex - 1;
            if (LeftNode < 0)
            {
                LeftNode = RoomIDArr.Length-1;
            }

            int RightNode = leftIndex + 1;
            if (RightNode > RoomIDArr.Length - 1)
            {
                RightNode = 0;
            }
            m_lisIslands[LeftNode].SetIslandPos(RoomEndVecArr[LeftNode] + RoomVecArr[0]);
            m_lisIslands[RightNode].SetIslandPos(RoomEndVecArr[RightNode] + RoomVecArr[2]);
        }

        //默认选中最高级的岛屿
        private void AutoClickHighestRoom()
        {
            // FindFitRoom(false) returns a room index; the island with that m_iRoomIndex becomes
            // selected, and if none matches, m_iNowIslandID stays at the -1 set in Init.
            int highestType = BY_LbChooseScenePanel.self.FindFitRoom(false);

            foreach (BY_LbIslandBase item in m_lisIslands)
            {
                if (item.m_iRoomIndex == highestType)
                {
                    m_iNowIslandID = item.m_iIslandID;
                    break;
                }
            }
        }
        //type==0 left  else right
        public void MoveIsland(int type)
        {
            if (isMoveing)
            {
                return;
            }
            isMoveing = true;

            UI_IslandInfo.HideInfo();

            Vector3 endVec;

            // Type 0 advances the selection to the next ID, wrapping 3 to 1, and shifts the other
            // islands by +9 x; type 1 steps back, wrapping 1 to 3, and shifts by -9 x. The loops
            // never read past the array because the wrapping ID is handled first.
            if (type == 0)
            {
                endVec = RoomVecArr[0];

                if (m_iNowIslandID == RoomIDArr[RoomIDArr.Length - 1])
                {
                    m_iNowIslandID = RoomIDArr[0];
                }
                else
                {
                    for (int i = 0; i < RoomIDArr.Length; ++i)
                    {
                        if (m_iNowIslandID == RoomIDArr[i])
                        {
                            m_iNowIslandID = RoomIDArr[i + 1];
                            break;
                        }
                    }
                }
            }
            else
            {
                endVec = RoomVecArr[2];

                if (m_iNowIslandID == RoomIDArr[0])
                {
                    m_iNowIslandID = RoomIDArr[RoomIDArr.Length - 1];
                }
                else
                {
                    for (int i = 1; i < RoomIDArr.Length; ++i)
                    {
                        if (m_iNowIslandID == RoomIDArr[i])
                        {
                            m_iNowIslandID = RoomIDArr[i - 1];
                            break;
                        }
                    }
                }
            }

            float tweenTime = 0.7f;

            // List index i is paired with RoomIDArr[i]. The newly selected island tweens straight
            // to its rest position and every other island slides by endVec from where it is.
            // Example: selection 2 with type 0 becomes 3, island 3 moves to RoomEndVecArr[2] and
            // islands 1 and 2 move +9 x; SetIsLandPos in the completion callback then puts island
            // 2 on the +9 x slot and island 1 on the -9 x slot.
            for (int i = 0; i < m_lisIslands.Count; ++i)
            {
                GameObject go = m_lisIslands[i].m_goIsland;

                if (i == m_lisIslands.Count - 1)
                {
                    if (m_iNowIslandID == RoomIDArr[i])
                    {
                        iTween.MoveTo(go, iTween.Hash("position", RoomEndVecArr[i], "time", tweenTime, "delay", 0.0f, "easetype", iTween.EaseType.easeInOutSine, "myoncomplete", this));
                    }
                    else
                    {
                        iTween.MoveTo(go, iTween.Hash("position", go.transform.localPosition + endVec, "time", tweenTime, "delay", 0.0f, "easetype", iTween.EaseType.easeOutCubic, "myoncomplete", this));
                    }
                }
                else
                {
                    if (m_iNowIslandID == RoomIDArr[i])
                    {
                        iTween.MoveTo(go, iTween.Hash("position", RoomEndVecArr[i], "time", tweenTime, "delay", 0.0f, "easetype", iTween.EaseType.easeInOutSine, "myoncomplete", this));
                    }
                    else
                    {
                        iTween.MoveTo(go, iTween.Hash("position", go.transform.localPosition + endVec, "time", tweenTime, "delay", 0.0f, "easetype", iTween.EaseType.easeOutCubic, "myoncomplete", this));
                    }
                }
            }
        }


        /// <summary>
        /// Both completion handlers snap the ring into its slots with SetIsLandPos, which also
        /// places the island that wrapped around, then release the input lock and show the island
        /// info again.
        /// </summary>
        public void Tw_CallBack(GameObject obj)
        {
            SetIsLandPos();
            isMoveing = false;
            UI_IslandInfo.ShowInfo();
        }

        /// <summary>
        /// 动画结束后的回调
        /// </summary>
        /// <param name="hashParam"></param>
        public void DoTweenCallBack(Hashtable hashParam)
        {
            SetIsLandPos();
            isMoveing = false;
            UI_IslandInfo.ShowInfo();
        }

        void Update()
        {
            // Input is ignored while entering the game, while the island root is hidden, and
            // during a move.
            if (isEnterToFishSceneing || !m_goIsland.activeSelf)
            {
                return;
            }

            if (isMoveing)
            {
                return;
            }

            if (Input.GetMouseButtonUp(0) && isDown)
            {
                isDown = false;
                //------------
                if (move_startX != -10000)
                {
                    // Example: pressing at x 500 and releasing at 530 gives +30, a swipe that
                    // calls MoveIsland(1); releasing at 495 gives -5, under the threshold, so it
                    // falls through to click handling.
                    float addH = Input.mousePosition.x - move_startX;
                    move_startX = -10000;
                    if (Math.Abs(addH) >= move_distance)
                    {
                        if (addH > 0)
                        {
                            MoveIsland(1);
                        }
                        else
                        {
                            MoveIsland(0);
                        }
                        return;
                    }
                }
                //------------

                if (isAllowOnClick() == false)
                    return;

                if (MyRoot.IsTouchUI())
                {
                    Debug.Log(TAG + "点中了UI ");
                    return;
                }

                // A short press and release counts as a click: a ray is cast from the island
                // camera through the mouse position.
                ray = m_MainCamera.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit))
                {
                    if(CPrint.isPrint)
                        Debug.LogError(TAG + "点中了物体" + hit.collider.gameObject.name);

                    bool deal = false;
                    int tmpCounter = 0;
                    // tmpCounter - 1 is the matched island's list position, used to read the scene
                    // info at the same position.
                    foreach (BY_LbIslandBase item in m_lisIslands)
                    {
                        tmpCounter++;
                        if (item.m_goIsland.name == hit.collider.gameObject.name)
                        {
                            if (!item.available)//添加不可用判断
                            {
                                // Unavailable islands post message -206 with alert_309 formatted
                                // with that scene's minimum gun value; if the lookup throws,
                                // alert_161 is sent instead.
                                try
                                {
                                    InsideMsgUtil.SendInsideMsg("-206", TextLib.GetText("alert_309", BY_LbChooseScenePanel.self.m_lisSceneInfo[tmpCounter - 1].iMinGun));
                                }
                                catch (Exception)
                                {
                                    InsideMsgUtil.SendInsideMsg("-206", TextLib.GetText("alert_161"));
                                }
                                break;
                            }
                            Debug.Log(TAG + "点中了海岛" + item.m_iIslandID);
                            // ClickIsland acts only when the clicked island is already the
                            // selected one, so a click on a side island still counts as handled
                            // but starts nothing.
                            ClickIsland(item.m_iIslandID);
                            deal = true;
                            break;
                        }
                    }

                    if (deal)
                    {
                        // After a handled click every island other than the selected one is reset.
                        foreach (BY_LbIslandBase item in m_lisIslands)
                        {
                            if (m_iNowIslandID != item.m_iIslandID)
                            {
                                item.ResetIsland();
                            }
                        }
                    }
                }
            }
            else if (Input.GetMouseButtonDown(0))
            {
                if (isAllowOnClick() == false)
                    return;

                if (MyRoot.IsTouchUI())
                {
                    Debug.Log(TAG + "点中了UI ");
                    return;
                }

                move_startX = Input.mousePosition.x;

                isDown = true;
            }
        }
        /// <summary>
        /// 进入有更高倍率房间
        /// </summary>
        private void enterOtherRoom()
        {
            Debug.Log(TAG + "进其他岛");            
			BY_LbChooseScenePanel.self.GotoRoom_GoPlay(true);
        }

        //点击岛屿
        public void ClickIsland(int islandID)
        {
            Debug.Log(TAG + "点中海岛id=" + islandID);

            foreach (BY_LbIslandBase item in m_lisIslands)
            {
                if (m_iNowIslandID == islandID && item.m_iIslandID == islandID)
                {
                    string errMsg = string.Empty;
                    // Any non-zero CheckRoom result means the island can't be entered here; only 0
                    // goes on to DirectStartGame.
                    int fitRoom = BY_LbChooseScenePanel.self.CheckRoom(item.m_iRoomIndex, ref errMsg);
                    Debug.LogWarning("检测roomtype=" + item.m_iRoomIndex);
                    if (fitRoom != 0)//岛屿不可用
                    {
                        Debug.LogWarning("无法进入房间" + item.m_iIslandID + ",理由:" + errMsg);

                        BY_LbPlayerNode myNode = GDUtil.myPlay as BY_LbPlayerNode;//判断自己是不是第一次登录
						// With no money the player is sent on through GotoRoom_GoPlay(true);
						// otherwise an alert is shown with MoveOtherIsland passed as its callback,
						// island 1 using the fixed alert_094 text and the others the CheckRoom
						// message.
						if (myNode.m_iMoney <= 0)
						{
							enterOtherRoom();
						}
						else if (item.m_iIslandID == 1)
						{
							BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_094"), TextLib.GetText("alert_001"), MoveOtherIsland, false, null, 0, null, false);
						}
						else
						{
							BY_AlertPanel.m_instance.Display(errMsg, string.Empty, MoveOtherIsland, false);
						}

                        return;
                    }

					if (BY_LbChooseScenePanel.self != null)
					{
                        BY_LbChooseScenePanel.self.btn_ChooseRoom.gameObject.SetActive(false);
					}
                    DirectStartGame();//直接进入游戏
                    return;
                }
            }
        }
        private void MoveOtherIsland()
        {

            // Does nothing while the choose-room panel is open.
            if (UI_ChooseRoomPanel.self != null && UI_ChooseRoomPanel.self.gameObject != null && UI_ChooseRoomPanel.self.gameObject.activeSelf)
            {
                return;
            }

            // The FindFitRoom(true) result is used as a list position here; out-of-range results
            // are ignored.
            int type = BY_LbChooseScenePanel.self.FindFitRoom(true);

            if (type >= 0 && type < m_lisIslands.Count)
            {
                int nowtype = m_lisIslands[type].m_iIslandID;

                // Picks the direction that reaches the target in one step of the three-island
                // ring: current 1 with target 3 calls MoveIsland(1), wrapping back from 1 to 3,
                // while current 1 with target 2 calls MoveIsland(0).
                if (nowtype > m_iNowIslandID)
                {
                    if (m_iNowIslandID == m_lisIslands[0].m_iIslandID && nowtype == m_lisIslands[m_lisIslands.Count - 1].m_iIslandID)
                    {
                        MoveIsland(1);
                    }
                    else
                    {
                        MoveIsland(0);
                    }

                }
                else
                {
                    if (m_iNowIslandID == m_lisIslands[m_lisIslands.Count - 1].m_iIslandID && nowtype == m_lisIslands[0].m_iIslandID)
                    {
                        MoveIsland(0);
                    }
                    else
                    {
                        MoveIsland(1);
                    }
                }
            }
        }

        //直接进入游戏按钮点击，
        public void DirectStartGame()
        {
            BY_LbIslandBase item = GetSelectedIsland();

            if (item == null)
            {
                Debug.LogError("BY_LbIslandPanel DirectStartGame GetSelectedIsland NULL");
                return;
            }

            // Locks input before swapping UI 203 for UI 201; the scene load itself waits for
            // StartLoadGame.
            isEnterToFishSceneing = true;

            BY_LobbyMain.m_bCanCloseWindow = false;
            UIManager.HideUI("203");
            UIManager.OpenUI("201", null, 0f, 0f);
		}

		/// <summary>
		/// Returns null when nothing is selected, since no island has ID -1.
		/// </summary>
		public BY_LbIslandBase GetSelectedIsland()
		{
			foreach (BY_LbIslandBase item in m_lisIslands)
			{
				if (m_iNowIslandID == item.m_iIslandID)
				{
					return item;
				}
			}
			return null;
		}

		public void StartLoadGame()
		{
			// Leaves the lobby first, then starts the coroutine that loads the game scene.
			BY_LbCommMethod.LeaveLobby();	//离开大厅
	              StartCoroutine(LoadGameSence());//加载游戏

		}
		//-------------------------------------------

		IEnumerator LoadGameSence()
		{
            // Heartbeats stop before the load; the coroutine then yields once per frame until
            // Unity reports the level finished loading.
            CHeart.StopSendHeart();
            Application.LoadLevel(BY_GlobalData.unitySceneNameArr[2]);

            while (Application.isLoadingLevel)
            {
                yield return 0;
            }

		}

        //重置参数
        public static void ResetParameter()
        {
            // Clears all three input locks and re-lays the ring; without an instance it does
            // nothing.
            if (instance != null)
            {
                instance.isDown = false;
                instance.isMoveing = false;
                instance.isEnterToFishSceneing = false;
                instance.SetIsLandPos();
            }
        }

        //是否可以允许点击
        public static bool isAllowOnClick()
        {
            // With no panel instance, clicks are allowed.
            if (instance != null)
            {
                if (instance.isMoveing || instance.isEnterToFishSceneing)
                {
                    return false;
                }                
            }

            return true;
        }

        //恢复所有岛屿参数
        public static void ResetIsland_All()
        {
        }
    }
}
