/*
 * A Mob that stores a sprite flip setting and reports a draw angle taken from its velocity;
 * stopping it freezes that angle.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Nightmare
{
    class Projectile : Mob
    {
        SpriteEffects rotation;
        float actualRotate;
        bool moving;

        public Projectile(Texture2D graphicIn, Vector2 locationIn, Vector2 velocityIn, SpriteEffects rotationIn) : 
            base(graphicIn, locationIn, velocityIn)
        {
            this.rotation = rotationIn;
            this.moving = true;
        }

        /// <summary>
        /// While moving, both branches compute atan2(Y, X) of the velocity, so (1, 1) gives about
        /// 0.785 radians. After setMoving(false), the last angle is returned unchanged, and it is 0
        /// if no angle was ever computed.
        /// </summary>
        public float getRotation()
        {
            if(moving)
            {
                if(velocity.X >= 0)
                    actualRotate = (float) (Math.Atan2(velocity.Y, velocity.X) );
                else
                    actualRotate = (float)(Math.Atan2(velocity.Y, velocity.X));
            }

            return this.actualRotate;
        }

        public void setMoving(bool moveIn)
        {
            this.moving = moveIn;
        }

        public Rectangle getLocationRect(double xChangeIn, double yChangeIn)
        {
            return new Rectangle((int)(location.X + xChangeIn), (int)(location.Y + yChangeIn), width, height);
        }
    }
}
