/*
 * Builds and serves a lazily created catalogue of UI panel prefabs: a common list and a list of
 * son panels, each son panel tied to a UI root path. The first getter call runs Init, which lets
 * UIManager.InitUIPanelInfo fill both lists and then appends the game-scene panels under
 * GAME_UIROOT_PATH. Callers read whole lists, lists filtered by root, or just the prefab paths.
 * Clear drops both lists, so the next access rebuilds them.
 */
using System.Collections.Generic;
using UnityEngine;
using Happy_BuYu.Lobby;
using Sdk;
using Happy_BuYu.Game;

namespace Happy_BuYu.GlobalVO
{
    /// <summary>
    /// 存放大厅内部预设
    /// </summary>
    public class BY_GlobalUIConfInfo
    {
        private const string TAG = "BY_GlobalUIConfInfo ";
        public const string GAME_UIROOT_PATH = "Common/uiRoot/prefab/HappyUI_li";

        /// <summary>
        /// Both lists are null until Init runs and again after Clear, and the getters use that null
        /// state to decide when to rebuild.
        /// </summary>
        private static List<BY_SonPanelInfo> m_sonPanel;
        private static List<BY_SonPanelInfo> m_commonPanel;

        private static string m_commonClassNameSpace = string.Empty;

        #region SonPanel

        /// <summary>
        /// 获取公共预设
        /// </summary>
        /// <returns></returns>
        public static List<BY_SonPanelInfo> GetCommonPanel()
        {
            // Init refills both lists, so calling it when only one list is null also replaces the
            // other.
            if (m_commonPanel == null)
            {
                Init();
            }
            return m_commonPanel;
        }

        /// <summary>
        /// Paths come back in the same order as the panels were registered.
        /// </summary>
        public static List<string> GetCommonPathPanel()
        {
            List<BY_SonPanelInfo> panelInfoArr = GetCommonPanel();
            List<string> list = new List<string>();
            for (int i = 0; i < panelInfoArr.Count; i++)
            {
                list.Add(panelInfoArr[i].m_path);
            }
            return list;
        }

        public static List<BY_SonPanelInfo> GetSonPanel(string uiRoot)
        {
            if (m_sonPanel == null)
            {
                Init();
            }
            List<BY_SonPanelInfo> list = new List<BY_SonPanelInfo>();
            for (int i = 0; i < m_sonPanel.Count; i++)
            {
                // The root is matched by exact string equality, so an unknown root returns an
                // empty list, not null.
                if (m_sonPanel[i].m_uiRootPath == uiRoot)
                {
                    list.Add(m_sonPanel[i]);
                }
            }
            return list;
        }

        public static List<string> GetSonPathPanel(string uiRoot)
        {
            List<BY_SonPanelInfo> panelInfoArr = GetSonPanel(uiRoot);
            List<string> list = new List<string>();
            for (int i = 0; i < panelInfoArr.Count; i++)
            {
                list.Add(panelInfoArr[i].m_path);
            }
            return list;
        }

        /// <summary>
        /// This returns the paths of every son panel across all roots, in registration order.
        /// </summary>
        public static List<string> GetAllSonPathPanel()
        {
            if (m_sonPanel == null)
            {
                Init();
            }
            List<string> list = new List<string>();
            for (int i = 0; i < m_sonPanel.Count; i++)
            {
                list.Add(m_sonPanel[i].m_path);
            }
            return list;
        }

        public static void Clear()
        {
            // After Clear, the next getter call rebuilds both lists from scratch.
            m_commonPanel = null;
            m_sonPanel = null;
        }

        private static void Init()
        {
            m_commonClassNameSpace = "Happy_BuYu.Common";

            m_commonPanel = new List<BY_SonPanelInfo>();
            m_sonPanel = new List<BY_SonPanelInfo>();
            // UIManager fills the lists first, so its panels come before the game panels added
            // below.
            UIManager.InitUIPanelInfo(m_commonPanel, m_sonPanel);
            //渔游戏
            //-------------------------------游戏界面-------------------------------
            m_sonPanel.Add(new BY_SonPanelInfo(GAME_UIROOT_PATH, "BottomAnchor", "Common/ui/prefab/Game/BY_BullPanel"));//炮台

            m_sonPanel.Add(new BY_SonPanelInfo(GAME_UIROOT_PATH, "TopRightAnchor", "Common/ui/prefab/Game/BY_OperationPanel"));//左上操作按钮
            m_sonPanel.Add(new BY_SonPanelInfo(GAME_UIROOT_PATH, "CenterAnchor", "Common/ui/prefab/Game/BY_SpeakPanel"));//免费子弹倒计时冻结时间

            m_sonPanel.Add(new BY_SonPanelInfo(GAME_UIROOT_PATH, "CenterAnchor", "Common/ui/prefab/Game/BY_DropPanel"));           //掉落金额
            m_sonPanel.Add(new BY_SonPanelInfo(GAME_UIROOT_PATH, "CenterAnchor", "Common/ui/prefab/Game/BY_PlaneInfoPanel"));      //击落奖杯特效,击中鱼反弹特效,召唤炸弹,风暴动画,棒球.炸弹，激光的动画
            m_sonPanel.Add(new BY_SonPanelInfo(GAME_UIROOT_PATH, "Anchor", "Common/ui/prefab/Game/BY_PlayMainPanel"));          //游戏界面，子弹操作限制
            m_sonPanel.Add(new BY_SonPanelInfo(GAME_UIROOT_PATH, "CenterAnchor", "Common/ui/prefab/Game/BY_TipsPanel"));
            m_sonPanel.Add(new BY_SonPanelInfo(GAME_UIROOT_PATH, "TopLeftAnchor", "Common/ui/prefab/Game/BY_AwardPoolPanel"));
            m_sonPanel.Add(new BY_SonPanelInfo(GAME_UIROOT_PATH, "TopLeftAnchor", "Common/ui/prefab/Game/BY_LockBetPanel"));
            m_sonPanel.Add(new BY_SonPanelInfo(GAME_UIROOT_PATH, "TopLeftAnchor", "Common/ui/prefab/Game/BY_InfullTipsPanel"));
            m_sonPanel.Add(new BY_SonPanelInfo(GAME_UIROOT_PATH, "CenterAnchor", "Common/ui/prefab/Game/BY_MatchPanel"));   //比赛场面板

            // This entry uses the game root like the others but loads its prefab from a different
            // folder.
            m_sonPanel.Add(new BY_SonPanelInfo(GAME_UIROOT_PATH, "TopLeftAnchor", "UIPrefab/FastMatch/UI_FastMatchRanking"));//疾速赛
        }


        #endregion
    }
}
