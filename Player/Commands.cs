// The player's screen and touch: typed commands, one a line (click, type, touch, key, press, wait, show, quit).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine;

namespace Player
{
    public class Commands
    {
        private readonly TextWriter m_out;

        /// <summary> When set, frames are paced to the wall clock, as a real player runs them. </summary>
        public bool m_bRealTime = true;

        /// <summary> Set once the program quits (the quit command, or a script's Application.Quit): no frame or command runs after it. </summary>
        public bool m_bQuit;

        public Commands(TextWriter output)
        {
            m_out = output;
        }

        /// <summary> Runs one command line; unknown or malformed lines are reported, not fatal. </summary>
        public void Run(string line)
        {
            line = line.Trim();
            if (m_bQuit || line.Length == 0 || line.StartsWith("#"))
            {
                return;
            }
            string[] parts = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            switch (parts[0])
            {
                case "click":
                    Click(Arg(parts, 1));
                    break;
                case "type":
                    TypeText(Arg(parts, 1), parts.Length > 2 ? parts[2] : string.Empty);
                    break;
                case "key":
                    EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), Arg(parts, 1), true));
                    Wait(EngineHost.FrameStep);
                    break;
                case "touch":
                    Touch(parts.Length > 2 ? (parts[1] + " " + parts[2]).Split(' ') : parts);
                    break;
                case "press":
                    // An OnGUI button of the last frame, by its text (which may hold spaces).
                    string button = line.Substring(parts[0].Length).Trim();
                    if (!EngineHost.PressButton(button))
                    {
                        throw new ArgumentException("no GUI button drawn: " + button);
                    }
                    Wait(EngineHost.FrameStep);
                    break;
                case "wait":
                    Wait(float.Parse(Arg(parts, 1), CultureInfo.InvariantCulture));
                    break;
                case "show":
                    m_out.Write(Show());
                    break;
                case "quit":
                    Quit();
                    break;
                default:
                    m_out.WriteLine("unknown command: " + line);
                    break;
            }
        }

        static string Arg(string[] parts, int i)
        {
            if (parts.Length <= i)
            {
                throw new ArgumentException("missing argument to " + parts[0]);
            }
            return parts[i];
        }

        /// <summary> The scripts get OnApplicationQuit and PlayerPrefs are saved, as Unity's player quits. </summary>
        public void Quit()
        {
            if (!m_bQuit)
            {
                m_bQuit = true;
                EngineHost.Quit();
            }
        }

        /// <summary> Runs frames until the virtual clock has advanced by the given seconds, or the game asks to quit. </summary>
        public void Wait(float seconds)
        {
            if (m_bQuit)
            {
                return;
            }
            float startTime = Time.realtimeSinceStartup;
            float end = startTime + seconds - EngineHost.FrameStep / 2;
            DateTime start = DateTime.UtcNow;
            do
            {
                EngineHost.Frame();
                if (EngineHost.QuitRequested)
                {
                    // The frame that asked is the last one.
                    Quit();
                    return;
                }
                if (m_bRealTime)
                {
                    double ahead = (Time.realtimeSinceStartup - startTime) - (DateTime.UtcNow - start).TotalSeconds;
                    if (ahead > 0)
                    {
                        Thread.Sleep(TimeSpan.FromSeconds(ahead));
                    }
                }
            } while (Time.realtimeSinceStartup < end);
        }

        /// <summary> An NGUI touch on the object at that scene path: press, release, click; then a frame. </summary>
        public void Click(string path)
        {
            GameObject go = Find(path);
            UICamera.Notify(go, "OnPress", true);
            UICamera.Notify(go, "OnPress", false);
            UICamera.Notify(go, "OnClick", null);
            Wait(EngineHost.FrameStep);
        }

        /// <summary>
        /// `touch X Y SECONDS [X2 Y2]`: the pointer held down at that screen point for that long,
        /// then released there, or (a swipe) at the second point.
        /// </summary>
        public void Touch(string[] args)
        {
            if (args.Length < 3)
            {
                throw new ArgumentException("touch X Y SECONDS [X2 Y2]");
            }
            Vector3 point = new Vector3(float.Parse(args[0], CultureInfo.InvariantCulture), float.Parse(args[1], CultureInfo.InvariantCulture), 0f);
            Vector3 to = point;
            if (args.Length >= 5)
            {
                to = new Vector3(float.Parse(args[3], CultureInfo.InvariantCulture), float.Parse(args[4], CultureInfo.InvariantCulture), 0f);
            }
            // The pointer moves from the first point to the second during the hold, a step a frame.
            int frames = Math.Max(1, (int)Math.Round(float.Parse(args[2], CultureInfo.InvariantCulture) / EngineHost.FrameStep));
            for (int i = 0; i < frames; i++)
            {
                EngineHost.Pointer(Vector3.Lerp(point, to, (float)i / frames), true);
                Wait(EngineHost.FrameStep);
            }
            EngineHost.Pointer(to, false);
            Wait(EngineHost.FrameStep);
        }

        public void TypeText(string path, string text)
        {
            UIInput input = Find(path).GetComponent<UIInput>();
            if (input == null)
            {
                throw new ArgumentException("no UIInput at " + path);
            }
            input.value = text;
            Wait(EngineHost.FrameStep);
        }

        /// <summary> Finds an active object by its scene path from a root object ("Root/child/…"). </summary>
        public static GameObject Find(string path)
        {
            string[] names = path.Split('/');
            foreach (GameObject root in EngineHost.RootObjects())
            {
                if (root.name != names[0] || !root.activeInHierarchy)
                {
                    continue;
                }
                Transform t = root.transform;
                for (int i = 1; i < names.Length && t != null; i++)
                {
                    t = Step(t, names[i]);
                }
                if (t != null && t.gameObject.activeInHierarchy)
                {
                    return t.gameObject;
                }
            }
            throw new ArgumentException("no active object at " + path);
        }

        /// <summary> One step of a path: the child of that name, or with NAME#N the Nth active child of that name (from 0, in child order). </summary>
        static Transform Step(Transform parent, string step)
        {
            int hash = step.LastIndexOf('#');
            if (hash < 0)
            {
                return parent.Find(step);
            }
            string name = step.Substring(0, hash);
            int n = int.Parse(step.Substring(hash + 1));
            foreach (Transform child in parent)
            {
                if (child.name == name && child.gameObject.activeSelf && n-- == 0)
                {
                    return child;
                }
            }
            return null;
        }

        /// <summary> Every active root object with its active children, then every active panel, by scene path, with the text of its active labels. </summary>
        public static string Show()
        {
            StringBuilder sb = new StringBuilder();
            foreach (GameObject root in EngineHost.RootObjects())
            {
                if (!root.activeInHierarchy)
                {
                    continue;
                }
                sb.Append("object ").Append(root.name).Append(':');
                foreach (Transform child in root.transform)
                {
                    if (child.gameObject.activeSelf)
                    {
                        sb.Append(' ').Append(child.name);
                    }
                }
                sb.Append('\n');
                foreach (UIPanel panel in root.GetComponentsInChildren<UIPanel>())
                {
                    sb.Append("panel ").Append(PathOf(panel.transform)).Append('\n');
                    foreach (UILabel label in panel.GetComponentsInChildren<UILabel>())
                    {
                        if (PanelOf(label.transform) == panel && label.gameObject.activeInHierarchy && !string.IsNullOrEmpty(label.text))
                        {
                            sb.Append("  ").Append(label.name).Append(": ").Append(label.text.Replace("\n", "\\n")).Append('\n');
                        }
                    }
                }
            }
            // The labels OnGUI drew in the last frame, under the object of the script that drew them.
            GameObject drawer = null;
            foreach (KeyValuePair<GameObject, string> label in EngineHost.GuiLabels())
            {
                if (label.Key != drawer)
                {
                    drawer = label.Key;
                    sb.Append("gui ").Append(PathOf(drawer.transform)).Append('\n');
                }
                sb.Append("  label: ").Append(label.Value.Replace("\n", "\\n")).Append('\n');
            }
            return sb.ToString();
        }

        static UIPanel PanelOf(Transform t)
        {
            for (; t != null; t = t.parent)
            {
                UIPanel panel = t.GetComponent<UIPanel>();
                if (panel != null)
                {
                    return panel;
                }
            }
            return null;
        }

        public static string PathOf(Transform t)
        {
            string path = t.name;
            while (t.parent != null)
            {
                t = t.parent;
                path = t.name + "/" + path;
            }
            return path;
        }
    }
}
