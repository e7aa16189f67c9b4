using System;
using System.IO;
using System.Linq;
using BallJump;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class BallJumpTests : Game
    {
        const string Menu = "Canvas/MenuUI(Clone)", Play = "Canvas/PlayUI(Clone)", Skin = "Canvas/SkinUI(Clone)";
        static GameControl Gc => GameControl._instance;
        static GameObject Find(string path) => Host.Find(path);
        static Vector3 BallPos => Gc.ball.transform.position;
        static string Hex(Color c) { Color32 k = c; return k.r + " " + k.g + " " + k.b; }

        static void Start(bool straight = false)
        {
            UnityEngine.Random.InitState(1);
            Load("BallJumpScene");
            // 球不左右滚: 一直点就一直往上跳, 不会从边上掉下去
            if (straight) Gc.ballScript.moveSpeed = 0;
            Do("wait 1.2");
        }

        // 落地后再点, 直到 done; 解锁预览出来时按 OK (ok 为真)
        static void Climb(Func<bool> done, bool ok = true)
        {
            for (int i = 0; i < 150 && !done(); i++)
            {
                Do("tap");
                Do("wait 0.6");
                if (ok) Ok();
            }
            Assert.True(done());
        }

        static void Ok()
        {
            if (Find(Play + "/SkinPreview") == null) return;
            Do("click " + Play + "/SkinPreview/OK");
            Do("wait 0.6");
        }

        [Fact]
        public void StartShowsTheBackgroundThenTheMenuWithTheBestScore()
        {
            PlayerPrefs.SetInt("JumprHightestBallJump", 37);
            Load("BallJumpScene");
            Assert.NotNull(Find("Canvas/BgUI(Clone)"));
            Assert.Null(Find(Menu));
            Do("wait 1.1");
            Assert.Null(Find("Canvas/BgUI(Clone)"));
            Assert.Contains("text \"37\"", Do("show " + Menu + "/HightestScore/Text"));
            Assert.True(Camera.main.GetComponent<AudioSource>().isPlaying);
        }

        [Fact]
        public void EachTapJumpsAFloorWallsBounceAndTheCameraRises()
        {
            Start();
            Do("wait 0.7");
            Assert.True(Gc.ballScript.moveSpeed < 0 && BallPos.x < 3.7f);
            float cam = Camera.main.transform.position.y;
            Climb(() => Gc.currentFloor == 2);
            Assert.Null(Find(Menu));
            Assert.Contains("text \"2\"", Do("show " + Play + "/ScoreText"));
            Assert.Equal(2 * 1.8f + 0.9f, BallPos.y, 2);
            Assert.InRange(Camera.main.transform.position.y, cam + 3.6f, cam + 4.2f);
        }

        [Fact]
        public void TwentyFloorsUnlockABallWhosePreviewPausesUntilOk()
        {
            Start(true);
            Climb(() => Find(Play + "/SkinPreview") != null, false);
            Assert.Equal(20, Gc.currentFloor);
            Assert.True(Gc.isPause);
            Assert.Equal("Ball_10", Find(Play + "/SkinPreview/Skin").GetComponent<Image>().sprite.name);
            Do("click " + Play + "/SkinPreview/OK");
            Assert.False(Gc.isPause);
            Assert.Null(Find(Play + "/SkinPreview"));
            Assert.True(UIManager._instance.IsUnLock(1, 10));
        }

        [Fact]
        public void AnAddFloorCarriesTheBallTwentyFloorsAlongItsPath()
        {
            Start(true);
            Func<MapInfo> add = () => Gc.mapParent.GetComponentsInChildren<MapInfo>().FirstOrDefault(m => m.transform.GetChild(0).name.Contains("Add"));
            Climb(() => add() != null && !add().transform.GetChild(0).gameObject.activeSelf);
            for (int i = 0; i < 4; i++) { Do("wait 1"); Ok(); }
            Assert.Equal(Mathf.RoundToInt(add().transform.position.y / 1.8f) + 20, Gc.currentFloor);
            Assert.True(Vector3.Distance(add().ballPath[18], BallPos) < 0.01f);
            Assert.Equal(add().transform.position.y + 20 * 1.8f + 0.9f, BallPos.y, 2);
            Assert.True(Gc.ballScript.isGround);
            Assert.Contains("text \"" + Gc.currentFloor + "\"", Do("show " + Play + "/ScoreText"));
        }

        // 悬挂的地板: 球站上去再跳走, 它就掉落
        [Fact]
        public void AHangingFloorFallsAwayOnceTheBallLeavesIt()
        {
            Start(true);
            Func<Transform> auto = () => Gc.mapParent.Cast<Transform>().FirstOrDefault(m => m.name.StartsWith("MapAuto"));
            Climb(() => auto() != null && BallPos.y > auto().position.y + 1.8f);
            Assert.False(auto().GetChild(0).gameObject.activeSelf);
        }

        // 第十次启动送 16 号球: 第一次点击就弹出预览, 按 OK 继续, 结束后回到菜单
        [Fact]
        public void TheTenthStartGivesBall16()
        {
            PlayerPrefs.SetInt("JumprLoginNumBallJump", 9);
            Start();
            Do("tap");
            Assert.Equal("Ball_16", Find(Play + "/SkinPreview/Skin").GetComponent<Image>().sprite.name);
            Assert.Contains("New Ball released", Do("show " + Play + "/SkinPreview/Text"));
            Assert.True(UIManager._instance.IsUnLock(1, 16));
            Ok();
            Assert.False(Gc.isPause);
            Climb(() => Gc.isGameOver);
            Do("wait 1.1");
            Assert.NotNull(Find(Menu));
        }

        [Fact]
        public void LeavingTheViewEndsTheRunSavesTheBestAndEverySecondAsksForAnAd()
        {
            Start();
            for (int run = 1; run <= 2; run++)
            {
                int best = 0;
                Climb(() => Gc.isGameOver || (best = Math.Max(best, Gc.currentFloor)) < 0);
                Assert.Equal(run % 2, Gc.adsMng.failTimes);
                Do("wait 1.1");
                Assert.NotNull(Find(Menu));
                Assert.Null(Find(Play));
                Assert.Equal(0.9f, BallPos.y, 2);
                Assert.Equal(0, Gc.currentFloor);
                Assert.Equal(Math.Max(best, PlayerPrefs.GetInt("JumprHightestBallJump")), PlayerPrefs.GetInt("JumprHightestBallJump"));
            }
        }

        [Fact]
        public void SkinsChangeTheBallAndTheMapAndBackReturns()
        {
            Start();
            Do("click " + Menu + "/SkinBtn");
            Assert.Null(Find(Menu));
            string balls = Skin + "/BallSkinWindow/Content/", maps = Skin + "/BackgroundWindow/Content/";
            Assert.Contains("not clickable", Do("click " + balls + "Ball15"));
            Do("click " + balls + "Ball5");
            Assert.Equal("Ball_5", Gc.ball.GetComponent<SpriteRenderer>().sprite.name);
            Do("click " + Skin + "/BackGroundBtn");
            Do("click " + maps + "Map3");
            Assert.Equal(Hex(Find(maps + "Map3/Bg").GetComponent<Image>().color), Hex(Camera.main.backgroundColor));
            Assert.Equal(Hex(Find(maps + "Map3/Icon").GetComponent<Image>().color), Hex(Gc.mapMat.color));
            Do("click " + Skin + "/BackBtn");
            Assert.Null(Find(Skin));
            Assert.NotNull(Find(Menu));
        }

        [Fact]
        public void SettingSwingsOutSoundThatMutesAllAndMusicThatMutesTheCamera()
        {
            Start();
            Do("click " + Menu + "/SettingBtn");
            Do("wait 0.4");
            Assert.Equal(-317f, Find(Menu + "/AudioBtn").transform.localPosition.y, 2);
            Assert.Equal(-510f, Find(Menu + "/MusicBtn").transform.localPosition.y, 2);
            Do("click " + Menu + "/AudioBtn");
            Assert.All(UnityEngine.Object.FindObjectsOfType<AudioSource>(), a => Assert.True(a.mute));
            Do("click " + Menu + "/AudioBtn");
            Do("click " + Menu + "/MusicBtn");
            Assert.All(UnityEngine.Object.FindObjectsOfType<AudioSource>(), a => Assert.Equal(a.GetComponent<Camera>() != null, a.mute));
        }

        [Fact]
        public void PanelStackPausesTheTopAndPopResumesTheOneBelow()
        {
            Start();
            var ui = UIManager._instance;
            Assert.Equal(new[] { "MenuUI(Clone)", "BgUI(Clone)" }, ui.panelStack.Select(p => p.name));
            ui.PushPanel(UIType.SkinUI);
            ui.PopPanel();
            ui.PushPanel(UIType.SkinUI);
            Assert.Null(Find(Menu));
            Assert.Single(UnityEngine.Object.FindObjectsOfType<SkinUIPanel>());
            ui.PopPanel();
            Assert.NotNull(Find(Menu));
            Assert.Equal(2, ui.panelStack.Count);
        }

        [Fact]
        public void MapsLieAFloorApartTwelveAheadWithTipsEveryTenFloors()
        {
            Start(true);
            Climb(() => Gc.currentFloor >= 45);
            var maps = Gc.mapParent.Cast<Transform>().ToList();
            Assert.True(maps.Count - Gc.currentFloor >= 12);
            for (int i = 1; i < maps.Count; i++)
            {
                Assert.Equal(i * 1.8f, maps[i].position.y, 2);
                Assert.True(Math.Abs(maps[i].position.x - maps[i - 1].position.x) < 0.41f && Math.Abs(maps[i].position.x) < 4.41f);
                var tip = maps[i].GetComponentInChildren<TextMesh>();
                Assert.Equal(i >= 20 && i % 10 == 0, tip != null);
                if (tip != null) Assert.Equal(i.ToString(), tip.text);
            }
        }

        [Fact]
        public void UnlocksAreKeptInTheSkinFileAcrossStarts()
        {
            string file = Application.persistentDataPath + "/SkinInfo.Json";
            Start();
            Assert.False(UIManager._instance.IsUnLock(1, 12));
            UIManager._instance.UnLockSkin(12);
            Assert.Contains(13, JsonUtility.FromJson<InputData>(File.ReadAllText(file)).unlockSkinBall);
            Load("BallJumpScene");
            Assert.True(UIManager._instance.IsUnLock(1, 12));
            Assert.False(UIManager._instance.IsUnLock(1, 13));
        }

        // 每帧按一次空格, 包括没有物理步的那一帧: 每次都跳
        [Fact]
        public void TheTestBallJumpsOnceForEveryPressOfSpace()
        {
            var ball = new GameObject("Ball", typeof(Rigidbody2D), typeof(BoxCollider2D)).AddComponent<BallJump.Test>();
            Engine.Step();
            for (int i = 0; i < 6; i++) Do("key Space");
            Assert.Equal(7, ball.jumpNum);
        }
    }
}
