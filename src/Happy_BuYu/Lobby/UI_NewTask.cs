/*
 * Drives the beginner task panel: it decides whether the panel may open, restores the current task
 * and its progress from PlayerPrefs keyed by user id, swaps artwork by room type, and lists every
 * beginner task with its state. ShowUI looks up child widgets by path, and UpdateInfo returns
 * early until that has happened. EnterIntoNextTask raises BY_GlobalData.newTaskFinishMaxNum, saves
 * the next task's number and progress, and closes the panel once no tasks remain or the
 * beginner-room limit applies. The static self lets the static award senders read the current
 * task.
 */
using UnityEngine;
using PokerCommon.BaseBusiness;
using PokerCommon.Model;
using PokerCommon.Util;
using Happy_BuYu.GlobalVO;
using Happy_BuYu;
using Sdk;
using Happy_BuYu.Game;
using Happy_BuYu.UITool;

namespace Happy_BuYu.Lobby
{
    public class UI_NewTask : BY_BasePanel
    {
        private const string TAG = "UI_NewTask ";

        //top
        private UISprite spr_fishIcon;
        private Animation lab_Anim;
        /// <summary>
        /// The state of the swap animation, kept so UpdateInfo can rewind it to time 0 before
        /// playing.
        /// </summary>
        private AnimationState animState;
        private UILabel lab_1;
        private UILabel lab_2;
        public UILabel lab_maxCount;
        private UISprite spr_awardIcon;
        private UILabel lab_awardCount;
        private UILabel lab_award02;
        /// <summary>
        /// The current task, refreshed from NewTask.GetCurNTask in ShowUI and UpdateInfo.
        /// RefreshInfo compares each list row against it.
        /// </summary>
        NTask task;
        /// <summary>
        /// Reset to false when the panel is opened. Set true when the stored task number is past
        /// the finished maximum or when a task has just been completed.
        /// </summary>
        static bool isHaveGain;
        GameObject lizi_1;
        public UISprite spr_taskNum;
        public UISprite spr_taskNum02;
        public UISprite spr_taskNum03;
        private GameObject panel_Second;
        public UITable table;
        private Transform tm_table;
        public UISprite spr_Clone;
        public UIScrollView listView;

        public UILabel tf_click;
        public UIButton btn_close;

        public static UI_NewTask self = null;

        public UISprite zi_xsrw;
        public UISprite zi_xsrw_zi;

        public UISprite spr_zi_L_zi;
        public UISprite spr_zi_R_zi;

        public UILabel lab_jianzhou_di_jl;

        public UISprite spr_Top_libpic;//标题图
	    public UILabel lab_state01;
        public UILabel lab_state02;

        public UITexture zi_da;
        public MeshRenderer start_sg;

        public UILabel lab_top_gunInfo;

	/// <summary>
	/// Holds the finished maximum from before SendGetAward02 raised it. SendGetNewPlayerTaskAward
	/// resets it to 0.
	/// </summary>
	public static int getAward_limitLow = 0;
		//---------------------------------------
	public static bool isOpen_newTask()
	{
		// Opening requires tasks left beyond the finished maximum, a room that is not a fast
		// match, BaseGameLogic.isLogicGameSussess true, and a room type other than ROOM_TIYAN.
		if(NewTask.GetTaskMaxNum() <= BY_GlobalData.newTaskFinishMaxNum)
		{
			return false;
		}
		if(((GDUtil.globalParams as BY_GameGlobalParam).m_bIsFastMatchRoom == true))
		{
			return false;
		}
		if(BaseGameLogic.isLogicGameSussess == false)
		{
			return false;
		}
		BY_GameGlobalParam gp = (GDUtil.globalParams as BY_GameGlobalParam);
		if(gp.m_iRoomType == BY_GlobalData.SERVER_ROOM_TYPE.ROOM_TIYAN)
		{
			return false;
		}
		return true;
	}

