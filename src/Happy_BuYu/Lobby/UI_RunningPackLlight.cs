/*
 * Runs a scrolling announcement bar. Static parallel lists hold announcement entries, filled by
 * HandleInfoRes or AddRunningPackLlightInfo. ShowUI makes sure at least one default entry exists
 * and starts a 180-second repeating timer that picks a random title. Each text on display is a
 * clone of the template label, and the clones and their widths sit in two index-aligned lists. The
 * first clone moves left 2 units per 0.01 s Invoke until it passes stopX, for three passes, and is
 * then destroyed. Texts that arrive while one is scrolling wait in a buffer that HideBg drains.
 * When everything is empty, HideBg shows the static message label instead.
 */
using UnityEngine;
using System.Collections.Generic;
using Happy_BuYu.UITool;
using Happy_BuYu.GlobalVO;
using PokerUtil;

namespace Happy_BuYu.Lobby
{
	/// <summary>
	/// 翻译Key 语言(移到此处方便查询)  [key<alert_485>, key<alert_655>]
	/// </summary>
	public class UI_RunningPackLlight : BY_BasePanel
	{
		private const string TAG = "UI_RunningPackLlight ";
		public static UI_RunningPackLlight self;
		
		/// <summary>
		/// Three lists with one entry per announcement, kept at equal length by
		/// AddRunningPackLlightInfo. ShowUI checks the type list's count, and the title list is
		/// what gets scrolled.
		/// </summary>
		public static List<int> runningPackLlightTypeArr = new List<int>();
		public static List<string> runningPackLlightInfoArr = new List<string>();
		public static List<string> runningPackLlightContentArr= new List<string>();
		
		/// <summary>
		/// 流光背景
		/// </summary>
		private GameObject runningPackLlight_bg;
		/// <summary>
		/// 流光
		/// </summary>
		private GameObject runningPackLlight_o;
		/// <summary>
		/// 转化组件
		/// </summary>
		private Transform runningPackLlight_tm;
		
		/// <summary>
		/// 静态公告头部
		/// </summary>
		public UILabel message_lab;
		/// <summary>
		/// 静态公告图标
		/// </summary>
		public UISprite message_sign_spr;
		/// <summary>
		/// 流光公告模版
		/// </summary>
		public UILabel runningPackLlight_lab;
		/// <summary>
		/// 光效特效
		/// </summary>
		public UISprite runningPackLlight_eff;

		public UISprite Background;
		
		/// <summary>
		/// 字幕标志位
		/// </summary>
		private bool isShowRunningPackLlight;
		/// <summary>
		/// 缓冲队列
		/// </summary>
		private List<string> runningPackLlightInfoList = new List<string>();
		/// <summary>
		/// 显示队列
		/// </summary>
		private List<UILabel> runningPackLlightLabList = new List<UILabel>();
		/// <summary>
		/// 文字宽度队列
		/// </summary>
		private List<float> runningPackLlightWList = new List<float>();
		/// <summary>
		/// 初始位置
		/// </summary>
		private Vector3 runningPackLlight_labPos = new Vector3(248, 9, 0);
		/// <summary>
		/// 结束位置
		/// </summary>
		private float stopX = -252;
		/// <summary>
		/// 重复次数
		/// </summary>
		private int iPlayRunningPackLlightCount = 0;
		
