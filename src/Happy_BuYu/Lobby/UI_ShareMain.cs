using Happy_BuYu.UITool;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// Share panel (155). Nothing in the client opens it or asks for the share info
    /// (PokerEProtocol.FISH_SHARE_INFO); the timeline shares go through
    /// BY_LbHttpMsgReq.SendTimelineShareReq and their reply through ShareNetSender.
    /// </summary>
    public class UI_ShareMain : BY_BasePanel
    {
        private const string TAG = "UI_ShareMain ";

        public static UI_ShareMain self = null;

        public override void Awake()
        {
            self = this;
            base.Awake();
        }

        public override void DestroyUI()
        {
            base.DestroyUI();
            self = null;
        }

        /// <summary>
        /// Called when the app comes back to the front (MyRoot onResume), where a share through a
        /// native app would end. No such share is started from this client.
        /// </summary>
        public static void GameShareSuccess()
        {
            CPrint.printString(TAG + "GameShareSuccess()");
        }

        public static void HandleInfoRes(byte[] pMsg)
        {
            CPrint.printString(TAG + "HandleInfoRes() len=" + (pMsg == null ? 0 : pMsg.Length));
        }
    }
}
