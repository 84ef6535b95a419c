// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices (sign-in, Guide and marketplace),
// which MonoGame does not have. It holds only what the game calls: every controller has a
// signed-in local profile unless a test signs it out, the sign-in Guide closes at the next update
// with a profile on each controller, the storage selector completes at once with a connected
// device, and the game runs as an unpaid trial.
using System;
using System.Threading.Tasks;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game)
        {
        }

        public override void Update(GameTime gameTime)
        {
            if (Guide.IsVisible)
            {
                for (PlayerIndex index = PlayerIndex.One; index <= PlayerIndex.Four; index++)
                {
                    if (Gamer.SignedInGamers[index] == null)
                    {
                        Gamer.SignedInGamers[index] = new SignedInGamer();
                    }
                }
                Guide.IsVisible = false;
            }
        }
    }

    public enum GamerPresenceMode
    {
    }

    public class GamerPresence
    {
        public GamerPresenceMode PresenceMode { get; set; }
    }

    public class Gamer
    {
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();
    }

    public class SignedInGamer : Gamer
    {
        public GamerPresence Presence { get; } = new GamerPresence();
    }

    public class SignedInGamerCollection
    {
        private readonly SignedInGamer[] gamers = { new SignedInGamer(), new SignedInGamer(), new SignedInGamer(), new SignedInGamer() };

        internal SignedInGamerCollection()
        {
        }

        public SignedInGamer this[PlayerIndex index]
        {
            get { return gamers[(int)index]; }
            internal set { gamers[(int)index] = value; }
        }
    }

    public static class Guide
    {
        public static bool IsVisible { get; internal set; }

        /// <summary>
        /// No purchase can be made here, so the game is always a trial; only a test sets this.
        /// </summary>
        public static bool IsTrialMode { get; set; } = true;

        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            IsVisible = true;
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
            Console.WriteLine("Marketplace: the full game can't be bought here.");
        }

        public static IAsyncResult BeginShowStorageDeviceSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            TaskCompletionSource<StorageDevice> selection = new TaskCompletionSource<StorageDevice>(state);
            selection.SetResult(new StorageDevice());
            callback(selection.Task);
            return selection.Task;
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            return ((Task<StorageDevice>)result).Result;
        }
    }
}
