/*
 * Fetches the server's notice list once, decodes the binary reply into notice records, queues the
 * ones meant to pop up after login, and shows one notice at a time in a panel. SendMsg sends the
 * request at most once until Clear runs. HandleInfoRes parses the reply and then hands control
 * back to the login UI sequence. ShowUI takes the front of the queue when it is passed true, then
 * lays out either a picture or text and an optional jump button. Closing the panel reopens it
 * while notices remain queued; otherwise it continues the login sequence and destroys the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using PokerUtil;
using PokerCommon.Model.Msg;
using System.Runtime.InteropServices;
using Happy_BuYu.UITool;

namespace Happy_BuYu.Lobby
{
    class UI_LoginNotice : BY_BasePanel
    {
        private const string TAG = "UI_LoginNotice ";
        /// <summary>
        /// Set in Awake and cleared in DestroyUI, so it is non-null only while a panel instance
        /// exists.
        /// </summary>
        public static UI_LoginNotice self = null;

        public UIPanel scroll_LoginNotice;

        public UIButton close_btn;

        public UILabel lab_title;

        public UILabel lab_content;

        public UITexture tex_notice;//公告的图片
        
        public UILabel lab_data;

        public UIButton btn_Go;

        public UISprite spr_go_bg;

        public UILabel lab_go_word;

        /// <summary>
        /// Notice that ShowUI displays; when ShowUI is not passed true it keeps whatever was set by
        /// an earlier call, and OnClick reads its hyperlink again.
        /// </summary>
        public static NoticeSend noticeSend;

        /// <summary>
        /// Every decoded notice in reply order; the B-block pass in HandleInfoRes finds its targets
        /// here by index.
        /// </summary>
        public static List<NoticeSend> list_NoticeSend = new List<NoticeSend>();//所有的公告信息

        /// <summary>
        /// Queue of notices with type 2 and frequency above 0; ShowUI consumes it from the front,
        /// one notice per opening.
        /// </summary>
        public static List<NoticeSend> noticeSends = new List<NoticeSend>();

        /// <summary> NoticeSend.type; 2 is the notice queued to pop up after login </summary>
        public enum NOTICE_TYPE
        {
            NOTICE_DESC = 1,    //文字公告
            NOTICE_H5 = 3,      //网页公告
        }


        /// <summary>
        /// Sequential layout keeps the field order equal to the declaration order, which the
        /// byte-by-byte decoding in HandleInfoRes relies on.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class NoticeSend_A
        {
            public int id;
            [MyAttribute(100)]
            public string title;
            [MyAttribute(500)]
            public string content;
            [MyAttribute(20)]
            public string time;
            public int type;
        }

        /// <summary>
        /// Second block per notice; in the reply, all B blocks come after all A blocks.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class NoticeSend_B
        {
            public int frequency;
            [MyAttribute(32)]
            public string usePos;
            public int priority;
            public int layout;
            [MyAttribute(200)]
            public string hyperlink;
        }

        /// <summary>
        /// Merged record: the constructor copies the A fields and SetExtra fills in the B fields
        /// for the same index.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class NoticeSend
        {

            public int id;
            [MyAttribute(100)]
            public string title;
            [MyAttribute(500)]
            public string content;
            [MyAttribute(20)]
            public string time;
            public int type;
            public int frequency;

            [MyAttribute(32)]
            public string usePos;
            public int priority;
            public int layout;

            [MyAttribute(200)]
            public string hyperlink;

            public NoticeSend(NoticeSend_A a)
            {
                id = a.id;
                title = a.title;
                content = a.content;
                time = a.time;
                type = a.type;

            }

            public void SetExtra(NoticeSend_B b)
            {
                frequency = b.frequency;
                usePos = b.usePos;
                priority = b.priority;
                layout = b.layout;
                hyperlink = b.hyperlink;

                
            }
        }

        /// <summary>
        /// The request body consists of only the message header.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class sendMsg
        {
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();
        }

        //回复协议
        [StructLayout(LayoutKind.Sequential)]
        public class Msg_result
        {
            /// <summary>
            /// HandleInfoRes treats iResult 0 as success; mCount is the number of notices whose A
            /// and B blocks follow this header.
            /// </summary>
            public int iResult;
            public int mCount;
        }

        /// <summary>
        /// Guards SendMsg against repeat requests; only Clear resets it.
        /// </summary>
        public static bool isHaveSend = false;

        public override void Awake()
        {
            self = this;
            base.Awake();
        }

        public override void HideUI()
        {
            base.HideUI();
            gameObject.SetActive(false);
        }

        public override void DestroyUI()
        {
            base.DestroyUI();
            self = null;
        }

        public override void ShowUI(object objEx)
        {
            base.ShowUI(objEx);

            Sdk.Tools.SetUICloseBtnBoxCollider(close_btn);
            PlayUIOpenVClose();

            // A true argument pops the queue head so each queued notice is shown once; indexing
            // [0] requires the queue to be non-empty, and a non-bool objEx makes the cast throw.
            if (objEx != null && (bool)objEx)
            {
                noticeSend = noticeSends[0];
                noticeSends.RemoveAt(0);
            }

            lab_title.text = noticeSend.title;

            
            lab_data.text = noticeSend.time;

            // Content is split on "|": if the first piece starts with "image", the second piece
            // names a picture, e.g. "image|abc" loads staticUrl/<language number>/abc.jpg and
            // caches it as activityTex/abc.jpg; otherwise the pieces are joined with line breaks,
            // so "a|b|c" becomes "a\nb\nc".
            string[] str = Sdk.Tools.splitStr(noticeSend.content, "|",false);;
            if (str[0].StartsWith("image"))
            {
                tex_notice.gameObject.SetActive(true);
                scroll_LoginNotice.gameObject.SetActive(false);

                DownloadPicture.DownloadPic(CustomActivity.UI_CustomizeActivity.staticUrl + "/" + ((int)GlobalVO.BY_CenterServerManage.languageType).ToString() + "/" + str[1] + ".jpg", GameSet.resFullPath + "activityTex/" + str[1] + ".jpg", false, tex_notice, null, true);
            }
            else
            {
                tex_notice.gameObject.SetActive(false);
                scroll_LoginNotice.gameObject.SetActive(true);

                string newStr = "";
                for (int i = 0; i < str.Length; i++)
                {
                    newStr += str[i];
                    if (i < str.Length - 1)
                    {
                        newStr += "\n";
                    }
                }
                lab_content.text = newStr;
            }

            //公告跳转功能
            

            string[] btnStr = Sdk.Tools.splitStr(noticeSend.hyperlink, "|",false);
            // The hyperlink is read as label|kind|target; fewer than three pieces hide the button.
            if (btnStr != null && btnStr.Length >= 3)
            {
                lab_go_word.text = btnStr[0];

                lab_go_word.MakePixelPerfect();
                // Sizing the label first lets the background track the text: a 120-pixel label
                // gives a 204-pixel background.
                spr_go_bg.SetDimensions(lab_go_word.width + 84, spr_go_bg.height);

                btn_Go.gameObject.SetActive(true);
            }
            else
            {
                btn_Go.gameObject.SetActive(false);
            }

            




            // Springs the scroll panel back to the origin so every notice starts scrolled to the
            // top.
            SpringPanel.Begin(scroll_LoginNotice.gameObject, Vector3.zero, 100);
            gameObject.SetActive(true);

            LabReadMoreFormLib();
        }

        protected override void OnClick(GameObject go)
        {
            CPrint.printString("UI_LoginNotice click" + go.name);
            if (go == close_btn.gameObject)
            {
                // While notices remain queued, the UI "148" is opened again with true, the value
                // that ShowUI treats as a request to take the next queued notice.
                if (noticeSends.Count > 0)
                {
                    GlobalVO.UIManager.OpenUI("148", true);
                }
                else
                {
                    // With the queue empty, the login UI sequence is resumed before this panel is
                    // destroyed.
                    GlobalVO.LoginGameOpenUI.OpenSortUI();
                    Close();
                    
                    
                }
            }
            else if (go == btn_Go.gameObject)
            {

                string[] str = Sdk.Tools.splitStr(noticeSend.hyperlink, "|",false);

                if (str != null && str.Length >= 3)
                {
                    // Kind "W" opens the target in the external browser, and kind "N" opens it in
                    // an in-app web view titled with the notice title; any other kind does
                    // nothing.
                    if (str[1].StartsWith("W"))//超链接
                    {

                        PlatformAPI.OpenBrowser(str[2]);
                    }
                    else if (str[1].StartsWith("N"))//本地应用
                    {
                        PlatformAPI.OpenWebView(str[2],noticeSend.title, true, "|1");
                    }
                }
                else
                {
                    // A malformed hyperlink hides the button so it cannot be pressed again.
                    btn_Go.gameObject.SetActive(false);
                }
            }

            

            
        }


        public void Close()
        {
            GlobalVO.UIManager.DestroyUI("148");
        }

        private void LabReadMoreFormLib()
        {
            if (!BY_BasePanel.isReadFromLib)
            {
                return;
            }

           
        }

        public static void SendMsg()
        {
            if (!isHaveSend)
            {
                isHaveSend = true;
                sendMsg msg = new sendMsg();
                BY_LbHttpMsgReq.HttpSendMsg((byte)COMMAND.BY_LM_READ_NOTICE_BOAT, msg);
            }
        }

        public static void HandleInfoRes(byte[] pMsg)
        {

            if (pMsg != null)
            {
                // The header is decoded from the start of the buffer.
                Msg_result ms = XConvert.ToObject<Msg_result>(pMsg);

                if (ms.iResult == 0 && ms.mCount > 0)
                {
                    // The lists are emptied only on a successful reply with notices; a failure or
                    // an empty reply keeps the previous lists.
                    list_NoticeSend.Clear();
                    noticeSends.Clear();

                    // offC starts just past the header and each ref read advances it. With mCount
                    // 2 the layout is header, A0, A1, B0, B1, so B i is merged into list entry i.
                    int offO = XConvert.GetObjectSize<Msg_result>();
                    int offC = offO;
                    for (int j = 0; j < ms.mCount; j++)
                    {
                        NoticeSend_A noticeSend_A = XConvert.ToObject<NoticeSend_A>(pMsg, ref offC);
                        list_NoticeSend.Add(new NoticeSend(noticeSend_A));
                    }
                    for(int i = 0; i < ms.mCount; i ++)
                    {
                        NoticeSend_B noticeSend_B = XConvert.ToObject<NoticeSend_B>(pMsg, ref offC);
                        list_NoticeSend[i].SetExtra(noticeSend_B);
                    }

                    for(int i = 0; i < list_NoticeSend.Count; i ++)
                    {
                        // Only type 2 notices with a positive frequency are queued for display
                        // after login.
                        if(list_NoticeSend[i].type == 2 && list_NoticeSend[i].frequency > 0)
                        {
                            noticeSends.Add(list_NoticeSend [i]);
                        }
                    }
                }
            }
            // Runs even for a null, failed or empty reply, so the login UI sequence continues
            // without notices.
            GlobalVO.LoginGameOpenUI.StartOpenSortOpenUI();
        }

        public static void Clear()
        {
            isHaveSend = false;

            noticeSend = null;
            // The lists are replaced with new instances rather than cleared, so any reference
            // taken earlier keeps its old content.
            noticeSends = new List<NoticeSend>();
            list_NoticeSend = new List<NoticeSend>();
        }
    }
}
