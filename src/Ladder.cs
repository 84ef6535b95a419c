/*
 * Ladder is a scripted level asset that keeps the orientation value passed to its constructor and
 * returns it from getOrientation. It also stores a spawn frequency, a capacity and a range through
 * setters, and reports its type as "Ladder".
 */
using Microsoft.Xna.Framework.Graphics;

namespace Nightmare
{
    class Ladder : ScriptedAsset
    {
        int spawnFrequency;
        int totalCapacity;
        int range;
        int orientation; //positive or negative.. 1 means ladder goes up..0 means ladder goes down
        public Ladder(Texture2D textureIn, int xIn, int yIn, int widthIn, int heightIn, int assetTypeIn, int orientationIn)
            : base(textureIn, xIn, yIn, widthIn, heightIn, assetTypeIn)
        {
            orientation = orientationIn;
        }

        /// <summary>
        /// Overrides the base type-name method with a constant string for this asset kind.
        /// </summary>
        public override string getType()
        {
            return "Ladder";
        }

        public void setOrientation(int orientationIn)
        {

        }

        public int getOrientation()
        {
            return orientation;
        }

        public void setSpawnFrequency(int freqIn)
        {
            spawnFrequency = freqIn;
        }

        public void setCapacity(int capIn)
        {
            totalCapacity = capIn;
        }

        public void setRange(int rangeIn)
        {
            range = rangeIn;
        }

        public void setAction(int actionIn)
        {
        }

    }
}
