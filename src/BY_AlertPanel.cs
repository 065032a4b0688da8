/*
 * Shows one modal alert with a message, a confirm button, an optional cancel button, an optional
 * countdown and an optional "don't show again" tick box, and runs the caller's callbacks when the
 * user or the countdown closes it. OpenUI creates the panel hidden, and Awake stores it in
 * m_instance, which the static helpers call through. Every Display overload and helper ends in the
 * eight-parameter Display. That method decides whether the request may replace a visible alert,
 * resets the layout, stores callbacks that fall back to defaultFun and starts the countdown.
 * OnClick and timeHandle later close the panel and invoke the stored callbacks.
 */
using System;
using UnityEngine;
using Happy_BuYu.UITool;
using Happy_BuYus.Util;
using Happy_BuYu.Game;
using Happy_BuYu.GlobalVO;

public class BY_AlertPanel : BY_BasePanel {

    private const string TAG = "BY_AlertPanel ";
    private const string pfbName = "BY_AlertPanel";

    /// <summary>
    /// Set by a forced alert (iEnForce == 1) and cleared by a non-forced one, so forced requests
    /// are dropped only while a forced alert is shown.
    /// </summary>
    bool m_bCurIsForce = false;


    public UIButton alert_cancel_btn;
    public UIButton alert_cancel2_btn;
    public UIButton alert_confirm_btn;
    public UILabel messageContent;
    public UILabel timeDelay;
    public UITexture mask;
    public UISprite Spr_Title,alert_bg_spr;
    public UISprite noTipAgain_box_spr, noTipAgain_click_spr;

    /// <summary>
    /// Display stores these and OnClick or timeHandle runs them; cancelFun is replaced only when a
    /// cancel button is requested and selectNoTipFun only by the tick-box overload, so otherwise
    /// each keeps its previous value.
    /// </summary>
    private MessageCallBack confirmFun, cancelFun, timeFun, selectNoTipFun;
    /// <summary>
    /// Awake sets defaultFun to Close, and it is the fallback for every callback left null; the
    /// other three are assigned from outside and used by the exit helpers.
    /// </summary>
    public MessageCallBack defaultFun, closeSocketFun, exitGameFun, exceptionExitFun;

    private int time;
    /// <summary>
    /// Display checks this to register the mask as a click target, and a mask click then acts like
    /// confirm; the confirm path resets it to false, so it must be set again before each Display
    /// that needs it.
    /// </summary>
    public bool isFullScreenOnClick = false;
    /// <summary>
    /// Chooses the club sprite set instead of the default one in Display.
    /// </summary>
    public bool isInClubUI = false;

    //***从通用library读取并配置的***
    public UISprite spr_title_libpic;
    public UILabel noTipAgain_lab;
    public UILabel lab_confirm_libpub, lab_cancel_libpub;



    /// <summary>
    /// Set in Awake; the static alert helpers call through it, so OpenUI must have created the
    /// panel before they run.
    /// </summary>
    public static BY_AlertPanel m_instance = null;

    /// <summary>
    /// Guards that keep the memory and network alerts to one showing per process; the test flag
    /// forces the memory alert whatever free memory is reported.
    /// </summary>
    public static bool isHaveAlertFreeMemoryNotEnough = false,
                      isTestAlertFreeMemoryNotEnough = false, isHaveAlertNetType3G = false;


    public override void Awake()
    {
        m_instance = this;

        base.Awake();
        // Starting hidden makes the activeSelf check in Display treat the panel as free until the
        // first alert.
        this.gameObject.SetActive(false);
        defaultFun = Close;
    }

