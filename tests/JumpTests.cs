/*
 * Plays the JumpGame scene through host commands. Most tests read the next step's distance from
 * the engine log, press for just long enough to cover it, then check the score, the step count and
 * whether the run goes on. The constructor empties the static jump and restart events before
 * loading, so nothing a previous test attached to them runs.
 */
using System.Globalization;
using System.Linq;
using Jump;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class JumpTests : Game
    {
        public JumpTests()
        {
            GameCtrl.JumpEvent = delegate { };
            GameCtrl.GameRestartEvent = delegate { };
            Load("JumpGame");
        }

        static Step[] Steps => Object.FindObjectsOfType<Step>();

        // 日志里下一个台阶的距离, 用户看到的就是它
        static float Distance => float.Parse(Engine.log.Last(l => l.Contains("距离")).Split(' ')[2], CultureInfo.InvariantCulture);

        // 按住再松开, 按的时间是跳这么远所需的时间, 再等落地
        static void JumpBy(float distance)
        {
            Do("hold 360 640");
            // The press time is distance divided by JumpSpeed, less one 1/60 s frame; for instance
            // a distance of 3 at a JumpSpeed of 6 would hold for 0.5 − 0.0167 ≈ 0.483 s.
            Do("wait " + (distance / GameCtrl.instance.JumpSpeed - 1 / 60f).ToString(CultureInfo.InvariantCulture));
            Do("up 360 640");
            Do("wait 0.55");
        }

        [Fact]
        public void HoldAndReleaseLandsOnTheNextStepAndOldStepsShrinkAway()
        {
            JumpBy(Distance);
            Assert.Equal(1, GameCtrl.Score);
            Assert.Contains("text \"1\"", Do("show Canvas/Text_Score"));
            // One landing leaves three steps; after the second jump and the extra 0.6 s the oldest
            // has shrunk away, so only two remain.
            Assert.Equal(3, Steps.Length);
            JumpBy(Distance);
            Do("wait 0.6");
            Assert.Equal(2, GameCtrl.Score);
            Assert.Equal(2, Steps.Length);
            Assert.True(GameCtrl.Bo_GameStart);
        }

        [Theory]
        [InlineData(false, false, false)]
        [InlineData(true, false, true)]
        [InlineData(false, true, true)]
        public void AnExplodingStepBlowsUpUnlessThePlayerJumpedOffOrItWasCancelled(bool jumpOff, bool cancel, bool alive)
        {
            // Single also asserts that exactly one step besides the current one exists at the
            // start.
            var red = Steps.Single(s => s != GameCtrl.CurrentStep);
            red.Bo_Explode = true;
            if (cancel)
                red.CancelExplode();
            JumpBy(Distance);
            if (jumpOff)
                JumpBy(Distance);
            Do("wait 1.5");
            Assert.Equal(alive, GameCtrl.Bo_GameStart);
            // Rows: the explosion plays unless cancelled, its cube stays active only when
            // cancelled, and the run survives if the player jumped off first or it was cancelled.
            Assert.Equal(!cancel, red.Explode.isPlaying);
            Assert.Equal(cancel, red.Cube.gameObject.activeSelf);
        }

        [Fact]
        public void AMissEndsTheRunAndRestartBeginsAgainFromZero()
        {
            JumpBy(Distance);
            // Overshooting by two units misses; the jump after that leaves the score at 1.
            JumpBy(Distance + 2);
            Assert.False(GameCtrl.Bo_GameStart);
            JumpBy(Distance);
            Assert.Equal(1, GameCtrl.Score);
            Do("click Canvas/GameOver/Restart");
            Assert.Equal(0, GameCtrl.Score);
            Assert.Equal(2, Steps.Length);
            Assert.Equal("no active object Canvas/GameOver", Do("show Canvas/GameOver"));
            JumpBy(Distance);
            Assert.Equal(1, GameCtrl.Score);
        }

        [Theory]
        [InlineData(9, 0f)]
        [InlineData(40, 31 / 90f)]
        [InlineData(1000, 71 / 90f)]
        public void StepsGlowAndExplodeMoreOftenAsTheScoreGrows(int score, float share)
        {
            GameCtrl.Score = score;
            var steps = Enumerable.Range(0, 500).Select(i => Object.Instantiate(GameCtrl.instance.StepPrefab)).ToList();
            // The share of exploding steps among 500 new ones must land within 0.08 of the row's
            // share.
            Assert.InRange(steps.Count(s => s.Bo_Explode) / 500f, share - 0.08f, share + 0.08f);
            // Only exploding steps glow: each one's emission colour is non-black exactly when
            // Bo_Explode is set.
            Assert.All(steps, s => Assert.Equal(s.Bo_Explode, s.Cube.GetComponent<MeshRenderer>().material.GetColor("_EmissionColor") != Color.black));
        }
    }
}
