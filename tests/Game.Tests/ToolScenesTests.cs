/*
 * Starts the player at each of two tool scenes through --scene and checks the dumps after button
 * presses. It cuts the output on the panel or object header, so there is one piece per "show" plus
 * the leading text.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary> The two tool scenes, each started with --scene: the fish model viewer and the account SDK demo. </summary>
    public class ToolScenesTests
    {
        [Fact]
        public void ViewerSwitchesFishAndActionAndItsLabelsFollow()
        {
            string output = new PlayerRun().Args("--scene", "CVRoot").Run(
                "wait 0.5", "show", "click UI/btnNextFish", "show",
                "click UI/btnPreFish", "click UI/btnNextAct", "show", "quit");
            // Three shows give four pieces: the text before the first dump, then one per show.
            string[] shows = output.Split("panel UI\n");
            Assert.True(shows.Length == 4, output);
            // The viewer starts at the first of two fish and the first of two actions; switching
            // fish keeps the action, and switching action keeps the fish.
            Assert.Contains("label_fish: 当前鱼：4 (1/2)\n  label_act: 当前动作：swim (1/2)\n  label_aniType: 动作控制：网格数据", shows[1]);
            Assert.Contains("label_fish: 当前鱼：5 (2/2)\n  label_act: 当前动作：swim (1/2)", shows[2]);
            Assert.Contains("label_fish: 当前鱼：4 (1/2)\n  label_act: 当前动作：dead (2/2)", shows[3]);
        }

        [Fact]
        public void DemoButtonsLogEachAnswerOfTheSdkAndClearEmptiesTheLog()
        {
            string output = new PlayerRun().Args("--scene", "Demo").Run(
                "wait 0.2", "press Init", "press Login", "wait 0.2", "press Get User Profile",
                "press Get User Friends", "wait 0.2", "press Delete Auth Info", "press Get User Profile",
                "wait 0.2", "show", "press Clear", "show", "quit");
            // Two shows give three pieces; after Clear, the second dump no longer has the label.
            string[] shows = output.Split("object Demo:");
            Assert.True(shows.Length == 3, output);
            Assert.Contains("gui Demo\n  label: ", shows[1]);
            // The log holds escaped "\n" sequences, so the expected strings use a literal
            // backslash. After the auth info is deleted, the profile request fails with the error
            // code.
            foreach (string answer in new[] { "LGCoreLiteAPI Initialization Success", "OnLoginResult: [LGCLoginStateLoggedIn]",
                "getUserProfile callback: True", "getUserFriends callback: True\\n\\n[1, 20, 2]", "LINE Friend 2", "Delete Auth Info",
                "getUserProfile callback: False\\n\\nError[EC_NOT_EXIST_ACCESS_TOKEN]" })
            {
                Assert.Contains(answer, shows[1]);
            }
            Assert.DoesNotContain("gui Demo", shows[2]);
        }
    }
}
