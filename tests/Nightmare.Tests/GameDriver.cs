using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Nightmare.Tests
{
    /// <summary>
    /// Runs a NightmareGame as Program does, with a virtual SDL game controller as player one, and
    /// steps a script once per frame from a component; each yield is one frame.
    /// </summary>
    internal class GameDriver : GameComponent
    {
        [DllImport("libSDL2-2.0.so.0")] private static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);
        [DllImport("libSDL2-2.0.so.0")] private static extern int SDL_JoystickDetachVirtual(int index);
        [DllImport("libSDL2-2.0.so.0")] private static extern IntPtr SDL_JoystickOpen(int index);
        [DllImport("libSDL2-2.0.so.0")] private static extern int SDL_JoystickSetVirtualButton(IntPtr joy, int button, byte down);
        [DllImport("libSDL2-2.0.so.0")] private static extern int SDL_JoystickSetVirtualAxis(IntPtr joy, int axis, short value);
        [DllImport("libSDL2-2.0.so.0")] private static extern int SDL_PushEvent(byte[] sdlEvent);

        private static readonly Buttons[] buttonOrder = { Buttons.A, Buttons.B, Buttons.X, Buttons.Y, Buttons.Back, Buttons.BigButton, Buttons.Start,
            Buttons.LeftStick, Buttons.RightStick, Buttons.LeftShoulder, Buttons.RightShoulder, Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight };

        public new readonly NightmareGame Game;
        private readonly Stack<IEnumerator<object>> scripts = new Stack<IEnumerator<object>>();
        private readonly int device;
        private readonly IntPtr joystick;
        private Exception failure;
        public int Frame;

        private GameDriver(NightmareGame game, Func<GameDriver, IEnumerable<object>> scriptIn) : base(game)
        {
            Game = game;
            scripts.Push(scriptIn(this).GetEnumerator());
            device = SDL_JoystickAttachVirtual(1, 6, 15, 0);
            joystick = SDL_JoystickOpen(device);
        }

        /// <summary>
        /// Games that have run. They are neither disposed nor let go: on DesktopGL a game started
        /// after one was disposed crashes in SDL's GL context deletion, and so would the finalizers
        /// of a collected game's parts.
        /// </summary>
        private static readonly List<NightmareGame> finished = new List<NightmareGame>();

        /// <summary>
        /// Starts a new game, runs the script to its end and rethrows what it threw.
        /// </summary>
        public static void Play(Func<GameDriver, IEnumerable<object>> scriptIn)
        {
            NightmareGame game = new NightmareGame();
            GameDriver driver = new GameDriver(game, scriptIn);
            game.Components.Add(driver);
            game.IsFixedTimeStep = false;
            game.Run();
            finished.Add(game);
            SDL_JoystickDetachVirtual(driver.device);
            if (driver.failure != null)
            {
                throw new Exception("at frame " + driver.Frame, driver.failure);
            }
        }

        /// <summary>
        /// Runs the script up to its next plain yield; a yielded sequence of steps runs in place.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            Frame++;
            try
            {
                while (scripts.Count > 0)
                {
                    if (!scripts.Peek().MoveNext())
                    {
                        scripts.Pop();
                    }
                    else if (scripts.Peek().Current is IEnumerable<object> steps)
                    {
                        scripts.Push(steps.GetEnumerator());
                    }
                    else
                    {
                        return;
                    }
                }
                Game.Exit();
            }
            catch (Exception e)
            {
                failure = e;
                scripts.Clear();
                Game.Exit();
            }
        }

        public void Hold(Buttons button, bool down)
        {
            SDL_JoystickSetVirtualButton(joystick, Array.IndexOf(buttonOrder, button), (byte)(down ? 1 : 0));
        }

        /// <summary>
        /// Queues an SDL key-down event (type 0x300, key code at byte 20) for the game to read.
        /// </summary>
        public void KeyDown(int sdlKeyCode)
        {
            byte[] sdlEvent = new byte[56];
            BitConverter.GetBytes(0x300).CopyTo(sdlEvent, 0);
            sdlEvent[12] = 1;
            BitConverter.GetBytes(sdlKeyCode).CopyTo(sdlEvent, 20);
            SDL_PushEvent(sdlEvent);
        }

        /// <summary>
        /// Left stick, with y up as on the pad (SDL's y grows downward).
        /// </summary>
        public void Stick(float x, float y)
        {
            SDL_JoystickSetVirtualAxis(joystick, 0, (short)(x * 32767));
            SDL_JoystickSetVirtualAxis(joystick, 1, (short)(-y * 32767));
        }

        /// <summary>
        /// Holds a button for a few frames, then lets it go for a few.
        /// </summary>
        public IEnumerable<object> Press(Buttons button)
        {
            Hold(button, true);
            yield return Frames(4);
            Hold(button, false);
            yield return Frames(4);
        }

        public IEnumerable<object> Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                yield return null;
            }
        }

        public IEnumerable<object> Until(Func<bool> condition, int maxFrames, string what)
        {
            for (int i = 0; !condition(); i++)
            {
                if (i == maxFrames)
                {
                    throw new TimeoutException("waited " + maxFrames + " frames for " + what);
                }
                yield return null;
            }
        }

        /// <summary>
        /// From the logo through the press-start screen (Start) and the title slides (A skips
        /// them) into play on level 0, then to the given level.
        /// </summary>
        public IEnumerable<object> IntoPlay(int level)
        {
            yield return Until(() => State == GameState.InTitle, 600, "the press-start screen");
            yield return Press(Buttons.Start);
            yield return Until(() => State == GameState.TitleSequence, 300, "the title slides");
            yield return Press(Buttons.A);
            if (level != 0)
            {
                Game.gotoMap(level);
            }
            yield return Until(() => Player.getGround(), 60, "the player to land");
        }

        /// <summary>
        /// Holds the left stick until the condition holds, then lets go.
        /// </summary>
        public IEnumerable<object> StickUntil(float x, float y, Func<bool> condition, int maxFrames, string what)
        {
            Stick(x, y);
            yield return Until(condition, maxFrames, what);
            Stick(0, 0);
            yield return null;
        }

        public void AssertMusic(string name)
        {
            Assert.Same(Game.Content.Load<Song>(name), MediaPlayer.Queue.ActiveSong);
        }

        public float X
        {
            get { return Player.getLocation().X; }
        }

        public float Y
        {
            get { return Player.getLocation().Y; }
        }

        public T Get<T>(string field)
        {
            return Get<T>(Game, field);
        }

        public static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public GameState State
        {
            get { return Get<GameState>("mainState"); }
        }

        public Level Level
        {
            get { return Get<Level>("currLevel"); }
        }

        public Player Player
        {
            get { return Get<Player>("player"); }
        }
    }
}
