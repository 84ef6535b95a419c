using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Nightmare
{
    public enum GameState 
    {
        Paused, InMenu, Playing, TitleSequence, InTitle, OptionsScreen, Credits, Opening, ConfirmOverride
    };

    /// <summary>
    /// Trigger converts Teleport, NextMap, Touch and Load to and from the codes 4, 5, 6 and 7.
    /// </summary>
    public enum Actions
    {
        Stop, Attack, Die, Teleport, NextMap, Load, Touch, None
    };

    public enum WinCondition
    {
        EndPoint, EnemiesDead, KillPoint, None
    };

    /// <summary>
    /// The codes Trigger.getAction returns for Teleport, Touch and Load.
    /// </summary>
    public enum TriggerActions
    {
        Target = 4, Door = 6, Level = 7
    };

    /// <summary>
    /// Background ids at the start of a level file, in the order of Level.Load's switch.
    /// </summary>
    public enum GamePlayBackgrounds
    {
        greenhills, deserthills, snowmountains, NightmareLevel1, NightmareLevel2, NightmareLevel3, NightmareLevel4,
        Nightmare_Credits, BeforeYouWakeFlower1, IsolatedRoad, WeAreSleeping, SweetDreams, Reflection,
        DissectSweetDreams, WhatsBehind, RedMaze, IsItPeace, BranchOfDream, HalfSleep, RealityIsBlurry
    };

    /// <summary>
    /// Record codes in a level file. Layer markers are 1234567890 plus the layer (layer 3 is read
    /// as the literal 1234567893); no coordinate takes any of these values.
    /// </summary>
    public enum FileCode
    {
        Type = 1234567880, Location, Scale, Rotation, ActionProperties, HeightMap, EndHeightPoints, WallMap,
        WallMapEnd, EndFile, Backgrounds, Actions, Foregrounds, Backdrops = 1234567895
    };
}
