/*
 * Shows the name and minimum cannon bet of the room behind the selected island. RefreshInfo looks
 * up the selected island's room index in BY_LbChooseScenePanel's scene list and fills the two
 * labels from that entry. HideInfo and ShowInfo are static, so other code can toggle the panel
 * through self.
 */
using UnityEngine;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.UITool;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// 岛屿信息 (UI "203"): name and entry cannon bet of the room behind the centred island. It is
    /// hidden while the islands turn and shown again when they stop.
    /// </summary>
    public class UI_IslandInfo : BY_BasePanel
    {
        private const string TAG = "UI_IslandInfo ";

        public static UI_IslandInfo self;

        public UILabel lab_RoomName;    // 房间名
        public UILabel lab_MinGun;      // 进入所需炮倍

        public override void Awake()
        {
            self = this;
            base.Awake();
        }

        public override void ShowUI(object objEx)
        {
            base.ShowUI(objEx);
            RefreshInfo();
        }

        public override void DestroyUI()
        {
            base.DestroyUI();
            self = null;
        }

        public static void HideInfo()
        {
            if (self != null)
            {
                self.gameObject.SetActive(false);
            }
        }

        public static void ShowInfo()
        {
            // The panel reappears only while the island view itself is active, and it refreshes
            // because the selection may have changed while it was hidden.
            if (self != null && BY_LbIslandPanel.instance != null && BY_LbIslandPanel.instance.m_goIsland.activeSelf)
            {
                self.gameObject.SetActive(true);
                self.RefreshInfo();
            }
        }

        private void RefreshInfo()
        {
            // If either panel is missing, the labels keep their old text.
            if (BY_LbIslandPanel.instance == null || BY_LbChooseScenePanel.self == null)
            {
                return;
            }
            BY_LbIslandBase island = BY_LbIslandPanel.instance.GetSelectedIsland();
            // An out-of-range room index, such as 5 with four scenes, keeps the previous text
            // rather than throwing.
            if (island == null || island.m_iRoomIndex < 0 || island.m_iRoomIndex >= BY_LbChooseScenePanel.self.m_lisSceneInfo.Count)
            {
                return;
            }
            BY_LbChooseScenePanel.SceneInfo info = BY_LbChooseScenePanel.self.m_lisSceneInfo[island.m_iRoomIndex];
            if (lab_RoomName != null)
            {
                lab_RoomName.text = BY_RoomProfiles.GetRoomName(info.iRoomType);
            }
            if (lab_MinGun != null)
            {
                // A bet of 0 or less clears the label instead of showing 0.
                lab_MinGun.text = info.iMinGun > 0 ? info.iMinGun.ToString() : string.Empty;
            }
        }
    }
}