    protected override void OnClick(GameObject go)
    {
        CPrint.printString(TAG + "OnClick() go=" + go.name);

        if (go == alert_confirm_btn.gameObject ||
            (isFullScreenOnClick && mask != null && mask.gameObject == go))
        {
            isFullScreenOnClick = false;
            // The no-tip callback runs only when the tick box is shown and the tick is on.
            if (noTipAgain_box_spr.gameObject.activeSelf && noTipAgain_click_spr.gameObject.activeSelf)
            {
                selectNoTipFun();
            }

            // Stops a running countdown so timeFun cannot fire after the user has answered.
            CancelInvoke();

            // Close runs before the callback, so an alert opened by the callback is not rejected
            // by the visible-panel check in Display.
            Close();
            confirmFun();
        }
        else if (go == alert_cancel_btn.gameObject || go == alert_cancel2_btn.gameObject)
        {
            BY_AwardPoolPanel.isCommonFishSceneEnterFastMatch = false;

            CancelInvoke();
            Close();
            cancelFun();
        }
        else if (go == noTipAgain_box_spr.gameObject ||
            go == noTipAgain_click_spr.gameObject)
        {
            OnClickNoTipAgain();
        }
    }

    /// <summary>
    /// 显示提示框
    /// </summary>
    /// <param name="content"></param>
    /// <param name="strConfirmLabel"></param>
    /// <param name="confirm"></param>
    /// <param name="time"></param>
    /// <param name="timeFinal"></param>
    public void Display(string content, string strConfirmLabel = null, MessageCallBack confirm = null, bool isCancelBtn = false,
        MessageCallBack cancel = null, int time = 0, MessageCallBack timeFinal = null, int iEnForce = 0)
    {
        if (CPrint.isPrint)
        {
            Debug.Log(TAG + "显示提示框 content=" + content);
        }

        //是当前界面
        if (this.gameObject.activeSelf)
        {

            //已有提示框时，只有强制提示框才能覆盖非强制提示框
            bool isReturnForce = false;

            if (m_bCurIsForce == false && iEnForce == 1)
            {
                isReturnForce = true;
            }

            if (!isReturnForce)
            {
                return;
            }
        }

        m_bCurIsForce = iEnForce == 1;

        // Stops the countdown of the alert being replaced before the panel is hidden and rebuilt.
        CancelInvoke();

        gameObject.SetActive(false);
        // Undoes layout that the cancel-down overload may have changed: confirm is recentred at x
        // 0 and the lower cancel button is hidden.
        Vector3 vec = alert_confirm_btn.transform.localPosition;
        alert_confirm_btn.transform.localPosition = new Vector3(0, vec.y, vec.z);
        alert_cancel2_btn.gameObject.SetActive(false);
        alert_cancel_btn.gameObject.SetActive(true);



        if (isInClubUI)
        {
            PicLib.SetUISpriteByNum(spr_title_libpic, "by_jlb_title_ts", true);//通用提示---title_花黄
            PicLib.SetUISpriteByNum(Spr_Title, "by_jlb_title_bg");
            PicLib.SetUISpriteByNum(alert_bg_spr, "by_jlb_bg");
        }
        else
        {
            PicLib.SetUISpriteByNum(spr_title_libpic, "by_tk_title", true);//通用提示---title_花黄
            PicLib.SetUISpriteByNum(Spr_Title, "by_tk_title_bg");//通用提示---title_红
            PicLib.SetUISpriteByNum(alert_bg_spr, "dz_base_0");//通用提示---背景
        }

        // This runs after the sprite setup, so when isReadFromLib is set, its title sprite
        // overrides the one chosen above, in club UI as well.
        LabReadMoreFormLib();

        messageContent.text = content;
        if (confirm == null)
        {
            confirmFun = defaultFun;
        }
        else
        {
            confirmFun = confirm;
        }

        alert_cancel_btn.gameObject.SetActive(isCancelBtn);

        if (isCancelBtn && cancel == null)
        {
            cancelFun = defaultFun;
        }
        if (isCancelBtn && cancel != null)
        {
            cancelFun = cancel;
        }

        // With no countdown the message sits at y 36 and the countdown label is blank; the timed
        // branch leaves the message wherever it was.
        if (time <= 0)
        {
            messageContent.transform.localPosition = new Vector3(0, 36, 0);
            timeDelay.text = string.Empty;
        }
        else
        {
            this.time = time;
            timeDelay.text = TextLib.GetText("alert_138", time);
            if (timeFinal == null)
            {
                timeFun = defaultFun;
            }
            else
            {
                timeFun = timeFinal;
            }
            // The first tick comes after one second, then one per second. With time 3 the label
            // shows 3, then 2, then 1, and on the third tick timeHandle closes the panel and runs
            // timeFun.
            InvokeRepeating("timeHandle", 1, 1);
        }

        // The tick box is hidden for every request; only the tick-box overload shows it again
        // after this call returns.
        noTipAgain_box_spr.gameObject.SetActive(false);

        if (isFullScreenOnClick)
        {
            AddClick(mask.gameObject);
        }


        if (dr != null)
            dr.ResetToBeginning();
        EnterScene();
    }

