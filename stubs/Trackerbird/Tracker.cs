// Stand-in for the Trackerbird usage-analytics client (not served by any registry): the calls the
// program makes to start and stop a session and report its licence state; nothing is kept or sent.
using System;

namespace Trackerbird.Tracker
{
    public enum KeyType { Freeware, Demo, Beta, CorporatePurchase, General }

    public class TBConfig
    {
        public TBConfig(string url, string productId, string productVersion, string productBuildNumber, bool multiSessionEnabled) { }
    }

    public static class App
    {
        public static void Start(TBConfig config) { }
        public static void Stop() { }
        public static void KeyStatusChange(KeyType keyType, bool keyExpired, bool keyActivated, bool keyBlocked, bool keyWhiteListed) { }
    }
}
