/*
 * Shows a standalone test login screen where an id and token are entered before entering the
 * lobby. Start instantiates the loading-root and login prefabs from Resources or from bundle
 * files, hides the loading root and fills the fields from PlayerPrefs. The start button copies the
 * fields into BY_GlobalData and calls UI_LoginBase.EnterLobby. OnDestroy destroys both objects and
 * unloads any bundles that were opened.
 */
using UnityEngine;
using System.Collections.Generic;
using PokerUtil;
using PokerTiLi;
using PokerData;
using PokerCommon.Util;

/// <summary>
/// 临时登录
/// </summary>
public class BY_TempLogin : MonoBehaviour
{
    public const string m_loginPath = "Common/uiRoot/prefab/BY_Standalone";

    private UILabel userId;
    private UILabel userToken;
    private UIButton start_btn;

    GameObject m_loadingGo;
    GameObject m_loginGo;

    /// <summary>
    /// Only the bundle branch of Start fills this list, so OnDestroy unloads nothing when the
    /// prefabs came from Resources.
    /// </summary>
    private List<AssetBundle> m_lisAssetBundle = new List<AssetBundle>();

    void Start()
    {
        AssetUtil.resRelativeDir = "BY/";

        if (Happy_BuYu.GlobalVO.BY_GlobalMethod.IfResourcesLoad())
        {
            m_loadingGo = Instantiate(Resources.Load(Happy_BuYu.GlobalVO.BY_GlobalMethod.GetLoadFileFullPath("Common/uiRoot/prefab/UILoadRoot"))) as GameObject;
            m_loginGo = Instantiate(Resources.Load(Happy_BuYu.GlobalVO.BY_GlobalMethod.GetLoadFileFullPath(m_loginPath))) as GameObject;
        }
        else
        {
            string path = Happy_BuYu.GlobalVO.BY_GlobalMethod.GetLoadFileFullPath("Common/uiRoot/prefab/UILoadRoot") + ".dat";
            // Same slash rewrite as BY_LoadNetConf.LoadGameConfig: single slashes become
            // backslashes, and doubled ones end up as '//'.
            path = path.Replace("/", "\\");
            path = path.Replace(@"\\", "//");

            AssetBundle bigBundle = null;
            bigBundle = AssetBundle.CreateFromFile(path);
            m_loadingGo = Instantiate(bigBundle.mainAsset) as GameObject;
            m_lisAssetBundle.Add(bigBundle);

            path = Happy_BuYu.GlobalVO.BY_GlobalMethod.GetLoadFileFullPath(m_loginPath) + ".dat";
            path = path.Replace("/", "\\");
            path = path.Replace(@"\\", "//");

            bigBundle = AssetBundle.CreateFromFile(path);
            m_loginGo = Instantiate(bigBundle.mainAsset) as GameObject;
            m_lisAssetBundle.Add(bigBundle);
        }

        m_loadingGo.SetActive(false);
        m_loginGo.SetActive(true);

        userId = TransforUtil.GetBone("userId", m_loginGo.transform).GetComponent<UILabel>();
        start_btn = TransforUtil.GetBone("starButton", m_loginGo.transform).GetComponent<UIButton>();
        userToken = TransforUtil.GetBone("userToken", m_loginGo.transform).GetComponent<UILabel>();

        if (PlayerPrefs.HasKey("BY_Test_User_ID"))
        {
            userId.text = PlayerPrefs.GetInt("BY_Test_User_ID").ToString();
        }
        if (PlayerPrefs.HasKey("BY_Test_User_Token"))
        {
            userToken.text = PlayerPrefs.GetString("BY_Test_User_Token");
        }

        EventDelegate.Add(start_btn.onClick, delegate()
        {
            // int.Parse throws on an empty or non-numeric id, and the lobby is then not entered.
            Happy_BuYu.GlobalVO.BY_GlobalData.m_iUserId = int.Parse(userId.text);
            Happy_BuYu.GlobalVO.BY_GlobalData.m_szUserToken = userToken.text;
            UI_LoginBase.EnterLobby();
        });
    }

    private void OnDestroy()
    {
        Destroy(m_loadingGo);
        Destroy(m_loginGo);

        for (int i = 0; i < m_lisAssetBundle.Count; i++)
        {
            // Unload(true) also destroys the assets loaded from the bundle, so it runs after the
            // instances above are destroyed.
            m_lisAssetBundle[i].Unload(true);
        }
    }

}
