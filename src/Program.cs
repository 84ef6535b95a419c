using System;

namespace Nightmare
{
#if WINDOWS || LINUX
    /// <summary>
    /// The main class.
    /// </summary>
    internal static class Program
    {
        private static void Main(String[] args)
        {
            using (NightmareGame game = new NightmareGame())
            {
                game.Run();
            }
        }
    }
#endif
}
