/*
 * Shows a confirm/cancel dialog whose background grows to fit the message, and runs caller
 * callbacks that fall back to Close. Awake records the default heights and y positions of the
 * background, message, divider line and buttons. Every Display overload fills in default texts,
 * colours or callbacks and ends in the seven-parameter one. That method sizes the background from
 * the message and shifts the other parts by half the growth. OpenUI creates the hidden panel once,
 * and callers then use m_instance.
 */
using UnityEngine;
using Happy_BuYu.UITool;
using Happy_BuYu.GlobalVO;

public class BY_AlertPanel_S : BY_BasePanel
{
    private const string TAG = "BY_AlertPanel_S ";
    private const string pfbName = "BY_AlertPanel_S";

    /// <summary>
    /// Set in Awake; callers reach the dialog through it after OpenUI.
    /// </summary>
    public static BY_AlertPanel_S m_instance;

    //----------------------------------
    public UISprite bg_spr,line_spr;
    public UIButton alert_cancel_btn;
    public UIButton alert_confirm_btn;
    public UILabel message_lab;
    public UILabel cancel_lab;
    public UILabel confirm_lab;

    private MessageCallBack confirmFun, cancelFun;
    public MessageCallBack defaultFun;

    /// <summary>
    /// Layout baseline captured once in Awake; Display measures all growth against these values.
    /// </summary>
    private int m_iDefaultBgHight;
    private int m_iDefaultMsgHight;
    private float m_fDefaultLineY;
    private float m_fDefaultMsgY;
    private float m_fDefaultBtnY;

    /// <summary>
    /// Prepended to a button text when no colour is given.
    /// </summary>
    public string defaultButtonColor = BY_GlobalData.CTBLUE;
    public override void Awake()
    {
        m_instance = this;
        base.Awake();
        m_iDefaultBgHight = bg_spr.height;
        m_iDefaultMsgHight = message_lab.height;
        m_fDefaultLineY = line_spr.transform.localPosition.y;
        m_fDefaultMsgY = message_lab.transform.localPosition.y;
        m_fDefaultBtnY= alert_confirm_btn.transform.localPosition.y;

        // defaultFun closes the dialog and replaces any null callback in Display.
        defaultFun = new MessageCallBack(Close);
        gameObject.SetActive(false);
    }

    protected override void OnClick(GameObject go)
    {
        CPrint.printString(TAG + "OnClick() go=" + go.name);
        if (go == alert_confirm_btn.gameObject)
        {
            // Close runs first, so a Display called inside the callback is not hidden again
            // afterwards.
            Close();
            confirmFun();
        }
        else if (go == alert_cancel_btn.gameObject)
        {
            Close();
            cancelFun();
        }
    }

    /// <summary>
    /// 确定和取消都使用默认回调
    /// </summary>
    /// <param name="content"></param>
    public void Display(string content)
    {
        Display(content, defaultFun);
    }
    /// <summary>
    /// 默认展示取消+确定按钮
    /// </summary>
    /// <param name="content"></param>
    /// <param name="confirmFun"></param>
    public void Display(string content, MessageCallBack confirmFun)
    {
        Display(content, confirmFun, defaultFun);
    }
    /// <summary>
    /// 默认展示取消+确定按钮
    /// </summary>
    /// <param name="content"></param>
    /// <param name="confirmFun"></param>
    /// <param name="cancelFun"></param>
    public void Display(string content, MessageCallBack confirmFun, MessageCallBack cancelFun)
    {
        Display(content, TextLib.GetText("alert_636"), TextLib.GetText("alert_637"), confirmFun, cancelFun);
    }

    /// <summary>
    /// 自定按钮文字
    /// </summary>
    /// <param name="content"></param>
    /// <param name="confirm"></param>
    /// <param name="confirmFun"></param>
    public void Display(string content, string confirm, string cancel, MessageCallBack confirmFun)
    {
        Display(content, confirm, cancel, confirmFun, defaultFun);
    }

    public void Display(string content, string confirm, string cancel, string cancelColor, MessageCallBack confirmFun)
    {
        Display(content, confirm, cancel, defaultButtonColor, cancelColor, confirmFun, defaultFun);
    }

    public void Display(string content, string confirm, string cancel, MessageCallBack confirmFun, MessageCallBack cancelFun)
    {
        Display(content, confirm, cancel, defaultButtonColor, defaultButtonColor, confirmFun, cancelFun);
    }

    public void Display(string content, string confirm, string cancel, string confirmColor, string cancelColor, MessageCallBack confirmFun, MessageCallBack cancelFun)
    {
        if (CPrint.isPrint)
        {
            Debug.Log(TAG + "显示提示框 content=" + content);
        }
        // There is no visible-panel check here: a new call replaces the text and callbacks of a
        // dialog already shown.
        gameObject.SetActive(true);
        message_lab.text = content;
        // The message height used below is read after MakePixelPerfect.
        message_lab.MakePixelPerfect();
        // Colour strings are prefixed directly to the button texts.
        confirm_lab.text = confirmColor+confirm;
        cancel_lab.text= cancelColor + cancel;

        // The background height is the message height plus 210; for example, a default of 300 and
        // a message of 150 give 360, a growth of 60.
        bg_spr.SetDimensions(bg_spr.width, message_lab.height+210);

        // The line and buttons drop by half the growth; the int division truncates, so a growth of
        // 60 or 61 both move them down 30.
        line_spr.transform.localPosition = new Vector3(0, m_fDefaultLineY - (bg_spr.height - m_iDefaultBgHight) / 2);

        alert_confirm_btn.transform.localPosition = new Vector3(alert_confirm_btn.transform.localPosition.x, m_fDefaultBtnY - (bg_spr.height - m_iDefaultBgHight) / 2);
        alert_cancel_btn.transform.localPosition = new Vector3(alert_cancel_btn.transform.localPosition.x, m_fDefaultBtnY - (bg_spr.height - m_iDefaultBgHight) / 2);

        // The message moves down by half its own growth and up by half the background's; with both
        // growing by 60, it stays at its default y.
        message_lab.transform.localPosition = new Vector3(0, m_fDefaultMsgY - (message_lab.height - m_iDefaultMsgHight) / 2 
            + (bg_spr.height - m_iDefaultBgHight) / 2);

        // Null callbacks become defaultFun, so OnClick always has a callback to run.
        if (confirmFun == null)
        {
            this.confirmFun = defaultFun;
        }
        else
        {
            this.confirmFun = confirmFun;
        }

        if (cancelFun == null)
        {
            this.cancelFun = defaultFun;
        }
        else
        {
            this.cancelFun = cancelFun;
        }

        if (dr != null)
            dr.ResetToBeginning();
        EnterScene();
    }


    void Close()
    {
        gameObject.SetActive(false);
        m_status = PanelStatus.ALREADY_LEAVE_SCREEN;
    }

    public static void OpenUI()
    {
        // Creates the prefab only when no instance exists, then hides it until Display.
        if (m_instance != null && m_instance.gameObject != null)
        {
            return;
        }
        BY_BasePanel alertPanel = UIManager.OpenUI("-107",
            "Common/ui/prefab/BY_AlertPanel_S", pfbName, "UI_Root/Camera_UI_Top/CenterAnchor", "UI_Top");
        alertPanel.HideUI();
    }
}
