/*
 * Extends Asset with scripting data: an id, a target id, a destination, a stored action and a flag
 * marking it as hunting the player, each with plain accessors. It adds a point-in-bounds test and
 * reports its own type name.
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
    internal class ScriptedAsset : Asset
    {
        protected Actions action;
        protected Vector2 destination;
        /// <summary>
        /// Both start at -1 until setId or setTarget assigns a value.
        /// </summary>
        protected int id = -1;
        protected int target = -1;
        protected Boolean playerHunter;

        /// <summary>
        /// Always builds a non-animated asset with frameCount 0 and timeCount 10 through the full
        /// Asset constructor.
        /// </summary>
        public ScriptedAsset(Texture2D texIn, int xIn, int yIn, int widthIn, int heightIn, int assetTypeIn)
            : base(texIn, xIn, yIn, widthIn, heightIn, false, 0, 10, assetTypeIn)
        {
        }

        public void setDestination(Vector2 destIn)
        {
            destination = destIn;
        }

        public Vector2 getDestination()
        {
            return destination;
        }

        public void setPlayerHunter(Boolean playerIn)
        {
            playerHunter = playerIn;
        }

        public Boolean getPlayerHunter()
        {
            return playerHunter;
        }

        public override String getType() 
        {
            return "ScriptedAsset";
        }

        public int getId()
        {
            return id;
        }

        public void setId(int idIn)
        {
            id = idIn;
        }

        public void setTarget(int targetIn)
        {
            target = targetIn;
        }

        public int getTarget()
        {
            return target;
        }

        /// <summary>
        /// Bounds are truncated to whole pixels before the inclusive comparison, so a point on the
        /// right or bottom edge counts as inside.
        /// </summary>
        public virtual Boolean contains(Vector2 locIn)
        {
            if ((locIn.X >= (int)location.X && locIn.X <= (int)(location.X + width)) && (locIn.Y >= (int)(location.Y) && locIn.Y <= (int)location.Y + height))
            {
                return true;
            }
            else
                return false;
        }

        public void setAction(Actions actionIn)
        {
            action = actionIn;
        }
    }
}
