// Stand-in for XNA's Microsoft.Xna.Framework.Storage, which MonoGame does not have: a device is
// the user's local data folder, and a container is a folder in it named after the container.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageDevice
    {
        /// <summary>
        /// Stays true until a test unplugs the device by setting it false.
        /// </summary>
        public bool IsConnected { get; set; } = true;

        public StorageContainer OpenContainer(string titleName)
        {
            return new StorageContainer(titleName);
        }
    }

    public class StorageContainer : IDisposable
    {
        internal StorageContainer(string titleName)
        {
            Path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), titleName);
            Directory.CreateDirectory(Path);
        }

        /// <summary>
        /// The folder the game runs from.
        /// </summary>
        public static string TitleLocation
        {
            get { return AppContext.BaseDirectory; }
        }

        public string Path { get; private set; }

        public void Dispose()
        {
        }
    }
}
