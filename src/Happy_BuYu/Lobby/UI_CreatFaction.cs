/*
 * Lets the player name and create a club. The create button checks the typed name on the device
 * and shows an alert if it is empty or if BY_GlobalData.MaskWork changes it; otherwise
 * SendMsg_Creat posts a MsgSend_Creat through BY_LbHttpMsgReq. HandleInfoRes decodes the reply as
 * MsgResult_Creat. On result 0 it stores the new club in BY_GlobalData's static fields, closes
 * this panel and the club list if they are open, and opens UI "174". The static self is set in
 * Awake and cleared in DestroyUI, which lets the static reply handler reach the panel instance.
 */
using System.Runtime.InteropServices;
using UnityEngine;
using PokerCommon.Model.Msg;
using PokerUtil;
using Happy_BuYu.UITool;
using Happy_BuYu.GlobalVO;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// Create-club panel (178), opened from the club list. The creator leads the new club, so a
    /// successful reply opens the club screen as its leader.
    /// </summary>
    public class UI_CreatFaction : BY_BasePanel
    {
        private const string TAG = "UI_CreatFaction ";

        public static UI_CreatFaction self = null;

        public UIButton btn_close;
        public UIButton btn_creat;
        public UIInput nameInput;

        public override void Awake()
        {
            self = this;
            base.Awake();
        }

        public override void ShowUI(object objEx)
        {
            base.ShowUI(objEx);
            // Clears any name left from an earlier opening before the open animation plays.
            nameInput.value = string.Empty;
            PlayUIOpenVClose(0);
        }

        public override void HideUI()
        {
            base.HideUI();
        }

        public void Close()
        {
            // Clears the name before hiding, so the next opening starts empty.
            nameInput.value = string.Empty;
            HideUI();
        }

        public override void DestroyUI()
        {
            base.DestroyUI();
            self = null;
        }

        protected override void OnClick(GameObject go)
        {
            CPrint.printString(TAG + "OnClick() go=" + go.name);
            if (go == btn_close.gameObject)
            {
                PlayUIOpenVClose(1, "Close");
            }
            else if (go == btn_creat.gameObject)
            {
                string clubName = nameInput.value;
                // An empty name stops here with an alert, and nothing is sent.
                if (string.IsNullOrEmpty(clubName))
                {
                    BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_375"));
                    return;
                }
                // A name with a blocked word is refused, as the club notice is.
                if (BY_GlobalData.MaskWork(clubName) != clubName)
                {
                    BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_323"));
                    return;
                }
                SendMsg_Creat(clubName);
            }
        }

        public static void SendMsg_Creat(string clubName)
        {
            CPrint.printString(TAG + "SendMsg_Creat() clubName=" + clubName);
            // Only clubName is set here; msgHead keeps whatever the LBMsgHeadDef constructor gave
            // it.
            MsgSend_Creat msg = new MsgSend_Creat();
            msg.clubName = clubName;
            BY_LbHttpMsgReq.HttpSendMsg((byte)GD_Event_DefAll.Fish_Faction_ConfirmCreateOpti, msg);
        }

        /// <summary>
        /// On success the player joins the new club as its leader: the club list and this panel
        /// close and the club screen opens with {club id, 0 contribution, leader}.
        /// </summary>
        public static void HandleInfoRes(int msgType, byte[] pMsg)
        {
            // A null or empty buffer is ignored without any feedback to the player.
            if (pMsg == null || pMsg.Length <= 0)
            {
                return;
            }
            // pos starts at the beginning of the buffer and is passed by ref, so the reader can
            // move it past the fields it reads.
            int pos = 0;
            MsgResult_Creat result = XConvert.ToObject<MsgResult_Creat>(pMsg, ref pos);
            CPrint.printString(TAG + "HandleInfoRes() msgType=" + msgType + ",result=" + result.iResult + ",clubID=" + result.clubID);
            // Any non-zero result returns silently: no global state changes and the panel stays
            // open.
            if (result.iResult != 0)
            {
                return;
            }
            // The new club starts with no money and no contribution today, and the join time comes
            // from server time rather than the device clock.
            BY_GlobalData.isAddClub = true;
            BY_GlobalData.clubMoney = 0;
            BY_GlobalData.clubId_Self = result.clubID;
            BY_GlobalData.todayContribution = 0;
            BY_GlobalData.joinClubTime = BY_GlobalData.GetServerTime();
            // self is null if the panel was destroyed before the reply arrived; the global state
            // above is still set and the club screen still opens.
            if (self != null)
            {
                self.Close();
            }
            // The club list is hidden by deactivating its GameObject, and only if it exists and is
            // active.
            if (UI_FactionList.self != null && UI_FactionList.self.gameObject.activeSelf)
            {
                UI_FactionList.self.gameObject.SetActive(false);
            }
            // Example: club id 57 gives {57, 0, Type_Admin}.
            int[] data = new int[] { result.clubID, 0, (int)HomeBoy.HomeBoyPosition.Type_Admin };
            UIManager.OpenUI("174", data, 0f, 0f);
        }

        [StructLayout(LayoutKind.Sequential)]
        public class MsgSend_Creat
        {
            /// <summary>
            /// The head comes first, then the name; with sequential layout, this order is the order
            /// of the fields.
            /// </summary>
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();
            [MyAttribute(64)]
            public string clubName;
        }

        [StructLayout(LayoutKind.Sequential)]
        public class MsgResult_Creat
        {
            /// <summary>
            /// 0 means success; HandleInfoRes reads clubID only in that case.
            /// </summary>
            public int iResult;
            public int clubID;
        }
    }
}
