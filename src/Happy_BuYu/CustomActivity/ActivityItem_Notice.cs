/*
 * Fills a notice page from a UI_LoginNotice.NoticeSend. It sets the title and time, then shows
 * either a downloaded image or multi-line text. An optional jump button takes its label from the
 * hyperlink string. The sender is also stored on the GameObject's Link component, next to the
 * button click registered with the activity panel.
 */
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Lobby;
using System;
using UnityEngine;

namespace Happy_BuYu.CustomActivity
{
    public class ActivityItem_Notice
    {
        public UIPanel scroll_Notice;
        /// <summary>
        /// 标题
        /// </summary>
        public UILabel lab_NoticeTitle;
        /// <summary>
        /// 内容
        /// </summary>
        public UILabel lab_NoticeContent;
        /// <summary>
        /// 时间
        /// </summary>
        public UILabel lab_NoticeTime;
        /// <summary>
        /// 图片
        /// </summary>
        public UITexture tex_Notice;
        /// <summary>
        /// 跳转
        /// </summary>
        public UIButton btn_Go;
        public UISprite spr_go_bg;
        public UILabel lab_go_word;

        public ActivityItem_Notice(GameObject go, object LinkObject)
        {
            Sdk.Tools.SetUIFieldValue(go, this);
            UI_CustomizeActivity.self.AddClick(btn_Go.gameObject);
            // LinkObject must be a NoticeSend; any other type throws on this cast.
            UI_LoginNotice.NoticeSend news_sender = (UI_LoginNotice.NoticeSend)LinkObject;
            // An existing Link component is reused, so setting up the same object again does not
            // add a second one.
            if (go.GetComponent<Link>() == null)
            {
                go.AddComponent<Link>().LinkObject = news_sender;
            }
            else
            {
                go.GetComponent<Link>().LinkObject = news_sender;
            }
            lab_NoticeTitle.text = news_sender.title;
            lab_NoticeTime.text = news_sender.time;
            string[] content_s = Sdk.Tools.splitStr(news_sender.content, "|", false);
            // Content such as "image|n1" shows the downloaded n1.jpg in place of the text panel.
            if (content_s[0].StartsWith("image"))
            {
                tex_Notice.gameObject.SetActive(true);
                scroll_Notice.gameObject.SetActive(false);
                DownloadPicture.DownloadPic(
                    UI_CustomizeActivity.staticUrl + "/" + (int)(BY_CenterServerManage.languageType) + "/" + content_s[1] + ".jpg",
                    GameSet.resFullPath + "activityTex/" + content_s[1] + ".jpg", false, tex_Notice, null, true);
            }
            else
            {
                tex_Notice.gameObject.SetActive(false);
                scroll_Notice.gameObject.SetActive(true);

                string conte_info = String.Empty;
                // Otherwise each "|" separated part becomes its own line, so "a|b|c" gives
                // "a\nb\nc".
                for (int i = 0; i < content_s.Length; i++)
                {
                    conte_info += content_s[i];
                    if (i < content_s.Length - 1)
                    {
                        conte_info += "\n";
                    }
                }
                lab_NoticeContent.text = conte_info;
            }
            string notice_Link = news_sender.hyperlink;
            string[] link_s = Sdk.Tools.splitStr(notice_Link, "|", false);
            // The button needs at least three "|" parts, and the first part is its label. A null
            // result or fewer parts hides the button.
            if (link_s != null && link_s.Length >= 3)
            {
                lab_go_word.text = link_s[0];
                lab_go_word.MakePixelPerfect();
                // The background is the label width plus 84, so a 100-wide label gives 184.
                spr_go_bg.SetDimensions(lab_go_word.width + 84, spr_go_bg.height);
                btn_Go.gameObject.SetActive(true);
            }
            else
            {
                btn_Go.gameObject.SetActive(false);
            }
            // Springs the notice scroll panel back to position zero at strength 100.
            SpringPanel.Begin(scroll_Notice.gameObject, Vector3.zero, 100);
        }
    }
}
