using System.Collections.Generic;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Nightmare.Tests
{
    public class StartTests
    {
        [Fact]
        public void LogoPressStartAndTitleSlidesLeadToPlayOnLevelZero()
        {
            GameDriver.Play(Script);
        }

        private static IEnumerable<object> Script(GameDriver d)
        {
            foreach (object f in d.Until(() => d.State == GameState.InTitle, 600, "the press-start screen")) yield return f;
            foreach (object f in d.Press(Buttons.Start)) yield return f;
            foreach (object f in d.Until(() => d.State == GameState.TitleSequence, 300, "the title slides")) yield return f;
            foreach (object f in d.Press(Buttons.A)) yield return f;
            Assert.Equal(GameState.Playing, d.State);
            foreach (object f in d.Frames(120)) yield return f;
            Assert.Equal(0, d.Level.getCurrLevelNumber());
            Assert.True(d.Player.getGround());
            Assert.Equal(1000 - 50 - 2, d.Player.getLocation().Y);
        }
    }
}
