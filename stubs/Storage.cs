// Stand-in for XNA 3.1's Microsoft.Xna.Framework.Storage (Xbox storage devices and containers).
// MonoGame has no storage API. Here there is one device, the user's local data folder: a container
// is the real folder <LocalApplicationData>/trivia/<container name>, created when missing
// (on Linux LocalApplicationData is $XDG_DATA_HOME, or else ~/.local/share).
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public sealed class StorageDevice
    {
        /// <summary>The one device, handed out by Guide.EndShowStorageDeviceSelector.</summary>
        internal static readonly StorageDevice Local = new StorageDevice();

        private StorageDevice() { }

        /// <summary>Opens (and creates when missing) the folder of that container.</summary>
        public StorageContainer OpenContainer(string titleName)
        {
            string root = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            string path = System.IO.Path.Combine(root, "trivia", titleName);
            Directory.CreateDirectory(path);
            return new StorageContainer(path);
        }
    }

    public sealed class StorageContainer : IDisposable
    {
        internal StorageContainer(string path) { Path = path; }

        /// <summary>The container's folder; files are read and written there directly.</summary>
        public string Path { get; }

        /// <summary>Nothing to flush: files are written straight to the folder.</summary>
        public void Dispose() { }
    }
}
