// Plain stand-in for the device and its app store: the build's channel name, and in-app purchases,
// which always answer unpaid; only a test's own call may mark one bought.
using System.Collections.Generic;

namespace Device
{
    public static class Build
    {
        /// <summary>The channel the build was made for; the host may set it (e.g. "AUDIT").</summary>
        public static string channelName = "DEFAULT";
    }

    public static class AppStore
    {
        private static readonly HashSet<string> sBoughtInTest = new HashSet<string>();

        public static bool IsPurchased(string productId) => sBoughtInTest.Contains(productId);

        /// <summary>For a test's own call only: no start, setting or scene marks a product bought.</summary>
        public static void MarkBoughtForTest(string productId) => sBoughtInTest.Add(productId);

        public static void ClearBoughtForTest() => sBoughtInTest.Clear();
    }
}
