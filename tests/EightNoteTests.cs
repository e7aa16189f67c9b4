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
            Microphone.level = 0;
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
        [InlineData(new[] { 3, 2 }, 3, false, false)]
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

        // 从标题进入游戏: 第一关 (跳过奖励) 或无尽模式
        static HeroCtrl Play(string button = "Level_1", float x = 0)
        {
            Title();
            Do("click " + Panel + button);
            if (button != "EndlessBtn") Do("click " + Panel + "selecEnterPanel/SkipBtn");
            Do("wait 1.2");
            HeroCtrl.instance.transform.position = new Vector3(x, 0.3f, 0);
            return HeroCtrl.instance;
        }

        static Vector3 Pos => HeroCtrl.instance.transform.position;

        // 走一段时间, 返回到达的最高点
        static float Run(float seconds)
        {
            float top = Pos.y;
            for (int i = 0; i < seconds * 60; i++)
            {
                Engine.Step();
                top = Mathf.Max(top, Pos.y);
            }
            return top;
        }

        [Theory]
        [InlineData("Level_1")]
        [InlineData("EndlessBtn")]
        public void SilenceStandsSpeakingWalksLouderJumps(string button)
        {
            Play(button);
            Run(1);
            Assert.Equal(0, Pos.x, 2);
            Do("mic 0.1");
            Assert.True(Run(1) < 0.35f);
            Assert.True(Pos.x > 0.5f);
            Assert.True(Mathf.Abs(Pos.x - Camera.main.transform.position.x) < 0.05f);
            Do("mic 0.5");
            Assert.True(Run(0.5f) > 0.6f);
            string shown = GameObject.Find("UI/Time/TimeText").GetComponent<TextMesh>().text;
            Assert.Equal(": " + (button == "EndlessBtn" ? TimeCtrl.instance.distance.ToString("0.00") : TimeCtrl.instance.time.ToString("0.000")), shown);
            if (button == "Level_1") Assert.True(TimeCtrl.instance.time > 2.4f);
        }

        // 灵敏度滑动条: 同样的声音, 调低站着不动, 调高就走; 存下来, 下一关还是它
        [Fact]
        public void TheSensitivityBarMakesTheSameVoiceStandOrWalkAndIsKept()
        {
            Play();
            Do("mic 0.06");
            Do("type UI/Sensitivity 0");
            Run(1);
            Assert.Equal(0, Pos.x, 2);
            Do("type UI/Sensitivity 1");
            Run(1);
            Assert.True(Pos.x > 0.1f);
            Assert.Equal(1f, PlayerPrefs.GetFloat("lingmin"));
            Play();
            Assert.Equal(1f, HeroCtrl.instance.bar.Value);
        }

        [Theory]
        [InlineData(1, 1, 2, "UnLockNum2")]
        [InlineData(2, 2, 3, "UnLockNum3")]
        [InlineData(3, 3, 4, null)]
        [InlineData(1, 3, 3, "UnLockNum2")]
        public void FinishingShowsTheTimeAndUnlocksTheNextLevel(int level, int before, int after, string opens)
        {
            PlayerPrefs.SetInt("UnLockNum", before);
            PlayerPrefs.SetInt("UnLockNum" + level, 1);
            Play("Level_" + level, 30);
            Do("mic 0.1");
            Do("wait 2");
            Assert.Equal(TimeCtrl.instance.time.ToString("0.00"), GameObject.Find("UI/GamePanelMgr/OverPanel/FinishObj/FinishTimeText").GetComponent<TextMesh>().text);
            Assert.Equal(after, PlayerPrefs.GetInt("UnLockNum"));
            if (opens != null) Assert.Equal(1, PlayerPrefs.GetInt(opens));
            Assert.Contains("Authenticate : False", Engine.log);
        }

        const string Revive = "UI/GamePanelMgr/RevivePanel/";

        [Theory]
        [InlineData("Level_1", 4, "die", "1")]
        [InlineData("Level_1", 9, "monster", "1")]
        [InlineData("EndlessBtn", 0, "die", "3")]
        public void DeathOffersARevivalThenTheOverPanel(string button, float x, string cause, string chances)
        {
            Play(button, x);
            Do("mic 0.1");
            Do("wait 4");
            Assert.Contains("~~~~~~~~~~~~~~~~~~~~~~~~~~" + cause, Engine.log);
            Assert.Equal(chances, GameObject.Find(Revive + "ReviveTimesText").GetComponent<TextMesh>().text);
            Do("click " + Revive + "WatchAdBtn");
            Assert.Equal(1, GameObject.Find(Revive + "NoAdText").GetComponent<TextMesh>().color.a);
            Do("click " + Revive + "CloseBtn");
            Do("wait 0.5");
            string progress = button == "EndlessBtn" ? TimeCtrl.instance.distance.ToString("0.00") : TimeCtrl.instance.progress + "%";
            Assert.Equal(progress, GameObject.Find("UI/GamePanelMgr/GameCanvas/OverObj/ProgressText").GetComponent<TextMesh>().text);
        }

        [Fact]
        public void AGrantedAdRevivesAtTheLastPointBehind()
        {
            Play("Level_1", 13);
            Do("mic 0.1");
            Do("wait 3");
            TJAds.testGrant = true;
            Do("click " + Revive + "WatchAdBtn");
            Assert.Equal(7.5f, Pos.x, 1);
            Assert.Equal(0.5f, Pos.y, 1);
            Assert.Null(GameObject.Find("UI/GamePanelMgr/RevivePanel"));
            Assert.Equal(1, Time.timeScale);
            Do("wait 1");
            Assert.True(Pos.x > 7.6f);
        }

        // 走进第一个缺口, 不复活
        static void Over()
        {
            HeroCtrl.instance.transform.position = new Vector3(4, 0.3f, 0);
            Do("mic 0.1");
            Do("wait 4");
            Do("click " + Revive + "CloseBtn");
            Do("wait 0.5");
        }

        [Theory]
        [InlineData(true, "UI/GamePanelMgr/GameCanvas/OverObj/RestartBtn", "GameScene")]
        [InlineData(true, "UI/GamePanelMgr/GameCanvas/OverObj/BackBtn", "UIScene")]
        [InlineData(false, "UI/GameUICtrl/BackBtn", "UIScene")]
        public void RestartAndBackLeaveThePlay(bool die, string button, string scene)
        {
            var hero = Play();
            if (die) Over();
            Do("click " + button);
            Do("wait 1.2");
            Assert.Equal(scene, Engine.currentScene);
            Assert.True(hero == null);
            Assert.Equal(scene == "UIScene", UISceneMgr.instance != null);
        }

        [Fact]
        public void ShareCapturesTheCameraForTheSdk()
        {
            Play();
            Over();
            Do("click UI/GamePanelMgr/GameCanvas/OverObj/ShareBtn");
            string capture = Application.persistentDataPath + "/ShareCapture.png";
            Assert.True(File.Exists(capture));
            Assert.Contains(Engine.log, line => line.StartsWith("Share: 八分音符酱 | ") && line.Contains(capture));
        }

        [Fact]
        public void EndlessLoadsChunksAheadWithTheirRevivePoints()
        {
            Play("EndlessBtn");
            var map = GameObject.Find("Map").transform;
            Assert.Equal(3, map.childCount);
            HeroCtrl.instance.transform.position = new Vector3(12, 2, 0);
            Engine.Step();
            Assert.Equal(4, map.childCount);
            Assert.True(ReviveMgr.instance.GetRevivePoints(new Vector3(100, 0, 0)).x > 21.5f);
        }

        [Theory]
        [InlineData(0.5f, 0.04f, false, false)]
        [InlineData(0.5f, 0.1f, true, false)]
        [InlineData(0.5f, 0.2f, true, true)]
        [InlineData(1f, 0.04f, true, false)]
        [InlineData(0f, 0.06f, false, false)]
        [InlineData(0.5f, 1f, true, true)]
        public void LoudnessThresholdsFollowTheSensitivity(float sensitivity, float mic, bool walks, bool jumps)
        {
            PlayerPrefs.SetFloat("lingmin", sensitivity);
            Play();
            Do("mic " + mic.ToString(System.Globalization.CultureInfo.InvariantCulture));
            float top = Run(1.5f);
            Assert.Equal(walks, Pos.x > 0.1f);
            Assert.Equal(jumps, top > 0.4f);
        }

        [Theory]
        [InlineData(5, 0, 0.3f)]
        [InlineData(10, 7.5f, 0.5f)]
        [InlineData(40, 26.5f, 0.5f)]
        public void ReviveReturnsToTheLastPointBehind(float x, float px, float py)
        {
            Play();
            Assert.Equal(new Vector3(px, py, 0), ReviveMgr.instance.GetRevivePoints(new Vector3(x, 0, 0)));
        }

        [Theory]
        [InlineData("Level_1", 15.75f, 50)]
        [InlineData("Level_1", 40, 100)]
        [InlineData("EndlessBtn", -1, 0)]
        [InlineData("EndlessBtn", 5.5f, 5.5f)]
        public void ProgressAndDistance(string button, float x, float shown)
        {
            Play(button, x);
            Assert.Equal(shown, button == "EndlessBtn" ? TimeCtrl.instance.distance : TimeCtrl.instance.progress);
        }

        [Fact]
        public void AMonsterActsNearTheHeroAndBothItAndTheMovingFloorKeepToTheirLimits()
        {
            Play();
            var map = GameObject.Find("Map/Level_1(Clone)").transform;
            Transform monster = map.Find("Monster_0"), floor = map.Find("MoveFloor");
            Do("wait 1");
            Assert.Equal(11, monster.position.x);
            HeroCtrl.instance.transform.position = new Vector3(5, 0.3f, 0);
            float[] lo = { 99, 99 }, hi = { -99, -99 };
            for (int i = 0; i < 600; i++)
            {
                Engine.Step();
                lo[0] = Mathf.Min(lo[0], monster.position.x); hi[0] = Mathf.Max(hi[0], monster.position.x);
                lo[1] = Mathf.Min(lo[1], floor.position.x); hi[1] = Mathf.Max(hi[1], floor.position.x);
            }
            Assert.InRange(lo[0], 9.95f, 10.05f);
            Assert.InRange(hi[0], 11.95f, 12.05f);
            Assert.InRange(lo[1], 22.95f, 23.05f);
            Assert.InRange(hi[1], 24.95f, 25.05f);
        }

        [Fact]
        public void AMonsterSetToMoveDownGoesDown()
        {
            Play();
            var monster = new GameObject("Monster").AddComponent<MonsterMoveBase>();
            monster.transform.position = new Vector3(3, 2, 0);
            monster.moveDirction = MoveDirection.down;
            Do("wait 1");
            Assert.Equal(1, monster.transform.position.y, 1);
        }
    }
}
