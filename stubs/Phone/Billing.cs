// Stand-in for the phone's billing SDK: every purchase answers unpaid, unless the caller marked that item paid first.
using System.Collections.Generic;

namespace Phone
{
    public static class Billing
    {
        static readonly HashSet<int> paid = new HashSet<int>();

        /// <summary>
        /// Makes the next purchase of item succeed (tests only).
        /// </summary>
        public static void MarkPaid(int item)
        {
            paid.Add(item);
        }

        /// <summary>
        /// True when the purchase went through; uses up the mark.
        /// </summary>
        public static bool Buy(int item)
        {
            return paid.Remove(item);
        }
    }
}
