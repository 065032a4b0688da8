using UnityEngine;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.UITool;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// Full-screen collider ("-104") that blocks input while a lobby request waits for its reply
    /// or an effect plays. The wait circle shows at once, or only once a request has waited
    /// long (BY_LbHttpMsgReq.GetReqMsgLongTime). Every lobby reply hides it again.
    /// </summary>
    public class BY_LbScreenColliderPanel : BY_BasePanel
    {
        private const string TAG = "BY_LbScreenColliderPanel ";

        public static BY_LbScreenColliderPanel self;

        public UISprite spr_circle;         //等待转圈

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
        /// Opens the collider; after fHideTime seconds (0: never) it hides itself.
        /// </summary>
        public static void OpenUI(float fHideTime = 0f, bool isShowCircle = true)
        {
            UIManager.OpenUI(UI_Id.UIId_ScreenCollider, new object[] { fHideTime, isShowCircle });
        }

        /// <summary>
        /// The background reports and the login steps (their panel has its own spinner) run
        /// without the collider.
        /// </summary>
        public static bool IsShowScreenCollider(byte byMsgType)
        {
            switch (byMsgType)
            {
                case 1:     //设备激活
                case 2:     //版本校验
                case 3:     //用户登陆
                case 50:    //退出游戏上报
                    return false;
            }
            return true;
        }

        public override void ShowUI(object objEx)
        {
            base.ShowUI(objEx);

            float fHideTime = 0f;
            bool isShowCircle = true;
            object[] args = objEx as object[];
            if (args != null && args.Length >= 2)
            {
                fHideTime = (float)args[0];
                isShowCircle = (bool)args[1];
            }
            if (spr_circle != null)
            {
                spr_circle.gameObject.SetActive(isShowCircle);
            }
            CancelInvoke("InvokeHide");
            if (fHideTime > 0f)
            {
                Invoke("InvokeHide", fHideTime);
            }
        }

        void Update()
        {
            if (spr_circle != null && !spr_circle.gameObject.activeSelf && BY_LbHttpMsgReq.GetReqMsgLongTime())
            {
                spr_circle.gameObject.SetActive(true);
            }
        }

        void InvokeHide()
        {
            UIManager.HideUI(UI_Id.UIId_ScreenCollider);
        }
    }
}
