/*
 * A lobby panel that lists tasks under four tabs and claims task rewards. The selected tab is kept
 * in the static Task.sub_type, and each list row is built from a cloned template. ShowUI compares
 * today's midnight with the midnight of the last progress request. If a new day has started, it
 * sends message 88, hides itself and sets isGetDataOpen; HandleInfoRes_taskProgress then parses
 * the binary reply into the static DayTask, WeekTask and GrowTask lists and opens UI "162".
 * Claiming a reward queues the task in haveGainList and sends message 87, and HandleInfoRes
 * applies the result to the queued task.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using PokerCommon.Model;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.UITool;
using PokerCommon.Model.Msg;
using System.Runtime.InteropServices;
using Sdk;
using PokerCommon.Util;
namespace Happy_BuYu.Lobby{
	/// <summary>
	/// Static handlers reach the live panel through self, which is set in Awake and cleared in
	/// DestroyUI, so they do nothing UI-related while no panel exists.
	/// </summary>
	public class UI_DayTask : BY_BasePanel
	{
		public UIButton btn_close;

		public UIButton btn_1;
		public UIButton btn_2;
		public UIButton btn_3;
		public UIButton btn_4;
		/// <summary>
		/// Filled from btn_1..btn_4 in ShowUI, so its elements are null until the panel has been
		/// shown once.
		/// </summary>
		private UIButton[] topBtnArr = new UIButton[4];
		/// <summary>
		/// These four arrays line up with topBtnArr by index: a tab uses its Select entries when
		/// chosen and its NoSelect entries otherwise.
		/// </summary>
		private string[] btnSelectBgArr =  {"by_lobby_task_yq1_", "by_lobby_task_yq2_", "by_lobby_task_yq1_", "by_lobby_task_yq1_"};
		private string[] btnNoSelectBgArr =  {"by_lobby_task_yq1", "by_lobby_task_yq2", "by_lobby_task_yq1", "by_lobby_task_yq1"};
		private string[] btnSelectFontArr = {"by_lobby_task_yq1_title1", "by_lobby_task_yq2_title1", "by_lobby_task_yq3_title1", "by_lobby_task_yq4_title1"};
		private string[] btnNoSelectFontArr = {"by_lobby_task_yq1_title2", "by_lobby_task_yq2_title2", "by_lobby_task_yq3_title2", "by_lobby_task_yq4_title2"};

		public UITable table;
		private Transform tm_table;
		public UISprite spr_Clone;
		public UIScrollView listView;

		public UILabel lab_alert;
		public UILabel lab_gain_word;
		public UILabel lab_go_word;
		
		List<Task> taskList = new List<Task>();
		
		private const string TAG = "UI_DayTask ";

		
		public static UI_DayTask self;

		/// <summary> Tab index (topBtnArr) of a task type; tab i shows sub_type i+1 </summary>
		public class ETYPE
		{
			public const int DAYTASK = 0;
			public const int GROWTASK = 2;
		}
		

		private BY_LbPlayerNode lobbyPlayerNode;
		/// <summary>
		/// While true, OnClick ignores every click; ShowUI resets it to false.
		/// </summary>
		public static bool isSending = false;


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
		/// <summary>
		/// Lets code without a panel reference hide the panel, and does nothing when no instance
		/// exists.
		/// </summary>
		public static void HideUI_obj()
		{
			if(self!=null){
				self.HideUI();
			}
		}
		
		
		public override void DestroyUI()
		{	
			base.DestroyUI();
			
			self = null;
		}
		
		public override void ShowUI(object objEx)
		{
			base.ShowUI(objEx);
			
			Tools.SetUICloseBtnBoxCollider(btn_close);
			
			LabReadMoreFormLib();
			
			topBtnArr[0] = btn_1;
			topBtnArr[1] = btn_2;
			topBtnArr[2] = btn_3;
			topBtnArr[3] = btn_4;
			
			
			isSending = false;

			lobbyPlayerNode = GDUtil.myPlay as BY_LbPlayerNode;

			tm_table = table.transform;


			// Each opening starts on the first tab (ETYPE.DAYTASK, index 0, which is sub_type 1).
			Task.sub_type = 1;


                long LastTime = Tools.GetTime_TodaySomeTime(BY_GlobalData.GetServerDateTime(), 0, 0, 0);
                // The stored value is multiplied by 10000 to make DateTime ticks (100 ns each), so
                // it is treated as milliseconds. Its initial 0 maps to DateTime's earliest date.
                long remLastTime = Tools.GetTime_TodaySomeTime(new DateTime(rememberLast_SendProgress * 10000), 0, 0, 0);
                // True when the last request was made before today's midnight, so progress is
                // fetched at most once per server day through this path.
                if (LastTime > remLastTime)
                {
                    isGetDataOpen = true;
                    SendMsg_taskProgress();
                    // The panel stays hidden until the progress reply arrives;
                    // HandleInfoRes_taskProgress then opens UI "162" because isGetDataOpen is set.
                    gameObject.SetActive(false);
                }
                else
                {
                    UpdateDayTask();
                }



                Task.CheckIsHaveTaskAwardGain_All();

		}
		public void UpdateDayTask()
		{
			RefreshTopButton();
			RefreshInfo();
			// Redraws the tabs and the list before the open animation and activation.
			PlayUIOpenVClose(0);
			gameObject.SetActive(true);
		}
		protected override void OnClick(GameObject go)
		{

			CPrint.printString("UI_DayTask OnClick() go=" + go.name + ",isSending=" + isSending);
			
			if(isSending){
				return;
			}
			
			//[close
			if (go == btn_close.gameObject)
			{
				// Passes the name of the private Close method together with mode 1.
				PlayUIOpenVClose(1, "Close");
				return;
			}
			//]
			
			//[type
			for (int i = 0; i < topBtnArr.Length; i++)
			{
				if (go == topBtnArr[i].gameObject)
				{
					// Clicking the tab that is already selected does nothing, which avoids
					// rebuilding the list.
					if (Task.sub_type == (i + 1))
					{
						return;
					}

                   
					Task.sub_type = (i + 1);
					RefreshTopButton();
					RefreshInfo();
					
					return;
				}
			}
			//]
			
			
			//[task btn
			int len = Task.GetTaskListCount() ;
			// Rows are matched through btn_go and btn_gain, which SetListItemInfo stores on each
			// task, so only tasks drawn by the last RefreshInfo can match.
			for (int i = 0; i < len; i++)
			{
				Task task = Task.GetTaskByIndex(i);
				
				if (go == task.btn_go)
				{
					task.GoToTask();
					return;
				}

				if (go == task.btn_gain)
				{
					PokerCommon.Music.MusicManage.PlayMusicByNum("se_str_001", -1);
					
					SendMsg_GainTaskAward(task);
					
					break;
				}
			}
			//]
		}
		
		private void Close()
		{
			HideUI();
		}
		private void RefreshTopButton()
		{
			for (int i = 0; i < topBtnArr.Length; i++)
			{
				UISprite spr_bg = topBtnArr[i].transform.FindChild("spr_bg").GetComponent<UISprite>();
				UISprite spr_font = topBtnArr[i].transform.FindChild("spr_font").GetComponent<UISprite>();

				if (Task.sub_type == (i + 1))
				{
					GameTools.SetPicUISprite(spr_bg, btnSelectBgArr[i]);
					GameTools.SetPicUISprite(spr_font, btnSelectFontArr[i]);
				}
				else
				{
					GameTools.SetPicUISprite(spr_bg, btnNoSelectBgArr[i]);
					GameTools.SetPicUISprite(spr_font, btnNoSelectFontArr[i]);
				}
				// The selected and unselected title images can differ in size, so the sprite is
				// resized to its image after each swap.
				spr_font.MakePixelPerfect();
			}
		}

		/// <summary>
		/// index must be 0 to 3 (a topBtnArr slot), and the panel must have been shown, because
		/// topBtnArr is filled only in ShowUI.
		/// </summary>
		public static void SetPoint(int index, bool isShow)
		{
			if (self != null)
			{
				self.topBtnArr[index].transform.FindChild("spr_point").gameObject.SetActive(isShow);
			}
		}
		
		
		private void SetListItemInfo(Transform tm, Task task)
		{
			UILabel lab_info = tm.FindChild("lab_info").GetComponent<UILabel>();
			
			UISprite spr_bar = tm.FindChild("spr_barBg/spr_bar").GetComponent<UISprite>();
			UILabel lab_progress = tm.FindChild("spr_barBg/lab_progress").GetComponent<UILabel>();
			
			UISprite spr_award = tm.FindChild("spr_award").GetComponent<UISprite>();
			UILabel lab_count = tm.FindChild("spr_award/lab_count").GetComponent<UILabel>();
			
			lab_info.text = task.GetInfo();
			// The bar fill is progress divided by the maximum. For example, 30 of 100 gives 0.3.
			float progress = ((float)task.progress / task.GetMaxProgress());

            // Small nonzero values are raised so the bar stays visible, and near-complete values
            // are capped so only a finished task looks full. For example, 3/100 = 0.03 becomes
            // 0.05, and 97/100 = 0.97 becomes 0.96; exactly 0 and 1 are kept.
            if (progress > 0 && progress < 0.05)//0.05是5/100  也就是定长为100
            {
                progress = 0.05f;
            }
            if (progress > 0.96 && progress < 1)
            {
                progress = 0.96f;
            }

            spr_bar.fillAmount = progress;
            
			// Growth tasks of type 20 format both numbers with TranslateValueToStr02; all other
			// tasks show the raw integers.
			if (task.taskType == Task.TaskType.TYPE_GROW && task.type == 20)
			{
				lab_progress.text = Tools.TranslateValueToStr02(task.progress) + "/" + Tools.TranslateValueToStr02(task.GetMaxProgress());
			}
			else
			{
				lab_progress.text = task.progress + "/" + task.GetMaxProgress();
			}

			// Element 0 is the goods id given to SetGoodsIconUISprite, and element 1 is the count
			// shown.
			int[] rewardArr = task.GetAwardArr();
			GameTools.SetGoodsIconUISprite(spr_award, rewardArr[0]);
			lab_count.text = rewardArr[1].ToString();

			//调整award位置
			Vector3 posi = spr_award.transform.localPosition;//奖励物品的位置
			posi.x = spr_award.transform.localPosition.x;
			posi.z = spr_award.transform.localPosition.z;
			// Cash rewards (id 0) sit at y 18, and all other rewards at y 11; x and z are kept.
			if (rewardArr[0] == 0)// 0为现金
				posi.y = 18;
			else 
				posi.y = 11;		//y轴添加的坐标
			
			spr_award.transform.localPosition = posi;//奖励物品


			GameObject go_btn_gain = tm.FindChild("btn_gain").gameObject;
			GameObject go_btn_go = tm.FindChild("btn_go").gameObject;
			GameObject go_spr_havegain = tm.FindChild("spr_havegain").gameObject;

			// Registers both row buttons with the panel's click handling.
			AddClick(go_btn_gain);
			AddClick(go_btn_go);

			// Stores the row objects on the task. OnClick uses them to match clicks, SetState uses
			// them to show the row state, and HandleInfoRes finds the row again through btn_gain's
			// parent.
			task.btn_go = go_btn_go;
			task.btn_gain = go_btn_gain;
			task.spr_havegain = go_spr_havegain;
			
			task.SetState();
		}

		
		/// <summary>
		/// Returns the child at index if the table already has one, activating it; otherwise it
		/// clones spr_Clone under the table. Either way, rows are placed 110 units apart at x 363,
		/// so index 2 lands at y -220.
		/// </summary>
		private Transform GetObj(int index)
		{
			Transform tm_Item = null;
			
			//[如果已经存在克隆对象 就重用克隆的对象
			if (index < tm_table.childCount)
			{
				tm_Item = tm_table.GetChild(index);

				tm_Item.localPosition = new Vector3(363, -110 * index, 0);
				
				 tm_Item.gameObject.SetActive(true);
			}
			else
			{
				GameObject itemInfo_go = GameObject.Instantiate(spr_Clone.gameObject);
				itemInfo_go.SetActive(true);
				tm_Item = itemInfo_go.transform;
				
				tm_Item.parent = table.transform;

				tm_Item.localPosition = new Vector3(363, -110 * index, 0);
				tm_Item.localScale = Vector3.one;
			}
			//]
			return tm_Item;
		}
		
		
		//刷新列表
		private void RefreshInfo()
		{
			// Clears all rows before sorting and rebuilding, so each refresh creates one fresh
			// clone per task.
			tm_table.DestroyChild();
			
			Task.GetSortTaskList();


			int taskCount = Task.GetTaskListCount();
			
			for (int i = 0; i < taskCount; i++)
			{
				Task task = Task.GetTaskByIndex(i);
				
				GameObject cloneObj = Tools.Instantiate(spr_Clone.gameObject, tm_table, Vector3.zero, Vector3.one);
				cloneObj.SetActive(true);
				
				Transform itemTable = cloneObj.transform;
				itemTable.localPosition = new Vector3(363, -110 * i,0);
				SetListItemInfo(itemTable, task);
				
			}

			// The alert text is shown only when the current tab has no tasks.
			lab_alert.gameObject.SetActive(taskCount <= 0);
			
			table.repositionNow = true;
			
			// Springs the scroll view back to y 31 so a rebuilt list starts from the top.
			SpringPanel.Begin(listView.gameObject, new Vector3(0, 31, 0), 100);
			GameTools.SetUIScrollViewScroll(listView, tm_table, 4);
		}
		
		private void LabReadMoreFormLib()
		{
			if (!isReadFromLib)
			{
				return;
			}
			
			lab_alert.text = TextLib.GetText("alert_161");
			
			lab_gain_word.text = TextLib.GetText("alert_657");
			lab_go_word.text = TextLib.GetText("button_text_007");
		}

		//--------
		public static void SendMsg_GainTaskAward(Task task)
		{
			CPrint.printString("SendMsg---dTask=" + task.num);


            // The task is queued at the front before the request goes out, and HandleInfoRes reads
            // index 0. The reply is therefore applied to the most recently sent claim.
            haveGainList.Insert(0, task);
			var senddata = new sendMsg();
			senddata.num = task.num;
			BY_LbHttpMsgReq.HttpSendMsg(87, senddata);
		}


        private static List<Task> haveGainList = new List<Task>();

        /// <summary>
        /// The payload is not read here. Instead, the queued task's reward is added locally, the
        /// task is marked as gained and removed from the queue, and its list is re-sorted by task
        /// type. An empty queue makes the call do nothing.
        /// </summary>
        public static void HandleInfoRes(byte[] pMsg)
		{

            if (haveGainList != null && haveGainList.Count > 0)
            {
                Task task = haveGainList[0];

                int[] rewardArr = task.GetAwardArr();
                GameTools.AddAward_lobby(rewardArr[0], rewardArr[1]);


                	///更改任务状态
			task.isGain = true;
			task.SetState();
			
            haveGainList.RemoveAt(0);



                	///重新排序
			if (task.taskType == Task.TaskType.TYPE_DAY)
			{
                DayTask.SortDayTask();
			} else if (task.taskType == Task.TaskType.TYPE_WEEK)
			{
                WeekTask.SortWeekTask();
			} else if (task.taskType == Task.TaskType.TYPE_GROW)
			{
				((GTask)task).SetNextIndex();
                GrowTask.RemoveAllHideTask();

                GrowTask.SortGrowTask();
                
				if(self != null)
				{
					self.SetListItemInfo(task.btn_gain.transform.parent, task);
					
				}
			}


           



			Task.CheckIsHaveTaskAwardGain_All();



            }
         
		}


		//--------
		public static void SendMsg_taskProgress()
		{
			CPrint.printString("UI_DayTask SendMsg---SendMsg_taskProgress");
			var senddata = new sendMsg_progress();
			BY_LbHttpMsgReq.HttpSendMsg(88, senddata);

            // The request time is recorded right after sending, and ShowUI compares against it on
            // later openings.
            rememberLast_SendProgress = BY_GlobalData.GetServerTime();
		}

        private static long rememberLast_SendProgress = 0;// 记得  最后一次拿进度的 时间

        /// <summary>
        /// Set by ShowUI when it requests progress itself; the reply handler clears it and opens UI
        /// "162".
        /// </summary>
        private static bool isGetDataOpen = false;

		public static void HandleInfoRes_taskProgress(byte[] pMsg)
		{
			// The reply must be read in exactly this order. First come day-task (num, progress)
			// int pairs and an int for curDayPaoBeiLv, then a byte count of claimed day-task nums
			// stored as bytes. Week tasks follow as int pairs, then a byte count of claimed
			// week-task int nums. Growth tasks come last as int pairs, then a byte count of (num,
			// stage index) int pairs, with an optional trailing int at the end. Ids not found in
			// the local lists are skipped.
			if(pMsg == null|| pMsg.Length <= 0)
			{
				return;
			}
			
			BY_LbPlayerNode lobbyPlayerNode = GDUtil.myPlay as BY_LbPlayerNode;

            // The first 4 bytes of the reply are skipped before parsing.
            int startIndex = 4;

            Sdk.DataInputStream input = new Sdk.DataInputStream(pMsg,startIndex);
            
			

            int listCount = input.ReadInt();
            for (int i = 0; i < listCount; i++ )
            {
                
                int num = input.ReadInt();
                int progress = input.ReadInt();
                

                for (int n = 0; n < DayTask.m_listDayTask.Count; n++)
                {
                    if (num == DayTask.m_listDayTask[n].num)
                    {
                        DayTask.m_listDayTask[n].SetProgress(progress);
                        break;
                    }
                }
            }

            DayTask.curDayPaoBeiLv = input.ReadInt();


            listCount = input.ReadByte();
            for (int i = 0; i < listCount; i++)
            {
                int num = input.ReadByte();
                
                

                for (int n = 0; n < DayTask.m_listDayTask.Count; n++)
                {
                    if (num == DayTask.m_listDayTask[n].num)
                    {
                        DayTask.m_listDayTask[n].isGain = true;

                        break;
                    }
                }
            }

            // The bottom bar's reward tag is cleared, then set again if any day task is finished
            // but not yet claimed.
            UI_Lb_Bottom.self.SetTaskGanAwardTag(false);

            for (int i = 0; i < DayTask.m_listDayTask.Count; i++)
            {
                if (DayTask.m_listDayTask[i].isFinish && !DayTask.m_listDayTask[i].isGain)
                {
                    UI_Lb_Bottom.self.SetTaskGanAwardTag(true);
                    break;
                }
            }




            

            listCount = input.ReadInt();
            for (int i = 0; i < listCount; i++)
            {

                int num = input.ReadInt();
                int progress = input.ReadInt();


                for (int n = 0; n < WeekTask.m_listWeekTask.Count; n++)
                {
                    if (num == WeekTask.m_listWeekTask[n].num)
                    {
                        WeekTask.m_listWeekTask[n].SetProgress(progress);
                        break;
                    }
                }
            }

            listCount = input.ReadByte();
            for (int i = 0; i < listCount; i++)
            {
                int num = input.ReadInt();



                for (int n = 0; n < WeekTask.m_listWeekTask.Count; n++)
                {
                    if (num == WeekTask.m_listWeekTask[n].num)
                    {
                        WeekTask.m_listWeekTask[n].isGain = true;

                        break;
                    }
                }
            }




            listCount = input.ReadInt();
            for (int i = 0; i < listCount; i++)
            {

                int num = input.ReadInt();
                int progress = input.ReadInt();

                CPrint.printWarning("numId=" + num + ",progress=" + progress);


                for (int n = 0; n < GrowTask.m_listGrowTask.Count; n++)
                {
                    if (num == GrowTask.m_listGrowTask[n].num)
                    {
                        // Growth progress is only stored here and applied to every growth task
                        // after the stage indexes below are set.
                        GrowTask.m_listGrowTask[n].curMaxProgress = (progress);
                        break;
                    }
                }
            }

            listCount = input.ReadByte();
            for (int i = 0; i < listCount; i++)
            {
                int num = input.ReadInt();
                int index = input.ReadInt();

                for (int n = 0; n < GrowTask.m_listGrowTask.Count; n++)
                {
                    if (num == GrowTask.m_listGrowTask[n].num)
                    {
                        GrowTask.m_listGrowTask[n].index = (index);

                        // A stage index at or past the last entry of condition2Arr marks the task
                        // as fully claimed; otherwise the task moves to its next stage. For
                        // example, with 3 stages, index 2 gives isGain and index 1 calls
                        // SetNextIndex.
                        if(index >= GrowTask.m_listGrowTask[n].condition2Arr.Length-1)
                        {
                            GrowTask.m_listGrowTask[n].isGain = true;
                        }else
                        {
                            GrowTask.m_listGrowTask[n].SetNextIndex();
                        }
                        break;
                    }
                }
            }


            for (int i = 0; i < GrowTask.m_listGrowTask.Count; i++)
            {
                GrowTask.m_listGrowTask[i].SetProgress((GrowTask.m_listGrowTask[i].curMaxProgress));
            }

            

            

            // Growth tasks that should be hidden are removed before the panel is redrawn.
            GrowTask.RemoveAllHideTask();




            
			///刷新UI下
			if (self != null && self.gameObject.activeSelf)
			{
				self.UpdateDayTask();
			}

            Task.CheckIsHaveTaskAwardGain_All();
 




            



            

            if (!BY_GlobalData.g_bReturnFromGame)
            {
                // The trailing int may be missing. If reading it or calling SendGetAward02 throws,
                // newTaskFinishMaxNum is reset to 0 and parsing ends normally.
                try
                {
                    BY_GlobalData.newTaskFinishMaxNum = input.ReadInt();
                    UI_NewTask.SendGetAward02();

                }
                catch (Exception e)
                {
                    CPrint.printError("e ==" + e.StackTrace);
                    BY_GlobalData.newTaskFinishMaxNum = 0;
                }
            }
          
            
            if (UI_DayTask.isGetDataOpen)
            {
                UI_DayTask.isGetDataOpen = false;
                UIManager.OpenUI("162", null, 0f, 0f);
            }
			
		}
		
		
		
		
		
		
		/// <summary>
		/// Fields are sent in declared order: the header first, then the task num.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public class sendMsg
		{
			public LBMsgHeadDef msgHead = new LBMsgHeadDef();

			public int num;

		}

        [StructLayout(LayoutKind.Sequential)]
        public class sendMsg_progress   
        {
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();

            
        }

        /// <summary>
        /// The result code comes first, then the count.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class Msg_result
        {
            public int iResult;
            public int mCount;
        }
	}
}
