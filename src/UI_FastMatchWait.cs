/*
 * Shows the fast-match waiting screen with eight player head slots and a wait timer. Awake lays
 * out the slots. ShowUI resets the timer and, 1.5 s later, actually shows the panel and starts a
 * per-second tick that reveals the exit button after 30 s. UpdateMatchPeopleCount reconciles the
 * slots with the player list it receives, keeping players already placed in their slots.
 * FastMatchReady schedules this UI to be destroyed and "163" to open after 3 s, retrying every 0.5
 * s while the panel is inactive.
 */
using Happy_BuYu;
using Happy_BuYu.Game;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Lobby;
using Happy_BuYu.UITool;
using PokerCommon.Util;
using Sdk;
using System;
using System.Collections.Generic;
using UnityEngine;

/**
 * UI_FastMatchWait
 * 
 * Description：
 * 快速比赛等待开始的界面
 * 放在最上层：MyRoot.self.anchor_Top
 * 
 **/
public class UI_FastMatchWait : BY_BasePanel
{
    private const string TAG = "UI_FastMatchWait ";

    // prefab的名字
    private const string pfbName = "UI_FastMatchWait";

    // 该UI的静态对象
    public static UI_FastMatchWait self;

    public UILabel lab_PeopleCount;
    /// <summary>
    /// Static, so the count is shared by all instances of the class.
    /// </summary>
    private static int peopleCount;


    #region 男女样式

    public UIButton btn_Exit;

    #endregion

    #region 头像头像

    public UISprite spr_clone;
    /// <summary>
    /// headArr and peopleArr are parallel: slot i's head object and its player record.
    /// </summary>
    private GameObject[] headArr = new GameObject[8];

    #region 头像

    private MatchPeople[] peopleArr = new MatchPeople[8];

    /// <summary>
    /// An id of 0 marks an empty slot.
    /// </summary>
    public class MatchPeople
    {
        public int id;
        public UITexture headTex;
        public string url = String.Empty;
        public MatchPeople()
        {

        }

        public void SetHeadTex()
        {
            // A slot with an id above 0 downloads its head from url and shows it; otherwise the
            // head is hidden.
            if (id > 0)
            {
                FriendManage.DownloadFriendHead(url, null, headTex);
                headTex.gameObject.SetActive(true);
            }
            else
            {
                headTex.gameObject.SetActive(false);
            }
        }
    }
    #endregion

    public UILabel lab_waitTime;
    private int waitTimeCount;
    public UILabel lab_count_libtext;
    public UILabel lab_tips_libpic;

    #endregion




    #region 系统函数

    /**
	 * Awake
	 * UI被打开时调用，相当于C++的构造函数，in the beginning
	 */
    public override void Awake()
    {
        self = this;

        base.Awake();

        lab_PeopleCount.text = "0/8";

        // 头像
        InitHead();
    }

    protected override void OnClick(GameObject go)
    {
        CPrint.printString(TAG + "OnClick() go=" + go.name);

        // 退出比赛
        if (go == btn_Exit.gameObject)
        {
            BY_GameMain.self.ReturnLobby();
            UIManager.DestroyUI("159");
        }
    }

    /**
	 * HideUI
	 * 隐藏UI
	 */
    public override void HideUI()
    {
        base.HideUI();
    }

    public override void DestroyUI()
    {
        base.DestroyUI();
        self = null;
    }

    /**
     * ShowUI
	 * 显示UI
	 */
    public override void ShowUI(object objEx)
    {
        // Passing false skips everything; null or true proceeds. Any other non-null type fails the
        // bool cast.
        if (objEx != null && (bool)objEx == false)
            return;

        btn_Exit.gameObject.SetActive(false);
        waitTimeCount = 0;
        lab_waitTime.text = TextLib.GetText("alert_136");

        CancelInvoke("InvokeShowUI");
        // The real base.ShowUI call is delayed by 1.5 s through InvokeShowUI.
        Invoke("InvokeShowUI", 1.5f);

        LabReadMoreFormLib();
    }

    #region 头像

    /**
	 * InitHead
	 */
    private void InitHead()
    {
        // The slots form a 4×2 grid with 143-unit spacing. Example: i = 5 gives x = -217 + 143 =
        // -74 and y = 83 - 143 = -60.
        float x = -217;
        float y = 83;
        Vector3 pos;
        pos.z = 0;

        for (int i = 0; i < headArr.Length; i++)
        {
            // 生成
            if (headArr[i] == null)
            {
                // Only missing slots are cloned from spr_clone, so calling InitHead again just
                // repositions the slots.
                headArr[i] = Tools.Instantiate(spr_clone.gameObject, transform, Vector3.zero, Vector3.one);
                headArr[i].SetActive(true);
            }

            Transform t = headArr[i].transform;

            // 调整位置
            if (i < 4)
            {
                pos.x = x + i * 143;
                pos.y = y;
            }
            else
            {
                pos.x = x + (i - 4) * 143;
                pos.y = y - 143;
            }
            t.localPosition = pos;

            // create
            if (peopleArr[i] == null)
            {
                peopleArr[i] = new MatchPeople();
                peopleArr[i].headTex = headArr[i].transform.FindChild("tex_head").GetComponent<UITexture>();
            }
        }
    }

