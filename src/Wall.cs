/*
 * A scripted asset whose hit test ignores a 20-unit band at the top of its rectangle.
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
    class Wall : ScriptedAsset
    {
        public Wall(Texture2D textureIn, int xIn, int yIn, int widthIn, int heightIn, int assetTypeIn) : 
            base(textureIn, xIn, yIn, widthIn, heightIn, assetTypeIn)
        {
        }

        public override bool contains(Vector2 locIn)
        {
            // Bounds are inclusive and location is truncated to int. For example, a wall at (100,
            // 200) sized 50 by 80 contains (120, 230) but not (120, 210), which lies in the top
            // band.
            if (locIn.X >= (int)location.X && locIn.X <= (int)(location.X + width) && locIn.Y >= (int)location.Y + 20 && locIn.Y <= (int)location.Y + height)
            {
                return true;
            }
            return false;
        }

        public override string getType()
        {
            return "Wall";
        }
    }
}
