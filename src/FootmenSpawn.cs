/*
 * Sets up a Spawn whose constructor hands every argument to the base Spawn, then sets the
 * inherited range to 2, and whose getType reports "FootmenSpawn".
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
    class FootmenSpawn : Spawn
    {
        public FootmenSpawn(Texture2D texIn, int xIn, int yIn, int widthIn, int heightIn, int assetTypeIn)
            : base(texIn, xIn, yIn, widthIn, heightIn, assetTypeIn)
        {
            // This runs after the base constructor, so it replaces any range the base set.
            range = 2;
        }

        public override String getType()
        {
            return "FootmenSpawn";
        }
    }
}