		public override void Awake()
		{
			self = this;
			base.Awake();
			this.runningPackLlight_bg = this.transform.Find("Background").gameObject;
			AddClick(this.runningPackLlight_bg);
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

		public override void ShowUI(object objEx)
		{
			base.ShowUI(objEx);
			this.message_lab.gameObject.SetActive(false);
			this.runningPackLlight_lab.gameObject.SetActive(false);
			this.runningPackLlight_eff.gameObject.SetActive(false);
			this.gameObject.SetActive(true);
			
			// Adds a default entry so StartRunningPackLlight has a title to pick. The entry stays
			// until HandleInfoRes clears the lists.
			if (runningPackLlightTypeArr.Count == 0) {
				UI_RunningPackLlight.AddRunningPackLlightInfo(1, TextLib.GetText("alert_485"), string.Empty);
			}
			
			this.isShowRunningPackLlight = true;
			// The inner panel that holds the labels is placed one depth above this one, so the
			// scrolling text draws over the background.
			this.gameObject.GetComponent<UIPanel>().depth = 50;
			this.runningPackLlight_tm = this.runningPackLlight_lab.transform.parent;
			this.runningPackLlight_tm.GetComponent<UIPanel>().depth = 51;
			this.runningPackLlight_o = this.runningPackLlight_tm.gameObject;
			if (this.isShowRunningPackLlight)
			{
				this.StartRunningPackLlight();
			}
		}
		
		/// <summary>
		/// 开始转动字幕
		/// </summary>
		private void StartRunningPackLlight()
		{
			if (null == runningPackLlightInfoArr || runningPackLlightInfoArr.Count <= 0)
			{
				return;
			}

			// Cancelling first stops repeated ShowUI calls from stacking timers. The first random
			// pick comes 180 s after showing, and then one comes every 180 s.
			this.CancelInvoke("AddRunningPackLlightToList");
			this.InvokeRepeating("AddRunningPackLlightToList", 180, 180);
			// With nothing queued, this shows the static message label at once.
			this.HideBg();
		}
		
		/// <summary>
		/// 添加公告队列
		/// </summary>
		private void AddRunningPackLlightToList()
		{
			// The integer Random.Range excludes its upper bound, so every title index can be
			// picked.
			int iRandom = UnityEngine.Random.Range(0, runningPackLlightInfoArr.Count);
			// While an item is scrolling, the pick goes to the buffer instead of interrupting it.
			if (this.runningPackLlightLabList.Count > 0)
			{
				this.runningPackLlightInfoList.Add(UI_RunningPackLlight.runningPackLlightInfoArr[iRandom]);
			}
			else
			{
				this.AddRunningPackLlightToList(UI_RunningPackLlight.runningPackLlightInfoArr[iRandom]);
			}
		}
		
		/// <summary>
		/// 添加公告队列
		/// </summary>
		/// <param name="content">Content.</param>
		private void AddRunningPackLlightToList(string content)
		{
			if (this.message_lab.gameObject.activeSelf)
			{
				this.message_lab.gameObject.SetActive(false);
			}
			
			// Cloning the hidden template means the template itself is never moved or destroyed.
			UILabel message_tmp = Instantiate(this.runningPackLlight_lab);
			message_tmp.transform.parent = this.runningPackLlight_tm;
			message_tmp.transform.localPosition = this.runningPackLlight_labPos;
			message_tmp.transform.localScale = Vector3.one;
			message_tmp.text = content;
			message_tmp.gameObject.SetActive(true);
			this.runningPackLlightLabList.Add(message_tmp);
			
			// Width is measured after the text is set, and it is stored at the same index as its
			// label.
			float f_lab_w = GetUILabelWH(message_tmp).x;
			this.runningPackLlightWList.Add(f_lab_w);
			
			this.runningPackLlight_eff.gameObject.SetActive(true);
			
			iPlayRunningPackLlightCount = 1;
			
			// Only the first item starts playback; later items wait in the list. Pending HideBg,
			// move and play invokes are cancelled so that only one move loop runs.
			if (this.runningPackLlightLabList.Count == 1)
			{
				this.CancelInvoke("HideBg");
				this.CancelInvoke("MoveRunningPackLlight");
				this.CancelInvoke("PlayRunningPackLlight");
				this.runningPackLlight_o.SetActive(true);
				this.PlayRunningPackLlight();
			}
		}
		
		/// <summary>
		/// 播放公告
		/// </summary>
		private void PlayRunningPackLlight()
		{
			if (this.runningPackLlightLabList.Count <= 0)
			{
				return;
			}
			
			this.Invoke("MoveRunningPackLlight", 0.01f);
		}
		
		/// <summary>
		/// 移动公告
		/// </summary>
		private void MoveRunningPackLlight()
		{
			// Always works on index 0. PlayRunningPackLlight checks that the list is non-empty,
			// and the loop only reschedules while an item remains.
			UILabel lab_tmp = this.runningPackLlightLabList[0];
			Transform t_tmp = lab_tmp.transform;
			this.Background.gameObject.SetActive(true);
			t_tmp.gameObject.SetActive(true);

			
			// The width at index 0 belongs to the label at index 0, because both lists are added
			// to and removed from together.
			float f_lab_w = this.runningPackLlightWList[0];
			/*设置移动结束标志位*/
			if (t_tmp.localPosition.x + f_lab_w < this.stopX)
			{
				// Passes 1 and 2 restart from the start position. After the third pass the item is
				// removed from both lists at once, which keeps them aligned.
				if (iPlayRunningPackLlightCount < 3) 
				{
					iPlayRunningPackLlightCount++;
					t_tmp.localPosition = runningPackLlight_labPos;
					this.Invoke("MoveRunningPackLlight", 0.01f);
				}
				else
				{
					this.runningPackLlightLabList.RemoveAt(0);
					this.runningPackLlightWList.RemoveAt(0);
					DestroyImmediate(lab_tmp.gameObject);
					this.runningPackLlight_eff.gameObject.SetActive(false);
					if (this.runningPackLlightLabList.Count <= 0)
					{
						// With nothing left, HideBg runs 2 s later to pull a buffered text or show
						// the static message.
						this.Invoke("HideBg", 2f);
					}
					else
					{
						this.Invoke("PlayRunningPackLlight", 0.01f);
					}
				}
			}
			else
			{
				// Each step moves the label 2 units left and then schedules the next step.
				t_tmp.localPosition = new Vector3(t_tmp.localPosition.x - 2, t_tmp.localPosition.y, t_tmp.localPosition.z);
				this.Invoke("MoveRunningPackLlight", 0.01f);
			}
		}
		
		/// <summary>
		/// 还原按钮状态
		/// </summary>
		private void HideBg()
		{
			// Returns early while an item is scrolling, so a delayed HideBg, such as the 5-second
			// one from MsgResult, cannot replace it.
			if (this.runningPackLlightLabList.Count > 0)
			{
				return;
			}
			else if (this.runningPackLlightInfoList.Count > 0)
			{
				// Drains one buffered text per call. That call starts playback, and when the item
				// finishes HideBg runs again for the next one.
				this.AddRunningPackLlightToList(this.runningPackLlightInfoList[0]);
				this.runningPackLlightInfoList.RemoveAt(0);
			}
			else
			{
                if (this.runningPackLlight_eff.gameObject.activeSelf)
                {
				    this.runningPackLlight_eff.gameObject.SetActive(false);
                }

				this.message_lab.gameObject.SetActive(true);
				this.message_lab.text = TextLib.GetText("alert_655");
				
				this.message_lab.MakePixelPerfect();
				// Places the icon left of the label by half the label's width plus 22. For
				// example, a 200-wide label puts the icon at x = -122.
				this.message_sign_spr.transform.localPosition = new Vector3(- (this.message_lab.width / 2 + 22), this.message_sign_spr.transform.localPosition.y);
			}
		}

		
		#region 内部调用
		/// <summary>
		/// 添加公告
		/// </summary>
		/// <param name="type">公告类型</param>
		/// <param name="title">标题</param>
		/// <param name="content">公告内容</param>
		public static void AddRunningPackLlightInfo(int type, string title, string content)
		{
			// All three lists grow together, so index i refers to the same announcement in each.
			UI_RunningPackLlight.runningPackLlightTypeArr.Add(type);
			
			UI_RunningPackLlight.runningPackLlightInfoArr.Add(title);
			
			UI_RunningPackLlight.runningPackLlightContentArr.Add(content);
		}
		#endregion
		
		#region 逻辑代码
		protected override void OnClick (GameObject go)
		{
			CPrint.printString("UI_RunningPackLlight click" + go.name);
			
			if (go == this.runningPackLlight_bg)
			{
				// A visible static message opens the message panel.
				if (this.message_lab.gameObject.activeSelf)
                {
                    UI_Lb_Top.self.OpenMGMessage();
                }
                else if (this.runningPackLlightLabList.Count > 0)
                {
                    // Chat texts built by MsgResult contain the full-width colon and open the
                    // message panel. Other texts are matched against notices whose title contains
                    // the scrolled text, and only the first match is used.
                    if (this.runningPackLlightLabList[0].text.IndexOf("：") != -1)
                    {
                        UI_Lb_Top.self.OpenMGMessage();
                    } else {
                        for(int i = 0; i < UI_LoginNotice.list_NoticeSend.Count; i++) {
                            if (UI_LoginNotice.list_NoticeSend[i].title.IndexOf(this.runningPackLlightLabList[0].text) != -1) {
                                if (UI_LoginNotice.list_NoticeSend[i].type == (int)UI_LoginNotice.NOTICE_TYPE.NOTICE_H5) {
                                    // For H5 notices, content holding either of two host strings
                                    // opens in the external browser; any other content opens in an
                                    // in-app web view titled with the notice title.
                                    if (UI_LoginNotice.list_NoticeSend[i].content.IndexOf("line.me") != -1 || UI_LoginNotice.list_NoticeSend[i].content.IndexOf("youtube.com") != -1) {
                                        PlatformAPI.OpenBrowser(UI_LoginNotice.list_NoticeSend[i].content);
                                    } else {
                                        PlatformAPI.OpenWebView(UI_LoginNotice.list_NoticeSend[i].content, UI_LoginNotice.list_NoticeSend[i].title, true, "|1");
                                    }
                                } else if (UI_LoginNotice.list_NoticeSend[i].type == (int)UI_LoginNotice.NOTICE_TYPE.NOTICE_DESC) {
                                    // Stores the matched notice so the UI opened next can read it.
                                    UI_LoginNotice.noticeSend = UI_LoginNotice.list_NoticeSend[i];
                                    GlobalVO.UIManager.OpenUI("148", null);
                                }
                                break;
                            }
                        }
                    }
                } 
			}
		}

		/// <summary>
		/// iType 0 is a chat line shown statically for 5 s, and it is dropped if an item is
		/// scrolling. iType 1 joins the scroll queue, or the buffer when busy. Other values are
		/// ignored.
		/// </summary>
		public void MsgResult(int iType, string szNickName, string szContent)
		{
			if (iType == 0)
			{
				//发言
				if (this.runningPackLlightLabList.Count > 0)
					return;
				
				if (this.runningPackLlight_eff.gameObject.activeSelf)
                {
				    this.runningPackLlight_eff.gameObject.SetActive(false);
                }
				this.message_lab.gameObject.SetActive(true);
				
				this.message_lab.text = szNickName + "：" + szContent;
				
				this.message_lab.MakePixelPerfect();
				// The icon offset here is 32, not the 22 used in HideBg.
				this.message_sign_spr.transform.localPosition = new Vector3(- (this.message_lab.width / 2 + 32), this.message_sign_spr.transform.localPosition.y);
				this.Invoke("HideBg", 5);
			}
			else if (iType == 1)
			{
				//除发言外
				if (this.runningPackLlightLabList.Count > 0)
				{
					this.runningPackLlightInfoList.Add(szNickName + "：" + szContent);
				}
				else
				{
					this.AddRunningPackLlightToList(szNickName + "：" + szContent);
				}
			}
		}
		#endregion
		
		#region 公共方法
		/// <summary>
		/// 获得UILabel宽高
		/// </summary>
		/// <returns>宽高</returns>
		/// <param name="label">Label.</param>
		public static Vector2 GetUILabelWH(UILabel label)
		{
			if (label == null)
			{
				return new Vector2(0, 0);
			}
			
			// Scales the printed size by the label's own local scale only; parent scales are not
			// applied.
			Vector2 lab_wh = label.printedSize;
			float z_width = lab_wh.x * label.transform.localScale.x;
			float z_height = lab_wh.y * label.transform.localScale.y;
			return new Vector2(z_width, z_height);
		}
		#endregion

		
		#region static
		/// <summary>
		/// 处理广播消息
		/// </summary>
		/// <param name="pMsg">P message.</param>
		public static void HandleInfoRes(byte[] pMsg)
		{
			//无效值提示
			if (null == pMsg)
			{
				return;
			}
			
			Happy_BuYu.Lobby.UI_LoginNotice.Msg_result msg_tmp = XConvert.ToObject<Happy_BuYu.Lobby.UI_LoginNotice.Msg_result>(pMsg);
			
			// A non-zero iResult or a non-positive count leaves the existing lists unchanged.
			if (0 != msg_tmp.iResult || 0 >= msg_tmp.mCount)
			{
				return;
			}
			
			//清理数据
			UI_RunningPackLlight.runningPackLlightTypeArr.Clear();
			UI_RunningPackLlight.runningPackLlightInfoArr.Clear();
			UI_RunningPackLlight.runningPackLlightContentArr.Clear();
			
			// Notice records follow straight after the header, so reading starts at the header's
			// size, and each ToObject call moves index past the record it read.
			int j = XConvert.GetObjectSize<Happy_BuYu.Lobby.UI_LoginNotice.Msg_result>();
			int index = j;
			for(int i=0; i< msg_tmp.mCount; i++)
			{
				Happy_BuYu.Lobby.UI_LoginNotice.NoticeSend_A noticeSend_tmp = PokerUtil.XConvert.ToObject<Happy_BuYu.Lobby.UI_LoginNotice.NoticeSend_A>(pMsg, ref index);
				
				AddRunningPackLlightInfo(noticeSend_tmp.type, noticeSend_tmp.title, noticeSend_tmp.content);
			}
		}
		#endregion
	}
}
