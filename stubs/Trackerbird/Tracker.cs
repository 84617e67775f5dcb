// Stand-in for the Trackerbird usage-analytics client (not served by any registry). It keeps the
// session and licence state the program reports; nothing is sent anywhere.
using System;

namespace Trackerbird.Tracker
{
    public enum KeyType { Unchanged, Evaluation, Purchased, Freeware, Unknown, NFR, Custom1, Custom2, Custom3, Demo, Beta, CorporatePurchase, General }

    public class TBConfig
    {
        public TBConfig(string url, string productId, string productVersion, string productBuildNumber, bool multiSessionEnabled)
        {
            Url = url; ProductId = productId; ProductVersion = productVersion; ProductBuildNumber = productBuildNumber; MultiSessionEnabled = multiSessionEnabled;
        }
        public string Url { get; private set; }
        public string ProductId { get; private set; }
        public string ProductVersion { get; private set; }
        public string ProductBuildNumber { get; private set; }
        public bool MultiSessionEnabled { get; private set; }
    }

    public static class App
    {
        public static TBConfig Config { get; private set; }
        public static bool Running { get; private set; }
        public static KeyType Key { get; private set; }

        public static void Start(TBConfig config) { Config = config; Running = true; }
        public static void Stop() { Running = false; }

        public static void KeyStatusChange(KeyType keyType, bool keyExpired, bool keyActivated, bool keyBlocked, bool keyWhiteListed)
        {
            Key = keyType;
        }
    }
}
