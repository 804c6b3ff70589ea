// Stand-in for Microsoft.Xna.Framework.GamerServices (Xbox LIVE: sign-in, licence and marketplace).
// MonoGame has no such service and LIVE is not rebuilt here: this file holds only the members the
// game calls. The licence check stays in force: the game is in trial mode, the marketplace buys
// nothing and nobody is signed in. Only a test's own call may change that (internal setters).
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// The LIVE services component; here it does nothing.
    /// </summary>
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game) { }
    }

    /// <summary>
    /// The licence and the marketplace.
    /// </summary>
    public static class Guide
    {
        /// <summary>
        /// True: the game holds no full licence. Only a test may set it.
        /// </summary>
        public static bool IsTrialMode { get; internal set; } = true;

        /// <summary>
        /// How often the marketplace was asked for; it opens no store and buys nothing.
        /// </summary>
        internal static int MarketplaceRequests { get; set; }

        public static void ShowMarketplace(PlayerIndex player)
        {
            MarketplaceRequests++;
            System.Console.WriteLine("Marketplace asked for by " + player + ": no store here, the game stays in trial.");
        }
    }

    public enum GamerPresenceMode { None }

    public class GamerPresence
    {
        public GamerPresenceMode PresenceMode { get; set; }
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent { get; internal set; }
    }

    public abstract class Gamer
    {
        /// <summary>
        /// The players signed in; nobody unless a test adds one.
        /// </summary>
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();
    }

    public class SignedInGamer : Gamer
    {
        internal SignedInGamer(PlayerIndex playerIndex) { PlayerIndex = playerIndex; }

        public PlayerIndex PlayerIndex { get; }
        public GamerPresence Presence { get; } = new GamerPresence();
        public bool IsSignedInToLive { get; internal set; }
        public GamerPrivileges Privileges { get; } = new GamerPrivileges();
    }

    public class SignedInGamerCollection : IEnumerable<SignedInGamer>
    {
        internal readonly List<SignedInGamer> Gamers = new List<SignedInGamer>();

        /// <summary>
        /// The gamer signed in on that controller, or null.
        /// </summary>
        public SignedInGamer this[PlayerIndex index] => Gamers.Find(gamer => gamer.PlayerIndex == index);

        public IEnumerator<SignedInGamer> GetEnumerator() => Gamers.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
