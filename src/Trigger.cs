/*
 * A scripted level asset that holds an action decoded from an integer code, an orientation and
 * spawn settings, and can play a one-shot animation. The constructor maps codes to Actions and
 * getAction maps them back, so codes 4 to 7 round-trip, while any other code becomes None and
 * reads back as -1. Calling animate starts the animation, which Update then advances on each call
 * until it ends.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Nightmare
{
    class Trigger : ScriptedAsset
    {
        int spawnFrequency;
        int totalCapacity;
        int range;
        int orientation;
        /// <summary>
        /// Defaults to 1 and is read and written only through the UpsideDown property.
        /// </summary>
        int upsideDown = 1;
        bool animateMe = false;


        public Trigger(Texture2D textureIn, int xIn, int yIn, int widthIn, int heightIn, int assetTypeIn, int orientationIn, int actionIn) : base(textureIn, xIn, yIn, widthIn, heightIn, assetTypeIn)
        {
            // Code 5 becomes NextMap; any code outside 4 to 7, such as 0 or 9, falls through to
            // None.
            if (actionIn == 4)
            {
                this.action = Actions.Teleport;
            }
            else if (actionIn == 5)
            {
                this.action = Actions.NextMap;
            }
            else if (actionIn == 6)
            {
                this.action = Actions.Touch;
            }
            else if (actionIn == 7)
            {
                this.action = Actions.Load;
            }
            else
            {
                this.action = Actions.None;
            }

            target = -1;
            this.orientation = orientationIn;
        }

        public int UpsideDown
        {
            get { return upsideDown; }
            set { upsideDown = value; }
        }

        public override string getType()
        {
            return "Trigger";
        }

        public int getAction()
        {
            if (action == Actions.Teleport)
            {
                return 4;
            }
            else if (action == Actions.NextMap)
            {
                return 5;
            }
            else if (action == Actions.Touch)
            {
                return 6;
            }
            else if (action == Actions.Load)
            {
                return 7;
            }
            else
            {
                // Stop, Attack, Die and None all return -1, so only the four trigger actions
                // survive a round trip.
                return -1;
            }
        }

        public void setOrientation(int orientationIn)
        {
            this.orientation = orientationIn;
        }

        public int getOrientation()
        {
            return orientation;
        }

        public void setSpawnFrequency(int freqIn)
        {
            this.spawnFrequency = freqIn;
        }

        public void setCapacity(int capIn)
        {
            this.totalCapacity = capIn;
        }

        public void setRange(int rangeIn)
        {
            this.range = rangeIn;
        }

        public void animate()
        {
            animateMe = true;
        }

        public void Update(GameTime gameTime)
        {
            if (animateMe)
            {
                // The timer counts Update calls, and every 8 calls advance one frame. Starting
                // from frame 0 and timer 0, the animation shows frames 0 to 8 over 72 calls, then
                // resets to frame 0 and stops.
                timer++;
                if (timer >= 8)
                {
                    frame++;
                    if (frame >= 9)
                    {
                        frame = 0;
                        animateMe = false;
                    }
                    timer = 0;
                }
            }
        }
    }
}
