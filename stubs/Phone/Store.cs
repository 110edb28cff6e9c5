// Stand-in for the phone's app store pages ("more games", "rate this game"): opening them does nothing.
namespace Phone
{
    public static class Store
    {
        public static void MoreGames()
        {
        }

        public static void Rate()
        {
        }
    }
}
