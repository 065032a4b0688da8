/*
 * Fills a lucky-draw view from the shared record CustomizeActivityNetSender.dbActivityInfo. It
 * shows the period and draw times, the ticket count, quota progress, the last winner, and which of
 * the draw and claim buttons appear and where. The constructor binds the UI, registers both
 * buttons, fills the view from the activity's last item and downloads the main picture. SetDBShow
 * repeats the fill for a given activity. SetShow reads only dbActivityInfo and the item's state,
 * so dbActivityInfo must already hold this activity's data before either method runs.
 */
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Lobby;
using Sdk;
using UnityEngine;

namespace Happy_BuYu.CustomActivity
{
    public class ActivityItem_LotteryLuck
    {
        public UIButton btn_Receive;

        public UIButton btn_Luck;

        public UILabel lb_Luck;
        /// <summary>
        /// 参与活动奖券数量
        /// </summary>
        public UILabel lb_Ticket;
        /// <summary>
		/// 活动时间
		/// </summary>
        public UILabel lb_ActivityTime;
        /// <summary>
        /// 活动限额
        /// </summary>
        public UILabel lb_QuotaInfo;
        /// <summary>
        /// 剩余数量
        /// </summary>
        public UILabel lb_LaveQuota;
        /// <summary>
        /// 上次中奖
        /// </summary>
        public UILabel lb_LastLuck;
        /// <summary>
        /// 开奖说明
        /// </summary>
        public UILabel lb_LotteryInfo;

        public UISprite spr_LaveQuota;

        public UISprite spr_LotteryOver;

        public UITexture tex_ActivityAward;
        /// <summary>
		/// 对应的基类
		/// </summary>
        public CustomizeActivityItemLotteryLuck itemLotteryLuck;

        public ActivityItem_LotteryLuck(GameObject go, CustomizeActivity customizeActivity)
        {
            Sdk.Tools.SetUIFieldValue(go, this);
            lb_Luck.text = TextLib.GetText("alert_679");

            UI_CustomizeActivity.self.AddClick(btn_Luck.gameObject);
            UI_CustomizeActivity.self.AddClick(btn_Receive.gameObject);
            // The last item must be a CustomizeActivityItemLotteryLuck, because SetShow casts it.
            SetShow(customizeActivity.list_ActivityItem[customizeActivity.list_ActivityItem.Count - 1]);

            DownloadPicture.DownloadPic(
                            UI_CustomizeActivity.staticUrl + "/" + (int)(BY_CenterServerManage.languageType) + "/" + customizeActivity.mMainPic + ".jpg",
                            GameSet.resFullPath + "activityTex/" + customizeActivity.mMainPic + ".jpg", false, tex_ActivityAward, null, true);
        }

        /// <summary>
        /// 获取本地化信息
        /// </summary>
        /// <param name="customizeActivity"></param>
        public void SetDBShow(CustomizeActivity customizeActivity)
        {
            SetShow(customizeActivity.list_ActivityItem[customizeActivity.list_ActivityItem.Count - 1]);
        }

