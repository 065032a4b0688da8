using Xunit;

namespace Game.Tests
{
    public class LogoToLoginTests
    {
        [Fact]
        public void LogoSwitchesAfterTwoSecondsThenTheLoginSceneStarts()
        {
            string output = PlayerRun.Run(new[] { "wait 1", "show", "wait 1.5", "quit" });
            int logo = output.IndexOf("GameLogo_Root_KK isLoading=False");
            Assert.True(logo >= 0, output);
            Assert.Contains("BY_SceneMainScript", output.Substring(logo));
        }
    }
}
