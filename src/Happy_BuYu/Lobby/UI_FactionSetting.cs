/*
 * Edits the club's flag and join rule and sends them to the server. ShowUI rebuilds the flag list,
 * resets the sending gate, and loads the current flag, join type and level limit from the shared
 * club data into the controls. Clicks then change static selection state (flagNum, index,
 * flag_last), and Save packs that state into a request. The static HandleInfoRes handles two
 * replies. A flag-set result closes this panel and opens another one for the returned club. A
 * settings confirmation copies the panel's current choices back into the shared club data. Because
 * that state is static, it outlives any single panel instance.
 */
using UnityEngine;
using Sdk;
using PokerCommon.Util;
using PokerCommon.Model.Msg;
using Happy_BuYu.GlobalVO;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Happy_BuYu.Lobby
{

    public class UI_FactionSetting : Happy_BuYu.UITool.BY_BasePanel
    {
        const string TAG = "UI_FactionSetting ";
        const string pfbName = "UI_FactionSetting";


        /// <summary>
        /// Flag number to send. ShowUI loads it from the club data, and only a flag choice
        /// confirmed with btn_ok changes it; merely highlighting a flag does not.
        /// </summary>
        static int flagNum = 1;

        public static UI_FactionSetting self = null;
        public static UI_Faction faction;

        public UIButton btn_close;
        public UIButton btn_save;

        public UIPanel panel_setting;

        public UIButton btn_chooseflag;

        public UIButton btn_chooselef;
        public UIButton btn_chooserig;
        public UILabel lab_way;
        public UIInput lvlimitinput;
        public UISprite spr_flag;

        public UIPanel panel_choseflag;
        public UIButton btn_ok;

        public UISprite flag_clone;
        public UIScrollView listView;
        public UITable table;

        /// <summary>
        /// Join type index into joinType, 0 or 1. At 0 the level limit input is disabled and kept
        /// empty.
        /// </summary>
        static int index = 0;
        /// <summary>
        /// Built when the instance is created. RefreshInfo indexes it with the stored join type, so
        /// that value must be 0 or 1.
        /// </summary>
        string[] joinType = new string[] { TextLib.GetText("alert_451"), TextLib.GetText("alert_452") };

        /// <summary>
        /// The highlighted clone in the flag chooser. InitFlagList points it at the first clone,
        /// and flag clicks move it.
        /// </summary>
        static GameObject flag_last;

        /// <summary>
        /// While true, OnClick ignores every click; ShowUI resets it to false.
        /// </summary>
        public static bool isSending = false;


        #region BaseMethod
        public override void Awake()
        {
            self = this;
            base.Awake();
        }

        public override void Start()
        {
            base.Start();
        }

        protected override void OnClick(GameObject go)
        {
            CPrint.printString(TAG + "OnClick() go=" + go.name + ",isSending=" + isSending);
            if (isSending)
            {
                return;
            }


            if (go == btn_close.gameObject)
            {
                PlayUIOpenVClose(1, "Close");
            }
            else if (go == btn_chooseflag.gameObject)
            {
                panel_choseflag.gameObject.SetActive(true);
            }
            else if (go == btn_chooselef.gameObject || go == btn_chooserig.gameObject)
            {
                // Both arrow buttons step forward and wrap, which with two entries simply toggles
                // between 0 and 1. The input is cleared on every switch.
                index++;
                if (index > joinType.Length - 1)
                {
                    index = 0;
                }
                lab_way.text = joinType[index];
                lvlimitinput.value = string.Empty;

                if (index == 0)
                {
                    lvlimitinput.enabled = false;
                }
                else
                {
                    lvlimitinput.enabled = true;
                }


            }
            else if (go == btn_save.gameObject)
            {



                int lvlimit = 0;
                // Example: empty input with join type 1 is rejected, while empty input with type 0
                // sends level 1.
                if (lvlimitinput.value == null || lvlimitinput.value == string.Empty)
                {
                    if (index == 1)
                    {
                        BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_381"));
                        return;
                    }
                    else
                    {
                        lvlimit = 1;
                    }

                }
                else
                {
                    int parsedLv;
                    // Example: "12" is sent as 12, while "0", "51" or non-numeric text shows an
                    // alert and sends nothing.
                    if (!int.TryParse(lvlimitinput.value, out parsedLv) || parsedLv < 1 || parsedLv > 50)
                    {
                        BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_445"));
                        return;
                    }
                    else
                    {
                        lvlimit = parsedLv;
                    }
                }

                if (lvlimit < 1)
                {
                    lvlimit = 1;
                }


                CPrint.printString("UI_Faction.clubID = " + UI_Faction.clubID + ",flagNum =" + flagNum + ",index=" + index + "lvlimit = " + lvlimit + "BY_GlobalData.clubId_Self = " + BY_GlobalData.clubId_Self);

                // The club id comes from UI_Faction. The values are stored in the club data only
                // when the INFOCLUB_SET reply arrives.
                Send_Set(UI_Faction.clubID, flagNum, index, lvlimit);


            }
            else if (go.name.Contains("flag_clone"))
            {
                // Moves the selection mark from the previously highlighted clone to the clicked
                // one; flagNum is not changed here.
                flag_last.transform.FindChild("spr_select").gameObject.SetActive(false);
                go.transform.FindChild("spr_select").gameObject.SetActive(true);
                flag_last = go;
            }
            else if (go == btn_ok.gameObject)
            {

                

                // InitFlagList attached the flag data to each clone through Link.
                Link link = flag_last.transform.GetComponent<Link>();
                if (link == null)
                {
                    UnityEngine.Debug.LogError("Link不存在");
                    return;
                }

                object obj = link.LinkObject;
                if (obj == null)
                {
                    UnityEngine.Debug.LogError("LinkObj不存在");
                    return;
                }
                FactionFlagData cur = (FactionFlagData)obj;

                PicLib.SetUISpriteByNum(spr_flag, cur.icon_flag);
                flagNum = cur.num;

                panel_choseflag.gameObject.SetActive(false);
            }
            else if (go == lvlimitinput.gameObject)
            {
                // With join type 0, a click on the disabled input only shows an alert.
                if (index == 0)
                {
                    BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_382"));
                    return;
                }

            }
        }
        /// <summary>
        /// 初始化旗子列表
        /// </summary>
        public void InitFlagList()
        {

            List<FactionFlagData> flagData = FactionData.GetAllFactionFlagData();

            UnityEngine.Debug.LogError("lagData.Count = " + flagData.Count);

            // Old clones are destroyed, and then one clone per flag is made from the template. If
            // the list is empty, no clone is made and flag_last keeps its earlier value.
            Sdk.Tools.DestroyChild(table.transform);//重置之前的标签
            for (int i = 0; i < flagData.Count; i++)
            {
                GameObject go = UnityEngine.Object.Instantiate(flag_clone.gameObject);
                go.SetActive(true);
               
                go.transform.parent = table.transform;
                go.transform.localScale = Vector3.one;
                PicLib.SetUISpriteByNum(go.transform.GetComponent<UISprite>(), flagData[i].icon_flag);
                AddClick(go);

                Link link = go.GetComponent<Link>();
                if (link == null)
                {
                    go.AddComponent<Link>().LinkObject = flagData[i];
                }
                else
                {
                    link.LinkObject = flagData[i];
                }

                // The first clone starts highlighted, so btn_ok has a selection even before the
                // player clicks a flag.
                if (i == 0)
                {
                    flag_last = go;
                    flag_last.transform.FindChild("spr_select").gameObject.SetActive(true);
                }

                // Repositioning and scrolling are requested after each clone is added, inside the
                // loop.
                table.GetComponent<UITable>().repositionNow = true;
                GameTools.SetUIScrollViewScroll(listView.GetComponent<UIScrollView>(), table.transform, 8);

            }
        }
        /// <summary>
        /// 设置俱乐部的信息（旗子，状态）
        /// </summary>
        private void RefreshInfo()
        {
            // Shows the club's current flag and join type. It also syncs the static index with the
            // stored join type, so the arrow buttons continue from that value.
            FactionFlagData cur = FactionData.GetFactionFlagByNum(BY_GlobalData.club_Self.num_Flag);
            PicLib.SetUISpriteByNum(spr_flag, cur.icon_flag);
            CPrint.printString("BY_GlobalData.club_Self.joinType = " + BY_GlobalData.club_Self.joinType);
            lab_way.text = joinType[BY_GlobalData.club_Self.joinType];
            index = BY_GlobalData.club_Self.joinType;

            CPrint.printString("BY_GlobalData.club_Self.lvlimit = " + BY_GlobalData.club_Self.lvlimit);
            // The stored level limit is shown only for join type 1.
            if (index == 1)
            {
                lvlimitinput.value = BY_GlobalData.club_Self.lvlimit.ToString();
            }
            else
            {
                lvlimitinput.value = string.Empty;
            }

            if (BY_GlobalData.club_Self.joinType == 0)
            {
                lvlimitinput.enabled = false;
            }
            else
            {
                lvlimitinput.enabled = true;
            }
        }
        public override void HideUI()
        {
            base.HideUI();
        }
        void Close()
        {
            HideUI();
            // Clears the selection mark on the last highlighted clone after hiding.
            flag_last.transform.FindChild("spr_select").gameObject.SetActive(false);

        }
        public override void DestroyUI()
        {
            base.DestroyUI();
            self = null;
        }
        public override void ShowUI(object objEx)
        {
            base.ShowUI(objEx);
            isSending = false;
            InitFlagList();
            RefreshInfo();
            // Loaded after RefreshInfo, which discards any flag choice left over from an earlier
            // opening.
            flagNum = BY_GlobalData.club_Self.num_Flag;

            PlayUIOpenVClose(0);
        }
        #endregion

        #region send
        /*设置俱乐部的信息（旗子，状态）*/

        [StructLayout(LayoutKind.Sequential)]
        private class sendMsg_Set
        {
            /// <summary>
            /// Sequential layout keeps the header and the four ints in declared order in the
            /// request.
            /// </summary>
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();

            public int clubID;
            public int flagindex;
            public int joinway;
            public int joinlv;


        }
        public void Send_Set(int clubID, int num, int joinType, int lv)
        {
            CPrint.printString("Send_Set");

            sendMsg_Set p = new sendMsg_Set();
            p.clubID = clubID;
            p.flagindex = num;
            p.joinway = joinType;
            p.joinlv = lv;


            BY_LbHttpMsgReq.HttpSendMsg((byte)MessageValue.LBMessageDef.LBMID_INFOCLUB_SET, p);

        }

        #endregion

        #region receive
        [StructLayout(LayoutKind.Sequential)]
        private class Msg_result
        {
            /// <summary>
            /// Sequential layout keeps iResult before clubID.
            /// </summary>
            public int iResult;
            public int clubID;
        }

        public static void HandleInfoRes(int byMsgType, byte[] pMsg)
        {
            if (byMsgType == (int)MessageValue.LBMessageDef.LBMID_CLUB_SET_FLAG)
            {
                if (pMsg == null || pMsg.Length <= 0) return;

                // Parsing starts at offset 0 of the payload.
                int idx = 0;

                Msg_result msg = PokerUtil.XConvert.ToObject<Msg_result>(pMsg, ref idx);
                CPrint.printString("iResult=" + msg.iResult);
                CPrint.printString("clubID=" + msg.clubID);

                // Needs a live self; it closes this panel before opening the next one.
                self.PlayUIOpenVClose(1, "Close");
                if (UI_FactionList.self != null && UI_FactionList.self.gameObject != null && UI_FactionList.self.gameObject.activeSelf)
                {
                    UI_FactionList.self.gameObject.SetActive(false);
                }


                // Passed unchanged to the panel opened with id 174.
                int[] s_arr = new int[3] { msg.clubID, 0, 2 };

                UIManager.OpenUI("174", s_arr);
            }
            else if (byMsgType == (int)MessageValue.LBMessageDef.LBMID_INFOCLUB_SET)
            {
                // The payload is not read here. The saved values come from the static flagNum and
                // index and from the panel's input, so self must be non-null and the controls must
                // still hold what was sent.
                BY_GlobalData.club_Self.num_Flag = flagNum;
                int lv = 0;
                // Mirrors Save: empty input means level 1, and otherwise the text has already
                // passed the 1 to 50 check.
                if (string.IsNullOrEmpty(self.lvlimitinput.value))
                {
                    lv = 1;
                }
                else
                {
                    lv = int.Parse(self.lvlimitinput.value);
                }

                BY_GlobalData.club_Self.lvlimit = lv;
                BY_GlobalData.club_Self.joinType = index;
                self.PlayUIOpenVClose(1, "Close");
            }
        }

        #endregion
        
    }
}