        public void SetShow(CustomizeActivityItemBase item)
        {
            // This is a direct cast, so any other item type throws InvalidCastException here.
            itemLotteryLuck = (CustomizeActivityItemLotteryLuck)item;
            // All three times use the same format text alert_665. They fill alert_666 in the order
            // start, end, draw time.
            string start = Tools.UnityTimeToFormat(CustomizeActivityNetSender.dbActivityInfo.iStartTime,
                    TextLib.GetText("alert_665"));
            string end = Tools.UnityTimeToFormat(CustomizeActivityNetSender.dbActivityInfo.iEndTime,
                TextLib.GetText("alert_665"));
            string Over = Tools.UnityTimeToFormat(CustomizeActivityNetSender.dbActivityInfo.iLotteryTime,
                TextLib.GetText("alert_665"));

            lb_ActivityTime.text = TextLib.GetText("alert_666", new object[] { start, end, Over });
            lb_QuotaInfo.text = TextLib.GetText("alert_667");
            lb_LotteryInfo.text = TextLib.GetText("alert_668");
            lb_Ticket.text = CustomizeActivityNetSender.dbActivityInfo.iIntegral + "";
            // Once the end time has passed, the bar shows full as quota/quota. Before that, the
            // used amount is quota minus remaining: a quota of 100 with 30 remaining gives
            // "70/100" and a fill of 0.7.
            if (CustomizeActivityNetSender.dbActivityInfo.iEndTime < BY_GlobalData.GetServerTime())
            {
                lb_LaveQuota.text = CustomizeActivityNetSender.dbActivityInfo.iQuota + "/" + CustomizeActivityNetSender.dbActivityInfo.iQuota;
                spr_LaveQuota.fillAmount = (CustomizeActivityNetSender.dbActivityInfo.iQuota) * 1.0f / CustomizeActivityNetSender.dbActivityInfo.iQuota;
            }
            else
            {
                lb_LaveQuota.text = (CustomizeActivityNetSender.dbActivityInfo.iQuota - CustomizeActivityNetSender.dbActivityInfo.iLaveQuota) + "/" + CustomizeActivityNetSender.dbActivityInfo.iQuota;
                spr_LaveQuota.fillAmount = (CustomizeActivityNetSender.dbActivityInfo.iQuota - CustomizeActivityNetSender.dbActivityInfo.iLaveQuota) * 1.0f / CustomizeActivityNetSender.dbActivityInfo.iQuota;
            }
            // A positive winner id is shown as it is. Zero or less fills the same template with
            // the text alert_670.
            if (CustomizeActivityNetSender.dbActivityInfo.iLastWinUserId > 0)
            {
                lb_LastLuck.text = TextLib.GetText("alert_669", new object[] { CustomizeActivityNetSender.dbActivityInfo.iLastWinUserId });
            }
            else
            {
                lb_LastLuck.text = TextLib.GetText("alert_669", new object[] { TextLib.GetText("alert_670") });
            }
            // The claim button appears only when the last winner is this user and iLastWinStatus
            // is 0.
            if (CustomizeActivityNetSender.dbActivityInfo.iLastWinUserId > 0 &&
                CustomizeActivityNetSender.dbActivityInfo.iLastWinUserId == BY_GlobalData.m_iUserId &&
                CustomizeActivityNetSender.dbActivityInfo.iLastWinStatus == 0)
            {
                btn_Receive.gameObject.SetActive(true);
            }
            else
            {
                btn_Receive.gameObject.SetActive(false);
            }
            // States other than going and finished leave the draw button and the finished sprite
            // as they were.
            if (itemLotteryLuck.mState == CustomizeActivityItemBase.ActivityState.State_Going)
            {
                btn_Luck.gameObject.SetActive(true);
                spr_LotteryOver.gameObject.SetActive(false);
            }
            else if (itemLotteryLuck.mState == CustomizeActivityItemBase.ActivityState.State_Finish)
            {
                btn_Luck.gameObject.SetActive(false);
                spr_LotteryOver.gameObject.SetActive(true);
            }
            // When the last win belongs to the current activity: a visible claim button moves to x
            // = 242 and both the draw button and the finished sprite are hidden. With no claim
            // button, the draw button and the finished sprite move to x = 242.
            if (CustomizeActivityNetSender.dbActivityInfo.iActiId == CustomizeActivityNetSender.dbActivityInfo.iLastWinActiId)
            {
                if (btn_Receive.gameObject.activeSelf)
                {
                    btn_Receive.gameObject.transform.localPosition = new Vector3(242, -147, 0);
                    btn_Luck.gameObject.SetActive(false);
                    spr_LotteryOver.gameObject.SetActive(false);
                }
                else
                {
                    btn_Luck.gameObject.transform.localPosition = new Vector3(242, -147, 0);
                    spr_LotteryOver.gameObject.transform.localPosition = new Vector3(242, -147, 0);
                }
            }
            else
            {
                // When the last win is from another activity and a claim is shown, claim sits at x
                // = 331 and draw/finished at x = 153, side by side. Otherwise draw/finished sit at
                // x = 242.
                if (btn_Receive.gameObject.activeSelf)
                {
                    btn_Receive.gameObject.transform.localPosition = new Vector3(331, -147, 0);
                    btn_Luck.gameObject.transform.localPosition = new Vector3(153, -147, 0);
                    spr_LotteryOver.gameObject.transform.localPosition = new Vector3(153, -147, 0);
                }
                else
                {
                    btn_Luck.gameObject.transform.localPosition = new Vector3(242, -147, 0);
                    spr_LotteryOver.gameObject.transform.localPosition = new Vector3(242, -147, 0);
                }
            }
        }
    }
}
