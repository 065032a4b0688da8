using Happy_BuYu.UITool;
using PokerCommon.Util;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// 进入渔场 (UI "201", UI_Id.UIId_Lb_Eff_EnterFishSceneByIsland): shown when the player taps
    /// the centred island (BY_LbIslandPanel.DirectStartGame); it asks the island mediator to enter
    /// that island's room ("msg104") and stays up until the fish scene hides the lobby's panels,
    /// or the network failure alert hides it.
    /// </summary>
    public class UI_EnterFishSceneByIsland : BY_BasePanel
    {
        private const string TAG = "UI_EnterFishSceneByIsland ";

        public override void ShowUI(object objEx)
        {
            base.ShowUI(objEx);
            CPrint.printString(TAG + "ShowUI()");
            InsideMsgUtil.SendInsideMsg("msg104", null);
        }
    }
}
