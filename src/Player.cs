/*
 * A player-controlled Mob driven by one gamepad, chosen by playerIndex, and by the keyboard.
 * Update calls HandleInput first. HandleInput turns this frame's stick, button and key states into
 * velocity, ladder state, aim, door use, respawn, pause and jumps, then saves those states so the
 * next call can detect fresh presses. Update then picks the sprite frame for door entry, ladder
 * climbing, running, being airborne or being dead. drawSelf draws that frame through getSourceRect
 * at getLocationRect. A level must be set with setMap before Update runs, because HandleInput
 * queries currMap on every frame.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace Nightmare
{
    class Player : Mob
    {
        /// <summary>
        /// Raw right-thumbstick vector, refreshed on every HandleInput call while the player is
        /// alive and not locked.
        /// </summary>
        private Vector2 aimDirection;
        private PlayerIndex playerIndex; //player index for various controllers
        private GamePadState currState;  //holds current and previous gamepad states
        private GamePadState previousState;
        private KeyboardState currKeyState;
        private KeyboardState oldKey;
        const float scalar = 15;        //used for firing projectiles
        private int counter;            //used for sprite timing
        const Buttons JUMPBUTTON = Buttons.A;   //the key for the jump button
        const Buttons USEDOORBUTTON = Buttons.X;
        const Buttons RESPAWNBUTTON = Buttons.Y;
        const Buttons RESTARTBUTTON = Buttons.Start;
        const int FRAMEWIDTH = 30;      //the width of a single player frame (in pixels)
        const int DISPLACEMENT = 20;
        /// <summary>
        /// HandleInput multiplies this by getGravity(), so the jump's sign follows the current
        /// gravity.
        /// </summary>
        float JUMPSPEED = -7f; //upward speed of the character for jumps
        const int NUMBEROFFRAMES = 7; //the number of dynamic sprites on the sprite sheet
        /// <summary>
        /// The second constructor rescales this against a 16:9 ratio; for example, an AspectRatio
        /// of 1.3333 gives 1 * 1.3333 / 1.7778 ≈ 0.75.
        /// </summary>
        float RUNSPEED = 1; //horizontal speed of the character for runs
        float LADDERCLIMBSPEED = 2;
        const int JUMPFRAME = 9; //the index of the jump sprite
        const int FALLINGFRAME = 47;    //the index of the falling sprite
        private Level currMap;  //the current level the player is on
        private Texture2D body; //the player body texture

        const int STILLFRAME = 0;   //the index of the still sprite
        const int ENTERINGDOORFIRSTFRAME = 15;  //the first index of the entering door animation
        const int ENTERINGDOORLASTFRAME = 22;   //the last index of the entering door animation
        const int RUNNINGSTARTFRAME = 3; //the first frame of a running animation
        const int DEADFRAME = 45; //the index of the dead sprite
        const int LEAVINGDOORFRAME = 19;
        bool aiming = false;
        SpriteEffects aimFacing = SpriteEffects.None;
        private Color playerColor = Color.Blue;
        private float angle;
        private SignedInGamer profile;
        private float scaleFactorX = 1.0f;
        private float scaleFactorY = 1.0f;
        private int oldWidth = FRAMEWIDTH;
        /// <summary>
        /// Holds the location returned by a door trigger until the door animation reaches
        /// LEAVINGDOORFRAME.
        /// </summary>
        private Vector2 doorDestination;
        /// <summary>
        /// Set through changeGravity(int) and applied with setGravity when the door animation moves
        /// the player to doorDestination.
        /// </summary>
        private int gravityChange;
        private StorageDevice device = null;
        /// <summary>
        /// Takes a preloaded texture, zeroes motion and position, and sets a 30x50 source frame
        /// through the base setter.
        /// </summary>
        public Player(Texture2D bodyIn, ContentManager Content, float AspectRatio)
        {
            body = bodyIn;
            velocity = new Vector2(0, 0);
            aimDirection = new Vector2(0, 0);
            location = new Vector2(0, 0);
            counter = 0;
            setSourceDimension(FRAMEWIDTH, 50);
        }

        /// <summary>
        /// Loads the sheet itself and starts on frame 8. It records the current gamepad state as
        /// previous, so a button already held at creation is not read as a new press on the first
        /// update.
        /// </summary>
        public Player(Vector2 locationIn, ContentManager Content, Gamer profile, float AspectRatio)
        {
            body = Content.Load<Texture2D>("NightmareCharacter/NightmareMainAnimated");
            location = locationIn;
            velocity = new Vector2(0, 0);
            frame = 8;
            counter = 0;
            previousState = GamePad.GetState(playerIndex);
            width = FRAMEWIDTH;
            sourceWidth = FRAMEWIDTH;
            height = 50;
            RUNSPEED = RUNSPEED * AspectRatio / 1.7777777f;
        }

        public void setColor(Color colorIn)
        {
            playerColor = colorIn;
        }

        public Vector2 getAimDirection()
        {
            return aimDirection;
        }

        public int getWidth()
        {
            return width;
        }

        /// <summary>
        /// Keeps the prior width in oldWidth before replacing it.
        /// </summary>
        public void setWidth(int widthIn)
        {
            oldWidth = width;
            width = widthIn;
        }

        public StorageDevice Device
        {
            get { return device; }
            set { device = value; }
        }

        public SignedInGamer Profile
        {
            get { return profile; }
            set { profile = value; }
        }

        public void setScaleX(float scaleXIn)
        {
            scaleFactorX = scaleXIn;
        }

        public void setScaleY(float scaleYIn)
        {
            scaleFactorY = scaleYIn;
        }

        public void setHeight(int heightIn)
        {
            height = heightIn;
        }

        /// <summary>
        /// Frames lie side by side on one row, 30 pixels apart. For example, frame 9 starts at x
        /// 270. sourceWidth is 60 while dead, so DEADFRAME 45 covers x 1350 to 1410.
        /// </summary>
        public override Rectangle getSourceRect()
        {
            return new Rectangle(FRAMEWIDTH * frame, 0, sourceWidth, 50);
        }

        /// <summary>
        /// Fixed offset from the top-left corner; it does not follow width, height or scale.
        /// </summary>
        public Vector2 shootLocation()
        {
            return new Vector2(location.X + 49, location.Y + 39);
        }

        /// <summary>
        /// Destination rectangle; the location is truncated to whole pixels and the size uses the
        /// scaled width and height.
        /// </summary>
        public override Rectangle getLocationRect()
        {
            return new Rectangle((int)location.X, (int)location.Y, width, height);
        }

        public void setPlayerIndex(PlayerIndex playerIndexIn)
        {
            playerIndex = playerIndexIn;
        }

        public void setMap(Level mapIn)
        {
            currMap = mapIn;
        }

        public override bool isPlayer()
        {
            return true;
        }
        
        //shoots a fireball
        public void shoot(float velocity, Vector2 aimDirection)
        {
            // Y is negated because stick Y is positive upward and screen Y grows downward. For
            // example, an aim of (1, 0.5) fires with velocity (15, -7.5). The velocity parameter
            // is not used here.
            currMap.fireProjectile(shootLocation(), new Vector2(aimDirection.X * scalar, -aimDirection.Y * scalar), playerIndex, aimFacing);
        }

        /// <summary>
        /// Returns 1 while gravity is negative and 0 otherwise, including zero; this value is
        /// passed to every checkLadder and activateTrigger call.
        /// </summary>
        public int getOrientation()
        {
            if (gravity < 0)
            {
                return 1;
            }
            return 0;
        }

        public void changeGravity(int gravityIn){
            gravityChange = gravityIn; 
        }
        /// <summary>
        /// Reads each device once per call, so every check below sees the same snapshot. Presses
        /// are detected by comparing against the saved previous state.
        /// </summary>
        public void HandleInput()
        {
            currState = GamePad.GetState(playerIndex);
            currKeyState = Keyboard.GetState();

            //if the player is not locked up
            if (!(locked || dead))
            {
                //set the velocity to whatever direction the left thumbstick is in and set the aim direction
                //to be whatever the right thumbstick is in
                velocity.X = currState.ThumbSticks.Left.X * RUNSPEED;
                
                // Up and down only climb once onLadder is already true. Both probes sit at the
                // horizontal centre, one at the top edge and one at the bottom edge. If neither
                // probe touches a ladder, onLadder is cleared and velocity.Y is left unchanged.
                if (currKeyState.IsKeyDown(Keys.W) || currState.ThumbSticks.Left.Y > 0.5)
                {
                    if (onLadder)
                    {
                        if (currMap.checkLadder(new Vector2(location.X + width / 2, location.Y), getOrientation()) ||
                            currMap.checkLadder(new Vector2(location.X + width / 2, location.Y + height), getOrientation()))
                        {
                            velocity.Y = -LADDERCLIMBSPEED;
                        }
                        else
                        {
                            onLadder = false;
                        }
                    }
                }
                else if (currKeyState.IsKeyDown(Keys.S) || currState.ThumbSticks.Left.Y < -0.5)
                {

                    if (onLadder)
                    {
                        if (currMap.checkLadder(new Vector2(location.X + width / 2, location.Y), getOrientation()) ||
                            currMap.checkLadder(new Vector2(location.X + width / 2, location.Y + height), getOrientation()))
                        {
                            velocity.Y = LADDERCLIMBSPEED;
                        }
                        else
                        {
                            onLadder = false;
                        }
                    }
                }
                else
                {
                    //check if the player is on a ladder
                    if (currMap.checkLadder(new Vector2(location.X + width / 2, location.Y), getOrientation()) ||
                        currMap.checkLadder(new Vector2(location.X + width / 2, location.Y + height), getOrientation()))
                    {
                        velocity.Y = 0;
                        onLadder = true;
                    }
                    else
                    {
                        // Leaving a ladder this way clears onGround, so the player counts as
                        // airborne.
                        if (onLadder)
                        {
                            onGround = false;
                            onLadder = false;
                        }
                    }
                }

                // Keys A and D overwrite the stick value with ±1, ignoring RUNSPEED.
                if (Keyboard.GetState().IsKeyDown(Keys.A))
                {
                    velocity.X = -1;
                }
                else if (Keyboard.GetState().IsKeyDown(Keys.D))
                {
                    velocity.X = 1;
                }


                aimDirection.X = currState.ThumbSticks.Right.X;
                aimDirection.Y = currState.ThumbSticks.Right.Y;

                // Atan2 is given -Y to match screen coordinates. Angles beyond ±90° are turned by
                // π and the aim sprite is mirrored; for example, a stick at (-1, 1) gives -3π/4,
                // which becomes π/4 with FlipHorizontally.
                angle = (float)Math.Atan2(-aimDirection.Y, aimDirection.X);

                if (angle > MathHelper.PiOver2 || angle < -MathHelper.PiOver2)
                {
                    angle = angle + (float)(Math.PI);
                    aimFacing = SpriteEffects.FlipHorizontally;
                }
                else
                {
                    aimFacing = SpriteEffects.None;
                }


                if (aimDirection.Y != 0 || aimDirection.X != 0)
                {
                    aiming = true;
                }
                else
                {
                    aiming = false;
                }

                //check if the player uses a door
                if (((currState.IsButtonDown(USEDOORBUTTON) && !previousState.IsButtonDown(USEDOORBUTTON)) || (currKeyState.IsKeyDown(Keys.F) && !oldKey.IsKeyDown(Keys.F))))
                {
                    Vector2 door = currMap.activateTrigger(new Vector2(location.X + width / 2, location.Y + height / 2), getOrientation());
                    if (door.X != -9999 && door.Y != -9999)
                    {
                        enteringdoor = true;
                        locked = true;
                        setVelocity(Vector2.Zero);
                        frame = ENTERINGDOORFIRSTFRAME;
                        doorDestination = door;
                    }
                }

                // There is no previous-state comparison here, so both calls repeat on every frame
                // while B and P are held together.
                if (currKeyState.IsKeyDown(Keys.B) && currKeyState.IsKeyDown(Keys.P))
                {
                    currMap.changeForeGroundVisible();
                    changeGravity();
                }

                // A fresh respawn press while alive only drops hp to 0.
                if ((currState.IsButtonDown(RESPAWNBUTTON) && !previousState.IsButtonDown(RESPAWNBUTTON)) || (currKeyState.IsKeyDown(Keys.E) && !oldKey.IsKeyDown(Keys.E)))
                {
                    hp = 0;
                }

                if ((currState.IsButtonDown(RESTARTBUTTON) && !previousState.IsButtonDown(RESTARTBUTTON)) || (currKeyState.IsKeyDown(Keys.RightAlt) && !oldKey.IsKeyDown(Keys.RightAlt)))
                {
                    currMap.setGameState(GameState.Paused);
                }

                //check if the jump button has been pressed, and if the player is on the ground
                if (((currState.IsButtonDown(JUMPBUTTON) && !previousState.IsButtonDown(JUMPBUTTON)) || (currKeyState.IsKeyDown(Keys.Space) && !oldKey.IsKeyDown(Keys.Space))) && onGround)
                {
                    if (onLadder == false)
                    {
                        velocity.Y = JUMPSPEED * getGravity();
                        onGround = false;

                    }

                }
            }
            //if the player is dead
            else if (dead)
            {
                if ((currKeyState.IsKeyDown(Keys.E) && !oldKey.IsKeyDown(Keys.E)) || (currState.IsButtonDown(RESPAWNBUTTON) && !previousState.IsButtonDown(RESPAWNBUTTON)))
                {
                    setHP(10);
                    width = (int)(FRAMEWIDTH * scaleFactorX);
                    velocity.Y = 0;
                    sourceWidth = FRAMEWIDTH;
                    setDead(false);
                    locked = false;
                    resetPosition();
                }
                if ((currState.IsButtonDown(RESTARTBUTTON) && !previousState.IsButtonDown(RESTARTBUTTON)) || (currKeyState.IsKeyDown(Keys.RightAlt) && !oldKey.IsKeyDown(Keys.RightAlt)))
                {
                    currMap.setGameState(GameState.Paused);
                }
            }
            // Saved even while locked, so a button held through a door animation does not fire
            // when the lock ends.
            previousState = currState;
            oldKey = currKeyState;
        }

        public PlayerIndex getPlayerIndex()
        {
            return playerIndex;
        }

        /// <summary>
        /// Restores both the start location and the level's start gravity, so a death under flipped
        /// gravity does not carry over.
        /// </summary>
        public void resetPosition()
        {
            setLocation(startLoc);
            gravity = currMap.getStartGravity();
        }

        /// <summary>
        /// Stores the scale factors, which Update and respawn use to size width. Under negative
        /// gravity the vertical flip is OR-combined with the horizontal facing, so both mirrorings
        /// apply.
        /// </summary>
        public override void drawSelf(SpriteBatch spriteBatch, Vector2 scaleFactors)
        {
            scaleFactorX = scaleFactors.X;
            scaleFactorY = scaleFactors.Y;
            SpriteEffects effects;
            if (getGravity() < 0)
            {
                effects = SpriteEffects.FlipVertically | faceDirection;
            }
            else
            {
                effects = faceDirection;
            }
            if (aiming)
            {
                if (!onGround)
                {
                    spriteBatch.Draw(body, getLocationRect(), getSourceRect(), Color.White, 0.0f, new Vector2(0, 0), effects, 0);
                }
                else
                {
                    spriteBatch.Draw(body, getLocationRect(), getSourceRect(), Color.White, 0.0f, new Vector2(0, 0), effects, 0);
                }

            }
            else
            {
                if (!onGround)
                {
                    spriteBatch.Draw(body, getLocationRect(), getSourceRect(), Color.White, 0.0f, new Vector2(0, 0), effects, 0);
                }
                else
                {
                    spriteBatch.Draw(body, getLocationRect(), getSourceRect(), Color.White, 0.0f, new Vector2(0, 0), effects, 0);
                }
            }

        }

        public override void Update(GameTime gameTime)
        {
            // Input runs first, so the frame choice below uses this update's velocity and lock
            // state.
            HandleInput();
            //if the player isn't dead, and he's not playing any sort of animation
            if (!dead)
            {
                // The door animation advances one frame every 11 updates (counter counts 0 to 10).
                // Going from 15 to 22 takes 7 steps, about 77 updates. At frame 19 the player is
                // moved and gravity is applied on each of those 11 updates; at frame 22 the lock
                // is released.
                if (enteringdoor)
                {
                    if (frame == ENTERINGDOORLASTFRAME)
                    {
                        locked = false;
                        enteringdoor = false;
                    }
                    else
                    {
                        if(frame == LEAVINGDOORFRAME){
                            setLocation(doorDestination);
                            setGravity(gravityChange);
                        }

                        if (counter >= 10)
                        {
                            counter = 0;
                            frame++;
                        }
                        else
                        {
                            counter++;
                        }
                    }
                }
                else
                {
                    //if the player is moving
                    if (Math.Abs(velocity.X) > 0.0001)
                    {
                        //if the player is moving left
                        if (velocity.X < 0)
                        {
                            faceDirection = SpriteEffects.FlipHorizontally;
                        }
                        //if the player is moving right
                        else
                        {
                            faceDirection = SpriteEffects.None;
                        }
                        lastVelocity = velocity;
                    }
                    // A moving climber cycles frames 13 and 14, one step every 7 updates, wrapping
                    // when frame reaches 15. A still climber shows frame 12.
                    if (onLadder)
                    {
                        if (Math.Abs(velocity.Y) > 0)
                        {
                            counter++;
                            if (counter >= 7)
                            {
                                frame++;
                                counter = 0;
                                if (frame >= ENTERINGDOORFIRSTFRAME)
                                {
                                    frame = 13;
                                }
                            }
                        }
                        else
                        {
                            frame = 12;
                        }
                    }
                    else
                    {
                        // Running leaves STILLFRAME after one update. It then steps through frames
                        // 1 to 6 every 7 updates and wraps to 3 on reaching 7, giving 0, 1, 2, 3
                        // to 6, then 3 to 6 again.
                        if (onGround)
                        {
                            //sets the character to running 
                            if (Math.Abs(velocity.X) > 0.1)
                            {
                                counter++;
                                if (frame == STILLFRAME)
                                {
                                    if (counter >= 1)
                                    {
                                        frame++;
                                        counter = 0;
                                    }

                                }
                                else if (counter >= 7)
                                {
                                    counter = 0;
                                    frame++;
                                    if (frame >= NUMBEROFFRAMES)
                                    {
                                        frame = RUNNINGSTARTFRAME;
                                    }
                                }

                            }
                            else
                            {
                                frame = STILLFRAME;
                            }
                        }
                        else
                        {
                            // A negative product means the motion opposes gravity, so the player
                            // is rising and shows the jump sprite.
                            if (velocity.Y * gravity < 0)
                            {
                                frame = JUMPFRAME;
                            }
                            else
                            {
                                frame = FALLINGFRAME;
                            }

                        }
                    }

                }
            }
            //if the player is dead, then the death sprite takes precedence over all other sprites
            else
            {
                sourceWidth = 60;
                width = (int)(60 * scaleFactorX);
                frame = DEADFRAME;
                velocity.X = 0;
            }
        }

    }
}