	public static void Open_newTaskUI()
	{
		if(isOpen_newTask() == false)
		{
			return;
		}
		if (CheckIsXinShouRoomLimit())
		{
			return;
		}
		isHaveGain = false;
		// isHaveGain is reset before UI 168 opens; ShowUI may set it again from stored progress.
		UIManager.OpenUI ("168", null, 0f, 0f);
	}

	/// <summary>
	/// 新手任务是否小于等于初级房706条件,用于限制新手任务的进行
	/// </summary>
	/// <returns>
	/// true:任务等级大于706,初级房屏蔽任务进行,提升任务等级才开放
	/// </returns>
	public static bool CheckIsXinShouRoomLimit()
	{
		// For example, with noMoney_roomType 4 and a current task number of 706 or higher, tasks
		// are blocked. A lower number or any other room type lets them run.
		if(BY_AwardPoolPanel.noMoney_roomType==4 && NewTask.GetCurNTask().num>=706)
		{
			return true;
		}
		return false;
	}
	//---------------------------------------
	public override void Awake()
	{
		self = this;
		base.Awake();
	}
	
	public override void HideUI ()
	{
		base.HideUI();
	}
	
	public override void DestroyUI ()
	{
		base.DestroyUI();
		self = null;
	}
	
	public override void ShowUI (object objEx)
	{
		base.ShowUI(objEx);
        spr_fishIcon = transform.FindChild("top/jianzhou_di/renwu/fish_all/fish/Sprite").GetComponent<UISprite>();
        lab_Anim = transform.FindChild("top/jianzhou_di/renwu/fish_all/lab_lab").GetComponent<Animation>();
        animState =lab_Anim["eff_xsrw_zi_qiehuan"];
        lab_1 = transform.FindChild("top/jianzhou_di/renwu/fish_all/lab_lab/1").GetComponent<UILabel>();
        lab_2 = transform.FindChild("top/jianzhou_di/renwu/fish_all/lab_lab/2").GetComponent<UILabel>();
        lizi_1 = transform.FindChild("top/jianzhou_di/renwu/fish_all/lab_lab/lizi_1").gameObject;
        spr_awardIcon = transform.FindChild("top/jianzhou_di/renwu/JL/Sprite").GetComponent<UISprite>();
        lab_awardCount = transform.FindChild("top/jianzhou_di/renwu/JL/Label").GetComponent<UILabel>();
        lab_award02 = transform.FindChild("top/jianzhou_di/renwu/JL/lab_award02").GetComponent<UILabel>();
        // This is the task number last saved by EnterIntoNextTask, or 0 when nothing is stored for
        // this user.
        int num = PlayerPrefs.GetInt(NewTask.save_NewTask_num+BY_GlobalData.m_iUserId);
        if (BY_GlobalData.newTaskFinishMaxNum < num)
        {
            isHaveGain = true;
        }
        if (num > BY_GlobalData.newTaskFinishMaxNum)
        {
            // The finished maximum is only ever raised here, computed by NewTask from the stored
            // number.
            BY_GlobalData.newTaskFinishMaxNum = NewTask.GetNewTaskFinishMaxNumByReadLocalNum(num);
        }
        task = NewTask.GetCurNTask();

        GameTools.SetPicUISprite(spr_taskNum02, "by_xsrw_d" + task.index, false);
        GameTools.SetPicUISprite(spr_taskNum03, "by_xsrw_d" + task.index, false);

        panel_Second = transform.FindChild("Panel_second").gameObject;
        tm_table = table.transform;
        // Setting the list panel one depth above the second panel draws the list over it.
        listView.GetComponent<UIPanel>().depth = panel_Second.GetComponent<UIPanel>().depth + 1;

        // Progress is read from local storage only when the stored task number is the current
        // task's, so it belongs to that task.
        if (task.num == num)
        {
            task.progress = PlayerPrefs.GetInt(NewTask.save_NewTask_count + BY_GlobalData.m_iUserId);
        }

        if (start_sg == null)
        {
            // The renderer is looked up only when not already assigned. Its material then receives
            // the room-type texture below.
            start_sg = transform.FindChild("XSRW/zi_L/start_sg").GetComponent<MeshRenderer>();
        }
        Material mgr = start_sg.material;

		// Room type 4 uses one artwork set; every other type uses the alternate set.
		if (BY_AwardPoolPanel.noMoney_roomType == 4)
		{
            GameTools.SetPicUISprite(zi_xsrw, "by_xsrw_logos", true);
            GameTools.SetPicUISprite(zi_xsrw_zi, "by_xsrw_logos", true);
            GameTools.SetPicUISprite(spr_zi_L_zi, "by_xsrw_logod", true);
            GameTools.SetPicUISprite(spr_zi_R_zi, "by_xsrw_logod", true);
            GameTools.SetPicUISprite(spr_Top_libpic, "by_xsrw_title", true);

            GameTools.SetPicUITexture(zi_da, "by_xsrw_logod_m", true);
            Texture tempTex = PicLib.GetUITextureByNum("by_xsrw_logod_m");
            mgr.SetTexture("_MainTex", tempTex);
		}
		else
		{
            GameTools.SetPicUISprite(zi_xsrw, "by_xsrw_logos3", true);
            GameTools.SetPicUISprite(zi_xsrw_zi, "by_xsrw_logos3", true);
            GameTools.SetPicUISprite(spr_zi_L_zi, "by_xsrw_logo3", true);
            GameTools.SetPicUISprite(spr_zi_R_zi, "by_xsrw_logo3", true);
            GameTools.SetPicUISprite(spr_Top_libpic, "by_xsrw_title2", true);

            GameTools.SetPicUITexture(zi_da, "by_xsrw_logod_m_2", true);
            Texture tempTex = PicLib.GetUITextureByNum("by_xsrw_logod_m_2");
            mgr.SetTexture("_MainTex", tempTex);
		}
        LabReadMoreFormLib();
        // A task already complete on open moves straight to the next one. Otherwise progress is
        // added from the player's current maximum bet, and the title pieces are laid out.
        if (task.progress >= task.GetMaxProgress())
        {
            //当前任务已经完成,情况属于关闭UI,点击UI重新读取出下一个任务继续进行
            base.gameObject.SetActive(true);
            EnterIntoNextTask(false);
        }
        else
        {
		BY_GamePlayerNode player = GDUtil.myPlay as BY_GamePlayerNode;
		NewTask.AddProgress(player.m_iCurMaxBetValue, 1);
            UpdateInfo(false);
            //任务进度未完成的UI处理
            zi_xsrw_zi.transform.localPosition = new Vector3(-((zi_xsrw_zi.width + spr_taskNum.width) / 2)
                , zi_xsrw_zi.transform.localPosition.y,
                zi_xsrw_zi.transform.localPosition.z);

            spr_taskNum.transform.localPosition = new Vector3(zi_xsrw_zi.transform.localPosition.x + zi_xsrw_zi.width
                , spr_taskNum.transform.localPosition.y,
                spr_taskNum.transform.localPosition.z);

            spr_zi_L_zi.transform.localPosition = new Vector3(-((spr_zi_L_zi.width + spr_taskNum03.width) / 2)
                , spr_zi_L_zi.transform.localPosition.y,
                spr_zi_L_zi.transform.localPosition.z);

            spr_taskNum03.transform.localPosition = new Vector3(spr_zi_L_zi.transform.localPosition.x + spr_zi_L_zi.width
                , spr_taskNum03.transform.localPosition.y,
                spr_taskNum03.transform.localPosition.z);

            spr_zi_R_zi.transform.localPosition = new Vector3(-((spr_zi_R_zi.width + spr_taskNum02.width) / 2)
                , spr_zi_R_zi.transform.localPosition.y,
                spr_zi_R_zi.transform.localPosition.z);

            spr_taskNum02.transform.localPosition = new Vector3(spr_zi_R_zi.transform.localPosition.x + spr_zi_R_zi.width
                , spr_taskNum02.transform.localPosition.y,
                spr_taskNum02.transform.localPosition.z);
            zi_da.transform.localPosition = spr_zi_L_zi.transform.localPosition;

            // The effect renderer sits at the horizontal middle of the left label.
            start_sg.transform.localPosition = new Vector3(spr_zi_L_zi.transform.localPosition.x + spr_zi_L_zi.width / 2,
                start_sg.transform.localPosition.y,
                start_sg.transform.localPosition.z);
        }
	}
	public void InvokeAddProgress()
	{
		// Invoke finds the target by its name string, so renaming InvokeAddProgress02 would
		// silently stop the delayed award request.
		Invoke("InvokeAddProgress02",3.0f);
	}
	public void InvokeAddProgress02()
	{
		int[] awardArr = task.awardArr;
		if(awardArr[0] == -1)
		{
			SendGetNewPlayerTaskAward();
		}
		else
		{
			SendGetNewPlayerTaskAward();
		}
	}

