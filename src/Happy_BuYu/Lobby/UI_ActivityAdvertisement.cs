/*
 * Fetches the lobby's advertisement list from the server, downloads each ad picture and shows the
 * ads one at a time in a popup. ShowUI resets the counters and sends the request, and
 * HandleInfoRes parses the reply into the shared static list before starting the downloads. Each
 * finished or skipped download calls RemoveLoading, and once all are counted RemoveWaitFlag shows
 * the first ad. Each close click then shows the next ad until the list is used up, after which the
 * popup is destroyed and the next startup screen opens.
 */
using UnityEngine;
using System;
using System.IO;
using Utilities;
using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;
using System.Collections.Generic;

using Happy_BuYu.UITool;
using Happy_BuYu.GlobalVO;
using PokerUtil;

// Description：主界面活动广告
namespace Happy_BuYu.Lobby
{
	public class UI_ActivityAdvertisement : BY_BasePanel
    {
        private const string TAG = "UI_ActivityAdvertisement ";

        public UIButton btn_Close;//关闭按钮
        public UISprite spr_Title;//标题文字
        public UITexture tex_MainPic;//广告主图

        //广告列表
        public static List<MsgAdvertisementReqDef> list_NoticeMsg;

        //是否已经准备并打开__接受推送过来的广告
        public static bool isShow = false;
        /// <summary>
        /// Position of the next ad to show; ShowNotice shows that entry and then moves it on by
        /// one.
        /// </summary>
        public int index = 0;//轮换显示的数量
        /// <summary>
        /// Count of pictures that have finished or been skipped, compared with the list size in
        /// RemoveLoading.
        /// </summary>
        public static int downIndex = 0;
        /// <summary>
        /// Overwritten in Awake by the server's image base address.
        /// </summary>
        public string staticUrl = "https://static.example/images";


        #region 广告界面基础数据
        //消息请求体{192}
        [StructLayout(LayoutKind.Sequential)]
        public class MsgGetNoticeqReqDef
        {
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();
        }

        //返回公告数据{193}
        [StructLayout(LayoutKind.Sequential)]
        public class MsgGetNoticeqResDef
        {
            public int iResult;//响应结果，0表示成功，其余参考常量说明
            public int iNoticeCount;
            //广告数量
        }
        //广告信息
        [StructLayout(LayoutKind.Sequential)]
        public class MsgAdvertisementReqDef
        {
            public int iId;//广告内容的Id
            public int iPriority;//优先级
            public int iLayout;//排序号
            [MyAttribute(50)]
            public string sTitle;//广告标题
            [MyAttribute(300)]
            public string sContent;//广告内容
            [MyAttribute(150)]
            public string sHyperlink;//广告图片链接
            [MyAttribute(16)]
            public string sButtonStr;//广告按钮内容
        }
        #endregion

        /// <summary>
        /// Static link to the live panel so the static network callbacks can reach it; it is
        /// cleared in DestroyUI.
        /// </summary>
        public static UI_ActivityAdvertisement self = null;
        public override void Awake()
        {
            // The panel starts hidden and only becomes visible from ShowNotice once the pictures
            // are ready.
            this.gameObject.SetActive(false);
            self = this;
            base.Awake();

			if(list_NoticeMsg == null)
				list_NoticeMsg = new List<MsgAdvertisementReqDef>();

            //字体
            PicLib.SetUISpriteByNum(spr_Title, "by_hd_jingcaihuodong", true);

            //图片地址
            staticUrl = BY_CenterServerManage.GetDownLoadImageUrl();
        }

        public override void Start()
        {
            base.Start();
        }

        public override void HideUI()
        {
            base.HideUI();
        }

        public override void DestroyUI()
        {
            base.DestroyUI();
            // The shared list is emptied here, so a later request starts with only the new reply's
            // ads.
            list_NoticeMsg.Clear();

            self = null;
        }

		public override void ShowUI (object objEx)
		{
			index = 0;
			downIndex = 0;
			// Passing false means no loading wait flag is added for this request.
			SendGetNotice(false);
		}

		protected override void OnClick (GameObject go)
		{
			if(go==btn_Close.gameObject){
				// With 3 ads, the first is shown before any click (index 1), and two clicks show
				// the second and third (index 3). The next click finds index equal to the count
				// and closes the popup.
				if(index == list_NoticeMsg.Count){
					UIManager.DestroyUI("138");
					LoginGameOpenUI.OpenSortUI();
				}else{
					ShowNotice();
				}
			}
		}

        /// <summary>
        /// 显示当前信息
        /// </summary>
        private void ShowNotice()
        {
            // An empty list means there is nothing to show, so the popup is closed at once.
            if (list_NoticeMsg.Count > 0)
            {
                //图片
                if (IsInAdvertisementFolder(list_NoticeMsg[index].sHyperlink))
                {
                    DownloadPicture.DownloadPic(staticUrl+"/"+list_NoticeMsg[index].sHyperlink+".png", GameSet.resFullPath+"Advertisement/"+list_NoticeMsg[index].sHyperlink+".png",false, tex_MainPic, null, true);
                }
                index++;

                // The base ShowUI is what makes the panel visible, and it runs after the first ad
                // is set.
                base.ShowUI(null);
            }
            else
            {
                UIManager.DestroyUI("138");
                LoginGameOpenUI.OpenSortUI();
            }
        }

