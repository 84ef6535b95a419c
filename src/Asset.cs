/*
 * Holds a texture with an on-screen position and size, plus an optional horizontal strip of
 * animation frames. Each constructor fills the same fields, either from explicit sizes or from the
 * texture's own dimensions. width and height size the on-screen rectangle from getRect, while
 * imageWidth and imageHeight size each frame cut from the texture by getSourceRect. Calling
 * nextFrame once per update advances frame through the protected timer and frameCount, and
 * getSourceRect then reads frame to pick the slice. Scale and rotation each have two setters: the
 * set methods add to the current value and the load methods replace it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

    /**
     * Asset represents a generic asset within the game. Stores a texture, a location for drawing,
     * and offers basic animation capabilities. 
     */
namespace Nightmare
{
    internal class Asset
    {
        private Texture2D graphic;
        public Vector2 location;
        private double xChange;
        private double yChange;
        public int width;
        public int height;
        public int imageWidth;
        public int imageHeight;
        /// <summary>
        /// Index of the current frame in the strip; getSourceRect multiplies it by imageWidth to
        /// find the slice's left edge.
        /// </summary>
        protected int frame;
        /// <summary>
        /// Highest frame index rather than a count of frames: nextFrame wraps to 0 only after frame
        /// equals it, so a value of 3 cycles through four frames.
        /// </summary>
        protected int frameCount;
        /// <summary>
        /// Ticks since the last frame change; nextFrame advances the frame when this equals
        /// timeCount, so each frame lasts timeCount + 1 calls.
        /// </summary>
        protected int timer;
        protected int timeCount;
        private bool isAnimated;
        private int assetType;
        private float scale;
        private float rotation;

        public Asset(Texture2D textureIn, int xIn, int yIn, int widthIn, int heightIn, int assetTypeIn)
        {
            graphic = textureIn;
            location.X = xIn;
            location.Y = yIn;
            xChange = 0;
            yChange = 0;
            width = widthIn;
            height = heightIn;
            imageWidth = widthIn;
            imageHeight = heightIn;
            frame = 0;
            frameCount = 0;
            timeCount = 0;
            isAnimated = false;
            assetType = assetTypeIn;
            scale = 1.0f;
            rotation = 0;
        }

        public Asset(Texture2D textureIn, int xIn, int yIn, int assetTypeIn)
        {
            graphic = textureIn;
            location.X = xIn;
            location.Y = yIn;
            xChange = 0;
            yChange = 0;
            width = graphic.Width;
            height = graphic.Height;
            imageWidth = graphic.Width;
            imageHeight = graphic.Height;
            frame = 0;
            frameCount = 0;
            timeCount = 0;
            isAnimated = false;
            assetType = assetTypeIn;
            scale = 1.0f;
            rotation = 0;
        }

        /// <summary>
        /// Leaves frameCount and timeCount unassigned, so they keep the default of zero; the
        /// texture supplies the size and the position starts at the origin.
        /// </summary>
        public Asset(Texture2D textureIn, int assetTypeIn)
        {
            graphic = textureIn;
            location.X = 0;
            location.Y = 0;
            xChange = 0;
            yChange = 0;
            width = graphic.Width;
            height = graphic.Height;
            imageWidth = graphic.Width;
            imageHeight = graphic.Height;
            frame = 0;
            isAnimated = false;
            assetType = assetTypeIn;
            scale = 1.0f;
            rotation = 0;
        }

        /// <summary>
        /// Copies texture, size, animation settings and asset type, but starts at the origin with
        /// frame and timer reset and scale and rotation back to defaults; imageWidth and
        /// imageHeight come from the source's width and height, not from its image sizes.
        /// </summary>
        public Asset(Asset assetIn)
        {
            graphic = assetIn.graphic;
            location.X = 0;
            location.Y = 0;
            xChange = 0;
            yChange = 0;
            width = assetIn.width;
            height = assetIn.height;
            imageWidth = assetIn.width;
            imageHeight = assetIn.height;
            frame = 0;
            isAnimated = assetIn.getAnimated();
            frameCount = assetIn.frameCount;
            timer = 0;
            timeCount = assetIn.timeCount;
            this.assetType = assetIn.assetType;
            scale = 1.0f;
            rotation = 0;
        }

