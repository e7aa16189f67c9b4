/*
 * Exercises the KnifeHitGameScene: the title with its setting and shop panels, throwing knives
 * into the turning circle, failing a level and the resurrect and finish panels that follow, the
 * shop's page snapping and purchases, and saved sound settings. Tests drive the scene with host
 * commands, then read static game state or look objects up by path, where GameObject.Find
 * returning null means the object is gone or inactive.
 */
using System.Linq;
using KnifeHit;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class KnifeHitTests : Game
    {
        static GameObject Find(string path) => GameObject.Find(path);
        static Circle Circle => Find("Canvas/Game").GetComponentInChildren<Circle>();
        static float Angle(Component c) => c.transform.localEulerAngles.z;
        /// <summary>
        /// Signed difference a − b wrapped into [−180, 180); adding 540 keeps the value positive
        /// because % can return a negative. Example: a = 10, b = 350 gives −340 % 360 = −340, +540
        /// = 200, % 360 = 200, −180 = 20.
        /// </summary>
        static float Delta(float a, float b) => ((a - b) % 360 + 540) % 360 - 180;

        static void Play()
        {
            Load("KnifeHitGameScene");
            Do("click Canvas/Title/BtnStart");
        }

        // 等圆盘转回第一把刀出手时的角度再扔: 撞上那把刀
        static void FailLevel()
        {
            float z = Angle(Circle);
            Do("tap");
            Do("wait 0.5");
            while (Mathf.Abs(Delta(Angle(Circle), z)) > 1.5f) Engine.Step();
            Do("tap");
            Do("wait 1.2");
        }

        [Fact]
        public void TitleKnifeBobsAndStartPlays()
        {
            Load("KnifeHitGameScene");
            // Checked to two decimals, the title knife moves from −3.7 to −3.4 in 1.5 s.
            Assert.Equal(-3.7f, Find("Canvas/Title/Knife").transform.position.y, 2);
            Do("wait 1.5");
            Assert.Equal(-3.4f, Find("Canvas/Title/Knife").transform.position.y, 2);
            Do("click Canvas/Title/BtnStart");
            Assert.Null(Find("Canvas/Title"));
            Assert.True(GameCtrl.Bo_GameStart);
        }

        [Theory]
        [InlineData("BtnSetting", "Setting")]
        [InlineData("BtnKnifeShop", "KnifeShop")]
        public void SettingAndShopOpenOverTheTitleAndClose(string button, string screen)
        {
            Load("KnifeHitGameScene");
            Do("click Canvas/Title/" + button);
            Assert.NotNull(Find("Canvas/" + screen));
            // The panel opens over the title, which stays active beneath it.
            Assert.NotNull(Find("Canvas/Title"));
            Do("click Canvas/" + screen + "/BtnClose");
            Assert.Null(Find("Canvas/" + screen));
        }

        [Fact]
        public void KnivesStickWhereTheCircleTurnedUntilTheLevelIsClearedAndTheFifthIsABoss()
        {
            Play();
            var circle = Circle;
            Do("tap");
            // Up to 30 frames for the thrown knife to land and be added to KnifeList.
            for (int i = 0; i < 30 && circle.KnifeList.Count == 0; i++) Engine.Step();
            // The stuck knife's local angle is the negative of the circle's within 1°, so it sits
            // where the circle had turned to when it struck.
            Assert.InRange(Mathf.Abs(Delta(Angle(circle.KnifeList[0]), -Angle(circle))), 0, 1);
            Assert.Equal(4, GameCtrl.KnifeCount);
            Assert.Single(Find("Canvas/Game/UIKnifeGroup").GetComponentsInChildren<Image>(), k => k.color == Color.black);

            // From level 4, four more throws half a second apart clear the level, and the next one
            // must be the boss with 10 knives and the boss sprite.
            GameManager.CurrentLv = 4;
            for (int i = 0; i < 4; i++)
            {
                Do("wait 0.5");
                Do("tap");
            }
            Do("wait 1.5");
            Assert.True(GameCtrl.Bo_Boss);
            Assert.Equal(10, GameCtrl.KnifeCount);
            Assert.Equal("Boss/0.png", Circle.CircleImg.sprite.name);
            Assert.Equal(new Color32(252, 172, 0, 255), (Color32)Find("Canvas/Game/LvPoints/4").GetComponent<Image>().color);
        }

        [Fact]
        public void HittingAKnifeOffersAResurrectThatFindsNoAd()
        {
            Play();
            FailLevel();
            Assert.False(GameCtrl.Bo_GameStart);
            Assert.NotNull(Find("Canvas/Finish/Resurrect"));
            Do("click Canvas/Finish/Resurrect/BtnContinue");
            // Ads are refused by the base class, so Continue only logs a toast and the panel stays
            // open.
            Assert.Contains("Toast: 暂无广告，请稍后尝试", Engine.log);
            Assert.NotNull(Find("Canvas/Finish/Resurrect"));
        }

        [Theory]
        [InlineData("click Canvas/Finish/Resurrect/BtnNoResurrect", "BtnRestart", "Canvas/Game")]
        [InlineData("wait 6", "BtnHome", "Canvas/Title")]
        public void NoResurrectOrTheCountdownShowTheFinishPanel(string command, string button, string screen)
        {
            Play();
            FailLevel();
            Do(command);
            Do("wait 1");
            Assert.NotNull(Find("Canvas/Finish/FinishPanel"));
            Assert.Null(Find("Canvas/Game"));
            Do("click Canvas/Finish/FinishPanel/Bottom/" + button);
            Assert.Null(Find("Canvas/Finish"));
            Assert.NotNull(Find(screen));
        }

        [Theory]
        [InlineData(350, 5, false, false, 0)]
        [InlineData(350, 15, false, false, 0)]
        [InlineData(350, 359, true, false, 0)]
        [InlineData(350, 180, true, false, 1)]
        [InlineData(350, 200, true, false, 0)]
        [InlineData(350, 201.5f, true, true, 0)]
        public void CircleChecksTheHitPointAgainstKnivesAndTomatoes(float knife, float circleZ, bool hit, bool tomatoPlace, int gold)
        {
            Load("KnifeHitGameScene");
            var circle = PrefabManager.New("Circle").GetComponent<Circle>();
            var k = PrefabManager.New("Knife").GetComponent<Knife>();
            var t = PrefabManager.New("Tomato").GetComponent<Tomato>();
            // Passing false keeps local values, so the angles set below are relative to the
            // circle.
            k.transform.SetParent(circle.transform, false);
            t.transform.SetParent(circle.transform, false);
            k.transform.localEulerAngles = new Vector3(0, 0, knife);
            t.transform.localEulerAngles = new Vector3(0, 0, 180);
            circle.KnifeList.Add(k);
            circle.TomatoList.Add(t);
            circle.transform.localEulerAngles = new Vector3(0, 0, circleZ);
            Assert.Equal(hit, circle.CheckHitPos());
            Assert.Equal(tomatoPlace, circle.CheckTomatoPos());
            circle.CheckHitTomato();
            Assert.Equal(gold, GameManager.Gold);
            Assert.Equal(gold == 0, t.gameObject.activeSelf);
        }

        static void Drag(float dx)
        {
            // The shop's pointer-down and end-drag handlers are called by name around the
            // simulated drag, and the half second lets the snap settle.
            Do("call Canvas/KnifeShop SRPointDown");
            Do("hold 500 640");
            Do("drag " + (500 + dx) + " 640");
            Do("up " + (500 + dx) + " 640");
            Do("call Canvas/KnifeShop SREndDrag");
            Do("wait 0.5");
        }

        [Fact]
        public void DraggingTheShopSnapsToAKnifeAndAnOwnedOneIsPutInUse()
        {
            // Creating the key, whatever its value, makes knife 1 owned; the purchase test reads
            // ownership with HasKey.
            PlayerPrefs.SetInt("KnifeKnifeHit1", 0);
            Load("KnifeHitGameScene");
            Do("click Canvas/Title/BtnKnifeShop");
            Drag(-400);
            Assert.Equal(1, KnifeShopScene.CurrentPage);
            Assert.Equal(1, GameManager.KnifeID);
            // Dragging 400 px left turns one page; landing on an owned knife equips it and hides
            // the buy button, while an unowned one is only shown.
            Assert.Null(Find("Canvas/KnifeShop/BtnBuyKnife"));
            Drag(-400);
            Assert.Equal(2, KnifeShopScene.CurrentPage);
            Assert.Equal(1, GameManager.KnifeID);
            Assert.Equal("Knife/2.png", Find("Canvas/KnifeShop/ShowKnife").GetComponent<Image>().sprite.name);
            Assert.NotNull(Find("Canvas/KnifeShop/BtnBuyKnife"));
        }

        [Theory]
        [InlineData(0.07f, 0)]
        [InlineData(0.08f, 1)]
        [InlineData(0.55f, 4)]
        [InlineData(0.93f, 7)]
        public void ShopSnapsToTheNearestPage(float position, int page)
        {
            Load("KnifeHitGameScene");
            Do("click Canvas/Title/BtnKnifeShop");
            var sr = Find("Canvas/KnifeShop/SRKnifeCollection").GetComponent<ScrollRect>();
            sr.horizontalNormalizedPosition = position;
            Do("call Canvas/KnifeShop SREndDrag");
            Do("wait 0.5");
            Assert.Equal(page, KnifeShopScene.CurrentPage);
            Assert.Equal(page / 7f, sr.horizontalNormalizedPosition, 3);
        }

        [Theory]
        [InlineData(299, false)]
        [InlineData(300, true)]
        public void BuyingAKnifeCosts300Gold(int gold, bool bought)
        {
            GameManager.Gold = gold;
            Load("KnifeHitGameScene");
            Do("click Canvas/Title/BtnKnifeShop");
            Drag(-400);
            Do("click Canvas/KnifeShop/BtnBuyKnife");
            Assert.Equal(bought, PlayerPrefs.HasKey("KnifeKnifeHit1"));
            Assert.Equal(bought ? 1 : 0, GameManager.KnifeID);
            Assert.Equal(bought ? 0 : gold, GameManager.Gold);
            Assert.Equal(!bought, Find("Canvas/KnifeShop/TomatoTip(Clone)") != null);
        }

        [Fact]
        public void SettingsSwitchAreSavedAndSoundOffMutes()
        {
            Load("KnifeHitGameScene");
            Do("click Canvas/Title/BtnSetting");
            Do("click Canvas/Setting/BtnScreenShake");
            Do("click Canvas/Setting/BtnSound");
            // Sound off mutes the listener at once; both switches read back as off after a reload,
            // and sound on restores volume 1.
            Assert.Equal(0, AudioListener.volume);
            Load("KnifeHitGameScene");
            Do("click Canvas/Title/BtnSetting");
            Assert.NotNull(Find("Canvas/Setting/BtnScreenShake/Off"));
            Assert.NotNull(Find("Canvas/Setting/BtnSound/Off"));
            Do("click Canvas/Setting/BtnSound");
            Assert.Equal(1, AudioListener.volume);
        }

        [Fact]
        public void MusicOffSilencesTheBackgroundMusic()
        {
            Load("KnifeHitGameScene");
            SoundManager.PlayBGM();
            var bgm = SoundManager.Instance.GetComponents<AudioSource>().Single(a => a.loop);
            // The looping source is taken as the music: it plays at 0.8, the music switch drops it
            // to 0 and brings back 0.8.
            Assert.Equal(0.8f, bgm.volume, 3);
            AudioManager.MusicSwitch = false;
            Assert.Equal(0, bgm.volume);
            AudioManager.MusicSwitch = true;
            Assert.Equal(0.8f, bgm.volume, 3);
        }
    }
}
