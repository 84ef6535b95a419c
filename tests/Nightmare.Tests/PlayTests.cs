/*
 * Plays movement, ladders, doors, deaths and level changes as xUnit scripts that GameDriver.Play
 * pulls, so game frames pass at each yield. Most scripts begin with IntoPlay given a level number,
 * then steer with the stick or button presses and read results through d.Player and GameDriver.Get
 * on d.Level. gotoMap switches level partway through a script without using the menus.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace Nightmare.Tests
{
    public class PlayTests
    {
        /// <summary>
        /// 1000 - 50 - 2 = 948. d.Y equals this whenever these tests find getGround true on the
        /// main floor, and the spawn point 1000 - 52 gives the same number.
        /// </summary>
        private const float FLOORY = 1000 - 50 - 2;

        [Fact]
        public void StickRunsAJumpsTheGapTheWallStopsAndTheScreenSidesHold()
        {
            GameDriver.Play(d => RunAndJump(d));
        }

        private static IEnumerable<object> RunAndJump(GameDriver d)
        {
            yield return d.IntoPlay(1);
            // After holding left until X is exactly 0, ten idle frames must leave X at 0.
            yield return d.StickUntil(-1, 0, () => d.X == 0, 100, "the left side");
            yield return d.Frames(10);
            Assert.Equal(0, d.X);

            // The floor has a gap from 300 to 330: a jump from its edge clears it.
            d.Stick(1, 0);
            // Stick(1, 0) keeps the stick right from here on. A is pressed once X + 15 reaches
            // 290, 10 short of the gap, and right after that Y must be below 928, which is FLOORY
            // - 20.
            yield return d.Until(() => d.X + 15 >= 290, 200, "the edge of the gap");
            yield return d.Press(Buttons.A);
            Assert.True(d.Y < FLOORY - 20);
            // After landing, X + 15 must be past 330, the far side of the gap, and Y must be back
            // at 948.
            yield return d.Until(() => d.Player.getGround(), 60, "the landing");
            yield return d.Frames(2);
            Assert.True(d.X + 15 > 330);
            Assert.Equal(FLOORY, d.Y);

            // The wall map at x 760 stops the run.
            yield return d.Frames(250);
            // With the stick still right, 250 frames end with X between 700 and 730, short of the
            // wall at 760. Ten more frames must not move X, and touching the wall must not kill.
            Assert.InRange(d.X, 700, 730);
            float stopped = d.X;
            yield return d.Frames(10);
            Assert.Equal(stopped, d.X);
            Assert.False(d.Player.getDead());

            d.Game.gotoMap(2);
            // On level 2 the right side holds X at 1920 - 30 = 1890.
            yield return d.Until(() => d.X == 1920 - 30, 1000, "the right side");
            yield return d.Frames(10);
            Assert.Equal(1920 - 30, d.X);
        }

        [Fact]
        public void LadderClimbsUpToTheLedgeAndBackDown()
        {
            GameDriver.Play(d => Ladder(d));
        }

        private static IEnumerable<object> Ladder(GameDriver d)
        {
            yield return d.IntoPlay(3);
            // Level 3's ladder spans x 400 to 430 and y 768 to 1000, under a ledge at 770.
            yield return d.StickUntil(1, 0, () => d.X + 15 >= 410, 200, "the ladder");
            // Reaching X + 15 of 410 puts the player on the ladder without any button press.
            Assert.True(d.Player.getLadder());
            // Holding up leaves the ladder at its top. Five frames later the player stands on the
            // ledge at 770 - 52 = 718, the same 52 offset that gives 948 from 1000.
            yield return d.StickUntil(0, 1, () => !d.Player.getLadder(), 200, "the top of the ladder");
            yield return d.Frames(5);
            Assert.True(d.Player.getGround());
            Assert.Equal(770 - 52, d.Y);

            // Down is held until Y is 946 or more (FLOORY - 2). Then left must leave the ladder
            // within 30 frames, and the player lands at 948.
            yield return d.StickUntil(0, -1, () => d.Y >= FLOORY - 2, 200, "the foot of the ladder");
            yield return d.StickUntil(-1, 0, () => !d.Player.getLadder(), 30, "leaving the ladder");
            yield return d.Frames(5);
            Assert.True(d.Player.getGround());
            Assert.Equal(FLOORY, d.Y);
        }

        [Fact]
        public void XAtTheExitDoorLoadsTheNextLevelWithItsMusic()
        {
            GameDriver.Play(d => ExitDoor(d));
        }

        private static IEnumerable<object> ExitDoor(GameDriver d)
        {
            yield return d.IntoPlay(0);
            // X once X + 15 reaches 810 loads level 1 with its music and places the player at
            // (100, 948), which equals FLOORY.
            yield return d.StickUntil(1, 0, () => d.X + 15 >= 810, 400, "the exit door");
            yield return d.Press(Buttons.X);
            Assert.Equal(1, d.Level.getCurrLevelNumber());
            d.AssertMusic("Music/NightmareLevel1Music");
            Assert.Equal(new Vector2(100, 1000 - 52), d.Player.getLocation());
        }

        [Fact]
        public void TeleportDoorsFlipGravityThereAndBack()
        {
            GameDriver.Play(d => Teleport(d));
        }

        private static IEnumerable<object> Teleport(GameDriver d)
        {
            yield return d.IntoPlay(2);
            // Door 10 on the floor at x 400 targets door 11, hanging from the ceiling at (1400, 200).
            // A target that matches no trigger counts as none: no aura shows.
            d.Level.findTriggerById(10).setTarget(99);
            // With target 99 the aura alpha is 0. Restoring 11 and waiting one frame gives alpha
            // 204 and puts aura2Rect at 1376, 24 left of door 11, so the aura follows the current
            // target.
            yield return d.StickUntil(1, 0, () => d.X + 15 >= 410, 200, "the floor door");
            Assert.Equal(0, GameDriver.Get<Color>(d.Level, "auraOpacity").A);
            d.Level.findTriggerById(10).setTarget(11);
            yield return null;
            Assert.Equal(204, GameDriver.Get<Color>(d.Level, "auraOpacity").A);
            Assert.Equal(1400 - 24, GameDriver.Get<Rectangle>(d.Level, "aura2Rect").X);
            // X locks the player during the door animation. Once unlocked, the player is exactly
            // at door 11 with gravity -1 and the indicator on, and ten frames later Y is still
            // 200.
            yield return d.Press(Buttons.X);
            Assert.True(d.Player.getLocked());
            yield return d.Until(() => !d.Player.getLocked(), 200, "the door animation");
            Assert.Equal(new Vector2(1400, 200), d.Player.getLocation());
            Assert.Equal(-1, d.Player.getGravity());
            Assert.True(GameDriver.Get<bool>(d.Level, "upsideDownIndicator"));
            yield return d.Frames(10);
            Assert.Equal(200, d.Y);

            // Going back through the door restores gravity 1 and puts the player on the floor at
            // FLOORY.
            yield return d.Press(Buttons.X);
            yield return d.Until(() => !d.Player.getLocked(), 200, "the door animation back");
            Assert.Equal(1, d.Player.getGravity());
            yield return d.Frames(10);
            Assert.Equal(FLOORY, d.Y);

            // On level 9 the flip also shows the foreground overlay, and the way back hides it.
            d.Game.gotoMap(9);
            // Level 9's floor door is reached at X + 15 of 710. The round trip through it turns
            // foreGroundVisible on and then off.
            yield return d.StickUntil(1, 0, () => d.X + 15 >= 710, 400, "level 9's floor door");
            yield return d.Press(Buttons.X);
            yield return d.Until(() => !d.Player.getLocked(), 200, "the door animation");
            Assert.True(GameDriver.Get<bool>(d.Level, "foreGroundVisible"));
            yield return d.Press(Buttons.X);
            yield return d.Until(() => !d.Player.getLocked(), 200, "the door animation back");
            Assert.False(GameDriver.Get<bool>(d.Level, "foreGroundVisible"));
        }

        [Fact]
        public void YKillsTheDeadScreenFadesInAndYRespawnsWithTheStartGravity()
        {
            GameDriver.Play(d => Respawn(d));
        }

        private static IEnumerable<object> Respawn(GameDriver d)
        {
            yield return d.IntoPlay(2);
            yield return d.StickUntil(1, 0, () => d.X + 15 >= 410, 200, "the floor door");
            yield return d.Press(Buttons.X);
            yield return d.Until(() => !d.Player.getLocked(), 200, "the door animation");
            Assert.Equal(-1, d.Player.getGravity());

            // Y kills the player, and deadOpacity must reach 100 within 120 frames. A second Y
            // revives with gravity 1 even though death came at -1, and puts the player at (100,
            // 948).
            yield return d.Press(Buttons.Y);
            Assert.True(d.Player.getDead());
            yield return d.Until(() => GameDriver.Get<int>(d.Level, "deadOpacity") == 100, 120, "the dead screen");
            yield return d.Press(Buttons.Y);
            Assert.False(d.Player.getDead());
            Assert.Equal(1, d.Player.getGravity());
            yield return d.Frames(10);
            Assert.Equal(new Vector2(100, FLOORY), d.Player.getLocation());
        }

        [Fact]
        public void FallingThroughTheGapKills()
        {
            GameDriver.Play(d => Gap(d));
        }

        private static IEnumerable<object> Gap(GameDriver d)
        {
            yield return d.IntoPlay(1);
            // Walking past 310 with no jump drops into the gap. Death must come within 100 frames,
            // by which time Y is past 1080.
            yield return d.StickUntil(1, 0, () => d.X + 15 > 310, 200, "the gap");
            yield return d.Until(() => d.Player.getDead(), 100, "the fall off the screen");
            Assert.True(d.Y > 1080);
        }

        [Fact]
        public void LandingAtFullFallSpeedKills()
        {
            GameDriver.Play(d => HardLanding(d));
        }

        private static IEnumerable<object> HardLanding(GameDriver d)
        {
            yield return d.IntoPlay(3);
            yield return d.StickUntil(1, 0, () => d.X + 15 >= 410, 200, "the ladder");
            yield return d.StickUntil(0, 1, () => !d.Player.getLadder(), 200, "the top of the ladder");
            // The ledge ends at x 800, 230 pixels above the floor.
            yield return d.StickUntil(1, 0, () => d.X + 15 > 805, 300, "the end of the ledge");
            // The drop from the 770 ledge to the 1000 floor is expected to kill. The player then
            // rests at FLOORY + 2 = 950, two more than the standing value.
            yield return d.Until(() => d.Player.getDead(), 100, "the landing");
            Assert.Equal(FLOORY + 2, d.Y);
        }

        [Fact]
        public void TrialStopsBeforeLevelFourUntilTheGameIsBought()
        {
            GameDriver.Play(d => Trial(d));
        }

        private static IEnumerable<object> Trial(GameDriver d)
        {
            yield return d.IntoPlay(3);
            // Trial mode is on when the run starts, and the level 3 door then leads to level 0
            // with title music instead of level 4.
            Assert.True(Guide.IsTrialMode);
            // Level 3's exit door at x 1700 is taken on contact.
            yield return d.StickUntil(1, 0, () => d.Level.getCurrLevelNumber() != 3, 1000, "the touch door");
            Assert.Equal(0, d.Level.getCurrLevelNumber());
            d.AssertMusic("Music/NightmareTitleMusic");

            Guide.IsTrialMode = false;
            // The finally also runs if an assertion throws or the iterator is disposed, returning
            // the static IsTrialMode to true for later tests.
            try
            {
                d.Game.gotoMap(3);
                yield return d.StickUntil(1, 0, () => d.Level.getCurrLevelNumber() != 3, 1000, "the touch door");
                Assert.Equal(4, d.Level.getCurrLevelNumber());
                d.AssertMusic("Music/NightmareLevel4Music");
            }
            finally
            {
                Guide.IsTrialMode = true;
            }
        }

        [Fact]
        public void CreditsRollOnceAfterLevelTwelveThenPlayGoesOnOnLevelZero()
        {
            GameDriver.Play(d => Credits(d));
        }

        private static IEnumerable<object> Credits(GameDriver d)
        {
            yield return d.IntoPlay(12);
            yield return d.StickUntil(1, 0, () => d.X + 15 >= 410, 200, "the exit door");
            yield return d.Press(Buttons.X);
            // X at level 12's exit door leads to level 13, the credits state, with credit music
            // set not to repeat.
            Assert.Equal(13, d.Level.getCurrLevelNumber());
            Assert.Equal(GameState.Credits, d.State);
            d.AssertMusic("Music/NightmareCreditMusic");
            Assert.False(MediaPlayer.IsRepeating);

            // The credits must end on their own within 3000 frames, giving level 0, Playing, and
            // title music that repeats again.
            yield return d.Until(() => d.Level.getCurrLevelNumber() != 13, 3000, "the credits to roll");
            Assert.Equal(0, d.Level.getCurrLevelNumber());
            Assert.Equal(GameState.Playing, d.State);
            d.AssertMusic("Music/NightmareTitleMusic");
            Assert.True(MediaPlayer.IsRepeating);
        }
    }
}
