// Stand-in for the phone's own state: the network is always reachable and the OS is not an old one.
namespace Phone
{
    public static class Device
    {
        public static bool IsNetworkReachable()
        {
            return true;
        }

        public static bool IsLowSdk()
        {
            return false;
        }
    }
}