    /// <summary>
    /// 是否需要选择不再弹出按钮
    /// </summary>
    /// <param name="content"></param>
    /// <param name="strConfirmLabel"></param>
    /// <param name="confirm"></param>
    /// <param name="time"></param>
    /// <param name="timeFinal"></param>
    /// <param name="isShowNoTipChoice"></param>
    /// <param name="onSelectNoTipAgain"></param>
    public void Display(string content, string strConfirmLabel, MessageCallBack confirm, bool isCancelBtn,
        MessageCallBack cancel, int time, MessageCallBack timeFinal, bool isShowNoTipChoice, MessageCallBack onSelectNoTipAgain)
    {
        // Without the tick box this is a plain, non-forced call.
        if (!isShowNoTipChoice)
        {
            Display(content, strConfirmLabel, confirm, isCancelBtn, cancel, time, timeFinal);
            return;
        }

        // With the tick box the countdown is dropped (time 0, no timeFinal), the message is lifted
        // to y 47 above the box, and the box starts ticked.
        Display(content, strConfirmLabel, confirm, isCancelBtn, cancel, 0, null);
        messageContent.transform.localPosition = new Vector3(0, 47, 0);
        noTipAgain_box_spr.gameObject.SetActive(true);
        noTipAgain_click_spr.gameObject.SetActive(true);
        selectNoTipFun = onSelectNoTipAgain;
    }

    public void Display(string content, string strConfirmLabel, MessageCallBack confirm, bool isCancelBtn, MessageCallBack cancel, int time,
        MessageCallBack timeFinal, bool isCancelBtnDown)
    {
        // The lower-cancel layout is applied after the main call, because that call has just reset
        // it.
        Display(content, strConfirmLabel, confirm, isCancelBtn, cancel, time, timeFinal);
        if (isCancelBtnDown)
        {
            // Confirm takes the mirror of the lower cancel button's x; for example, cancel at x
            // -120 puts confirm at x 120.
            Vector3 vec = alert_cancel2_btn.transform.localPosition;
            vec.x = -vec.x;
            alert_confirm_btn.transform.localPosition = vec;
            alert_cancel2_btn.gameObject.SetActive(true);
            alert_cancel_btn.gameObject.SetActive(false);

            // cancelFun is set here even when isCancelBtn is false, because this button is shown
            // either way.
            if (cancel == null)
            {
                cancelFun = defaultFun;
            }
            else
            {
                cancelFun = cancel;
            }
        }
    }


    public void DisplayExitGame(string content, string strConfirmLabel = null, bool bEnforce = false)
    {
        // In the scene at index 2, a record with the value 170 is sent for the current user before
        // the alert.
        if (Application.loadedLevelName == BY_GlobalData.unitySceneNameArr[2])
        {
            BY_GameRecord.getInstance().SendRecord(BY_GlobalData.m_iUserId, 170);
        }


        // Forced: a single exit button that can replace a plain alert, with closeSocketFun run
        // right after it is shown. Otherwise: exit on confirm plus a lower cancel button that
        // falls back to Close.
        if (bEnforce)
        {
            Display(content, strConfirmLabel, exitGameFun, false, null, 0, exitGameFun, 1);
            closeSocketFun();
        }
        else
        {
            Display(content, strConfirmLabel, exitGameFun, true, null, 0, null, true);
        }
    }

