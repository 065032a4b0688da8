/*
 * Lobby panel showing the main character model. LoadUI works only while no instance exists. It
 * creates a Root_MainRole holder under MyRoot and the UI_MainRole panel under the given parent on
 * the UI_Bg layer, attaching the panel script by name if the prefab lacks it. On wake the panel
 * finds its UIRole child. On start it loads the Role01 prefab into the static holder with a fixed
 * offset, a 180-degree turn and a 400 by 400 touch area.
 */
using Happy_BuYu.GlobalVO;
using Happy_BuYu.UITool;
using Happy_BuYus.Util;
using PokerCommon.Util;
using PokerCommon;
using UnityEngine;
using PokerUtil;
using Sdk;

/// <summary>
/// 大厅主角
/// </summary>
public class UI_MainRole : BY_BasePanel
{

    private const string TAG = "UI_MainRole ";

    public static UI_MainRole self;

    private UIRole uiRole;


    private const string pfbName = "UI_MainRole";

    private static Transform root_MainRole;

    public UI_MainRole()
    {
    }

    override public void Awake()
    {
        self = this;
        base.Awake();
        uiRole = (TransforUtil.GetBone("UIRole_MainRole", transform)).GetComponent<UIRole>();
    }

    override public void Start()
    {
        string pfbPath = AssetUtil.resRelativeDir + "Game/Roles/Role01/Role01Pfb";
        //设置显示模型
        uiRole.LoadModel(pfbPath, root_MainRole, new Vector3(-20, -15, 0), new Vector3(0, -180, 0), Vector3.one, "Default");
        // The box is centred 150 units left of the holder, with a 400 by 400 size.
        uiRole.SetTouchArea(-150, 0, 400, 400);
    }

    protected override void OnClick(GameObject go)
    {
        CPrint.printString(TAG + "OnClick() go=" + go.name);
    }

    override public void HideUI()
    {
        base.HideUI();
    }

    override public void DestroyUI()
    {
        base.DestroyUI();
        self = null;
    }

    override public void ShowUI(object objEx)
    {
        base.ShowUI(objEx);
    }

    /// <summary>
    /// 装载UI
    /// </summary>
    public static void LoadUI(Transform parent)
    {
        if (self == null )
        {
            // The holder is created before the panel so that it already exists when the panel's
            // Start passes this static transform as the model's parent.
            root_MainRole = Tools.makeInstance(AssetUtil.resRelativeDir + "UIPrefab/Lobby/Root_MainRole", MyRoot.self.transform).transform;
            root_MainRole.name = "Root_MainRole";
            GameObject oGameObject = Tools.makeInstance(AssetUtil.resRelativeDir + "UIPrefab/Lobby/UI_MainRole", parent);
            oGameObject.name = pfbName;
            BY_GameObjectUtil.SetLayer(oGameObject.transform, "UI_Bg");

            if (oGameObject.GetComponent<UI_MainRole>() == null)
            {
                // Attaches the panel script by name when the prefab does not already carry it.
                BY_UIReflection.UIViewAddScript(oGameObject.GetComponent<UIPanel>(), pfbName);
            }
        }
    }
}
