/*
 * Covers the SpinJump choose scene (shop, gift codes, rating, play) and game scene (turning the
 * cylinder, falling through gaps, scoring, dying, restart and revive, board generation and
 * breaking). Game-scene tests turn the cylinder with Turn, wait for the ball to fall, then read
 * static GameCtrl and GameManager state. The constructor turns ads off and empties the static game
 * events before each test.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Example;
using SpinJump;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class SpinJumpTests : Game
    {
        // 上一个测试的物体没收到 OnDisable, 静态事件里还挂着它们
        public SpinJumpTests()
        {
            GameAddSet.adsState = AdsState.None;
            GameCtrl.GameStartEvent = GameCtrl.GameOverEvent = GameCtrl.GameReviveEvent = GameCtrl.GameRestartEvent = delegate { };
        }

        static GameObject Find(string path) => Host.Find(path);
        static string Prompt => Find("Canvas/Gift/Prompt").GetComponent<Text>().text;

        // 拖动: 横向 dx 像素, 圆柱转 -dx * 10 / 1280 * 68 度
        static void Turn(float dx)
        {
            // PointDown and PointUp on the canvas are called by name around the host's press, drag
            // and release.
            Do("hold 360 640"); Do("call Canvas PointDown");
            Do("drag " + (360 + dx) + " 640"); Do("up " + (360 + dx) + " 640"); Do("call Canvas PointUp");
        }
        /// <summary>
        /// Worked numbers: ToGap turns −310.6 × 10 / 1280 × 68 ≈ −165°, leaving the cylinder at
        /// 195°; ToDanger turns about +90.3°.
        /// </summary>
        const float ToGap = 310.6f, ToDanger = -170; // 第一层(180 度)的缺口 / 危险块转到小球下面

        [Fact]
        public void ChooseSceneListsEverySkinOpensRateAndPlays()
        {
            Load("SpinJumpChooseScene");
            // Skin 0 is owned from the first load.
            Assert.Equal(1, PlayerPrefs.GetInt("SpinJumpskin0"));
            Do("click Canvas/ShopBtn");
            // Each shop item is checked against the same-position entry of SkinInfo.xml: its price
            // text matches the Price attribute and its lock shows for every index but 0.
            var skins = XDocument.Load(AppContext.BaseDirectory + "Resources/SpinJumpSkins/SkinInfo.xml").Root.Element("Skins").Elements().ToList();
            var items = Find("Canvas/Shop/List").transform.Cast<Transform>().ToList();
            Assert.Equal(skins.Count, items.Count);
            for (int i = 0; i < items.Count; i++)
            {
                Assert.Equal((string)skins[i].Attribute("Price"), items[i].Find("Price").GetComponent<Text>().text);
                Assert.Equal((string)skins[i].Attribute("Index") != "0", items[i].Find("Lock").gameObject.activeSelf);
            }
            // No watch-ads button while ads are off.
            Assert.Null(Find("Canvas/Shop/WatchAds"));
            Do("click Canvas/RateBtn");
            Assert.NotNull(Find("Canvas/Rate"));
            Do("click Canvas/PlayBtn");
            Assert.Equal("SpinJumGameScene", Engine.currentScene);
        }

        // 金币不够买不了; 够就付钱解锁; 点已解锁的皮肤就选用, 游戏里的小球穿上它
        [Fact]
        public void ShopBuysWithEnoughGoldAndTheBallWearsTheChosenSkin()
        {
            Load("SpinJumpChooseScene");
            Do("click Canvas/ShopBtn");
            GameManager.Gold = 49;
            // 49 gold is not enough and 60 buys the skin for 50, leaving 10; buying unlocks
            // without selecting, and the next click selects it at no cost.
            Do("click Canvas/Shop/List/skin(Clone)#1");
            Assert.Equal(49, GameManager.Gold);
            Assert.True(Find("Canvas/Shop/List/skin(Clone)#1").transform.Find("Lock").gameObject.activeSelf);
            GameManager.Gold = 60;
            Do("click Canvas/Shop/List/skin(Clone)#1");
            Assert.Equal(10, GameManager.Gold);
            Assert.False(Find("Canvas/Shop/List/skin(Clone)#1").transform.Find("Lock").gameObject.activeSelf);
            Assert.Equal(0, GameManager.CurrentSkin);
            Do("click Canvas/Shop/List/skin(Clone)#1");
            Assert.Equal(10, GameManager.Gold);
            Do("click Canvas/PlayBtn");
            Do("wait 0.1");
            // The ball in the game scene wears the selected skin's texture, named 1.
            Assert.Equal("1", Find("Sphere").GetComponent<MeshRenderer>().material.mainTexture.name);
        }

        // 分数文字跟着分数走; 结束时最高分只升不降, 新开一局还在
        [Fact]
        public void ScoreTextCountsAndTheRecordIsKeptAfterGameOver()
        {
            Load("SpinJumGameScene");
            GameCtrl.BoardList[1].transform.SetEulerAnglesY(75); // 转到 195 度后, 第二层的危险块(180 度)在小球下面
            Do("wait 1");
            Turn(ToGap);
            while (GameManager.Score == 0) Do("wait 0.1");
            Assert.Equal("1", Find("Canvas/Score").GetComponent<Text>().text);
            Do("wait 3");
            Assert.False(Sphere.Bo_alive);
            // The record keeps the best score: a second run that dies at 0 leaves it at 1, and a
            // reload shows it.
            Assert.Equal(1, GameManager.Record);
            Do("click Canvas/BlackMask/Restart");
            Do("wait 1");
            Turn(ToDanger);
            Do("wait 2");
            Assert.False(Sphere.Bo_alive);
            Assert.Equal(1, GameManager.Record);
            Load("SpinJumGameScene");
            Assert.Equal("1", Find("Canvas/Record").GetComponent<Text>().text);
        }

        [Theory]
        [InlineData("AHLQQ1", 8)]
        [InlineData("BHLQQ1", 15)]
        [InlineData("CHLQQ1", 2)]
        [InlineData("DHLQQ1", 3)]
        public void GiftCodeGivesGoldAndItsSkinOnce(string code, int skin)
        {
            Load("SpinJumpChooseScene");
            Do("click Canvas/ShopBtn");
            var lockGO = Find("Canvas/Shop/List").transform.GetChild(skin).Find("Lock").gameObject;
            Do("click Canvas/GiftBtn");
            Do("type Canvas/Gift/Input " + code);
            Do("click Canvas/Gift/Ok");
            Assert.Equal("恭喜，兑换成功", Prompt);
            Assert.Equal(10, GameManager.Gold);
            Assert.Equal(1, PlayerPrefs.GetInt("SpinJumpskin" + skin));
            Assert.False(lockGO.activeSelf);
            Do("click Canvas/Gift/Ok");
            Assert.Equal("你已经兑换过了！", Prompt);
            Assert.Equal(10, GameManager.Gold);
        }

        [Theory]
        [InlineData("AHLQQ9999", "恭喜，兑换成功", 10)]
        [InlineData("AHLQQ0", "请在下方输入兑换码", 0)]
        [InlineData("AHLQQ", "兑换码错误！", 0)]
        [InlineData("AHLQQx", "兑换码错误！", 0)]
        [InlineData("EHLQQ1", "兑换码错误！", 0)]
        public void GiftCodeIsAKnownHeadAndANumberFrom1To9999(string code, string prompt, int gold)
        {
            Load("SpinJumpChooseScene");
            Do("click Canvas/GiftBtn");
            Do("type Canvas/Gift/Input " + code);
            Do("click Canvas/Gift/Ok");
            Assert.Equal(prompt, Prompt);
            Assert.Equal(gold, GameManager.Gold);
        }

        // passes 层的缺口对齐: 穿过 1 层得 1 分; 连穿 2 层后落下击碎第 3 层, 得 1+2+3 分
        [Theory]
        [InlineData(1, 1, 2)]
        [InlineData(2, 6, 4)]
        public void DragTurnsTheCylinderAndTheSphereFallsThroughGaps(int passes, int score, int floor)
        {
            Load("SpinJumGameScene");
            var boards = GameCtrl.BoardList.ToList();
            // Board 0 is left alone; boards below index passes are set to 180° and the rest to 0°,
            // so with passes 1 none turn and with passes 2 board 1 does.
            for (int i = 1; i < boards.Count; i++) boards[i].transform.SetEulerAnglesY(i < passes ? 180 : 0);
            Do("wait 1");
            Assert.True(Sphere.Bo_alive);
            Assert.Equal(0, GameManager.Score);
            Turn(ToGap);
            Assert.Equal(195, GameCtrl.instance.Cylinder.eulerAngles.y, 0);
            Do("wait 3");
            Assert.True(Sphere.Bo_alive);
            Assert.Equal(score, GameManager.Score);
            Assert.Equal(floor, GameCtrl.CurrentBoard.FloorNum);
            // Unity's == null is true for destroyed objects, so every board before the current one
            // was broken; FloorCount grows by one per floor fallen.
            Assert.True(boards.Take(floor - 1).All(b => b == null));
            Assert.Equal(6 + floor - 1, GameCtrl.FloorCount);
            Assert.InRange(Camera.main.transform.position.y - GameCtrl.CurrentBoard.transform.position.y, 3.3f, 3.51f);
            Assert.Null(Find("Canvas/Record"));
            Assert.NotNull(Find("Canvas/Score"));
        }

        [Fact]
        public void DangerEndsTheGameRestartRebuildsAndHomeGoesBack()
        {
            Load("SpinJumGameScene");
            Do("wait 1");
            Turn(ToDanger);
            Do("wait 2");
            Assert.False(Sphere.Bo_alive);
            // Dead with ads off: the mask ignores clicks, Revive is scaled to zero and Restart to
            // full size.
            Assert.False(Find("Canvas/BlackMask").GetComponent<Button>().enabled);
            Assert.Equal(Vector3.zero, Find("Canvas/BlackMask/Revive").transform.localScale);
            Assert.Equal(Vector3.one, Find("Canvas/BlackMask/Restart").transform.localScale);
            var old = GameCtrl.BoardList.ToList();
            Do("click Canvas/BlackMask/Restart");
            Assert.Null(Find("Canvas/BlackMask"));
            // Restart destroys all old boards, builds six new ones, puts the camera back at height
            // 6 and zeroes the score.
            Assert.True(old.All(b => b == null));
            Assert.True(Sphere.Bo_alive);
            Assert.Equal(0, GameManager.Score);
            Assert.Equal(6, GameCtrl.BoardList.Count);
            Assert.Equal(6, Camera.main.transform.position.y);
            Do("wait 1");
            Turn(ToDanger);
            Do("wait 2");
            Do("click Canvas/BlackMask/Home");
            Assert.Equal("SpinJumpChooseScene", Engine.currentScene);
        }

        [Fact]
        public void ReviveWithAGrantedAdGoesOnFromTheSameBoardMadeSafe()
        {
            GameAddSet.adsState = AdsState.All;
            TJAds.testGrant = true;
            Load("SpinJumGameScene");
            GameManager.Score = 20;
            Do("wait 1");
            Turn(ToDanger);
            Do("wait 2");
            Assert.Equal(Vector3.one, Find("Canvas/BlackMask/Revive").transform.localScale);
            var board = GameCtrl.CurrentBoard;
            Do("click Canvas/BlackMask/Revive/Watch");
            Assert.True(Sphere.Bo_alive);
            Assert.False(GameCtrl.Bo_revive);
            Assert.Null(Find("Canvas/BlackMask"));
            // A granted ad revives at once: the current board loses every Danger-tagged piece, and
            // the ball stays on it with its score.
            Assert.DoesNotContain(board.GetComponentsInChildren<Transform>(), t => t.CompareTag("Danger"));
            Do("wait 2");
            Assert.True(Sphere.Bo_alive);
            Assert.Same(board, GameCtrl.CurrentBoard);
            Assert.Equal(20, GameManager.Score);
        }

        [Fact]
        public void ReviveWithNoAdLeavesTimeRunningAndRestartComes()
        {
            GameAddSet.adsState = AdsState.All;
            Load("SpinJumGameScene");
            GameManager.Score = 20;
            Do("wait 1");
            Turn(ToDanger);
            Do("wait 0.6");
            Do("click Canvas/BlackMask/Revive/Watch");
            // With no ad granted, time keeps running and the Restart choice appears by itself.
            Assert.Equal(1, Time.timeScale);
            Do("wait 1.5");
            Assert.Equal(Vector3.one, Find("Canvas/BlackMask/Restart").transform.localScale);
            Assert.False(Sphere.Bo_alive);
        }

        // 分数过 50 后, 新楼层有 Lerp(10, 50, (分数-50)/200)% 的机会把随机一块危险块抬高
        [Theory]
        [InlineData(50, false)]
        [InlineData(250, true)]
        public void BoardsRaiseADangerPieceOnlyPastScore50(int score, bool raised)
        {
            Load("SpinJumGameScene");
            GameManager.Score = score;
            // At 250 the chance is Lerp(10, 50, (250 − 50) / 200) = 50% per board, so among 200
            // boards some are raised; at 50 none may be. Raised pieces have a y scale of 6, the
            // Danger tag and local height 1.3.
            for (int i = 0; i < 200; i++) GameCtrl.instance.CreatBoard();
            var tall = GameCtrl.BoardList.SelectMany(b => b.GetComponentsInChildren<Transform>()).Where(t => t.localScale.y == 6).ToList();
            Assert.Equal(raised, tall.Count > 0);
            Assert.All(tall, t => Assert.True(t.CompareTag("Danger") && t.localPosition.y == 1.3f));
        }

        // 每块按名字的角度偏移量向外飞出
        [Theory]
        [InlineData("Recovery")]
        [InlineData("Break")]
        public void BrokenBoardPiecesFlyOutward(string method)
        {
            Load("SpinJumGameScene");
            var board = GameCtrl.BoardList[0];
            // SendMessage calls the named method on the board; Recovery and Break are checked the
            // same way.
            board.SendMessage(method);
            Vector3 c = board.transform.position;
            foreach (Transform piece in board.transform)
            {
                Vector3 v = piece.GetComponent<Rigidbody>().velocity, d = piece.position - c;
                // Horizontal velocity must point within about 8° of the piece's outward direction
                // from the board centre, since cos 8.1° ≈ 0.99.
                Assert.True(v.x * d.x + v.z * d.z > 0.99f * new Vector2(v.x, v.z).magnitude * new Vector2(d.x, d.z).magnitude, piece.name);
                Assert.False(piece.GetComponent<MeshCollider>().enabled);
            }
            // Breaking scores 1 and takes the board off BoardList, with every piece's collider
            // turned off.
            Assert.Equal(1, GameManager.Score);
            Assert.DoesNotContain(board, GameCtrl.BoardList);
        }
    }
}
