/*
 * Sets the loading tip from the current scene: lobby text for scene index 1, and for scene index 2
 * match-room text when the room type is 9, otherwise game-room text. Other scenes keep the label's
 * existing text.
 */
using Happy_BuYu.GlobalVO;
using UnityEngine;

public class BY_LoadingPanel : MonoBehaviour
{
    public UILabel loadingTip;

    void Start()
    {
        if (Application.loadedLevelName == BY_GlobalData.unitySceneNameArr[1])//大厅
        {
            loadingTip.text = "正在进入大厅...";
        }
        else if (Application.loadedLevelName == BY_GlobalData.unitySceneNameArr[2])
        {
            switch ((int)BY_GlobalData.m_serverRoomType)
            {
                case 9:
                    loadingTip.text = "正在为您转入比赛房间...";
                    break;
                default:
                    loadingTip.text = "正在为您转入游戏房间...";
                    break;
            }
        }
    }


}