    protected override void OnClick(GameObject go)
    {
        CPrint.printString("UI_NewTask OnClick() go=" + go.name);
        // The close button hides the second panel and the click label shows it. Other objects do
        // nothing.
        if (go == btn_close.gameObject)
        {
            panel_Second.SetActive(false);
        }
        else if (go == tf_click.gameObject)
        {
            panel_Second.SetActive(true);
	}
    }

    #region Top
    public void UpdateInfo(bool isPlayAnim)
    {
        // spr_fishIcon is only assigned in ShowUI, so calls made before the panel is shown do
        // nothing.
        if (spr_fishIcon == null)
        {
            return;
        }
        task = NewTask.GetCurNTask();
        GameTools.SetPicUISprite(spr_taskNum, "by_xsrw_s" + task.index, false);

        GameTools.SetPicUISprite(spr_taskNum02, "by_xsrw_d" + task.index, false);
        GameTools.SetPicUISprite(spr_taskNum03, "by_xsrw_d" + task.index, false);
        int iconNum = task.GetFirstFishNum();
        int maxProgress = task.GetMaxProgress();
        int awardType = task.awardArr[0];
        // Condition type 17 shows a fixed icon and the task text in place of the fish icon and
        // target count.
        if (task.GetConditionType() == 17)
        {
            GameTools.SetPicUISprite(spr_fishIcon, "by_fight_freedom_btn_outload_bg1", true);
            lab_maxCount.transform.parent.gameObject.SetActive(false);
            lab_top_gunInfo.gameObject.SetActive(true);
            lab_top_gunInfo.text = task.GetInfo();
        }
        else
        {
		GameTools.SetPicUISprite(spr_fishIcon, GetIconStr(iconNum), true);
            lab_maxCount.transform.parent.gameObject.SetActive(true);
            lab_top_gunInfo.gameObject.SetActive(false);
        }
        spr_fishIcon.transform.localScale = Vector3.one * 0.5f;

        lab_maxCount.text = maxProgress.ToString();
        lab_1.text = task.progress.ToString();
        lab_2.text = task.progress.ToString();
        spr_awardIcon.gameObject.SetActive(true);
        lab_awardCount.gameObject.SetActive(true);
        lab_award02.gameObject.SetActive(false);
        // Award type -1 shows a text line in place of the icon and count. Type 0 formats the count
        // with Tools.TranslateValueToStr03, and other types print it as a plain number.
        if (awardType == -1)
        {
            lab_award02.text = TextLib.GetText("alert_589");
            spr_awardIcon.gameObject.SetActive(false);
            lab_awardCount.gameObject.SetActive(false);
            lab_award02.gameObject.SetActive(true);
        }
        else
        {
            if (awardType == 0)
            {
                int tNumber = task.awardArr[1];
                GameTools.SetPicUISprite(spr_awardIcon, "prop_" + awardType, false);
                lab_awardCount.text = Tools.TranslateValueToStr03(tNumber);
            }
            else
            {
                int tNumber = task.awardArr[1];
                GameTools.SetPicUISprite(spr_awardIcon, "prop_" + awardType, false);
                lab_awardCount.text = tNumber.ToString();
            }
        }

        //添加播放动画的功能
        if(isPlayAnim == true)
        {
	            // lab_1 shows progress minus one while lab_2 keeps the new value, and the swap
	            // animation plays from time 0. Turning lizi_1 off and on again replays its
	            // enable-time behaviour.
	            lab_1.text =(task.progress-1).ToString();
            lab_Anim.enabled = true;
            animState.time = 0;
            lab_Anim.Play("eff_xsrw_zi_qiehuan");
		
			lizi_1.SetActive(false);
			lizi_1.SetActive(true);
        }
	RefreshInfo();
    }

