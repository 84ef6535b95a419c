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
}
