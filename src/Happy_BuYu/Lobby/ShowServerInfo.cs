/*
 * Represents one server entry in the server list of the room-selection panel. Init binds the
 * widgets, stores the index and builds the name label from text-library strings around index + 1.
 * SetInfo maps an online count to a status sprite and then applies the selected or unselected look
 * by comparing the index with the panel's m_iChooseServerIndex. The selected entry shows
 * spr_select at full scale, and other entries are hidden and scaled to 0.93. RealeaseAllObjInfo
 * destroys the entry's GameObject when the panel shrinks the list.
 */
using UnityEngine;

namespace Happy_BuYu.Lobby
{
    public class ShowServerInfo
    {
        public GameObject ObjServerInfo;
        public UILabel lab_name;
        public UISprite spr_state;
        public UISprite spr_select;
        private int m_iIndex;

        public void RealeaseAllObjInfo()
        {
            if (this.ObjServerInfo != null)
            {
                UnityEngine.Object.Destroy(this.ObjServerInfo);
                // Clearing the reference makes a second call do nothing.
                this.ObjServerInfo = null;
            }
        }

        public void Init(GameObject go, int iIndex)
        {
            this.ObjServerInfo = go;
            Transform goParent = go.transform;
            this.lab_name = goParent.FindChild("lab_name").GetComponent<UILabel>();
            this.spr_state = goParent.FindChild("spr_state").GetComponent<UISprite>();
            this.spr_select = goParent.FindChild("spr_select").GetComponent<UISprite>();
            // When there are fewer than three servers, the list is not dragged from this entry;
            // this matches the panel hiding serverShow_collier in the same case.
            if (UI_ChooseRoomPanel.self.m_listChooseRoomServer.Count < 3)
            {
                this.ObjServerInfo.GetComponent<UIDragScrollView>().enabled = false;
            }
            // Zero-based position in the panel's server list, used both for the displayed number
            // and to test for selection in SetInfo.
            this.m_iIndex = iIndex;
            this.lab_name.text = TextLib.GetText("roomname_10" ) + (this.m_iIndex + 1) + TextLib.GetText("alert_471");
        }

        public void SetInfo(short onlineNum)
        {
            // Thresholds: up to 100 uses the lc sprite, 101 to 180 uses the fm sprite (both middle
            // branches set the same one), and above 180 uses the bm sprite; for example, 120
            // online selects fm.
            if (onlineNum <= 100)
            {
                this.spr_state.SetPicUISprite("by_xf_btn_xq_lc", false);
            }
            else if (onlineNum > 100 && onlineNum <= 150)
            {
                this.spr_state.SetPicUISprite("by_xf_btn_xq_fm", false);
            }
            else if (onlineNum > 150 && onlineNum <= 180)
            {
                this.spr_state.SetPicUISprite("by_xf_btn_xq_fm", false);
            }
            else 
            {
                this.spr_state.SetPicUISprite("by_xf_btn_xq_bm", false);
            }
            // Reads the panel's current selection, so m_iChooseServerIndex must be set before
            // SetInfo is called.
            if (this.m_iIndex == UI_ChooseRoomPanel.self.m_iChooseServerIndex)
            {
                this.Choose();
            }
            else
            {
                this.NotChoose();
            }
        }

        public void Choose()
        {
            this.spr_select.gameObject.SetActive(true);
            this.ObjServerInfo.transform.localScale = Vector3.one;
        }

        public void NotChoose()
        {
            this.spr_select.gameObject.SetActive(false);
            this.ObjServerInfo.transform.localScale = Vector3.one * 0.93f;
        }
    }
}
