/*
 * Turns lobby message types into actions on the island panel: show it, hide it, or enter the room
 * of the selected island. The mediator is a lazily built singleton; it reaches the panel through
 * the panel's static instance and keeps its own reference only once ShowIsland has attached the
 * component.
 */
using System.Collections.Generic;
using PokerCommon.MsgIntercept.Interface;
using UnityEngine;
using Happy_BuYu.GlobalVO;
using PokerCommon.Util;
using PokerCommon.Music;
using Happy_BuYus.Util;


using Happy_BuYu;

namespace Happy_BuYu.Lobby
{
public class BY_LbIslandMediator: IGameLogicMediator
{
    private const string TAG = "BY_LbIslandMediator ";
    private BY_LbIslandPanel m_LbIslandPanel;

	private static Dictionary<string, int> eh;

    private BY_LbIslandMediator()
    {
    }

    private static BY_LbIslandMediator g_sLbIslandMediator = null;

	public static BY_LbIslandMediator Instance()
    {
        if (g_sLbIslandMediator == null)
        {
            g_sLbIslandMediator = new BY_LbIslandMediator();
        }
        return g_sLbIslandMediator;
    }

    public static void ReleaseInstance()
    {
        if (g_sLbIslandMediator != null)
        {
            g_sLbIslandMediator = null;
        }
    }
    public void HandleInsideMsg(string strMsgType, object msgContent)
    {
        Debug.Log(TAG + "消息strMsgType=" + strMsgType + ",msgContent=" + msgContent);
        // msg101 shows the islands, msg105 hides them, msg103 is accepted with no effect, and
        // msg104 enters the selected island's room; any other type only reaches the log line
        // above.
        switch (strMsgType)
        {
            case "msg101":
                ShowIsland();
                break;
            case "msg105":
                HiddenIsland();
                break;
            case "msg103":
                break;
            case "msg104":
                if (BY_LbIslandPanel.instance == null)
                {
                    Debug.LogError("BY_LbIslandPanel.instance==null?");
                }
                else if (BY_LbIslandPanel.instance.GetSelectedIsland() == null)
                {
                    Debug.LogError("BY_LbIslandPanel.instance.GetSelectedIsland()==null?");
                }
                else
                {
                    int roomId = BY_LbIslandPanel.instance.GetSelectedIsland().m_iIslandID;
                    int roomType = BY_LbIslandPanel.instance.GetSelectedIsland().m_iRoomIndex;
                    Debug.LogWarning(TAG + "准备进房间,roomType=" + roomType + ",roomId=" + roomId);

                    // Island IDs 1 to 5 map to node IDs 133 to 137, so ID 3 gives 135; any other
                    // ID leaves -1.
                    int nodeId = -1;
                    switch (roomId)
                    {
                        case 1: nodeId = 133; break;
                        case 2: nodeId = 134; break;
                        case 3: nodeId = 135; break;
                        case 4: nodeId = 136; break;
                        case 5: nodeId = 137; break;
                    }
                    // With no mapped node the record call is skipped, but GotoRoom still runs with
                    // the island's room index.
                    if (nodeId >= 0)
                    {
                        BY_GameRecord.getInstance().SendGameNode(BY_GlobalData.m_iUserId, nodeId, TAG + "点岛");
                    }

                    BY_LbChooseScenePanel.self.GotoRoom(roomType);
                }
                break;
        }
    }

    public void HandleNetMsg(int iMsgType, byte[] pMsg, int iLen, string strSocketDispatcherKey)
    {
    }
    public void UpdateFiftyMs()
    {
    }
	#region 显示大厅
	
	private void ShowIsland()
	{
		SeamewTrackManage.LoadAllTrackData();
		// Attaches the panel to the object named God only if it has none yet. On the first show
		// the new component's Start, which sets the static instance and builds the islands, has
		// not run, so instance is still null and SetVisible is skipped; Init inside Start
		// activates the island root itself.
		m_LbIslandPanel = NGUITools.AddMissingComponent<BY_LbIslandPanel>(GameObject.Find("God"));

		if (BY_LbIslandPanel.instance != null)
		{
			BY_LbIslandPanel.instance.SetVisible(true);
		}

        BY_LbChooseScenePanel.self.btn_ChooseRoom.gameObject.SetActive(false);
    }
    /// <summary>
    /// 隐藏大厅
    /// </summary>
    private void HiddenIsland()
    {
        // Hides the panel only if it exists; before the first show there is nothing to hide.
        if (BY_LbIslandPanel.instance != null)
        {
            BY_LbIslandPanel.instance.SetVisible(false);
        }

        // The choose-room button comes back only when the lobby info map has an entry for the
        // ROOM_ZHONGJI_CHOOSE room type.
        BY_LbChooseScenePanel.self.btn_ChooseRoom.gameObject.SetActive(BY_CenterServerManage.m_mapFishLobbyInfo.ContainsKey((int)BY_GlobalData.SERVER_ROOM_TYPE.ROOM_ZHONGJI_CHOOSE));
    }
    #endregion


    //创建所有大厅界面相应的模块//从大厅解绑，回到顶层
    private void HandleInDestroyLoad(object msgContent)
    {
        JudgeBlockRoom();
        MusicManage.PlayMusicByNum("by_bg", -1);
    }



    /// <summary>
    /// m_LbIslandPanel is assigned only in ShowIsland, so this must follow a show on the same
    /// mediator instance.
    /// </summary>
    private void HandleInLeaveAniFinish(object msgContent)
    {
        m_LbIslandPanel.StartLoadGame();
    }

    private void JudgeBlockRoom()
    {
    }


}
}
