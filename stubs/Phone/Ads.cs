// Stand-in for the phone's ad SDK (full-screen ads, feature view, loading screen): no ad is ever ready or showing.
namespace Phone
{
    public static class Ads
    {
        public static bool IsReady()
        {
            return false;
        }

        public static bool IsShowing()
        {
            return false;
        }

        public static void Show(bool isPause)
        {
        }

        public static void Close()
        {
        }

        public static void ShowFeatureView()
        {
        }

        public static void CloseFeatureView()
        {
        }

        public static void HideLoading()
        {
        }
    }
}
