using System;
using System.Reflection;
using UnityEngine;
using Happy_BuYu.GlobalVO;

namespace Happy_BuYu.UITool
{
    /// <summary>
    /// Base of every UI panel. UIManager adds the panel script to the prefab root (a UIPanel) and
    /// then sets Num, Panel and Anchor. Awake binds the public widget fields by child name and
    /// sends the clicks of the bound buttons and colliders to OnClick.
    /// </summary>
    public class BY_BasePanel : MonoBehaviour
    {
        private const string TAG = "BY_BasePanel ";

        /// <summary>
        /// Texts and pictures are read from the shared libraries (TextLib, PicLib) in the chosen
        /// language; each panel does it in its own LabReadMoreFormLib.
        /// </summary>
        public static bool isReadFromLib = true;

        /// <summary> UI id (uiInfo.xml num), set by UIManager </summary>
        public string Num { get; set; }
        /// <summary> UIPanel of the prefab root, set by UIManager </summary>
        public UIPanel Panel { get; set; }
        /// <summary> Anchor the panel was created under, set by UIManager </summary>
        public UIAnchor Anchor { get; set; }

        /// <summary> Scale tween of the open/close animation; made on the first play </summary>
        protected UITweener dr;
        /// <summary> Alpha tween of the open/close animation, when SetAlphaTween asks for one </summary>
        protected UITweener m_tweenAlpha;
        protected PanelStatus m_status = PanelStatus.ALREADY_LEAVE_SCREEN;

        /// <summary> Extra listener told of every click after OnClick </summary>
        private UIEventListener.VoidDelegate m_mouseClickCallBack;

        public virtual void Awake()
        {
            Sdk.Tools.SetUIFieldValue(gameObject, this);

            // Every bound button, and every other bound widget that carries a collider, clicks
            // through OnClick.
            FieldInfo[] fields = GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
            for (int i = 0; i < fields.Length; i++)
            {
                GameObject go = null;
                object value = fields[i].GetValue(this);
                if (value is Component)
                {
                    Component com = (Component)value;
                    if (com != null && com.gameObject != gameObject)
                    {
                        go = com.gameObject;
                    }
                }
                else if (value is GameObject)
                {
                    GameObject temp = (GameObject)value;
                    if (temp != null && temp != gameObject)
                    {
                        go = temp;
                    }
                }
                if (go == null)
                {
                    continue;
                }
                if (value is UIButton || go.GetComponent<Collider>() != null)
                {
                    AddClick(go);
                }
            }
        }

        public virtual void Start()
        {
        }

        public virtual void ShowUI(object objEx)
        {
            gameObject.SetActive(true);
            m_status = PanelStatus.ALREADY_IN_SCREEN;
        }

        public virtual void HideUI()
        {
            gameObject.SetActive(false);
            m_status = PanelStatus.ALREADY_LEAVE_SCREEN;
        }

        /// <summary>
        /// UIManager.DestroyUI drops the id before calling this; a panel destroyed directly stays
        /// in the registry until FindUI sees it destroyed.
        /// </summary>
        public virtual void DestroyUI()
        {
            m_status = PanelStatus.ALREADY_LEAVE_SCREEN;
            Destroy(gameObject);
        }

        protected virtual void OnClick(GameObject go)
        {
        }

        protected virtual void OnPress(GameObject go, bool state)
        {
        }

        protected virtual void OnDrag(GameObject go, Vector2 delta)
        {
        }

        /// <summary>
        /// Routes the clicks, presses and drags of go to this panel. Calling it again for the same
        /// object replaces, not adds, the handlers.
        /// </summary>
        public void AddClick(GameObject go)
        {
            if (go == null)
            {
                return;
            }
            UIEventListener listener = UIEventListener.Get(go);
            listener.onClick = OnClickListener;
            listener.onPress = OnPress;
            listener.onDrag = OnDrag;
        }

        public void registerMouseClick(UIEventListener.VoidDelegate callBack)
        {
            m_mouseClickCallBack = callBack;
        }

        private void OnClickListener(GameObject go)
        {
            OnClick(go);
            if (m_mouseClickCallBack != null)
            {
                m_mouseClickCallBack(go);
            }
        }

        #region 打开关闭动画
        /// <summary>
        /// Open animation: the panel grows from scaleX/scaleY to 1. The values passed in are the
        /// defaults; return false for no scale animation.
        /// </summary>
        protected virtual bool SetScaleTween(ref float scaleX, ref float scaleY, ref float duration, ref UITweener.Method method)
        {
            return true;
        }

