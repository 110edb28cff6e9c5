// Stand-in for the phone's analytics SDK: events are only kept in a list.
using System.Collections.Generic;

namespace Phone
{
    public static class Analytics
    {
        public static readonly List<string> Events = new List<string>();

        public static void Log(string name, int value)
        {
            Events.Add(name + " " + value);
        }
    }
}
