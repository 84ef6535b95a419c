/*
 * PlayerSpawn is a Spawn whose constructor passes every argument to the base. It adds an
 * UpsideDown flag exposed through a plain get/set property and reports its type as "PlayerSpawn".
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Nightmare
{
    class PlayerSpawn : Spawn
    {
        private bool upsideDown;
        public PlayerSpawn(Texture2D texIn, int xIn, int yIn, int widthIn, int heightIn, int assetTypeIn)
            : base(texIn, xIn, yIn, widthIn, heightIn, assetTypeIn)
        {

        }

        public override string getType()
        {
            return "PlayerSpawn";
        }

        public bool UpsideDown
        {
            get { return upsideDown; }
            set { upsideDown = value; }
        }

    }
}