        /// <summary>
        /// Open animation: the panel fades from startAlpha to endAlpha. Return true to use it.
        /// </summary>
        protected virtual bool SetAlphaTween(ref float startAlpha, ref float endAlpha, ref float duration, ref UITweener.Method method)
        {
            return false;
        }

        /// <summary>
        /// iOpenClose 0 (UIOpenClose.eOpen) plays the open animation; 1 (UIOpenClose.eClose) plays
        /// it backwards and then calls callbackMethod on this panel by name, or hides the panel
        /// when none is given.
        /// </summary>
        public void PlayUIOpenVClose(int iOpenClose = UIOpenClose.eOpen, string callbackMethod = null)
        {
            float scaleX = 0.8f;
            float scaleY = 0.8f;
            float duration = 0.2f;
            UITweener.Method method = UITweener.Method.EaseInOut;
            bool isScale = SetScaleTween(ref scaleX, ref scaleY, ref duration, ref method);

            float startAlpha = 0f;
            float endAlpha = 1f;
            float durationAlpha = 0.2f;
            UITweener.Method methodAlpha = UITweener.Method.EaseInOut;
            bool isAlpha = SetAlphaTween(ref startAlpha, ref endAlpha, ref durationAlpha, ref methodAlpha);

            float time = 0f;
            if (isScale)
            {
                if (dr == null)
                {
                    dr = gameObject.GetComponent<TweenScale>();
                    if (dr == null)
                    {
                        dr = gameObject.AddComponent<TweenScale>();
                    }
                }
                TweenScale tweenScale = (TweenScale)dr;
                tweenScale.from = new Vector3(scaleX, scaleY, 1f);
                tweenScale.to = Vector3.one;
                tweenScale.duration = duration;
                tweenScale.method = method;
                time = duration;
            }
            if (isAlpha)
            {
                if (m_tweenAlpha == null)
                {
                    m_tweenAlpha = gameObject.GetComponent<TweenAlpha>();
                    if (m_tweenAlpha == null)
                    {
                        m_tweenAlpha = gameObject.AddComponent<TweenAlpha>();
                    }
                }
                TweenAlpha tweenAlpha = (TweenAlpha)m_tweenAlpha;
                tweenAlpha.from = startAlpha;
                tweenAlpha.to = endAlpha;
                tweenAlpha.duration = durationAlpha;
                tweenAlpha.method = methodAlpha;
                time = Mathf.Max(time, durationAlpha);
            }

            CancelInvoke("InvokeCloseFinal");
            if (iOpenClose == UIOpenClose.eOpen)
            {
                m_status = PanelStatus.ALREADY_IN_SCREEN;
                if (isScale)
                {
                    dr.ResetToBeginning();
                    dr.PlayForward();
                }
                if (isAlpha)
                {
                    m_tweenAlpha.ResetToBeginning();
                    m_tweenAlpha.PlayForward();
                }
                return;
            }

            m_status = PanelStatus.LEAVING_SCREEN;
            if (isScale)
            {
                dr.PlayReverse();
            }
            if (isAlpha)
            {
                m_tweenAlpha.PlayReverse();
            }
            m_strCloseCallBack = callbackMethod;
            Invoke("InvokeCloseFinal", time);
        }

        private string m_strCloseCallBack;

        protected void InvokeCloseFinal()
        {
            m_status = PanelStatus.ALREADY_LEAVE_SCREEN;
            if (string.IsNullOrEmpty(m_strCloseCallBack))
            {
                gameObject.SetActive(false);
                return;
            }
            string callBack = m_strCloseCallBack;
            m_strCloseCallBack = null;
            SendMessage(callBack, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>
        /// Shows the panel with its open animation.
        /// </summary>
        public void EnterScene()
        {
            gameObject.SetActive(true);
            PlayUIOpenVClose(UIOpenClose.eOpen);
        }

        /// <summary>
        /// Plays the close animation and then hides the panel.
        /// </summary>
        public void LeaveScene()
        {
            if (!gameObject.activeSelf)
            {
                m_status = PanelStatus.ALREADY_LEAVE_SCREEN;
                return;
            }
            PlayUIOpenVClose(UIOpenClose.eClose);
        }
        #endregion
    }
}