    public void DisplayExceptionExit(string content, string strConfirmLabel = null, int time_Countdown = 10)
    {

        // Falls back to Sdk.Tools.Exit when no handler has been assigned.
        if (exceptionExitFun == null)
        {
            exceptionExitFun = Sdk.Tools.Exit;
        }

        // Forced, with a countdown of time_Countdown seconds (10 by default); confirm and timeout
        // both run the same exit handler.
        Display(content, strConfirmLabel, exceptionExitFun, false, null, time_Countdown, exceptionExitFun, 1);

    }

    void Close()
    {
        gameObject.SetActive(false);
        // Close does not stop the countdown, so the shown callers call CancelInvoke before it.
        m_status = PanelStatus.ALREADY_LEAVE_SCREEN;
    }

    void timeHandle()
    {
        time--;

        if (time <= 0)
        {
            CancelInvoke();

            timeDelay.text = string.Empty;
            gameObject.SetActive(false);
            Close();

            // Close runs before the callback, so an alert it opens finds the panel inactive and
            // is not dropped.
            if (timeFun != null)
                timeFun();
        }
        else
        {
            timeDelay.text = TextLib.GetText("alert_138", time);
        }
    }


    void OnClickNoTipAgain()
    {
        noTipAgain_click_spr.gameObject.SetActive(!noTipAgain_click_spr.gameObject.activeSelf);
    }


    public static void OpenUI()
    {
        // Opens the prefab only once; if an instance already exists, this does nothing.
        if (m_instance != null && m_instance.gameObject != null)
        {
            return;
        }

        BY_BasePanel alertPanel =
            UIManager.OpenUI("-103",
            "Common/ui/prefab/BY_AlertPanel", pfbName,
            "UI_Root/Camera_UI_Top/CenterAnchor", "UI_Top");
        alertPanel.HideUI();
    }


    /// <summary>
    /// 海外项目，弹窗*但是是内存不足，打不开应用
    /// </summary>
    /// <returns></returns>
    public static bool AlertFreeMemoryNotEnough(MessageCallBack call_Ok, bool isNeedSave = true)
    {
        // With isNeedSave the alert shows at most once per process; passing false checks on every
        // call and leaves the guard untouched.
        if (isNeedSave && isHaveAlertFreeMemoryNotEnough)
            return false;


        int freeMemory = PlatformAPI.GetFreeMemory();
        if (CPrint.isPrint)
            Debug.LogWarning(TAG + "freeMemory=" + freeMemory);

        // A reported free memory below 100, or the test flag, shows the alert with call_Ok on both
        // confirm and cancel; the return value tells the caller whether the alert was requested.
        if (isTestAlertFreeMemoryNotEnough || freeMemory < 100)//小于100M
        {
            if (isNeedSave)
                isHaveAlertFreeMemoryNotEnough = true;

            m_instance.Display(TextLib.GetText("alert_062"),
                    TextLib.GetText("alert_001"), call_Ok, true, call_Ok, 0, null, 0);
            return true;
        }

        return false;
    }
    /// <summary>
    /// 海外项目，弹窗*但是是用的2G或者3G网络，请开启Wifi
    /// </summary>
    public static void AlertNetType3G()
    {
        if (isHaveAlertNetType3G)
            return;


        string netMode = PlatformAPI.GetNetMode();

        // Only the mode string GPRS triggers the alert, and the guard stops it from showing again;
        // both buttons fall back to Close.
        if (netMode.Equals("GPRS"))
        {

            isHaveAlertNetType3G = true;
            m_instance.Display(TextLib.GetText("alert_063"), TextLib.GetText("alert_001"),
                null, true, null, 0, null);
        }
    }




    void LabReadMoreFormLib()
    {
        // isReadFromLib comes from the base panel; without it the labels keep their prefab text.
        if (!isReadFromLib)
            return;


        GameTools.SetPicUISprite(spr_title_libpic, "by_tk_title", true);
        noTipAgain_lab.text = TextLib.GetText("alert_540");
        lab_confirm_libpub.text = TextLib.GetText("alert_001");
        lab_cancel_libpub.text = TextLib.GetText("alert_637");
    }

}
