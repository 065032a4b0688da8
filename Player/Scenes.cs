// The scenes: Unity scenes are not written; each builder creates the root objects that scene holds,
// with their scripts and the fields the scene would have set, as the Unity player loads them.
using UnityEngine;
using Happy_BuYu.Lobby;
using Happy_BuYu.Game;
using System.Collections.Generic;

namespace Player
{
    public static class Scenes
    {
        public const string Logo = "BY_Login_Facebook";

        public static void Register()
        {
            EngineHost.RegisterScene(Logo, BuildLogo);
            // The lobby's main script sits on the God object, as the login's does: the island
            // lobby (BY_LbIslandMediator) adds its panel to GameObject.Find("God").
            EngineHost.RegisterScene("BY_Lobby", () => BuildMain<BY_LobbyMain>("God"));
            EngineHost.RegisterScene("BY_Game", BuildGame);
            EngineHost.RegisterScene("BY_TempLogin", BuildTempLogin);
            EngineHost.RegisterScene("CVRoot", BuildViewer);
            EngineHost.RegisterScene("Demo", BuildDemo);
        }

        /// <summary> Logo scene: the God object with the logo splash script and its two logos, and a camera. </summary>
        static void BuildLogo()
        {
            AddCamera();
            GameObject god = new GameObject("God");
            god.SetActive(false);
            GameObject kakaogame = Child(god, "kakaogame");
            GameObject brilevan = Child(god, "brilevan");
            GameLogo_Root_KK root = god.AddComponent<GameLogo_Root_KK>();
            root.God = god;
            root.kakaogame = kakaogame;
            root.brilevan = brilevan;
            god.SetActive(true);
        }

        /// <summary>
        /// The developer's stand-alone login: the config loader starts first and, once the config
        /// is loaded, activates the object holding the stand-alone login.
        /// </summary>
        static void BuildTempLogin()
        {
            AddCamera();
            GameObject login = new GameObject("BY_TempLogin");
            login.SetActive(false);
            login.AddComponent<BY_TempLogin>();
            GameObject conf = new GameObject("BY_LoadNetConf");
            conf.SetActive(false);
            conf.AddComponent<BY_LoadNetConf>().startGo = login;
            conf.SetActive(true);
        }

        /// <summary>
        /// The fish model viewer (a tool scene): the main camera orbiting the origin, the role root
        /// the fish are put under, and CVRoot with its role list (the baked-mesh fish models), the
        /// first one selected, and its UI: the prev/next fish and action buttons and the fish,
        /// action and animation-type labels.
        /// </summary>
        static void BuildViewer()
        {
            GameObject cam = new GameObject("Main Camera");
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            cam.AddComponent<CAMViewer>();
            new GameObject("role");
            GameObject ui = new GameObject("UI");
            ui.AddComponent<UIPanel>();
            foreach (string name in new[] { "btnPreFish", "btnNextFish", "btnPreAct", "btnNextAct" })
            {
                Child(ui, name).AddComponent<UIButton>();
            }
            foreach (string name in new[] { "label_fish", "label_act", "label_aniType" })
            {
                Child(ui, name).AddComponent<UILabel>();
            }
            GameObject root = new GameObject("CVRoot");
            root.SetActive(false);
            CVRoot cv = root.AddComponent<CVRoot>();
            cv._RoleList = new List<string> { "4", "5" };
            cv._roleSel = 0;
            cv.uiGO = ui;
            root.SetActive(true);
        }

        /// <summary> The account SDK's test screen (a tool scene): Demo, beside the SDK's pump and a camera. </summary>
        static void BuildDemo()
        {
            AddCamera();
            new GameObject("Demo").AddComponent<Demo>();
            new GameObject("MsgProcessor").AddComponent<LGCoreLite.MsgProcessor>();
        }

        /// <summary>
        /// The fishing room: the cameras the game looks up by name (the main one, which the game
        /// reaches as Camera.main and places itself, the views of the level's layers and the boss,
        /// and the gun camera over the guns), beside the root holding the scene's main script.
        /// </summary>
        static void BuildGame()
        {
            foreach (string name in new[] { "FishMainCamera", "FishThreeCamera", "FishFourCamera", "FishFiveCamera", "FishBossCamera", "FishGunCamera" })
            {
                GameObject cam = new GameObject(name);
                Camera camera = cam.AddComponent<Camera>();
                if (name == "FishMainCamera")
                {
                    cam.tag = "MainCamera";
                }
                else if (name == "FishGunCamera")
                {
                    // Looks straight down on the table, the near guns at the bottom of the screen.
                    cam.transform.position = new Vector3(0, -90, 0);
                    cam.transform.rotation = Quaternion.Euler(new Vector3(90, 0, 0));
                    camera.orthographic = true;
                    camera.orthographicSize = 6;
                }
            }
            new GameObject("BY_Game").AddComponent<BY_GameMain>();
        }

        /// <summary> A scene whose root holds one main script, beside a camera. </summary>
        static void BuildMain<T>(string name) where T : Component
        {
            AddCamera();
            GameObject main = new GameObject(name);
            main.AddComponent<T>();
        }

        static void AddCamera()
        {
            GameObject cam = new GameObject("Main Camera");
            cam.AddComponent<Camera>();
        }

        static GameObject Child(GameObject parent, string name)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent.transform;
            return go;
        }
    }
}
