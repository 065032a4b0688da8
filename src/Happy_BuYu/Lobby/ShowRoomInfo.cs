/*
 * Ties one table entry of the room-selection list to its NGUI widgets and redraws it from the
 * shared seat counts. Init looks up the child widgets by path, registers the entry for clicks with
 * UI_ChooseRoomPanel.self and stores the table index. SetRoomInfo then reads m_cRoomNums at that
 * index from GDUtil.globalParams and shows either the full marker or one sprite per occupied seat.
 * Init must run before SetRoomInfo, and the panel's self must already be set when Init runs.
 */
using UnityEngine;
using PokerCommon.Util;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// 界面上显示房间信息类
    /// </summary>
    public class ShowRoomInfo
    {
        public GameObject ObjRoomInfo;
        public UISprite spr_numBg;
        public UILabel lab_roomNum;
        public UILabel lab_personCount;
        public UISprite spr_full;
        public UILabel person_num_lab;
        /// <summary>
        /// Four seat sprites, filled by Init from the children spr_persons/spr_0 to spr_3; the "/4"
        /// text and the &gt;= 4 full test in SetRoomInfo follow the same seat count.
        /// </summary>
        public UISprite[] spr_personArr = new UISprite[4];
        /// <summary>
        /// Zero-based table index into m_cRoomNums; the number shown to the player is this value
        /// plus one.
        /// </summary>
        private int m_iIndex;

        /// <summary>
        /// 初始化当前界面
        /// </summary>
        /// <param name="go"></param>
        /// <param name="iIndex"></param>
        public void Init(GameObject go, int iIndex)
        {
            ObjRoomInfo = go;
            Transform goParent = go.transform;
            spr_numBg = goParent.FindChild("spr_numBg").GetComponent<UISprite>();
            lab_roomNum = goParent.FindChild("spr_numBg/lab_roomNum").GetComponent<UILabel>();
            lab_personCount = goParent.FindChild("lab_personCount").GetComponent<UILabel>();
            spr_full = goParent.FindChild("spr_persons/spr_full").GetComponent<UISprite>();

            person_num_lab = goParent.FindChild("person_num_lab").GetComponent<UILabel>();
            for (int i = 0; i < spr_personArr.Length; i++)
            {
                spr_personArr[i] = goParent.FindChild("spr_persons/spr_" + i).GetComponent<UISprite>();
            }
            // Needs UI_ChooseRoomPanel.self to be non-null, so Init can only run during or after
            // that panel's Awake.
            UI_ChooseRoomPanel.self.AddClick(ObjRoomInfo);
            this.m_iIndex = iIndex;
            //文本语言库
            person_num_lab.text = TextLib.GetText("alert_494");
        }

        /// <summary>
        /// 设置房间信息
        /// </summary>
        public void SetRoomInfo()
        {
            var myPlay = GDUtil.globalParams as BY_LBGlobalParam;
            // For example, index 0 is displayed as "1".
            this.lab_roomNum.text = (this.m_iIndex + 1).ToString();
            // For example, two occupants are shown as "2/4".
            this.lab_personCount.text = myPlay.m_cRoomNums[this.m_iIndex] + "/4";
            if (myPlay.m_cRoomNums[this.m_iIndex] >= 4)
            {
                //房间满了的情况
                this.spr_full.gameObject.SetActive(true);
                for (int i = 0; i < spr_personArr.Length; i++)
                {
                    this.spr_personArr[i].gameObject.SetActive(false);
                }
                spr_numBg.SetPicUISprite("by_xf_ymbg", false);
            }
            else
            {
                //设置人数信息
                this.spr_full.gameObject.SetActive(false);
                for (int i = 0; i < spr_personArr.Length; i++)
                {
                    // With two occupants, slots 0 and 1 are shown and slots 2 and 3 are hidden.
                    this.spr_personArr[i].gameObject.SetActive(i < myPlay.m_cRoomNums[this.m_iIndex]);
                }
                this.spr_numBg.SetPicUISprite("by_xf_wmbg", false);
            }
        }
    }
}
