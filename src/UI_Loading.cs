/*
 * Static loading screen kept across scenes. The first Init builds UILoadRoot from Resources or
 * from an AssetBundle file and finds its tip and percent labels. Later calls only reset progress
 * to 0 and show it again. Progress is shown as a whole percent, and the label moves right once it
 * reaches 100. Named wait flags hold the screen: HideLoading does nothing while any remain, and
 * each RemoveWaitFlag adds 2 points and retries. A successful hide also unloads resources and
 * calls BY_GlobalMethod.SetDesignInfo.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Happy_BuYu.UITool;
using Happy_BuYu.GlobalVO;
using PokerUtil;
using PokerCommon;
using PokerCommon.Util;

/// <summary>
/// 加载界面
/// </summary>
public class UI_Loading
{
    private static string TAG = "UI_Loading ";
    private static GameObject m_loadingGo;
    private static UILabel m_tips;

    public static UILabel m_percent;
    public static Transform tm_Anchor;
    /// <summary>
    /// Each Add stores its own entry, and List.Remove drops only one match, so a flag added twice
    /// needs two removals before hiding can happen.
    /// </summary>
    private static List<string> arr_WaitFlag = new List<string>();
    public const string WaitFlag_GetAdvertisement = "GetAdvertisement";

    public static void Init()
    {
        if (m_loadingGo != null)
        {
            if (m_percent != null)
            {
                // Moves the label back to x = 13, undoing the shift to 26 that SetProgress makes
                // at 100.
                Vector3 temPos;
                temPos.x = 13;
                temPos.y = m_percent.transform.localPosition.y;
                temPos.z = m_percent.transform.localPosition.z;
                m_percent.transform.localPosition = temPos;
            }

            SetProgress(0);
            m_loadingGo.SetActive(true);
            return;
        }

        if (BY_GlobalMethod.IfResourcesLoad())//加载资源
        {
            m_loadingGo = GameObject.Instantiate(Resources.Load(BY_GlobalMethod.GetLoadFileFullPath("Common/uiRoot/prefab/UILoadRoot"))) as GameObject;
        }
        else//加载AssetBundle
        {
            string path = BY_GlobalMethod.GetLoadFileFullPath("Common/uiRoot/prefab/UILoadRoot") + ".dat";
            // Slashes become backslashes, then each doubled backslash turns back into '//', so any
            // double slash in the path survives.
            path = path.Replace("/", "\\");
            path = path.Replace("\\\\", "//");
            AssetBundle bundle = AssetBundle.CreateFromFile(path);
            m_loadingGo = GameObject.Instantiate(bundle.mainAsset) as GameObject;
            // Unload(false) frees the bundle but keeps the object already instantiated from it.
            bundle.Unload(false);
        }
        m_loadingGo.name = "UILoadRoot";

        // Surviving scene loads lets the next scene's code, such as GameLogo_Root on wake, query
        // and hide this screen.
        GameObject.DontDestroyOnLoad(m_loadingGo);
        m_loadingGo.SetActive(true);

        tm_Anchor = TransforUtil.GetBone("Anchor_Center", m_loadingGo.transform);
        m_tips = TransforUtil.GetBone("LabelTips", m_loadingGo.transform).GetComponent<UILabel>();
        m_percent = TransforUtil.GetBone("percent", m_loadingGo.transform).GetComponent<UILabel>();

        Vector3 temPos2;
        temPos2.x = 13;
        temPos2.y = m_percent.transform.localPosition.y;
        temPos2.z = m_percent.transform.localPosition.z;
        m_percent.transform.localPosition = temPos2;
    }

    public static void SetProgress(float progress)
    {
        // The value is truncated, so 0.999 shows 99, and the shift to x = 26 happens only at 1.0
        // or above. Init must have run first, since m_percent is used directly.
        int per = (int)(progress * 100);

        m_percent.text = per.ToString();

        if (per >= 100)
        {
            Vector3 temPos;
            temPos.x = 26;
            temPos.y = m_percent.transform.localPosition.y;
            temPos.z = m_percent.transform.localPosition.z;
            m_percent.transform.localPosition = temPos;
        }
    }

    public static void SetTips(string tips)
    {
        if (m_tips != null)
        {
            m_tips.text = tips;
        }
    }

    /// <summary>
    /// 清除加载
    /// </summary>
    public static void HideLoading()
    {
        // While any flag is pending, the screen stays visible and no unloading happens; the
        // RemoveWaitFlag that clears the last flag retries the hide.
        if (arr_WaitFlag != null && arr_WaitFlag.Count > 0)
        {
            if (CPrint.isPrint)
            {
                for (int i = 0; i < arr_WaitFlag.Count; i++)
                {
                    Debug.Log(TAG + "Loading 等待标记还有 " + arr_WaitFlag[i]);
                }
            }
            return;
        }
        m_loadingGo.SetActive(false);

        Sdk.Tools.ResUnload(true);
        BY_GlobalMethod.SetDesignInfo();
        if (CPrint.isPrint)
        {
            Debug.Log(TAG + "加载结束");
        }
    }

    public static bool IsLoading()
    {
        if (m_loadingGo != null)
        {
            return m_loadingGo.activeSelf;
        }
        return false;
    }

    ///添加等待标记
    public static void AddWaitFlag(string waitFlag)
    {
        if (CPrint.isPrint)
        {
            Debug.Log(TAG + "加等待标记 " + waitFlag);
        }
        if (string.IsNullOrEmpty(waitFlag))
        {
            return;
        }

        arr_WaitFlag.Add(waitFlag);
    }

    ///清空等待标记
    public static void ClearWaitFlag()
    {
        arr_WaitFlag.Clear();
    }

    ///删除等待标记
    public static void RemoveWaitFlag(string waitFlag)
    {
        if (CPrint.isPrint)
        {
            Debug.Log(TAG + "移除等待标记 " + waitFlag);
        }
        if (string.IsNullOrEmpty(waitFlag))
        {
            return;
        }
        // Reads back the shown percent and adds 2 points, capped at 1.0. For example, with "40"
        // shown, (40 + 2) / 100 = 0.42, which is displayed as 42. The bump happens even when the
        // flag was never added.
        SetProgress(Mathf.Min(((int.Parse(m_percent.text) + 2) / 100.0f), 1.0f));

        arr_WaitFlag.Remove(waitFlag);
        HideLoading();
    }
}
