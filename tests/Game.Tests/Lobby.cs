using System.Linq;
using GameServer;

namespace Game.Tests
{
    /// <summary>
    /// Quick way into the lobby for the lobby jobs' tests: the program starts in the developer's
    /// stand-alone login scene and enters as a user the server stand-in already knows.
    /// </summary>
    public static class Lobby
    {
        public const string Top = "MyRoot/UI_Root/Camera_UI_Bg/TopAnchor/";
        public const string Bottom = "MyRoot/UI_Root/Camera_UI_Bg/BottomAnchor/";
        public const string Info = "MyRoot/UI_Root/Camera_UI_Info/CenterAnchor/";
        public const string AlertOk = "MyRoot/UI_Root/Camera_UI_Top/CenterAnchor/BY_AlertPanel/alert_confirm_btn";

        /// <summary>
        /// The engine's world made empty. A lobby an earlier run left in this process is logged out
        /// of first, as switching accounts does, while its objects still stand.
        /// </summary>
        public static void ResetEngine()
        {
            if (BY_AlertPanel.m_instance != null)
            {
                Happy_BuYu.GlobalVO.BY_GlobalData.Clear();
            }
            UnityEngine.EngineHost.Reset();
        }

        /// <summary> A run in the stand-alone login scene, its server started on loopback. </summary>
        public static PlayerRun Run(out Server server)
        {
            PlayerRun run = new PlayerRun().Args("--scene", "BY_TempLogin");
            server = new Server();
            server.Start(run.AssetsDir);
            return run;
        }

        /// <summary>
        /// A guest the server knows, logged in (it has a token), past the new player's first
        /// entry (level 2): no sailing gift takes the place of the login pop-ups.
        /// </summary>
        public static User NewUser(Server server)
        {
            User user = server.m_users.Login(3, string.Empty, 0);
            user.m_iLevel = 2;
            return user;
        }

        /// <summary> The script: enter the lobby as the user, then the given commands, then quit. </summary>
        public static string[] Script(User user, params string[] then)
        {
            return new[]
            {
                "wait 1",
                "type BY_Standalone(Clone)/idInput " + user.m_iUserId,
                "type BY_Standalone(Clone)/tokenInput " + user.m_szToken,
                "click BY_Standalone(Clone)/starButton",
                "wait 5",
            }.Concat(then).Concat(new[] { "quit" }).ToArray();
        }

        /// <summary> What each `show` printed, from the first on (index 1). </summary>
        public static string[] Shows(string output)
        {
            return output.Split("object MyRoot:");
        }

        /// <summary> Whether an active object stands at that scene path (in this process). </summary>
        public static bool IsShown(string path)
        {
            try
            {
                Player.Commands.Find(path);
                return true;
            }
            catch (System.ArgumentException)
            {
                return false;
            }
        }
    }
}
