using UnityEngine;
using Xunit;

namespace Tests
{
    public class ComposeGameMenuTests : Game
    {
        [Theory]
        [InlineData("EnterEightNoteGameBtn", "UIScene")]
        [InlineData("EnterSixCornerGameBtn", "BallJumpScene")]
        [InlineData("EnterSpinJumpGameBtn", "SpinJumpChooseScene")]
        [InlineData("EnterKnifeGameBtn", "KnifeHitGameScene")]
        [InlineData("EnterJumpGameBtn", "JumpGame")]
        public void EachGameButtonLoadsThatGamesScene(string button, string scene)
        {
            Engine.RegisterScene(scene, () => new GameObject("Loaded"));
            Load("ComposeGameMenu");
            Do("click Canvas/" + button);
            Assert.Equal(scene, Engine.currentScene);
            Assert.NotNull(GameObject.Find("Loaded"));
        }

        [Fact]
        public void BallVsCubeOnlyTurnsTheScreen()
        {
            Load("ComposeGameMenu");
            Screen.orientation = ScreenOrientation.LandscapeLeft;
            Do("click Canvas/EnterBallVsCubeGameBtn");
            Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
            Assert.Equal("ComposeGameMenu", Engine.currentScene);
        }

        [Theory]
        [InlineData("click Canvas/QuitGame")]
        [InlineData("key Escape")]
        public void QuitAndTheBackKeyQuit(string command)
        {
            Load("ComposeGameMenu");
            Do(command);
            Assert.True(Engine.quitRequested);
        }
    }
}
