/*
 * Drives the game through its menus as xUnit tests. Each [Fact] hands an iterator to
 * GameDriver.Play, and the iterator's code runs only as the driver pulls the next item, so every
 * yield is a point where game frames pass before the next assertion. xUnit builds a new instance
 * for each test, and the constructor points XDG_DATA_HOME at a fresh temporary folder that Dispose
 * deletes. So each test starts with no save file, and the save tests can check whether the file
 * exists or what its first integer is.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace Nightmare.Tests
{
    /// <summary>
    /// Each test gets its own storage folder: the storage stand-in keeps containers in the user's
    /// local data folder, which XDG_DATA_HOME names.
    /// </summary>
    public class MenuTests : IDisposable
    {
        /// <summary>
        /// Guid.NewGuid makes the folder name unique per instance, so no test sees another test's
        /// save file.
        /// </summary>
        private readonly string dataHome = Path.Combine(Path.GetTempPath(), "nightmare-tests-" + Guid.NewGuid());
        /// <summary>
        /// Read during field initialisation, before the constructor changes the variable. It may be
        /// null, and passing null back in Dispose removes the variable again.
        /// </summary>
        private readonly string oldDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");

        public MenuTests()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", oldDataHome);
            // Tests that save nothing may never create the folder, and Directory.Delete throws on
            // a missing folder, so the check is needed; true also removes the Nightmare subfolder
            // and the save file inside it.
            if (Directory.Exists(dataHome))
            {
                Directory.Delete(dataHome, true);
            }
        }

        private string SaveFile
        {
            // The save path that the tests read and write, under the per-test folder.
            get { return Path.Combine(dataHome, "Nightmare", "saveFile.nm"); }
        }

        private static GameState MenuState(GameDriver d)
        {
            return GameDriver.Get<GameState>(d.Level, "currentState");
        }

        /// <summary>
        /// Ends a script that expects the game to quit. Its body runs only if the driver enumerates
        /// it, and the throw is reached only if the driver asks for more after 30 frames, so a game
        /// still running then fails with the given reason.
        /// </summary>
        private static IEnumerable<object> Quit(GameDriver d, string what)
        {
            yield return d.Frames(30);
            throw new Exception("the game did not quit on " + what);
        }

        [Fact]
        public void BackStepsThroughBothTutorialsAndTheHintPulsesOnLevelZero()
        {
            GameDriver.Play(d => Tutorials(d));
        }

        private static IEnumerable<object> Tutorials(GameDriver d)
        {
            yield return d.IntoPlay(0);
            // Starting low at 100 and high at 0 means both asserts pass only if the opacity
            // actually touched 0 and 100 within the 220 sampled frames.
            int low = 100, high = 0;
            for (int i = 0; i < 220; i++)
            {
                low = Math.Min(low, d.Get<int>("press_tutor_opacity"));
                high = Math.Max(high, d.Get<int>("press_tutor_opacity"));
                yield return null;
            }
            Assert.Equal(0, low);
            Assert.Equal(100, high);

            // Back is held for 20 frames and released, and draw_tutorial must be on 4 frames
            // later. Each later Press of Back then steps once: first to the second tutorial, then
            // to neither.
            d.Hold(Buttons.Back, true);
            yield return d.Frames(20);
            d.Hold(Buttons.Back, false);
            yield return d.Frames(4);
            Assert.True(d.Get<bool>("draw_tutorial"));
            yield return d.Press(Buttons.Back);
            Assert.False(d.Get<bool>("draw_tutorial"));
            Assert.True(d.Get<bool>("drawSecondTutorial"));
            yield return d.Press(Buttons.Back);
            Assert.False(d.Get<bool>("draw_tutorial"));
            Assert.False(d.Get<bool>("drawSecondTutorial"));
        }

        [Fact]
        public void StartPausesTheArrowMovesAndAOrBOrStartResumes()
        {
            GameDriver.Play(d => Pause(d));
        }

        private static IEnumerable<object> Pause(GameDriver d)
        {
            yield return d.IntoPlay(0);
            yield return d.Press(Buttons.Start);
            Assert.Equal(GameState.Paused, MenuState(d));
            // The arrow moves at most one row per 16 frames.
            yield return d.Frames(20);
            // A thumbstick Y of -1 points down, so the arrow goes from choice 0 to 1. Each
            // 20-frame wait before a press outlasts the 16-frame limit, so that press can move the
            // arrow.
            yield return d.StickUntil(0, -1, () => GameDriver.Get<int>(d.Level, "pauseChoice") == 1, 10, "the stick to move the arrow");
            yield return d.Frames(20);
            yield return d.Press(Buttons.DPadDown);
            yield return d.Frames(20);
            yield return d.Press(Buttons.DPadDown);
            // The second DPadDown from choice 2 leaves the arrow at 2, so that row is the bottom.
            // The two presses up then go 2 to 1 to 0.
            Assert.Equal(2, GameDriver.Get<int>(d.Level, "pauseChoice"));
            yield return d.Frames(20);
            yield return d.Press(Buttons.DPadUp);
            yield return d.Frames(20);
            yield return d.Press(Buttons.DPadUp);
            Assert.Equal(0, GameDriver.Get<int>(d.Level, "pauseChoice"));
            // A on choice 0 resumes play. B also resumes from the pause menu, and a second Start
            // resumes after the first one paused.
            yield return d.Press(Buttons.A);
            Assert.Equal(GameState.Playing, MenuState(d));

            yield return d.Press(Buttons.Start);
            Assert.Equal(GameState.Paused, MenuState(d));
            yield return d.Press(Buttons.B);
            Assert.Equal(GameState.Playing, MenuState(d));
            yield return d.Press(Buttons.Start);
            yield return d.Press(Buttons.Start);
            Assert.Equal(GameState.Playing, MenuState(d));
        }

        [Fact]
        public void OptionsSetSoundAndMusicKeptForTheNextLevel()
        {
            GameDriver.Play(d => Options(d));
        }

        private static IEnumerable<object> Options(GameDriver d)
        {
            // Start pauses, DPadDown moves to choice 1, and A opens the options screen.
            yield return d.IntoPlay(1);
            yield return d.Press(Buttons.Start);
            yield return d.Frames(20);
            yield return d.Press(Buttons.DPadDown);
            yield return d.Press(Buttons.A);
            Assert.Equal(GameState.OptionsScreen, MenuState(d));

            // Each slider is held until it reaches its target, left alone for 10 frames, then
            // checked again, so a slider that drifts past the value fails. 0 is reached going down
            // and 2.5 going up.
            yield return d.StickUntil(-1, 0, () => d.Game.SoundX == 0, 30, "the sound slider to go down");
            yield return d.Frames(10);
            Assert.Equal(0, d.Game.SoundX);
            yield return d.StickUntil(1, 0, () => d.Game.SoundX == 2.5f, 30, "the sound slider to go up");
            yield return d.Frames(10);
            Assert.Equal(2.5f, d.Game.SoundX);

            yield return d.Frames(20);
            yield return d.Press(Buttons.DPadDown);
            // With the arrow on the music row, the left stick moves only MusicX: Volume reads 0.5
            // once MusicX is 3, and SoundX is still 2.5.
            yield return d.StickUntil(-1, 0, () => d.Game.MusicX == 3, 30, "the music slider");
            Assert.Equal(0.5f, MediaPlayer.Volume);
            Assert.Equal(2.5f, d.Game.SoundX);
            yield return d.Frames(20);
            yield return d.Press(Buttons.DPadDown);
            // The next row's A leads back to the pause menu, not to play; B then resumes.
            yield return d.Press(Buttons.A);
            Assert.Equal(GameState.Paused, MenuState(d));
            yield return d.Press(Buttons.B);
            Assert.Equal(GameState.Playing, MenuState(d));

            // gotoMap loads a level directly. The new level's soundX and musicX still hold 2.5 and
            // 3.
            d.Game.gotoMap(2);
            Assert.Equal(2.5f, GameDriver.Get<float>(d.Level, "soundX"));
            Assert.Equal(3f, GameDriver.Get<float>(d.Level, "musicX"));
            yield return d.Press(Buttons.Start);
            yield return d.Frames(20);
            yield return d.Press(Buttons.DPadDown);
            yield return d.Press(Buttons.A);
            // Start pressed on this level's options screen goes straight to Playing, not to the
            // pause menu.
            yield return d.Press(Buttons.Start);
            Assert.Equal(GameState.Playing, MenuState(d));
        }

        [Fact]
        public void ExitAsksToSaveAndAWritesTheLevelThenQuits()
        {
            GameDriver.Play(d => Exit(d, Buttons.A));
            // The save's first four bytes, read as an Int32, must be 2, the level the Exit script
            // played.
            using (BinaryReader reader = new BinaryReader(File.OpenRead(SaveFile)))
            {
                Assert.Equal(2, reader.ReadInt32());
            }
        }

        [Fact]
        public void ExitThenBQuitsWithoutSaving()
        {
            GameDriver.Play(d => Exit(d, Buttons.B));
            // The data folder is new for this test, so a missing file shows the B answer wrote
            // nothing.
            Assert.False(File.Exists(SaveFile));
        }

        /// <summary>
        /// Two DPadDown presses from choice 0 put the arrow on choice 2, where A opens
        /// ConfirmOverride. The answer button stays held while Quit waits for the run to end.
        /// </summary>
        private static IEnumerable<object> Exit(GameDriver d, Buttons answer)
        {
            yield return d.IntoPlay(2);
            yield return d.Press(Buttons.Start);
            yield return d.Frames(20);
            yield return d.Press(Buttons.DPadDown);
            yield return d.Frames(20);
            yield return d.Press(Buttons.DPadDown);
            yield return d.Press(Buttons.A);
            Assert.Equal(GameState.ConfirmOverride, MenuState(d));
            d.Hold(answer, true);
            yield return Quit(d, "the save prompt");
        }

        [Fact]
        public void ContinueDoorGoesToTheSavedLevelOrLevelOne()
        {
            GameDriver.Play(d => Continue(d));
        }

        /// <summary>
        /// Not static like the other scripts, because it needs SaveFile and so this instance's
        /// dataHome.
        /// </summary>
        private IEnumerable<object> Continue(GameDriver d)
        {
            yield return d.IntoPlay(0);
            // Level 0's continue door stands at x 1100.
            yield return d.StickUntil(1, 0, () => d.X + 15 >= 1110, 600, "the continue door");
            // With no save file yet, X at the continue door starts level 1.
            yield return d.Press(Buttons.X);
            Assert.Equal(1, d.Level.getCurrLevelNumber());

            // File.Create fails if the folder is missing, so the folder is made first.
            // BinaryWriter.Write(5) stores a four-byte little-endian Int32.
            Directory.CreateDirectory(Path.GetDirectoryName(SaveFile));
            using (BinaryWriter writer = new BinaryWriter(File.Create(SaveFile)))
            {
                writer.Write(5);
            }
            // Level 0 is reloaded to reach the door again; this time the saved 5 must load level 5
            // and its music.
            d.Game.gotoMap(0);
            yield return d.StickUntil(1, 0, () => d.X + 15 >= 1110, 600, "the continue door");
            yield return d.Press(Buttons.X);
            Assert.Equal(5, d.Level.getCurrLevelNumber());
            d.AssertMusic("Music/NightmareLevel5Music");
        }

        [Fact]
        public void EscapeQuitsDuringPlay()
        {
            GameDriver.Play(d => Escape(d));
        }

        private static IEnumerable<object> Escape(GameDriver d)
        {
            yield return d.IntoPlay(0);
            // No menu is opened here; the key alone must end the run.
            d.KeyDown(27);
            yield return Quit(d, "Escape");
        }

        [Fact]
        public void LosingTheStorageDeviceReturnsToPressStartAndTheSlidesRunAgain()
        {
            GameDriver.Play(d => StorageLoss(d));
        }

        private static IEnumerable<object> StorageLoss(GameDriver d)
        {
            // The frame counts are upper limits. No button is pressed during the slides, so they
            // must run through on their own to reach Playing.
            yield return d.Until(() => d.State == GameState.InTitle, 600, "the press-start screen");
            yield return d.Press(Buttons.Start);
            yield return d.Until(() => d.State == GameState.Playing, 3000, "all six title slides");
            d.Game.gotoMap(3);
            yield return d.Frames(10);

            // One frame after IsConnected turns false, the game must be back on the press-start
            // screen, with level 0 and its music.
            d.Player.Device.IsConnected = false;
            yield return null;
            Assert.Equal(GameState.InTitle, d.State);
            Assert.Equal(0, d.Level.getCurrLevelNumber());
            d.AssertMusic("Music/PressStartMusic");

            // Start restarts the slides from frame 0 rather than resuming, and A skips them. The
            // device then reads as connected again.
            yield return d.Press(Buttons.Start);
            yield return d.Until(() => d.State == GameState.TitleSequence, 200, "the title slides");
            yield return d.Frames(10);
            Assert.Equal(0, d.Get<int>("sequenceFrameNumber"));
            Assert.Equal(10, d.Get<int>("titleSequenceAlpha"));
            yield return d.Press(Buttons.A);
            Assert.Equal(GameState.Playing, d.State);
            Assert.True(d.Player.Device.IsConnected);
        }
    }
}
