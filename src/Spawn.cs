/*
 * Adds spawning settings to a scripted asset: frequency, total capacity, range and a running count
 * of how many have been spawned. It reuses the timer inherited from Asset as its own counter,
 * advanced by updateTimer and cleared by resetTimer, so calling nextFrame on a Spawn also changes
 * it. ArcherSpawn differs only in its range of 2 and its type name.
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
    class Spawn : ScriptedAsset
    {
        /// <summary>
        /// Defaults to 10, as does totalCapacity; range stays 0 unless a subclass or setRange
        /// changes it.
        /// </summary>
        protected int spawnFrequency;
        protected int totalCapacity;
        protected int range;
        protected int amountSpawned;

        public Spawn(Texture2D texIn, int xIn, int yIn, int widthIn, int heightIn, int assetTypeIn)
            : base(texIn, xIn, yIn, widthIn, heightIn, assetTypeIn)
        {
            // Destination starts at (-1000, -1000) and the action at Actions.None.
            destination = new Vector2(-1000, -1000);
            spawnFrequency = 10;
            totalCapacity = 10;
            amountSpawned = 0;
            action = Actions.None;
            timer = 0;
        }

        public int getTimer()
        {
            return timer;
        }

        /// <summary>
        /// Adds to the running total rather than replacing it; nothing here compares the total with
        /// totalCapacity.
        /// </summary>
        public void updateAmountSpawned(int amountIn)
        {
            amountSpawned += amountIn;
        }

        public int getAmountSpawned()
        {
            return amountSpawned;
        }
        
        /// <summary>
        /// Adds timeIn to the shared timer; with no reset in between, three calls with 1 leave it
        /// at 3.
        /// </summary>
        public void updateTimer(int timeIn)
        {
            timer += timeIn;
        }

        public void resetTimer()
        {
            timer = 0;
        }

        public int getCapacity()
        {
            return totalCapacity;
        }

        public int getRange()
        {
            return range;
        }

        public Actions getAction()
        {
            return action;
        }

        public int getSpawnFrequency()
        {
            return spawnFrequency;
        }

        public void setSpawnFrequency(int freqIn)
        {
            spawnFrequency = freqIn;
        }

        public void setCapacity(int capIn)
        {
            totalCapacity = capIn;
        }

        public override String getType()
        {
            return "Spawn";
        }

        public void setRange(int rangeIn)
        {
            range = rangeIn;
        }
    }

    class ArcherSpawn : Spawn
    {
        public ArcherSpawn(Texture2D texIn, int xIn, int yIn, int widthIn, int heightIn, int assetTypeIn) : base(texIn, xIn, yIn, widthIn, heightIn, assetTypeIn)
        {
            range = 2;
        }

        public override String getType()
        {
            return "ArcherSpawn";
        }
    }
}
