/*
 * Runs the game for one second and then five more, showing the scene each time, and checks that
 * the God object's two logo names appear in order and that the login panel then reports its
 * version check.
 */
using Xunit;

namespace Game.Tests
{
    public class LogoToLoginTests
    {
        [Fact]
        public void LogoSwitchesAfterTwoSecondsThenTheLoginPanelShowsItsText()
        {
            string output = new PlayerRun().Run("wait 1", "show", "wait 5", "show", "quit");
            int first = output.IndexOf("object God: kakaogame");
            int second = output.IndexOf("object God: brilevan");
            Assert.True(first >= 0 && second > first, output);
            Assert.Contains("CenterAnchor/UI_Login\n  info: Checking version...", output.Substring(second));
        }
    }
}
