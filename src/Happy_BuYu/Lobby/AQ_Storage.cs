/*
 * Runs the aquarium storage panel, which has two tabs. The fish-box tab lists the player's fish,
 * and the picture tab lists shop pokedex entries. Each tab has six pooled slot objects cloned from
 * a template, and a page shows at most six entries. ShowUI first requests the fish lists with
 * AQ_Aquarium.SendGetFish(2) and hides the panel until ReceiveSendGetStorageFish runs. Clicking a
 * fish opens UI "200". Moving a fish sends message 162, and HandleInfoRes applies the reply
 * through the static self and sendObj references. isSending locks the panel while a request is
 * pending.
 */
using Happy_BuYu.Lobby;
using UnityEngine;
using Sdk;
using Happy_BuYu.UITool;
using PokerCommon.Model;
using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;
using Utilities;
using Happy_BuYu.GlobalVO;
namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// self is set in Awake and cleared only in DestroyUI. HideUI just deactivates the object, so
    /// the static reply handlers can still refresh a hidden panel.
    /// </summary>
    class AQ_Storage : BY_BasePanel
    {
        /// <summary>
        /// Message 162 body: the header, the fish id, and the target position passed to
        /// SendChangeFishPos. The sequential layout keeps the fields in declaration order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class sendChangeFishPos //切换鱼的存放位置
        {
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();
            public int fishId;
            public int pos;
        }
        [StructLayout(LayoutKind.Sequential)]
        public class sendExpandCapacity
        {
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();
            public int way;
        }
        public static AQ_Storage self =null;
        public override void Awake()
        {
            self = this;
            base.Awake();
        }
        public override void HideUI()
        {
            base.HideUI();
            this.gameObject.SetActive(false);
        }
        public override void DestroyUI()
        {
            base.DestroyUI();
            self = null;
        }

        private const string TAG = "AQ_Storage ";
        /// <summary>
        /// The tab constants also serve as indexes into btn_Arr, parentArr and spr_font_pub_sprArr,
        /// so all three must keep the fish-box entry first and the picture entry second.
        /// </summary>
        private const int t_fishbox = 0;
        private const int t_picture = 1;
        public UIButton close_btn;
        public UIButton btn_L_pub;
        public UIButton btn_L_fishbox;
        public UIButton btn_L_picture;
        public UISprite spr_font_pub;
        public UIButton btn_left;
        public UIButton btn_right;

        public UIButton[] btn_Arr = new UIButton[2];
        private string[] spr_font_pub_sprArr = new string[] { "by_szx_yxb", "by_szx_tjb" };

        /// <summary>
        /// 一页有几条
        /// </summary>
        public int onePage = 6;
        /// <summary>
        /// 当前第几页
        /// </summary>
        public int curPage = 1;
        /// <summary>
        /// 一共有多少页
        /// </summary>
        public int maxPage = 1;
        /// <summary>
        /// Static, so the selected tab outlives a panel instance. ReceiveSendGetStorageFish sets it
        /// back to the fish-box tab.
        /// </summary>
        private static  int type = t_fishbox;
        private Transform lab_page_tm = null;
        public UILabel lab_page;

        public UIButton btn_isShowAll;
        public UISprite spr_isShowAll_tick;
        /// <summary>
        /// These are X positions of the three columns. Slots 0-2 form the top row at y 169 and
        /// slots 3-5 form the bottom row at y -20.
        /// </summary>
        private int[] goodsPosXArr_box = new int[] { -170, 7, 184 }; //排列顺序是从上到下从左到右
        /// <summary>
        /// The picture tab walks its columns in reverse order, with rows at y 173 and -39.
        /// </summary>
        private int[] goodsPosXArr_pic = new int[] { 191, 0, -191 }; //排列顺序是从左到右
        public UILabel lab_curStore;
        public UILabel lab_curSpace;
        public UILabel lab_upSpaceCondition;
        public UIButton btn_upspace;
        private UnityEngine.Transform tf_parent_fishbox;
        private GameObject spr_Goods_fishbox_clone;
        private Transform tf_parent_picture;
        private GameObject spr_Goods_picture_clone;
        private Transform[] parentArr = new Transform[2];
        /// <summary>
        /// Entry count for the current tab, set by SetBottomPage. UpdatePage hides every slot whose
        /// entry index is at or beyond this count.
        /// </summary>
        private int total;

        /// <summary>
        /// There are six slots per tab, and UpdatePage walks goods.Length with a stride of onePage.
        /// onePage must therefore stay equal to these lengths, or pages will skip or repeat
        /// entries.
        /// </summary>
        private GameObject[] spr_Goods_fishboxArr = new GameObject[6];
        private GameObject[] spr_Goods_pictureArr = new GameObject[6];
        /// <summary>
        /// When false, ShowUI sends the fetch request and waits instead of drawing.
        /// </summary>
        public static bool isSendGetStorageFish = false;

        /// <summary>
        /// Set by both Send methods and cleared by their reply handlers. While it is true, OnClick
        /// ignores every button except close.
        /// </summary>
        private static bool isSending = false;
        /// <summary>
        /// The slot whose fish was last opened; HandleInfoRes redraws it with the updated fish.
        /// </summary>
        private static GameObject sendObj = null;
        /// <summary>
        /// The fish of the pending move request. HandleInfoRes writes the reply into it, and a
        /// second send before the reply overwrites it.
        /// </summary>
        private static AQ_Fish sendFish;
        public override void ShowUI(System.Object objEx)
        {
           

            base.ShowUI(objEx);
            Sdk.Tools.SetUICloseBtnBoxCollider(close_btn);
            PlayUIOpenVClose(0, null);
            // Reopening the panel clears a lock left by a request that got no reply.
            isSending = false;
            // Each show starts with show-all ticked, so the fish-box tab lists tank fish first and
            // stored fish after them.
            spr_isShowAll_tick.gameObject.SetActive(true);
            btn_Arr[0] = btn_L_fishbox;
            btn_Arr[1] = btn_L_picture;
            RefreshBtn(t_fishbox);
            lab_page_tm = lab_page.transform.parent;
            tf_parent_fishbox = this.transform.FindChild("tf_fishbox");
            spr_Goods_fishbox_clone = tf_parent_fishbox.FindChild("tf_Goods").gameObject;
            tf_parent_picture = this.transform.FindChild("tf_picture");
            spr_Goods_picture_clone = tf_parent_picture.FindChild("spr_Goods").gameObject;
            RefreshStoreInfo();
            Vector3 pos, pos2;
            parentArr[t_fishbox] = tf_parent_fishbox;
            parentArr[t_picture] = tf_parent_picture;
            // Places the six slots of each tab. For example, i=4 puts the box slot at (7,-20) and
            // the picture slot at (0,-39), while i=1 gives (7,169) and (0,173).
            for (int i=0;i<spr_Goods_fishboxArr.Length;i++)
            {
                pos.z = pos2.z = 0;
                if (i >= 3)
                {
                    pos.x = goodsPosXArr_box[i - 3];
                    pos2.x = goodsPosXArr_pic[i - 3];
                    pos.y = -20;
                    pos2.y = -39;

                }
                else
                {
                    pos.x = goodsPosXArr_box[i];
                    pos.y = 169;
                    pos2.x = goodsPosXArr_pic[i];
                    pos2.y = 173;
                }
                // The null checks let a reopened panel reuse the clones it already made instead of
                // creating new ones.
                if (spr_Goods_fishboxArr[i] == null)
                {
                    spr_Goods_fishboxArr[i] = Sdk.Tools.Instantiate(spr_Goods_fishbox_clone, parentArr[t_fishbox], pos, Vector3.one);
                }
                if (spr_Goods_pictureArr[i] == null)
                {
                    spr_Goods_pictureArr[i] = Sdk.Tools.Instantiate(spr_Goods_picture_clone, parentArr[t_picture], pos2, Vector3.one);
                }
                spr_Goods_fishboxArr[i].SetActive(true);
                spr_Goods_pictureArr[i].SetActive(true);
            }
            // The templates stay in the scene only as clone sources, so they are hidden once the
            // clones exist.
            spr_Goods_fishbox_clone.SetActive(false);
            spr_Goods_picture_clone.SetActive(false);
            // If the lists have not been fetched, the panel stays hidden until
            // ReceiveSendGetStorageFish shows it.
            if (!isSendGetStorageFish)
            {
                AQ_Aquarium.SendGetFish(2);
                this.gameObject.SetActive(false);
            }
            else
            {
                ReceiveSendGetStorageFish();
            }
        }
        /// <summary>
        /// Draws the panel after the storage data is ready: it forces the fish-box tab, recomputes
        /// the paging, shows the first page, reactivates the panel and updates the capacity labels.
        /// </summary>
        public void ReceiveSendGetStorageFish()
        {
            type = t_fishbox;
            SetBottomPage();
            UpdatePage();
            this.gameObject.SetActive(true);
            RefreshStoreInfo();
        }
        /// <summary>
        /// Hides the button of the selected tab and moves the shared btn_L_pub 33 units below that
        /// button's y. It also swaps in that tab's label sprite. The parameter hides the static
        /// type field.
        /// </summary>
        private void RefreshBtn(int type)
        {
            for (int i=0;i<btn_Arr.Length;i++)
            {
                if (i == type)
                {
                    btn_Arr[i].gameObject.SetActive(false);
                    btn_L_pub.transform.localPosition = new Vector3(btn_L_pub.transform.localPosition.x, btn_Arr[i].transform.localPosition.y - 33, btn_L_pub.transform.localPosition.z);
                    spr_font_pub.spriteName = spr_font_pub_sprArr[i];
                    spr_font_pub.MakePixelPerfect();
                }
                else
                {
                    btn_Arr[i].gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// 显示对照过滤处理完的数据（一页的）
        /// </summary>
        private void UpdatePage()
        {
            // Only the current tab's slot parent stays active.
            for (int i = 0; i < parentArr.Length; i++)
            {
                if (i == type)
                {
                    parentArr[i].gameObject.SetActive(true);
                }
                else
                {
                    parentArr[i].gameObject.SetActive(false);
                }
            }
            GameObject[] goods = null;
            if (type == t_fishbox)
            {
                goods = spr_Goods_fishboxArr;
                // The page label's parent moves to y -129 on the fish-box tab and to y -189 on the
                // picture tab.
                lab_page_tm.transform.localPosition = new Vector3(lab_page_tm.transform.localPosition.x, -129, lab_page_tm.transform.localPosition.z);
            }
            else if (type == t_picture)
            {
                goods = spr_Goods_pictureArr;
                lab_page_tm.transform.localPosition = new Vector3(lab_page_tm.transform.localPosition.x, -189, lab_page_tm.transform.localPosition.z);
            }
            lab_page.text = curPage + "/" + maxPage;
            if (goods != null)
            {
                Transform tm = null;
                for (int i=0;i<goods.Length;i++)
                {
                    // Example: with curPage 2, onePage 6 and i 3, the index is 9. When curPage is
                    // 0 the indexes run from -6 to -1, so every slot is hidden.
                    int index = (curPage - 1) * onePage + i;  //goods的index
                    if (index >= 0 && index < total)
                    {
                        tm = goods[i].transform;
                        if (type == t_fishbox)
                        {
                            AQ_Fish fish = null;
                            // With show-all on, tank fish come first and stored fish follow. For
                            // example, with 4 tank fish, index 5 maps to fishStorageList[1].
                            if (spr_isShowAll_tick.gameObject.activeSelf)
                            {
                                if (index < AQ_Aquarium.aquarium.fishTankList.Count)
                                {
                                    fish = AQ_Aquarium.aquarium.fishTankList[index];
                                }
                                else
                                {
                                    fish = AQ_Aquarium.aquarium.fishStorageList[index - AQ_Aquarium.aquarium.fishTankList.Count];
                                }
                            }
                            else
                            {
                                // With show-all off, total is the storage count alone, so the
                                // index maps straight to the storage list.
                                fish = AQ_Aquarium.aquarium.fishStorageList[index];
                            }
                            
                            RefreshOne_fishbox(tm, fish);
                        }
                        else if (type == t_picture)
                        {
                            // A pokedex entry's itemNum is used to look up the fish's static data
                            // for the icon and name.
                            AQ_ShopCof picture= AQ_ShopData.m_lisShopPokedex[index];
                            AQ_FishCof fishCof = AQ_FishData.GetAQ_FishCofByNum(picture.itemNum);//获取鱼的静态数据
                            RefreshOne_picture(tm, fishCof);
                        }
                        goods[i].SetActive(true);
                    }
                    else
                    {
                        goods[i].SetActive(false);
                    }
                }
            }
        }
        /// <summary>
        /// Finds the slot's child nodes by path and fills in the icon and name. The show button
        /// appears only when the fish's fishPos_Type is 1. A Link component carries the fish so
        /// OnClick can get it back.
        /// </summary>
        private void RefreshOne_fishbox(Transform tm,AQ_Fish fish)
        {
            UISprite spr_icon = tm.FindChild("spr_vat/spr_icon").GetComponent<UISprite>();
            UILabel lab_name = tm.FindChild("lab_name").GetComponent<UILabel>();
            GameObject spr_new = tm.FindChild("spr_new").gameObject;
            GameObject btn_show = tm.FindChild("btn_show").gameObject;

            GameTools.SetPicUISprite(spr_icon, fish.fishCof.GetFishIconName(), false);
            lab_name.text = fish.fishCof.GetFishName();
            btn_show.SetActive(fish.fishPos_Type==1);

            AddClick(tm.gameObject);
            Link lk = tm.gameObject.GetComponent<Link>();
            if (lk == null)
            {
                // The Link is added on the slot's first fill and then reused, so each slot keeps a
                // single Link.
                tm.gameObject.AddComponent<Link>().LinkObject = fish;
            }
            else
            {
                lk.LinkObject = fish;
            }
        }
        private void RefreshOne_picture(Transform tm, AQ_FishCof fishCof)
        {
            UISprite spr_icon = tm.FindChild("spr_icon").GetComponent<UISprite>();
            UILabel lab_name = tm.FindChild("spr_name/lab_name").GetComponent<UILabel>();
            GameObject lab_count = tm.FindChild("spr_bg/lab_count").gameObject;

            GameTools.SetPicUISprite(spr_icon, fishCof.GetFishIconName(), false);
            lab_name.text = fishCof.GetFishName();
        }
        /// <summary>
        /// Storage use is shown against a fixed 50. The space label fills the "alert_600" text with
        /// the tank's used and maximum capacity.
        /// </summary>
        public void RefreshStoreInfo()
        {
            lab_curStore.text = AQ_Aquarium.aquarium.fishStorageList.Count + "/50";
            lab_curSpace.text = string.Format(TextLib.GetText("alert_600"), AQ_Aquarium.aquarium.GetTankHaveCapacity(), AQ_Aquarium.aquarium.GetTankMaxCapacity());
        }
        /// <summary>
        /// Computes total for the current tab and the page count by ceiling division. For example,
        /// 13 entries give 13/6+1 = 3 pages and 12 give exactly 2. It resets curPage to 1, or to 0
        /// when the tab is empty.
        /// </summary>
        private void SetBottomPage()
        {
            if (type == t_fishbox)
            {
                total = AQ_Aquarium.aquarium.fishStorageList.Count;
                if (spr_isShowAll_tick.gameObject.activeSelf)
                {
                    total += AQ_Aquarium.aquarium.fishTankList.Count;
                }
            }
            else if (type == t_picture)
            {
                total = AQ_ShopData.m_lisShopPokedex.Count;
            }
            
            maxPage = total%onePage == 0 ? total / onePage : total / onePage + 1;
            curPage = maxPage == 0 ? 0 : 1;
        }
        /// <summary>
        /// Close works even while a request is pending. Every other click is dropped while
        /// isSending is true.
        /// </summary>
        protected override void OnClick(GameObject go)
        {
            CPrint.printWarning(TAG + " _OnClick_go.name=" + go.name + ",isSending=" + isSending);
            if (go.gameObject == close_btn.gameObject)
            {
                this.PlayUIOpenVClose(1, "HideUI");
            }
            else
            {
                if (isSending)
                {
                    return;
                }
                if (go.gameObject == btn_left.gameObject)
                {
                    // Page arrows stop at the first and last page, and an empty tab (page 0 of 0)
                    // blocks both.
                    if (curPage <= 1)
                    {
                        return;
                    }
                    curPage--;
                    UpdatePage();
                }
                else if (go.gameObject == btn_right.gameObject)
                {
                    if (curPage >= maxPage)
                    {
                        return;
                    }
                    curPage++;
                    UpdatePage();
                } 
                // Clicking the already selected tab returns at once. Any other tab switches,
                // redraws its buttons and restarts at page 1.
                for (int i = 0; i < btn_Arr.Length; i++)
                {
                    if (go.gameObject == btn_Arr[i].gameObject)
                    {
                        if (i == type)
                        {
                            return;
                        }
                        type = i;
                        RefreshBtn(i);
                        SetBottomPage();
                        UpdatePage();
                    }
                }
                // The tick's active state is what UpdatePage and SetBottomPage read, so toggling
                // it here changes which list is shown.
                if (go.gameObject == btn_isShowAll.gameObject)
                {
                    spr_isShowAll_tick.gameObject.SetActive(!spr_isShowAll_tick.gameObject.activeSelf);
                    SetBottomPage();
                    UpdatePage();
                }
                else if (go.gameObject == btn_upspace.gameObject)
                {
                    SendExpandCapacity(2);
                }
                else if(type == t_fishbox)
                {
                    for (int i = 0; i < spr_Goods_fishboxArr.Length; i++)
                    {
                        AQ_Fish fish;
                        if (go.gameObject == spr_Goods_fishboxArr[i].gameObject)
                        {
                            Link lk = spr_Goods_fishboxArr[i].GetComponent<Link>();
                            if (lk != null)
                            {
                                fish = (AQ_Fish)lk.LinkObject;
                                sendObj = spr_Goods_fishboxArr[i];
                                UIManager.OpenUI("200", fish, 0f, 0f);
                                return;
                            }
                        }
                    }

                }
            }
        }

        //==============================================
        public static void SendChangeFishPos(AQ_Fish fish,int pos)
        {
            // One static field holds the fish for the reply handler, so only the latest send is
            // tracked.
            sendFish = fish;
            CPrint.printString("AQ_ShopDataSendBuy---水族箱 - 切换鱼的存放位置-fishId=" + fish.id + ",pos=" + pos);
            // Locks the panel until HandleInfoRes or a reopen clears the flag.
            isSending = true;
            sendChangeFishPos sendData = new sendChangeFishPos();
            sendData.fishId = fish.id;
            sendData.pos = pos;
            BY_LbHttpMsgReq.HttpSendMsg(162, sendData);
        }
        /// <summary>
        /// Reads the fish's grow time, then its enter, next-produce and next-sick times in seconds.
        /// The seconds are multiplied by 1000L as long values, because 3,000,000 s × 1000 already
        /// exceeds the int maximum of 2,147,483,647. enterGrowTime takes the current server time.
        /// </summary>
        public static void HandleInfoRes(byte[] pMsg)
        {
            DataInputStream stream = new DataInputStream(pMsg, 4);
            sendFish.fishGrowTime = stream.ReadInt();
            sendFish.enterGrowTime = BY_GlobalData.GetServerTime();
            sendFish.enterTime = Sdk.Tools.JavaTimeToUnityTime(stream.ReadInt() * 1000L);
            sendFish.nextProduceTime = Sdk.Tools.JavaTimeToUnityTime(stream.ReadInt() * 1000L);
            sendFish.nextSickTime = Sdk.Tools.JavaTimeToUnityTime(stream.ReadInt() * 1000L);
            // Moves the fish between positions: a fish at type 1 moves to list 2, and any other
            // fish moves to list 1.
            if (sendFish.fishPos_Type == 1)
            {
                sendFish.MoveFishToListByPos_Type(2);
            }
            else
            {
                sendFish.MoveFishToListByPos_Type(1);
            }
            // The slot is redrawn only when the panel still exists and a slot click set sendObj.
            if(self!=null && sendObj!=null)
            {
                self.RefreshOne_fishbox(sendObj.transform, sendFish);
            }
            // The lock is cleared before the redraw. SetBottomPage also resets curPage, so the
            // view returns to the first page after a move.
            isSending = false;
            if (self != null)
            {
                self.RefreshStoreInfo();
                self.SetBottomPage();
                self.UpdatePage();
            }
        }
        public static void SendExpandCapacity(int way)
        {
            CPrint.printString("AQ_ShopDataSendExpandCapacity---水族箱 - 鱼缸扩容 way=" + way);
            isSending = true;
            sendExpandCapacity sendData = new sendExpandCapacity();
            sendData.way = way;
            BY_LbHttpMsgReq.HttpSendMsg(164, sendData);
        }
        /// <summary>
        /// Reads the id and the expand value, then clears the lock so the panel accepts clicks
        /// again.
        /// </summary>
        public static void HandleInfoResExpand(byte[] pMsg)
        {
            DataInputStream stream = new DataInputStream(pMsg, 4);
            int id = stream.ReadInt();
            int expandVal = stream.ReadInt();
            isSending = false;
        }
        
    }
    
    
}
