/*
 * Tests of the login paths from the program's start: each builds a server from world lines, runs
 * the player through a command script, then checks the text the script's `show` commands printed
 * and the users the server holds. StartServer is the shared setup, and every test disposes its
 * server through `using` once its checks are done.
 */
using System.Linq;
using GameServer;
using Xunit;

namespace Game.Tests
{
    /// <summary> The login jobs from the program's start, against the server stand-in on loopback. </summary>
    public class LoginTests
    {
        const string Login = "MyRoot/UI_Root/Camera_UI_Info/CenterAnchor/UI_Login/stretch/login/";
        const string AlertOk = "MyRoot/UI_Root/Camera_UI_Top/CenterAnchor/BY_AlertPanel/alert_confirm_btn";

        /// <summary> The server stand-in, started as `--world FILE` starts it with those lines. </summary>
        internal static Server StartServer(PlayerRun run, params string[] world)
        {
            Server server = new Server();
            // The world file goes in the run's own folder; with no lines given it is written
            // empty, so the server starts with no users.
            string file = System.IO.Path.Combine(run.m_dir, "world.txt");
            System.IO.File.WriteAllLines(file, world);
            // Loading comes before Start, so the users, bans and version rule are in place before
            // the server starts.
            World.Load(server, file);
            server.Start(run.AssetsDir);
            return server;
        }

        [Fact]
        public void GuestLoginEntersTheLobbyAsTheServersUser()
        {
            PlayerRun run = new PlayerRun().Obnenix().DevConfig("useGuest=true\nisUseLogout=true");
            using (Server server = StartServer(run))
            {
                string output = run.Run("wait 7", "click " + Login + "youkeBtn", "wait 5", "show", "quit");
                // Assert.Single both checks that the guest click made exactly one user and returns
                // it, so its id can be matched in the output.
                User user = Assert.Single(server.m_users.All());
                Assert.Contains("iUserID=" + user.m_iUserId, output);
                // The lobby authenticated with the id and token the login gave it.
                Assert.Contains("lab_Name: Guest", output);
            }
        }

        [Fact]
        public void ObnenixLoginAfterTheProfileAlertEntersTheLobby()
        {
            PlayerRun run = new PlayerRun().Obnenix();
            // The user comes from the world line with level 2, past the new player's first entry,
            // and 2345 gold that the top bar must show.
            using (Server server = StartServer(run, "user 10001 openid=10001 level=2 gold=2345"))
            {
                string output = run.Run("wait 7", "click " + Login + "obnenixBtn", "wait 1", "click " + AlertOk, "wait 3", "show", "quit");
                User user = Assert.Single(server.m_users.All());
                // The world line gives no name, so the nickname is set by the server when the user
                // logs in.
                Assert.Equal("Obnenix User", user.m_szNickName);
                Assert.Contains("lab_Gold: 2345", output);
            }
        }

        [Fact]
        public void LineAutoLoginWhileTheSessionIsValid()
        {
            PlayerRun run = new PlayerRun();
            using (Server server = StartServer(run))
            {
                // No click at all: the login happens by itself, and the later show must already
                // find the lobby.
                string output = run.Run("wait 10", "show", "quit");
                User user = Assert.Single(server.m_users.All());
                Assert.StartsWith("U", user.m_szOpenId);
                Assert.Contains("object God:\n", output);
            }
        }

        [Fact]
        public void RefusedVersionShowsTheServersReasonThroughTheAlert()
        {
            PlayerRun run = new PlayerRun();
            // The version rule makes the server refuse the program's version, so the alert carries
            // the server's reason instead of the lobby opening.
            using (Server server = StartServer(run, "version min=V2.1"))
            {
                string output = run.Run("wait 7", "show", "click " + AlertOk, "show", "quit");
                Assert.Contains("messageContent: This version is out of date. Please update the game.", output);
                Assert.DoesNotContain("object God:\n", output);
                // Confirming quits: the program ends, the second show never runs.
                Assert.Single(output.Split("object MyRoot:").Skip(1));
            }
        }

        [Fact]
        public void RefusedLoginsLockTheGuestLoginAfterFiveFailures()
        {
            PlayerRun run = new PlayerRun().Obnenix().DevConfig("useGuest=true");
            using (Server server = StartServer(run, "user 10005 guest", "ban 10005"))
            {
                // Five rounds of guest click, wait and alert confirm, then a sixth click after
                // them.
                string[] tries = Enumerable.Range(0, 5).SelectMany(i => new[] { "click " + Login + "youkeBtn", "wait 1.5", "click " + AlertOk }).ToArray();
                string output = run.Run(new[] { "wait 7" }.Concat(tries).Concat(new[] { "click " + Login + "youkeBtn", "wait 0.5", "show", "quit" }).ToArray());
                // Split gives one more piece than there are matches: six requests would give seven
                // pieces, so Length - 1 == 5 shows that the sixth click sent nothing.
                Assert.Equal(5, output.Split("发送登录大厅请求").Length - 1);
                Assert.Contains("messageContent: 登录失败次数过多", output);
            }
        }
    
        [Fact]
        public void StandAloneLoginEntersTheLobbyWithTheTypedUser()
        {
            PlayerRun run = new PlayerRun().Args("--scene", "BY_TempLogin");
            using (Server server = StartServer(run, "user 10042 token=abc level=2 gold=4321"))
            {
                // Find returns the user the world line made with token abc, so the script types
                // exactly that id and token.
                string output = run.Run(Lobby.Script(server.m_users.Find(10042, "abc"), "show"));
                Assert.Contains("object God:\n", output);
                Assert.Contains("lab_Gold: 4321", output);
            }
        }

        [Fact]
        public void BackToLoginFromTheLobbySettingsReloadsTheLoginSceneAndLogsInAgain()
        {
            PlayerRun run = new PlayerRun().Obnenix();
            using (Server server = StartServer(run, "user 10001 openid=10001 level=2"))
            {
                string output = run.Run("wait 7", "click " + Login + "obnenixBtn", "wait 1", "click " + AlertOk, "wait 6",
                    "click MyRoot/UI_Root/Camera_UI_Bg/TopAnchor/UI_Lb_Top/btn_Setting", "wait 0.5",
                    "click MyRoot/UI_Root/Camera_UI_Bg/TopAnchor/UI_Lb_Top3/btn_BackLogin", "wait 6", "show",
                    "click " + Login + "obnenixBtn", "wait 8", "show", "quit");
                // The last login click marks the second login; the first back click marks the
                // return to the login scene.
                int again = output.LastIndexOf("UI_Login_ObneNix OnClick() go=obnenixBtn");
                int back = output.IndexOf("UI_Lb_Top3 OnClick() go = btn_BackLogin");
                // If either text is absent, IndexOf returns -1 and Substring throws, failing the
                // test.
                string after = output.Substring(back, again - back);
                Assert.Contains("CenterAnchor/UI_Login\n", after);
                // Between the back click and the second login, the lobby's top bar must be gone.
                Assert.DoesNotContain("TopAnchor/UI_Lb_Top\n", after);
                Assert.DoesNotContain("object God:\n", after);
                // Logging in again, the activity pictures are counted from 0, so the loading screen goes.
                string relogged = output.Substring(again);
                Assert.Contains("object God:\n", relogged);
                Assert.DoesNotContain("object UILoadRoot:", relogged);
            }
        }
    }
}
