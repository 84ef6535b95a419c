/*
 * Moves an enemy horizontally toward a target point, which is either fixed at construction or, for
 * player hunters, re-read from the player on each Update. Outside the range band it walks one unit
 * per frame; inside the band it applies its configured action. Once a Stop action fires, the
 * stopped flag skips all later Update work.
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
    class Badguy : Mob
    {
        private Vector2 target;
        private bool playerHunter;
        private int range;
        private Player targPlayer;
        private Actions myAction;
        private bool stopped;

        public Badguy(Texture2D graphicIn, Vector2 locIn, Vector2 targetIn, int rangeIn, bool playerHunterIn, Actions actionIn,
            Player playerIn) : base(graphicIn, 90, 120)
        {
            this.location = locIn;
            target = targetIn;
            this.range = rangeIn;
            playerHunter = playerHunterIn;
            targPlayer = playerIn;
            speed = 1;
            width = 90;
            height = 120;
            myAction = actionIn;
            stopped = false;
        }

        public Vector2 findTarget()
        {
            return targPlayer.getLocation();
        }

        public override Rectangle getLocationRect()
        {
            return new Rectangle((int)(location.X + xChange), (int)(location.Y + yChange), width, height);
        }

        public override void Update(GameTime gameTime)
        {
            if (!stopped)
            {
                if (playerHunter)
                {
                    target = findTarget();
                    // Subtracts the xChange/yChange offsets that getLocationRect adds, so the
                    // player's position is compared in the same coordinates as location.
                    target.X = target.X - (float)xChange;
                    target.Y = target.Y - (float)yChange;
                    
                }

                // When target.X equals location.X neither branch runs, so the previous facing is
                // kept.
                if (target.X < location.X)
                {
                    faceDirection = SpriteEffects.None;
                }
                else if (target.X > location.X)
                {
                    faceDirection = SpriteEffects.FlipHorizontally;
                }

                // Range is a dead zone on each side of the enemy. For example, with location.X 500
                // and range 100, target.X 350 gives velocity.X -1, 650 gives +1, and 450 falls
                // through to the action branches. Only X is set in these branches, so velocity.Y
                // keeps its previous value.
                if (target.X < location.X - range)
                {
                    velocity.X = -1;
                }
                else if (target.X > location.X + range)
                {
                    velocity.X = 1;
                }
                else if (myAction == Actions.Attack)
                {
                    velocity = Vector2.Zero;
                }
                else if (myAction == Actions.Die)
                {
                    hp = 0;
                    velocity = Vector2.Zero;
                }
                else if (myAction == Actions.Stop)
                {
                    // Nothing in this class clears stopped, so the enemy stays still from now on.
                    stopped = true;
                    velocity = Vector2.Zero;
                }
                else if (myAction == Actions.None)
                {
                    velocity = Vector2.Zero;
                }
                    
            }
        }
    }
}
