// Steam stand-in: Steam cannot run here. It answers unpaid; only a test's own call sets it paid.
namespace Steamworks
{
    public static class SteamAPI
    {
        public static bool Init() => true;
    }

    public static class SteamApps
    {
        internal static bool IsSubscribed { get; set; }

        public static bool BIsSubscribed() => IsSubscribed;
    }
}
