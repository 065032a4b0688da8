// The scenes: Unity scenes are not written; each builder creates the root objects that scene holds,
// with their scripts and the fields the scene would have set, as the Unity player loads them.
using UnityEngine;
using Happy_BuYu.Lobby;
using Happy_BuYu.Game;

namespace Player
{
    public static class Scenes
    {
        public const string Logo = "BY_Login_Facebook";

        public static void Register()
        {
            EngineHost.RegisterScene(Logo, BuildLogo);
            EngineHost.RegisterScene("BY_Lobby", () => BuildMain<BY_LobbyMain>("BY_Lobby"));
            EngineHost.RegisterScene("BY_Game", () => BuildMain<BY_GameMain>("BY_Game"));
            EngineHost.RegisterScene("BY_TempLogin", BuildTempLogin);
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
