// Stand-in for XNA 3.1's Microsoft.Xna.Framework.GamerServices (Xbox Guide, trial mode, marketplace,
// signed-in gamers, storage device selector). These Xbox services are not on this machine and
// MonoGame has none of them. Only the members the game calls are here:
// - the game always runs as the trial (IsTrialMode); only a test sets SimulateTrialMode = false;
// - no purchase can be made: ShowMarketplace always throws GamerPrivilegeException;
// - nobody is signed in: Gamer.SignedInGamers[index] is null;
// - the storage device selector completes at once with the one local StorageDevice;
// - GamerServicesComponent, the component a game registers for these services, does nothing.
using System;
using System.Threading;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        /// <summary>True by default. The program never changes it; only a test's own call sets it false.</summary>
        public static bool SimulateTrialMode { get; set; } = true;

        /// <summary>There is no licence service here, so the game is the trial unless a test says otherwise.</summary>
        public static bool IsTrialMode => SimulateTrialMode;

        /// <summary>The guide overlay never opens here.</summary>
        public static bool IsVisible => false;

        /// <summary>No marketplace here: always fails, as for a gamer without purchase privileges.</summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
            throw new GamerPrivilegeException();
        }

        /// <summary>Completes synchronously: the callback (if any) is called before this returns.</summary>
        public static IAsyncResult BeginShowStorageDeviceSelector(AsyncCallback callback, object state)
        {
            var result = new CompletedResult(state);
            callback?.Invoke(result);
            return result;
        }

        /// <summary>Gives the one local storage device.</summary>
        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            return StorageDevice.Local;
        }

        private sealed class CompletedResult : IAsyncResult
        {
            private static readonly ManualResetEvent Signalled = new ManualResetEvent(true);
            public CompletedResult(object state) { AsyncState = state; }
            public object AsyncState { get; }
            public WaitHandle AsyncWaitHandle => Signalled;
            public bool CompletedSynchronously => true;
            public bool IsCompleted => true;
        }
    }

    /// <summary>The game's gamer services component: there are no services here to pump, so it only holds its place.</summary>
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game) { }
    }

    /// <summary>Thrown when a gamer may not do what was asked (here: buy the game).</summary>
    public class GamerPrivilegeException : Exception
    {
        public GamerPrivilegeException()
            : base("The gamer does not have the privilege to make purchases.") { }
    }

    public abstract class Gamer
    {
        /// <summary>Nobody is signed in: every index gives null.</summary>
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();

        public string Gamertag { get; protected set; }

        public GamerProfile GetProfile() => new GamerProfile();
    }

    public class SignedInGamer : Gamer
    {
        internal SignedInGamer() { }
    }

    public class SignedInGamerCollection
    {
        internal SignedInGamerCollection() { }

        public SignedInGamer this[PlayerIndex index] => null;
    }

    public class GamerProfile
    {
        public Texture2D GamerPicture { get; internal set; }
    }
}