        //下载图片
        public static void DownLoadPic()
        {
            if (list_NoticeMsg.Count > 0)
            {
                for (int i = 0; i < list_NoticeMsg.Count; i++)
                {
                    // A rejected name still counts as done, so the completion count can still
                    // reach the list size.
                    if (!IsInAdvertisementFolder(list_NoticeMsg[i].sHyperlink))
                    {
                        RemoveLoading(null, null);
                        continue;
                    }
                    // Each download passes RemoveLoading as its callback, which counts it toward
                    // completion.
                    DownloadPicture.DownloadPic(self.staticUrl+"/"+list_NoticeMsg[i].sHyperlink+".png", GameSet.resFullPath+"Advertisement/"+list_NoticeMsg[i].sHyperlink+".png",false, null, new Callback<string, byte[]>(RemoveLoading), true);
                }
            }
            else
            {
                // With no ads, the wait flag is cleared directly, and ShowNotice then closes the
                // popup.
                RemoveWaitFlag();
            }
        }

        //本地图片路径是否位于广告目录内
        private static bool IsInAdvertisementFolder(string name)
        {
            try
            {
                // The folder path gets exactly one trailing separator, so a sibling folder whose
                // name starts with "Advertisement" cannot pass the prefix check.
                string baseDir = Path.GetFullPath(GameSet.resFullPath + "Advertisement/").TrimEnd('/', '\\') + Path.DirectorySeparatorChar;
                // A name such as "../x" resolves outside the folder and fails the check. Any
                // exception from resolving the path also gives false.
                string target = Path.GetFullPath(GameSet.resFullPath + "Advertisement/" + name + ".png");
                return target.StartsWith(baseDir, StringComparison.Ordinal);
            }
            catch (Exception)
            {
                return false;
            }
        }

        //移除loading
        public static void RemoveLoading(string str, byte[] data)
        {
            downIndex++;
            // The equality check fires once, when the last of the pictures is counted.
            if(downIndex == list_NoticeMsg.Count)
            {
                RemoveWaitFlag();
            }
        }

        public static void RemoveWaitFlag()
        {
            UI_Loading.RemoveWaitFlag(UI_Loading.WaitFlag_GetAdvertisement);
            if (self != null)
            {
                // The null check keeps the static callback from touching a panel that DestroyUI
                // has cleared.
                self.ShowNotice();
            }
        }

        #region 模拟登陆广告输入
        public static void SendGetNotice(bool isAddFlag)
        {


            if (isAddFlag)
                UI_Loading.AddWaitFlag(UI_Loading.WaitFlag_GetAdvertisement);

            CPrint.printString(TAG + "SendMsg---"
                + "SendGetActivityAward"
                );

            MsgGetNoticeqReqDef msg = new MsgGetNoticeqReqDef();
            // DownLoadPic reads self.staticUrl when the reply arrives, so self is set here before
            // sending.
            if (self == null)
                self = new UI_ActivityAdvertisement();
            BY_LbHttpMsgReq.HttpSendMsg((byte)BY_LbMsgType.GET_JUMP_NOTICE, msg);
        }

        public static void HandleInfoRes(byte[] pMsg, int type)
        {
            // A null reply is ignored and nothing is cleared or shown.
            if (pMsg == null)
                return;

            if (type == BY_LbMsgType.GET_JUMP_NOTICE)
            {
                CPrint.printString(TAG+"HandleInfoRes---BY_LbMsgType.HANDLE_GET_JUMP_NOTICE");

                //解析头部
                int index = 0;
                MsgGetNoticeqResDef ResDef = XConvert.ToObject<MsgGetNoticeqResDef>(pMsg, ref index);
                switch (ResDef.iResult)
                {
                    case BY_LbPubDefine.SYS_RESULT_OK:
                        {
                            //数据大小
                            int startIndex = XConvert.GetObjectSize<MsgGetNoticeqResDef>();//响应结果和广告数量
                            int addLength = XConvert.GetObjectSize<MsgAdvertisementReqDef>();

                            CPrint.printWarning(TAG+"广告数量："+ResDef.iNoticeCount );

							if(list_NoticeMsg == null)
								list_NoticeMsg = new List<MsgAdvertisementReqDef>();

                            MsgAdvertisementReqDef saveMsg;
                            // Record i is read at header size + i × record size. Because index is
                            // reset each time, the reads do not depend on where the previous read
                            // stopped.
                            for (int i = 0; i < ResDef.iNoticeCount; i++)
                            {
                                index = startIndex;
                                saveMsg = XConvert.ToObject<MsgAdvertisementReqDef>(pMsg, ref index);
                                // Records are appended, so the list must already be empty for it
                                // to hold only this reply's ads.
                                list_NoticeMsg.Add(saveMsg);
                                startIndex += addLength;
                            }

                            DownLoadPic();

                        }
                        break;
                    default://其他错误
                        {
                            // On any other result the wait flag is cleared and no ad is shown. The
                            // popup is closed and the next startup screen opens.
                            UI_Loading.RemoveWaitFlag(UI_Loading.WaitFlag_GetAdvertisement);
                            if (self != null)
                            {
                                UIManager.DestroyUI("138");
                                LoginGameOpenUI.OpenSortUI();
                            }
                        }
                        break;
                }
            }
        }

        public static void Clear()
        {
            // Drops the list entirely. Awake and HandleInfoRes create a new one when it is null.
            list_NoticeMsg = null;
        }
        #endregion
	}
}
