/*
 * A Ledge with no members of its own; its empty constructor runs Ledge's parameterless
 * constructor.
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
    class WallLedge : Ledge
    {
        public WallLedge()
        {
        }

    }
}
