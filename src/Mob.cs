/*
 * Serves as a base for moving characters: it keeps position, velocity, facing, hit points, a dead
 * flag and a gravity sign, and draws one frame from a horizontal sprite strip. applyPhysics turns
 * gravity into vertical velocity on each call, honouring the onGround and onLadder flags. This
 * class itself never adds velocity to location, and its Update does nothing. Hit points change
 * through setHP and changeHP. DeathCheck reports whether they have reached zero, independently of
 * the dead flag, which changes only through setDead.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Audio;


namespace Nightmare
{
    internal class Mob
    {
        public Vector2 location;
        public Vector2 velocity;
        public Vector2 lastVelocity;
        public Vector2 startLoc;
        protected Texture2D graphic;
        protected SpriteEffects faceDirection;
        protected int height, width;
        protected Boolean onGround;
        protected int frame;
        protected float speed;
        protected int hp;
        protected float screenScale;
        protected double xChange;
        protected double yChange;
        /// <summary>
        /// Cap on vertical speed in either direction; applyPhysics stops adding once velocity.Y
        /// reaches it.
        /// </summary>
        public float maxFallSpeed = 12;
        /// <summary>
        /// Amount added to velocity.Y per applyPhysics call, multiplied by gravity.
        /// </summary>
        public float FALLSPEED = 0.5f;
        /// <summary>
        /// Its sign sets the direction of falling: 1 pulls toward positive Y, -1 toward negative Y;
        /// changeGravity flips it.
        /// </summary>
        public int gravity = 1;
        public Boolean onLadder = false;
        protected Boolean dead = false;
        protected Boolean enteringdoor = false;
        protected Boolean locked = false;
        /// <summary>
        /// Horizontal stride between frames in the texture, independent of width, which sets only
        /// the slice's size.
        /// </summary>
        protected int sourceWidth = 27;

        /// <summary>
        /// Starts with no texture, at (-1000, -1000), with zero size; every constructor sets 100 hp
        /// and speed 2.
        /// </summary>
        public Mob()
        {
            location = new Vector2(-1000, -1000);
            velocity = new Vector2(0, 0);
            onGround = false;
            faceDirection = SpriteEffects.None;
            frame = 0;
            width = 0;
            height = 0;
            speed = 2;
            hp = 100;
        }

        public Mob(Texture2D graphicIn)
        {
            graphic = graphicIn;
            location = new Vector2(-1000, -1000);
            velocity = new Vector2(0, 0);
            onGround = false;
            faceDirection = SpriteEffects.None;
            frame = 0;
            width = graphic.Width;
            height = graphic.Height;
            speed = 2;
            hp = 100;
        }

        public Mob(Texture2D graphicIn, Vector2 locationIn, Vector2 velocityIn)
        {
            graphic = graphicIn;
            location = locationIn;
            velocity = velocityIn;
            onGround = false;
            faceDirection = SpriteEffects.None;
            frame = 0;
            width = graphic.Width;
            height = graphic.Height;
            speed = 2;
            hp = 100;
        }

        /// <summary>
        /// Does not assign location or velocity, so both stay at the zero vector.
        /// </summary>
        public Mob(Texture2D graphicIn, int widthIn, int heightIn)
        {
            graphic = graphicIn;
            onGround = false;
            faceDirection = SpriteEffects.None;
            frame = 0;
            width = widthIn;
            height = heightIn;
            speed = 2;
            hp = 100;
        }


        public void setStart(Vector2 startIn)
        {
            startLoc = startIn;
        }

        public Texture2D getGraphic()
        {
            return graphic;
        }

        public void setHP(int hpIn)
        {
            hp = hpIn;
        }

        public int getHP()
        {
            return hp;
        }

        public void setDead(Boolean deadIn)
        {
            dead = deadIn;
        }

        public Boolean getDead()
        {
            return dead;
        }

        public int getHeight()
        {
            return height;
        }

        public void changeHP(int changeIn)
        {
            hp += changeIn;
        }

        public void setScreenScale(int scaleIn)
        {
            screenScale = scaleIn;
        }

        public void changeGravity()
        {
            gravity = -gravity;
        }

        public void setGravity(int gravIn)
        {
            gravity = gravIn;
        }

        public int getGravity()
        {
            return gravity;
        }

        /// <summary>
        /// True once hp is zero or below; it does not set the dead flag.
        /// </summary>
        public Boolean DeathCheck()
        {
            if (hp <= 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// velocity.X acts as a direction multiplier here: with speed 2 and velocity.X of -1 the
        /// result is -2.
        /// </summary>
        public float getMoveVelocity()
        {
            return this.speed * this.velocity.X;
        }

        public Boolean getGround()
        {
            return onGround;
        }

        /// <summary>
        /// Inclusive on all four edges, so a point exactly on the right or bottom border counts as
        /// inside.
        /// </summary>
        public Boolean contains(Vector2 locIn)
        {
            if ((locIn.X >= location.X && locIn.X <= (location.X + width)) && (locIn.Y >= (location.Y) && locIn.Y <= location.Y + height))
            {
                return true;
            }
            else
                return false;
        }

        public void setGround(Boolean onGroundIn)
        {
            onGround = onGroundIn;
        }

        public void setSourceDimension(int widthIn, int heightIn)
        {
            width = widthIn;
            height = heightIn;
        }

        public virtual Rectangle getSourceRect()
        {
            return new Rectangle(sourceWidth * frame, 0, width, height);
        }

        public void setMapChange(double xChangeIn, double yChangeIn)
        {
            xChange = xChangeIn;
            yChange = yChangeIn;
        }

        public Vector2 getVelocity()
        {
            return velocity;
        }

        public Vector2 getLocation()
        {
            return location;
        }

        public void setLocation(Vector2 locationIn)
        {
            location = locationIn;
        }

        /// <summary>
        /// true writes the Y coordinate, false the X coordinate.
        /// </summary>
        public void setLocation(Boolean Y, float locIn)
        {
            if (Y == true)
            {
                location.Y = locIn;
            }
            else
            {
                location.X = locIn;
            }
        }

        public void setVelocity(Vector2 velocityIn)
        {
            velocity = velocityIn;
        }

        public Boolean getLocked()
        {
            return locked;
        }

        public virtual Boolean isPlayer()
        {
            return false;
        }

        public SpriteEffects getDirection()
        {
            return faceDirection;
        }

        public virtual Rectangle getLocationRect()
        {
            return new Rectangle((int)location.X, (int)location.Y, width, height);
        }

        public virtual void Update(GameTime gameTime)
        {
            return;
        }

        /// <summary>
        /// Returns at once on a ladder, leaving velocity untouched. In the air with gravity 1,
        /// velocity.Y grows by 0.5 per call while below 12, so from rest it reaches 12 after 24
        /// calls; a start of 11.8 ends at 12.3 because the check comes before the add. Negative
        /// gravity does the same toward -12. On the ground any vertical velocity is set to zero.
        /// </summary>
        public void applyPhysics()
        {
            if (onLadder == true)
            {
                return;
            }
            if (!onGround)
            {
                if (gravity > 0)
                {
                    if (velocity.Y < maxFallSpeed)
                    {
                        velocity.Y = velocity.Y + FALLSPEED * gravity;
                    }
                }
                else
                {
                    if (velocity.Y > (-maxFallSpeed))
                    {
                        velocity.Y = velocity.Y + FALLSPEED * gravity;
                    }
                }
            }
            else
            {
                if (velocity.Y != 0)
                    velocity.Y = 0;
            }
        }

        public enum FacingDirection { Right, Left }

        /// <summary>
        /// Draws at location with no rotation and a top-left origin, scaled by scaleFactors and
        /// mirrored according to faceDirection.
        /// </summary>
        public virtual void drawSelf(SpriteBatch spriteBatch, Vector2 scaleFactors)
        {
            spriteBatch.Draw(graphic, getLocation(), getSourceRect(), Color.White, 0.0f, new Vector2(0, 0), scaleFactors, faceDirection, 0.0f);
        }

        public virtual Boolean getLadder()
        {
            return onLadder;
        }
    }

}
