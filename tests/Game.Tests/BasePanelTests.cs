/*
 * Builds a small UI tree by hand, adds ProbePanel to its root, and checks two things. First, each
 * public field must hold the component or object found under the child of the same name. Second, a
 * notified click must reach OnClick only from the button. The panel is added after the whole tree
 * is built, because the fields are checked right after AddComponent with no other call in between.
 */
using System.Collections.Generic;
using Happy_BuYu.UITool;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BasePanelTests
    {
        /// <summary> A panel as the game writes them: public widgets bound by child name, clicks to OnClick. </summary>
        public class ProbePanel : BY_BasePanel
        {
            public UIButton close_btn;
            public UILabel lab_title;
            public GameObject spr_icon;
            /// <summary>
            /// Holds every object whose click reached OnClick, in the order the clicks arrived.
            /// </summary>
            public List<GameObject> clicked = new List<GameObject>();

            protected override void OnClick(GameObject go)
            {
                clicked.Add(go);
            }
        }

        [Fact]
        public void AwakeBindsWidgetsByChildNameAndSendsButtonClicksToOnClick()
        {
            Lobby.ResetEngine();
            GameObject root = new GameObject("UI_Probe");
            root.AddComponent<UIPanel>();
            GameObject bg = new GameObject("bg");
            bg.transform.parent = root.transform;
            // close_btn sits under bg rather than under the root, so its binding shows that the
            // lookup reaches grandchildren.
            GameObject close = new GameObject("close_btn");
            close.transform.parent = bg.transform;
            close.AddComponent<UIButton>();
            close.AddComponent<BoxCollider>();
            GameObject title = new GameObject("lab_title");
            title.transform.parent = root.transform;
            title.AddComponent<UILabel>();
            GameObject icon = new GameObject("spr_icon");
            icon.transform.parent = root.transform;

            ProbePanel panel = root.AddComponent<ProbePanel>();

            Assert.Same(close.GetComponent<UIButton>(), panel.close_btn);
            Assert.Same(title.GetComponent<UILabel>(), panel.lab_title);
            Assert.Same(icon, panel.spr_icon);

            UICamera.Notify(close, "OnClick", null);
            // lab_title has no UIButton, so this click must leave clicked unchanged; the list ends
            // up holding close alone.
            UICamera.Notify(title, "OnClick", null);
            Assert.Equal(new[] { close }, panel.clicked);
        }
    }
}