        public Asset(Texture2D textureIn, int xIn, int yIn, int widthIn, int heightIn, Boolean isAnimatedIn, int frameCountIn, int timeCountIn, int assetTypeIn)
        {
            graphic = textureIn;
            location.X = xIn;
            location.Y = yIn;
            xChange = 0;
            yChange = 0;
            width = widthIn;
            height = heightIn;
            imageWidth = widthIn;
            imageHeight = heightIn;
            isAnimated = isAnimatedIn;
            frame = 0;
            timer = 0;
            timeCount = timeCountIn;
            frameCount = frameCountIn;
            assetType = assetTypeIn;
            scale = 1.0f;
            rotation = 0;
        }

        public Asset(Texture2D textureIn, int widthIn, int heightIn, Boolean isAnimatedIn, int frameCountIn, int timeCountIn, int assetTypeIn)
        {
            graphic = textureIn;
            location.X = 0;
            location.Y = 0;
            xChange = 0;
            yChange = 0;
            width = widthIn;
            height = heightIn;
            imageWidth = widthIn;
            imageHeight = heightIn;
            isAnimated = isAnimatedIn;
            frame = 0;
            timer = 0;
            frameCount = frameCountIn;
            timeCount = timeCountIn;
            assetType = assetTypeIn;
            scale = 1.0f;
            rotation = 0;
        }

        /// <summary>
        /// With timeCount 10 and frameCount 3, the frame changes on every eleventh call and runs 0,
        /// 1, 2, 3, 0, and the timer returns to 0 at each change. Both checks test for equality, so
        /// these counts hold while timer and frame start at or below their limits.
        /// </summary>
        public void nextFrame()
        {
            if (timer == timeCount)
            {
                if (frame == frameCount)
                {
                    frame = 0;
                }
                else
                {
                    frame++;
                }
                timer = 0;
            }
            else
            {
                timer++;
            }
        }

        public Vector2 getLocation()
        {
            return location;
        }

        public float getScale()
        {
            return scale;
        }

        /// <summary>
        /// Adds to the current scale; loadScale replaces it instead. Calling with 0.5 on a scale of
        /// 1.0 gives 1.5.
        /// </summary>
        public void setScale(float scaleIn)
        {
            scale += scaleIn;
        }

        public void loadScale(float scaleIn)
        {
            scale = scaleIn;
        }

        public float getRotation()
        {
            return rotation;
        }

        /// <summary>
        /// Adds to the current rotation; loadRotation replaces it instead.
        /// </summary>
        public void setRotation(float rotationIn)
        {
            rotation += rotationIn;
        }

        public void loadRotation(float rotationIn)
        {
            rotation = rotationIn;
        }

        /// <summary>
        /// Adding the difference leaves xChange equal to xChangeIn, so the call acts as an
        /// assignment; setYChange works the same way.
        /// </summary>
        public void setXChange(double xChangeIn)
        {
            xChange += xChangeIn - xChange;
        }

        public Boolean getAnimated()
        {
            return isAnimated;
        }

        public void setYChange(double yChangeIn)
        {
            yChange += yChangeIn - yChange;
        }

        public int getWidth()
        {
            return width;
        }

        public int getHeight()
        {
            return height;
        }

        public void setWidth(int widthIn)
        {
            width = widthIn;
        }

        public void setHeight(int heightIn)
        {
            height = heightIn;
        }

        public void setLocation(Vector2 locIn)
        {
            location = locIn;
        }

        public void setImageHeight(int heightIn)
        {
            imageHeight = heightIn;
        }

        public void setImageWidth(int widthIn)
        {
            imageWidth = widthIn;
        }

        /// <summary>
        /// Truncates the float location to whole pixels and uses width and height, which can differ
        /// from the frame size after setWidth or setHeight.
        /// </summary>
        public Rectangle getRect()
        {
            return new Rectangle((int)location.X, (int)location.Y, width, height);
        }

        /// <summary>
        /// Frames sit side by side in one row: with imageWidth 32, frame 2 maps to the slice
        /// starting at x = 64.
        /// </summary>
        public Rectangle getSourceRect()
        {
            return new Rectangle(frame * imageWidth, 0, imageWidth, imageHeight);
        }

        /// <summary>
        /// Steps frame by one with no timer and no wrap, unlike nextFrame, so frame can move past
        /// frameCount.
        /// </summary>
        public void updateFrame()
        {
            frame++;
        }

        public Texture2D getGraphic()
        {
            return graphic;
        }

        public int getAssetType()
        {
            return assetType;
        }

        /// <summary>
        /// Returns the type's name as a string; subclasses override it so callers can tell
        /// instances apart by that string.
        /// </summary>
        public virtual string getType()
        {
            return "Asset";
        }
    }
}