    #endregion

    /**
     * InvokeShowUI
     * 启动计时器
     */
    private void InvokeShowUI()
    {
        base.ShowUI(null);

        // 按钮显示
        Invoke("InvokeShowExitBtn", 1);
    }

    /**
     * InvokeShowExitBtn
     * 启动计时器
     */
    private void InvokeShowExitBtn()
    {
        // Each tick adds one second, and the label shows waitTimeCount * 1000 ms formatted. At 30
        // ticks the exit button appears. The method then schedules itself again.
        waitTimeCount++;
        lab_waitTime.text = TextLib.GetText("alert_137", Tools.getTimeStr4(waitTimeCount * 1000));

        if (waitTimeCount >= 30)
        {
            btn_Exit.gameObject.SetActive(true);
        }

        Invoke("InvokeShowExitBtn", 1);
    }
    #endregion

    #region 逻辑函数

    public static void LoadUI()
    {
        // The method does nothing if an instance exists. Otherwise it opens "159" and hides it
        // right away.
        if (self != null)
            return;

        UIManager.OpenUI("159", false, 0f, 0f);
        UIManager.HideUI("159");
    }

    #region 头像头像

    /// <summary>
    /// Works in three passes: first, slot ids missing from pArr are cleared to 0; second, pArr ids
    /// not yet placed are collected; third, each collected id fills the first free slot. New
    /// players beyond the free slots are dropped. Example: slots [7, 9, 0...] and pArr [9, 12] end
    /// as [0, 9, 12...].
    /// </summary>
    public void UpdateMatchPeopleCount(int _peopleCount, MatchPeople[] pArr)
    {
        peopleCount = _peopleCount;
        lab_PeopleCount.text = peopleCount + "/8";


        // 剔除
        for (int i = 0; i < peopleArr.Length; i++)
        {
            // peopleArr entries are created in InitHead during Awake, so Awake must have run
            // before this is called.
            if (peopleArr[i].id == 0)
                continue;

            bool find = false;
            for (int j = 0; j < pArr.Length; j++)
            {
                if (peopleArr[i].id == pArr[j].id)
                {
                    find = true;
                    break;
                }
            }

            if (find == false)
            {
                peopleArr[i].id = 0;
            }
        }

        // 需要插入
        List<MatchPeople> insertArr = new List<MatchPeople>();
        for (int i1 = 0; i1 < pArr.Length; i1++)
        {
            if (pArr[i1].id == 0)
                continue;

            bool find = false;
            for (int l = 0; l < peopleArr.Length; l++)
            {
                if (pArr[i1].id == peopleArr[l].id)
                {
                    find = true;
                    break;
                }
            }

            if (find == false)
            {
                insertArr.Add(pArr[i1]);
            }
        }

        // 可插入的位置
        for (int j1 = 0; j1 < insertArr.Count; j1++)
        {
            for (int k = 0; k < peopleArr.Length; k++)
            {
                if (peopleArr[k].id == 0)
                {
                    peopleArr[k].id = insertArr[j1].id;
                    // url is copied only when a player is inserted; players who stay keep their
                    // stored url.
                    peopleArr[k].url = insertArr[j1].url;

                    break;
                }
            }
        }


        // Every slot is refreshed, which re-downloads each occupied head and hides each empty one.
        for (int i = 0; i < peopleArr.Length; i++)
        {
            peopleArr[i].SetHeadTex();
        }
    }
    #endregion

    public void FastMatchReady()
    {
        // Calling FastMatchReady again restarts the 3-second delay.
        CancelInvoke("InvokeHideUI");
        Invoke("InvokeHideUI", 3);
    }

    /**
     * InvokeHideUI
     */
    private void InvokeHideUI()
    {
        CancelInvoke("InvokeHideUI");

        // While the panel is inactive (for example before InvokeShowUI has shown it), the method
        // retries every 0.5 s.
        if (gameObject.activeSelf == false)
        {
            Invoke("InvokeHideUI", 0.5f);
            return;
        }
        lab_PeopleCount.text = "0/8";


        // The people label is reset before "159" is destroyed and "163" is opened.
        UIManager.DestroyUI("159");
        UIManager.OpenUI("163", null, 0f, 0f);
    }

    #endregion
    private void LabReadMoreFormLib()
    {
        // 如果不需要转化中文就直接返回
        if (isReadFromLib == false)
            return;
        // Both texts are replaced from the text library only when isReadFromLib is set.
        lab_count_libtext.text = TextLib.GetText("alert_496");
        lab_tips_libpic.text = TextLib.GetText("alert_497");
    }
}
