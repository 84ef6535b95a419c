/*
 * Runs the opening path in one script: the logo fades in, then the press-start screen, then Start
 * with no signed-in profile, the title slides, and finally the first frames of play on level 0.
 * Each Until waits for a condition with a frame limit and fails with its description.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Nightmare.Tests
{
    public class StartTests
    {
        [Fact]
        public void LogoPressStartWithSignInAndTitleSlidesLeadToPlayOnLevelZero()
        {
            GameDriver.Play(Script);
        }

        private static IEnumerable<object> Script(GameDriver d)
        {
            yield return d.Until(() => d.Get<float>("logoScreenAlpha") == 100, 200, "the logo to fade in");
            yield return d.Until(() => d.State == GameState.InTitle, 400, "the press-start screen");
            yield return d.Until(() => d.Get<int>("startScreenAlpha") == 100, 200, "the press-start screen to fade in");
            // With no profile on the pad, Start opens the sign-in Guide; once signed in, the
            // player gets a profile and a storage device.
            Gamer.SignedInGamers[PlayerIndex.One] = null;
            yield return d.Press(Buttons.Start);
            Assert.NotNull(d.Player.Profile);
            Assert.NotNull(d.Player.Device);
            yield return d.Until(() => d.State == GameState.TitleSequence, 200, "the title slides");
            yield return d.Until(() => d.Get<int>("titleSequenceAlpha") == 100, 200, "the first slide to fade in");
            // A skips the slides once the first slide is fully faded in. Sixty frames later the
            // player must be grounded on level 0 at 1000 - 50 - 2 = 948.
            yield return d.Press(Buttons.A);
            Assert.Equal(GameState.Playing, d.State);
            yield return d.Frames(60);
            Assert.Equal(0, d.Level.getCurrLevelNumber());
            Assert.True(d.Player.getGround());
            Assert.Equal(1000 - 50 - 2, d.Y);
        }
    }
}
