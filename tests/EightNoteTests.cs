using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class EightNoteTests : Game
    {
        const string Panel = "UISceneMgr/StartPanel/";
        const string Shop = "ShopMgr/ShopPanel/";

        // 脚本的静态状态在 Unity 里活过整个进程: 每个测试从刚启动的游戏开始
        public EightNoteTests()
        {
            typeof(UISceneMgr).GetField("isShow", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            GlobalData.gameMode = GameModel.LEVEL;
            GlobalData.curLevel = GlobalData.isBafenFirst = GlobalData.shield = GlobalData.health = GlobalData.reviveTimes = 0;
            Singleton<GameEvent>.DestroyInstance();
        }

        static void Title()
        {
            Load("UIScene");
            Do("wait 3");
        }

        static bool Locked(int level) => GameObject.Find(Panel + "Level_" + level + "/Lock").GetComponent<Renderer>().enabled;

        [Fact]
        public void TheHintFadesThenTheStartPanelShowsLevelOneOpen()
        {
            Load("UIScene");
            Assert.Null(GameObject.Find("UISceneMgr/StartPanel"));
            Do("wait 1");
            Assert.Equal("UISceneMgr/HintBG/HintSprite  [sprite hint]", Do("show UISceneMgr/HintBG/HintSprite"));
            Do("wait 4");
            Assert.Null(GameObject.Find("UISceneMgr/HintBG"));
            string shown = Do("show UISceneMgr/StartPanel");
            Assert.Contains("Level_1/Lock  [sprite lock, not drawn]", shown);
            Assert.Contains("Level_2/Lock  [sprite lock]\n", shown);
            Assert.Contains("Level_3/Lock  [sprite lock]\n", shown);
            Assert.DoesNotContain("RankBtn", shown);
        }

        [Theory]
        [InlineData("Level_1", "selecEnterPanel/SkipBtn", GameModel.LEVEL)]
        [InlineData("Level_1", "selecEnterPanel/EnterBtn", GameModel.LEVEL)]
        [InlineData("EndlessBtn", null, GameModel.ENDLESS)]
        public void ALevelOrTheEndlessRunLoadsTheGame(string button, string then, GameModel mode)
        {
            Engine.RegisterScene("GameScene", () => new GameObject("Loaded"));
            Title();
            Do("click " + Panel + button);
            if (then != null)
            {
                Assert.NotNull(GameObject.Find(Panel + "selecEnterPanel"));
                Do("click " + Panel + then);
            }
            Do("wait 1.1");
            Assert.Equal("GameScene", Engine.currentScene);
            Assert.Equal(mode, GlobalData.gameMode);
            Assert.Equal(0, GlobalData.shield + GlobalData.health);
        }

        [Fact]
        public void ALockedLevelStaysLocked()
        {
            Title();
            Do("click " + Panel + "Level_2");
            Do("wait 2");
            Assert.Equal("UIScene", Engine.currentScene);
            Assert.Null(GameObject.Find(Panel + "selecEnterPanel"));
            Assert.True(Locked(2));
        }

        [Fact]
        public void TheShopAnswersUnpaidAndBackClosesIt()
        {
            Title();
            Do("click " + Panel + "ShopBtn");
            for (int i = 0; i < 4; i++)
            {
                Do("click " + Shop + "Item_" + i);
                Assert.Equal("BuyFail", GameObject.Find(Shop + "BuyResultPanel/BuyResult").GetComponent<tk2dSprite>().CurrentSpriteName);
                Do("click " + Shop + "BuyResultPanel/ConfirmBtn");
            }
            Assert.True(Locked(2) && Locked(3));
            Assert.Equal(1, PlayerPrefs.GetInt("ReviveTimes", 1));
            Do("click " + Shop + "BackBtn");
            Assert.Null(GameObject.Find("ShopMgr/ShopPanel"));
        }

        [Fact]
        public void ShareHandsTheSavedIconToTheSdk()
        {
            Title();
            Do("click " + Panel + "ShareBtn");
            string icon = Application.persistentDataPath + "/ShareIcon9527.jpg";
            Assert.True(File.Exists(icon));
            Assert.Contains(Engine.log, line => line.StartsWith("Share: 八分音符酱 | ") && line.Contains(icon));
        }

        [Theory]
        [InlineData("click " + Panel + "QuitBtn")]
        [InlineData("key Escape")]
        public void QuitAndTheBackKeyQuit(string command)
        {
            Title();
            Do(command);
            Assert.True(Engine.quitRequested);
        }

        [Theory]
        [InlineData(new[] { 2 }, 2, false, true)]
        [InlineData(new[] { 3, 2 }, 3, true, false)]
        [InlineData(new[] { 1 }, 1, true, true)]
        public void SetUnlockOnlyRaisesTheUnlockedLevel(int[] calls, int unlockNum, bool lock2, bool lock3)
        {
            Title();
            foreach (int n in calls) UISceneMgr.SetUnlock(n);
            Assert.Equal(unlockNum, PlayerPrefs.GetInt("UnLockNum", 1));
            Assert.Equal(new[] { false, lock2, lock3 }, new[] { Locked(1), Locked(2), Locked(3) });
        }

        [Theory]
        [InlineData(new[] { 10 }, 10)]
        [InlineData(new[] { int.MaxValue, 10 }, int.MaxValue)]
        [InlineData(new[] { 0 }, 1)]
        public void SetReviveTimesOnlyRaises(int[] calls, int times)
        {
            foreach (int n in calls) UISceneMgr.SetReviveTimes(n);
            Assert.Equal(times, GlobalData.reviveTimes);
        }

        [Theory]
        [InlineData(0, "UnLockNum", 2)]
        [InlineData(1, "UnLockNum", 3)]
        [InlineData(2, "ReviveTimes", 10)]
        [InlineData(3, "ReviveTimes", int.MaxValue)]
        public void APaidItemIsMarkedBoughtAndGrantsItsGoods(int item, string pref, int value)
        {
            Title();
            TJIap.testPaid = true;
            Do("click " + Panel + "ShopBtn");
            Do("click " + Shop + "Item_" + item);
            Assert.Equal("BuySuccess", GameObject.Find(Shop + "BuyResultPanel/BuyResult").GetComponent<tk2dSprite>().CurrentSpriteName);
            Assert.Equal("HasBuy", GameObject.Find(Shop + "Item_" + item + "/Unit").GetComponent<tk2dSprite>().CurrentSpriteName);
            Assert.Equal(1, PlayerPrefs.GetInt("hasBuy" + item));
            Assert.Equal(value, PlayerPrefs.GetInt(pref));
        }

        [Theory]
        [InlineData(null, "ShieldNum")]
        [InlineData("HealthBtn", "HealthNum")]
        public void AWatchedAdGrantsTheChosenBonus(string choice, string pref)
        {
            Engine.RegisterScene("GameScene", () => new GameObject("Loaded"));
            Title();
            TJAds.testGrant = true;
            Do("click " + Panel + "Level_1");
            if (choice != null) Do("click " + Panel + "selecEnterPanel/" + choice);
            Do("click " + Panel + "selecEnterPanel/EnterBtn");
            Do("wait 1.1");
            Assert.Equal(1, PlayerPrefs.GetInt(pref));
            Assert.Equal(1, GlobalData.shield + GlobalData.health);
            Assert.Equal("GameScene", Engine.currentScene);
        }
    }
}