    string GetIconStr(int num)
    {
        return BY_FishProfiles.GetFishHeadCodeByFishType(num);
    }

    //点倒计时领取奖励
    void ShowAwardUIByCountDown()
    {
        int[] tempAward = task.awardArr;
        // Opens UI 137 with element 1 of the goods info for the award id and the award count as
        // text.
        UIManager.OpenUI("137", new object[] { GameTools.GetGoodsInfoStrArrByNumId(tempAward[0])[1], tempAward[1].ToString(), null }, 0f, 0f);
    }

    public void CallBack_EnterIntoNextTask()
    {
        EnterIntoNextTask(true);
    }

    public void EnterIntoNextTask(bool isFinish=false)
    {
        // The current task is recorded as finished before the checks, so completing the last task
        // destroys the panel.
        BY_GlobalData.newTaskFinishMaxNum = NewTask.GetCurNTask().num;
        isHaveGain = true;
        if (NewTask.GetTaskMaxNum() <= BY_GlobalData.newTaskFinishMaxNum)
        {
		UIManager.DestroyUI("168");
            return;
        }
		if (CheckIsXinShouRoomLimit())
		{
			UIManager.DestroyUI("168");
			return;
		}
		BY_GamePlayerNode player = GDUtil.myPlay as BY_GamePlayerNode;
		// After progress is added, UpdateInfo reloads the current task. Its number and progress
		// are then saved under the user-id keys that ShowUI and SendGetAward02 read back.
		NewTask.AddProgress(player.m_iCurMaxBetValue, 1);
		//临时写在本地一个,读取当前的进度
		UpdateInfo(false);
		PlayerPrefs.SetInt(NewTask.save_NewTask_num + BY_GlobalData.m_iUserId, task.num);

		PlayerPrefs.SetInt(NewTask.save_NewTask_count + BY_GlobalData.m_iUserId, task.progress);

		PlayerPrefs.Save();
		if (isFinish)
		{
			// Turning the panel object off and on replays its enable-time handling when entered
			// through CallBack_EnterIntoNextTask.
			gameObject.SetActive(false);
			gameObject.SetActive(true);
		}
	}
	void RefreshInfo()
	{
		// Old rows are destroyed first so repeated refreshes do not stack. The room-limit check
		// does not depend on the row, so either every row is built or none is.
		Tools.DestroyChild(tm_table);
        for (int i = 0; i < NewTask.m_listNewTask.Count; i++)
        {
            Task t = NewTask.m_listNewTask[i];
		if(CheckIsXinShouRoomLimit()) break;
            GameObject go = Tools.Instantiate(spr_Clone.gameObject, tm_table, Vector3.zero, Vector3.one);
            go.SetActive(true);
            Transform tm = go.transform;
            // Each row starts 110 units below the previous one; repositionNow then lets the
            // UITable lay them out again.
            tm.localPosition = new Vector3(363f, -110 * i, 0f);
            SetListItemInfo(tm, t);
        }
        table.repositionNow = true;
        SpringPanel.Begin(listView.gameObject, new Vector3(0, 31, 0), 100);
        GameTools.SetUIScrollViewScroll(listView, tm_table, 4);
    }
    void SetListItemInfo(Transform tm, Task t)
    {
        UISprite spr_tag = tm.FindChild("spr_tag").GetComponent<UISprite>();
        UILabel lab_info = tm.FindChild("lab_info").GetComponent<UILabel>();
        UISprite value = tm.FindChild("spr_barBg/spr_bar").GetComponent<UISprite>();
        UILabel bar_num = tm.FindChild("spr_barBg/lab_progress").GetComponent<UILabel>();
        UISprite spr_award = tm.FindChild("spr_award").GetComponent<UISprite>();
        UILabel lab_value = tm.FindChild("spr_award/lab_count").GetComponent<UILabel>();
        UILabel lab_value02 = tm.FindChild("lab_award").GetComponent<UILabel>();
        GameObject spr_state = tm.FindChild("spr_state").gameObject;
        GameObject lab_state01 = tm.FindChild("lab_state01").gameObject;
        GameObject lab_state02 = tm.FindChild("lab_state02").gameObject;
        spr_state.SetActive(false);
        lab_state01.SetActive(false);
        lab_state02.SetActive(false);
        lab_info.text = t.GetInfo();
        // The fill is kept away from the edges. For example, 1 of 40 (0.025) shows as 0.05 and 39
        // of 40 (0.975) shows as 0.96, while exactly 0 and exactly 1 stay unchanged.
        float i = (float)t.progress / (float)t.GetMaxProgress();
        if (i > 0 && i < 0.05f)
        {
            i = 0.05f;
        }
        if (i > 0.96f && i < 1)
        {
            i = 0.96f;
        }
        value.fillAmount = i;
        // Task type 3 with condition type 20 formats both numbers through
        // Tools.TranslateValueToStr02.
        if (t.taskType == 3 && t.type == 20)
        {
            bar_num.text = Tools.TranslateValueToStr02(t.progress) + "/" + Tools.TranslateValueToStr02(t.GetMaxProgress());
        }
        else
        {
            bar_num.text = t.progress + "/" + t.GetMaxProgress();
        }

        int[] awardArr = t.GetAwardArr();
        if (awardArr[0] == -1)
        {
            spr_award.gameObject.SetActive(false);
            lab_value02.text = TextLib.GetText("alert_589");
            lab_value02.gameObject.SetActive(true);
        }
        else
        {
            spr_award.gameObject.SetActive(true);
            GameTools.SetGoodsIconUISprite(spr_award, awardArr[0], false);
            lab_value.text = awardArr[1].ToString();
            lab_value02.gameObject.SetActive(false);

            Vector3 tempPos;
            tempPos.x = 148;
            tempPos.z = 0;
            // Award id 51 uses a shorter 66 by 51 icon. The y set here is replaced below by 18 for
            // award 0 or 11 for other awards.
            if (awardArr[0] == 51)
            {
                spr_award.width = 66;
                spr_award.height = 51;
                tempPos.y = 18;
                spr_award.transform.localPosition = tempPos;
            }
            else
            {
                spr_award.width = 66;
                spr_award.height = 66;
                tempPos.y = 8;
                spr_award.transform.localPosition = tempPos;
            }
        }
        Vector3 tPos;
        tPos.x = spr_award.transform.localPosition.x;
        tPos.z = spr_award.transform.localPosition.z;
        if (awardArr[0] == -1)
        {
            tPos.y = spr_award.transform.localPosition.y;
        }
        else
        {
            if (awardArr[0] == 0)//金币
            {
                tPos.y = 18;
            }
            else
            {
                tPos.y = 11;
            }
        }
        spr_award.transform.localPosition = tPos;

        // The cast requires every listed task to be an NTask.
        NTask tempTask = (NTask)t;
        if (tempTask.GetConditionType() == 17)
        {
            GameTools.SetPicUISprite(spr_tag, "by_fight_freedom_btn_outload_bg1", true);
            spr_tag.transform.localScale = Vector3.one * 0.8f;
        }
        else
        {
            GameTools.SetPicUISprite(spr_tag, GetIconStr(tempTask.GetFirstFishNum()), true);
            spr_tag.transform.localScale = Vector3.one * 0.6f;
        }
        UISprite spr_Bg = tm.GetComponent<UISprite>();
        spr_Bg.alpha = 1;
        // The current task shows lab_state02. Tasks at or below the finished maximum show full
        // progress, spr_state and a background at alpha 0.8. Later tasks show lab_state01.
        if (task.num == t.num)
        {
            lab_state02.SetActive(true);
        }
        else
        {
            if (t.num <= BY_GlobalData.newTaskFinishMaxNum)
            {
                bar_num.text = Tools.TranslateValueToStr02(t.GetMaxProgress()) + "/" + Tools.TranslateValueToStr02(t.GetMaxProgress());
                spr_state.SetActive(true);
                spr_Bg.alpha = 0.8f;
                value.fillAmount = 1;
            }
            else
            {
                lab_state01.SetActive(true);
            }
        }
    }
    //--------------------
    /// <summary>
    /// 发送完成任务
    /// </summary>
    public static void SendGetNewPlayerTaskAward()
    {
CPrint.printString("UI_NewTask SendGetNewPlayerTaskAward--BY_GlobalData.newTaskFinishMaxNum="+BY_GlobalData.newTaskFinishMaxNum);
	// Sends message 39 with result 0 and the current task number under the session key, resetting
	// getAward_limitLow first. It reads self.task, so the panel must already have been shown.
	getAward_limitLow = 0;
        NewPlayerTaskMsg msg = new NewPlayerTaskMsg();
        msg.iUserID = BY_GlobalData.m_iUserId;
        msg.cResult = 0;
        msg.iTaskID = self.task.num;
        DispatcherUtil.SendMsg(39, msg, (GDUtil.globalParams as BY_GameGlobalParam).m_strKey);

    }
    //领取新手任务奖励
    public static void SendGetAward02()
    {
CPrint.printString("UI_NewTask SendGetAward02--BY_GlobalData.newTaskFinishMaxNum 发送请求前="+BY_GlobalData.newTaskFinishMaxNum);	
	int num = PlayerPrefs.GetInt(NewTask.save_NewTask_num + BY_GlobalData.m_iUserId);
	NTask n = NewTask.GetNTaskByNum(num);
	int count = PlayerPrefs.GetInt(NewTask.save_NewTask_count + BY_GlobalData.m_iUserId);

	// If the stored task is not yet complete, the previous task's number counts instead, or 0 when
	// there is none. For example, stored progress 3 against a target of 10 replaces num with the
	// previous task's number.
	if(n !=null)
	{
		if(count < n.GetMaxProgress() )
		{
			NTask n02 = NewTask.GetLastNTaskByNum(num);//取前一个任务
			num = (n02 == null ? 0 : n02.num);
		}
	}
		// The method continues only when num is above the finished maximum. It then keeps the old
		// maximum in getAward_limitLow and raises the maximum to num; otherwise it returns with
		// nothing changed.
		if (BY_GlobalData.newTaskFinishMaxNum < num)
		{//可判定能发送请求否则不发送
		}
		else
		{
			return;
		}
	getAward_limitLow = BY_GlobalData.newTaskFinishMaxNum;
        BY_GlobalData.newTaskFinishMaxNum = num;
CPrint.printString("UI_NewTask SendGetAward02--BY_GlobalData.newTaskFinishMaxNum 发送请求后="+BY_GlobalData.newTaskFinishMaxNum);	        
    }
    #endregion
	
	
	void LabReadMoreFormLib()
	{
		// The label texts are set from TextLib keys only when isReadFromLib is true.
		if(!isReadFromLib)
		{
			return;
		}

        lab_jianzhou_di_jl.text = TextLib.GetText("alert_555");
        lab_state01.text = TextLib.GetText("alert_557");
        lab_state02.text = TextLib.GetText("alert_556");
		
	}
    }
}
