/*
 * Shows a debug panel whose button starts or stops frame-rate sampling, and whose label shows the
 * current fps each frame while sampling runs. LoadUI opens the panel only when
 * GameSet.isShowDebugInfo is set. Awake stores the instance in the static self and DestroyUI
 * clears it, so other code can check for a live panel.
 */
using UnityEngine;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.UITool;

namespace Happy_BuYu.GlobalVO
{
public class UI_DebugInfo : BY_BasePanel
{
	private const string TAG = "UI_DebugInfo ";
	public static UI_DebugInfo self = null;
	private const string pfbName = "UI_DebugInfo";
	public static bool isTest_KeyCodeEscape = false;//测试KeyCode.Escape也可以调用"关闭,返回上一个UI"功能,当然安卓按键上的功能没有调用此函数

    public UILabel lab_Info;
	
	
	public UIButton btn_StartFps;
	public UILabel lab_StartFps;
	public UI_DebugInfo()
	{
	}
	public override void Awake()
	{
		self = this;
		base.Awake();
	}

    protected override void OnClick(GameObject go)
    {
        if (CPrint.isPrint)
        {
            Debug.Log("UI_DebugInfo OnClick() go=" + go.name);
        }
        if (go == btn_StartFps.gameObject)
        {
            if (Fps.self != null)
            {
                // The button reads Fps.isStartFps to decide which way to toggle, so the button
                // text follows the sampling state. Nothing happens while Fps.self is null.
                if (Fps.isStartFps == false)
                {
                    Fps.self.StartFps();
                    lab_StartFps.text = "结束fps";
                    if (CPrint.isPrint)
                    {
                        Debug.Log("UI_DebugInfo targetFrameRate=" + Application.targetFrameRate
                        + ",vSyncCount=" + QualitySettings.vSyncCount);
                    }
                }
                else
                {
                    Fps.self.EndFps();
                    lab_StartFps.text = "开始fps";
                }
            }
        }
    }

	void Update()
	{
		// Starting from an empty string each frame clears the label whenever sampling is off or
		// Fps.self is null.
		string str = string.Empty;
		if (Fps.self != null)
		{
			if (Fps.isStartFps == true)
			{
				str += "fps: " + Fps.self.curFps + "\r\n";
			}
		}
		lab_Info.text = str;
	}
	
	#region 基础方法
	
	public override void HideUI()
	{
		base.HideUI();
	}
	
	public override void DestroyUI()
	{
		base.DestroyUI();
		// self is cleared after the base teardown so it never points at a destroyed panel.
		self = null;
	}
	
	public override void ShowUI(object objEx)
	{
		base.ShowUI(objEx);
	}

    #region 打开界面操作-DebugInfo
	//------------------
	public static void LoadUI()
	{
		if (GameSet.isShowDebugInfo == false)
		{
			return;
		}
		UIManager.OpenUI("-126", "UIPrefab/Debug/UI_DebugInfo", "Happy_BuYu.GlobalVO.UI_DebugInfo", "UI_Root/Camera_UI_Top/CenterAnchor", "UI_Top", null, 0f, 0f, 1f);
	}
	#endregion
	
	#endregion
	
}
}
