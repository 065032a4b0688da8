/*
 * Static registry that builds and tracks UI panels from config rows. LoadConfig reads uiInfo.xml
 * rows into BY_ConfGameData, and ParseConfig must then adopt that list before OpenUI(num) can find
 * any row. OpenUI instantiates the prefab under its parent node and attaches the named script. It
 * registers the panel in uiArr by id, then restacks its depth and shows it. FindUI, HideUI,
 * DestroyUI and the scene-change hide passes all read or change the same uiArr, and FindUI may
 * re-key entries while it reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Utilities;
using UnityEngine;
using Happy_BuYu;
using Happy_BuYu.Data;
using Happy_BuYu.UITool;
using Happy_BuYus.Util;
using Sdk;
namespace Happy_BuYu.GlobalVO
{
  public class UIManager
  {
    private const string TAG = "UIManager ";
    /// <summary>
    /// Replaced by reference in ParseConfig and searched linearly by GetUIInfoByNum.
    /// </summary>
    private static List<UIInfo> m_UIConfData = new List<UIInfo>();
    /// <summary>
    /// At most one panel per id. A reopened id reuses its entry, and FindUI drops a key whose panel
    /// is null, so the later Add at the end of OpenUI does not meet an existing key.
    /// </summary>
    private static Dictionary<string, BY_BasePanel> uiArr = new Dictionary<string, BY_BasePanel>();
    /// <summary>
    /// Set true on entering OpenUI. It is cleared on a successful return and on the config,
    /// parent-node, UIPanel and script errors.
    /// </summary>
    public static bool isOpenIng;
    public static float closeUITime = 0.3f;
    public static bool isAllowClickOpenUI;
    /// <summary>
    /// Panels on or under these ids are skipped by GetUiPanelMaxDepth. Most of them get fixed high
    /// depths in SetUIPanelDepth, so they would otherwise push each newly opened panel above them.
    /// </summary>
    private static string[] num_ExcludeSpecialUI = new string[]
    {
      UI_Id.UIId_DebugInfo,
      UI_Id.UIId_Lb_Tips,
      UI_Id.UIId_Alert,
      UI_Id.UIId_Alert_S,
      UI_Id.UIId_ScreenCollider,
      UI_Id.UIId_Lb_Vip,
      UI_Id.UIId_AQ_FishGuideUI,
      UI_Id.UIId_Lb_ShowAwardUI
    };
    /// <summary>
    /// Keeps the caller's list itself, not a copy, and always reports success.
    /// </summary>
    public static bool ParseConfig(BY_ConfGameData data)
    {
      m_UIConfData = data.m_UIConfData;
      return true;
    }
    public static BY_BasePanel OpenUI(string num, object objEx = null, float x = 0f, float y = 0f)
    {
      // While payment is forbidden these pay-related ids return null before isOpenIng is touched.
      if (UI_PayWait.isForbidPay)
      {
        switch (num)
        {
          case UI_Id.UIId_Lb_FirstRecharge: 
          case UI_Id.UIId_Lb_MonthCard: 
          case UI_Id.UIId_PayGold: 
          case UI_Id.UIId_PayDiamond: 
          case UI_Id.UIId_PayCoupon: 
          case UI_Id.UIId_Lb_Vip: 
            return null;
        }
      }
      isOpenIng = true;
      UIInfo uiinfo = GetUIInfoByNum(num);
      if (uiinfo == null)
      {
        CPrint.printError("UIManager OpenUI() uiInfo=" + uiinfo + ",num=" + num);
        isOpenIng = false;
        return null;
      }
      string uipath = uiinfo.uiPath;
      string uiclassName = uiinfo.uiClassName;
      string name_parentNode = uiinfo.name_ParentNode;
      string layerName = uiinfo.layerName;
      return OpenUI(num, uipath, uiclassName, name_parentNode, layerName, objEx, x, y);
    }
    /// <summary>
    /// Opens by explicit prefab path and class, bypassing the config lookup. A panel already
    /// registered under num, or one found through FindUI's sibling fallback, is reused rather than
    /// built again.
    /// </summary>
    public static BY_BasePanel OpenUI(string num, string uiPfbPath, string uiClassName, string parentNodePath = null, string layerName = null, object objEx = null, float x = 0, float y = 0, float scl = 1)
    {
      isOpenIng = true;
      if (CPrint.isPrint)
      {
        CPrint.printString("UIManager OpenUI() 将打开UI " + num);
      }
      if (MyRoot.self == null || MyRoot.self.transform == null)
      {
        CPrint.printError("UIManager OpenUI() MyRoot = null");
        return null;
      }
      BY_BasePanel bY_BasePanel = FindUI(num);
      if (bY_BasePanel == null)
      {
        // Rows with class "0" have no script to attach. InitUIPanelInfo collects exactly those
        // rows instead.
        if (string.IsNullOrEmpty(uiClassName) || "0".Equals(uiClassName))
        {
          CPrint.printError("UIManager OpenUI() uiClassName=" + uiClassName + ",num=" + num);
          isOpenIng = false;
          return null;
        }
        if (string.IsNullOrEmpty(parentNodePath) || "0".Equals(parentNodePath))
        {
          parentNodePath = "UI_Root/Camera_UI_Info/CenterAnchor";
        }
        // The path is looked up under MyRoot first and only then searched scene-wide. If both
        // fail, an error is logged and nothing is opened.
        Transform transform = MyRoot.self.transform.Find(parentNodePath);
        if (transform == null)
        {
          GameObject gameObject = GameObject.Find(parentNodePath);
          if (gameObject != null)
          {
            transform = gameObject.transform;
          }
        }
        if (transform == null)
        {
          CPrint.printError("UIManager OpenUI() parentNodePath=" + parentNodePath + ",num=" + num);
          isOpenIng = false;
          return null;
        }
        // x and y set the local position with z at 0. The scale applies scl to x and y only,
        // leaving z at 1.
        Vector3 pos = Tools.GetVector3(x, y, 0f);
        Vector3 scale = Tools.GetVector3(scl, scl, 1f);
        uiPfbPath = PokerCommon.Util.AssetUtil.resRelativeDir + uiPfbPath;
        GameObject uiObj = Tools.makeInstance(uiPfbPath, transform, pos, Quaternion.identity, scale);
        if (uiObj == null)
        {
          return null;
        }
        uiObj.SetActive(true);
        // Names the instance after the last path segment, the same rule UIInfo uses for name_Pfb.
        uiObj.name = uiPfbPath.Substring(uiPfbPath.LastIndexOf("/") + 1);
        if (string.IsNullOrEmpty(layerName))
        {
          layerName = "UI_Info";
        }
        BY_GameObjectUtil.SetLayer(uiObj.transform, layerName);
        // The prefab root must carry a UIPanel, since depth handling and the script attachment
        // both go through it.
        UIPanel uIPanel = uiObj.GetComponent<UIPanel>();
        if (uIPanel == null)
        {
          CPrint.printError("UIManager OpenUI() 无UIPanel，num=" + num);
          isOpenIng = false;
          return null;
        }
        Component component = BY_UIReflection.UIViewAddScript(uIPanel, uiClassName);
        if (component == null)
        {
          CPrint.printError(string.Concat(new object[]
          {
            "UIManager OpenUI() com=null",
            component,
            ",num=",
            num
          }));
          isOpenIng = false;
          return null;
        }
        // The class named by uiClassName must derive from BY_BasePanel, or this cast throws.
        bY_BasePanel = (BY_BasePanel)component;
        bY_BasePanel.Num = num;
        bY_BasePanel.Panel = uIPanel;
        // SetUIPanelDepth reads Anchor.transform.parent for ids without a fixed depth, so the
        // parent node is expected to carry a UIAnchor.
        bY_BasePanel.Anchor = transform.GetComponent<UIAnchor>();
        uiArr.Add(num, bY_BasePanel);
      }
      // New and reused panels both pass through here, so reopening a panel restacks it on top
      // before ShowUI gets objEx.
      if (bY_BasePanel != null)
      {
        UIManager.SetUIPanelDepth(bY_BasePanel);
        bY_BasePanel.ShowUI(objEx);
      }
      isOpenIng = false;
      return bY_BasePanel;
    }
    /// <summary>
    /// Looks up a panel by id. When it is missing or null, ids "101" to "104" borrow a registered
    /// sibling and re-key it. For example, a request for "102" with no "101" but a "103" moves the
    /// "103" panel to key "102" and sets its Num to "102".
    /// </summary>
    public static BY_BasePanel FindUI(string num)
    {
      string text = string.Empty;
      BY_BasePanel bY_BasePanel = null;
      if (uiArr.ContainsKey(num))
      {
        bY_BasePanel = uiArr[num];
      }
      if (bY_BasePanel == null)
      {
        uiArr.Remove(num);
        if (num == "102")
        {
          text = "101";
          if (!uiArr.ContainsKey(text))
          {
            text = "103";
          }
          if (!uiArr.ContainsKey(text))
          {
            text = "104";
          }
        }
        else if (num == "101")
        {
          text = "102";
          if (!uiArr.ContainsKey(text))
          {
            text = "103";
          }
          if (!uiArr.ContainsKey(text))
          {
            text = "104";
          }
        }
        else if (num == "103")
        {
          text = "102";
          if (!uiArr.ContainsKey(text))
          {
            text = "101";
          }
          if (!uiArr.ContainsKey(text))
          {
            text = "104";
          }
        }
        else if (num == "104")
        {
          text = "101";
          if (!uiArr.ContainsKey(text))
          {
            text = "102";
          }
          if (!uiArr.ContainsKey(text))
          {
            text = "103";
          }
        }
        if (uiArr.ContainsKey(text))
        {
          bY_BasePanel = uiArr[text];
          bY_BasePanel.Num = num;
          uiArr.Remove(text);
          uiArr.Add(num, bY_BasePanel);
        }
      }
      // text may be empty or absent here. Removing an absent key does nothing.
      if (bY_BasePanel == null)
      {
        uiArr.Remove(num);
        uiArr.Remove(text);
      }
      return bY_BasePanel;
    }
    /// <summary>
    /// Reads uiArr directly, so unlike FindUI it never redirects to a sibling id. The entry is
    /// removed before the panel is destroyed, and resources are unloaded afterwards.
    /// </summary>
    public static void DestroyUI(string num)
    {
      if (CPrint.isPrint)
      {
        CPrint.printString("UIManager 销毁UI " + num);
      }
      BY_BasePanel bY_BasePanel = null;
      if (uiArr.ContainsKey(num))
      {
        bY_BasePanel = uiArr[num];
      }
      if (bY_BasePanel != null)
      {
        uiArr.Remove(num);
        bY_BasePanel.DestroyUI();
        bY_BasePanel = null;
        Tools.ResUnload(false);
      }
    }
    /// <summary>
    /// Only hides the panel. The entry stays, so a later OpenUI reuses it.
    /// </summary>
    public static void HideUI(string num)
    {
      if (CPrint.isPrint)
      {
        CPrint.printString("UIManager 隐藏UI " + num);
      }
      BY_BasePanel bY_BasePanel = null;
      if (uiArr.ContainsKey(num))
      {
        bY_BasePanel = uiArr[num];
      }
      if (CPrint.isPrint)
      {
        CPrint.printString("UIManager 隐藏UI ui=" + bY_BasePanel);
      }
      if (bY_BasePanel != null)
      {
        bY_BasePanel.HideUI();
      }
    }
    /// <summary>
    /// Goes through FindUI, so checking one of "101" to "104" can re-key a sibling panel as a side
    /// effect. activeSelf ignores the parents' active state.
    /// </summary>
    public static bool UiIsShow(string num)
    {
      BY_BasePanel bY_BasePanel = UIManager.FindUI(num);
      return bY_BasePanel != null && bY_BasePanel.gameObject.activeSelf;
    }
    /// <summary>
    /// Ids in the fixed list get constant depths. Any other panel is placed one above the deepest
    /// other active panel under its anchor's parent, and its child panels shift by the same amount.
    /// For example, a panel at depth 5 with a child at 7 and a maximum of 20 goes to 21, the offset
    /// is 16, and the child goes to 23.
    /// </summary>
    public static void SetUIPanelDepth(BY_BasePanel ui)
    {
      if (ui.Num == UI_Id.UIId_DebugInfo)
      {
        ui.Panel.depth = 1000;
        return;
      }
      if (ui.Num == UI_Id.UIId_Lb_Tips)
      {
        ui.Panel.depth = 900;
        return;
      }
      if (ui.Num == UI_Id.UIId_Alert)
      {
        ui.Panel.depth = 901;
        return;
      }
      if (ui.Num == UI_Id.UIId_ScreenCollider)
      {
        ui.Panel.depth = 902;
        return;
      }
      if (ui.Num == UI_Id.UIId_Alert_S)
      {
        ui.Panel.depth = 903;
        return;
      }
      if (ui.Num == UI_Id.UIId_Lb_Vip)
      {
        ui.Panel.depth = 800;
        return;
      }
      if (ui.Num == UI_Id.UIId_Lb_ShowAwardUI)
      {
        ui.Panel.depth = 100;
        return;
      }
      int maxDepth = GetUiPanelMaxDepth(ui.Anchor.transform.parent, false, ui.gameObject, true);
      int offset = ui.Panel.depth;
      ui.Panel.depth = maxDepth + 1;
      offset = ui.Panel.depth - offset;
      // GetComponentsInChildren also returns the root's own UIPanel. The root was already set
      // above, so it is skipped in the loop.
      UIPanel[] panels = ui.gameObject.GetComponentsInChildren<UIPanel>(true);
      if (panels == null)
      {
        return;
      }
      for (int i = 0; i < panels.Length; i++)
      {
        if (panels[i].gameObject != ui.gameObject)
        {
          panels[i].depth += offset;
        }
      }
    }
    /// <summary>
    /// Scans every UIPanel under every UIAnchor below parent and returns 0 when none count.
    /// IsChildOf is true for the transform itself, so the opened panel and all its children are
    /// skipped. go_SelfPan must be non-null when isExcludeSelfPan is true.
    /// </summary>
    private static int GetUiPanelMaxDepth(Transform parent, bool includeInactive = true, GameObject go_SelfPan = null, bool isExcludeSelfPan = true)
    {
      int maxDepth = 0;
      UIAnchor[] anchors = parent.GetComponentsInChildren<UIAnchor>(includeInactive);
      if (anchors == null)
      {
        return maxDepth;
      }
      for (int i = 0; i < anchors.Length; i++)
      {
        UIPanel[] panels = anchors[i].GetComponentsInChildren<UIPanel>(includeInactive);
        if (panels == null)
        {
          continue;
        }
        for (int j = 0; j < panels.Length; j++)
        {
          UIPanel uIPanel = panels[j];
          if (isExcludeSelfPan && (uIPanel == go_SelfPan || uIPanel.transform.IsChildOf(go_SelfPan.transform)))
          {
            continue;
          }
          if (IsExcludeSpecialUI(uIPanel))
          {
            continue;
          }
          if (uIPanel.depth > maxDepth)
          {
            maxDepth = uIPanel.depth;
          }
        }
      }
      return maxDepth;
    }
    /// <summary>
    /// Calls FindUI for each special id, which can re-key "101" to "104" siblings. It returns true
    /// when pan sits on or under a registered special panel.
    /// </summary>
    private static bool IsExcludeSpecialUI(UIPanel pan)
    {
      for (int i = 0; i < num_ExcludeSpecialUI.Length; i++)
      {
        BY_BasePanel bY_BasePanel = FindUI(num_ExcludeSpecialUI[i]);
        if (bY_BasePanel != null && bY_BasePanel.gameObject != null)
        {
          if (pan == bY_BasePanel.gameObject || pan.transform.IsChildOf(bY_BasePanel.transform))
          {
            return true;
          }
        }
      }
      return false;
    }
    /// <summary>
    /// Forgets every registered panel without destroying any of them.
    /// </summary>
    public static void Clear()
    {
      uiArr.Clear();
    }
    /// <summary>
    /// Appends rows with class "0" to the list for their type, 1 for common panels and 2 for son
    /// panels. Rows of other types are ignored, and neither list is cleared first.
    /// </summary>
    public static void InitUIPanelInfo(List<BY_SonPanelInfo> list_ComPanel, List<BY_SonPanelInfo> list_SonPanel)
    {
      if (m_UIConfData == null || list_ComPanel == null || list_SonPanel == null)
      {
        return;
      }
      for (int i = 0; i < m_UIConfData.Count; i++)
      {
        UIInfo uIInfo = m_UIConfData[i];
        if (!uIInfo.uiClassName.Equals("0"))
        {
          continue;
        }
        if (uIInfo.type == 1)
        {
          list_ComPanel.Add(new BY_SonPanelInfo(uIInfo.uiRootPath, uIInfo.name_ParentNode, uIInfo.uiPath, string.Empty, uIInfo));
        }
        else if (uIInfo.type == 2)
        {
          list_SonPanel.Add(new BY_SonPanelInfo(uIInfo.uiRootPath, uIInfo.name_ParentNode, uIInfo.uiPath, string.Empty, uIInfo));
        }
      }
    }
    /// <summary>
    /// Returns the first row whose num matches exactly, or null.
    /// </summary>
    public static UIInfo GetUIInfoByNum(string num)
    {
      for (int i = 0; i < m_UIConfData.Count; i++)
      {
        UIInfo uIInfo = m_UIConfData[i];
        if (uIInfo.num == num)
        {
          return uIInfo;
        }
      }
      return null;
    }
    /// <summary>
    /// Hides every active registered panel whose id parses above zero, so negative ids such as
    /// login and alerts stay up. A non-numeric Num makes int.Parse throw. The two methods below do
    /// the same.
    /// </summary>
    public static void EnterFishSceneHideUI()
    {
      foreach (KeyValuePair<string, BY_BasePanel> item in uiArr)
      {
        if (item.Value != null && item.Value.gameObject.activeSelf && int.Parse(item.Value.Num) > 0)
        {
          item.Value.HideUI();
        }
      }
    }
    public static void FishSceneBackLobbyHideUI()
    {
      foreach (KeyValuePair<string, BY_BasePanel> item in uiArr)
      {
        if (item.Value != null && item.Value.gameObject.activeSelf && int.Parse(item.Value.Num) > 0)
        {
          item.Value.HideUI();
        }
      }
    }
    public static void BackSelectUISceneHideUI()
    {
      foreach (KeyValuePair<string, BY_BasePanel> item in uiArr)
      {
        if (item.Value != null && item.Value.gameObject.activeSelf && int.Parse(item.Value.Num) > 0)
        {
          item.Value.HideUI();
        }
      }
    }
    /// <summary>
    /// Reads section "uiInfo", keys ui_1 through ui_200. The index is incremented before use, and
    /// rows past ui_200 are never read. Empty keys are skipped. Rows are appended to
    /// m_ConfGameData.m_UIConfData, which must already exist, and ParseConfig must follow for
    /// OpenUI to see them.
    /// </summary>
    public static void LoadConfig(ConfFileReader m_pConfReader, BY_ConfGameData m_ConfGameData)
    {
      string text = string.Empty;
      text = File.ReadAllText(Application.dataPath + "/Games_Resource/BY/Common/config/uiInfo.xml");
      m_pConfReader.LoadStr(text);
      int index = 0;
      while (index < 200)
      {
        index++;
        string line = m_pConfReader.GetString("uiInfo", string.Format("ui_{0}", index), string.Empty);
        if (!string.IsNullOrEmpty(line))
        {
          // Tab-separated fields must be in the order UIInfo.Init expects: num, name, type, root
          // path, parent node, prefab path, layer, class.
          List<string> list = Tools.SplitToStrArr(line, new char[] { '\t' });
          if (list == null)
          {
            continue;
          }
          UIInfo uIInfo = new UIInfo();
          uIInfo.Init(list);
          m_ConfGameData.m_UIConfData.Add(uIInfo);
        }
      }
    }
  }
}
