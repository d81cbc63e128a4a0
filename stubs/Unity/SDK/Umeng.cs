// Stand-in for the Umeng analytics SDK (Umeng.Analytics, Umeng.GA), which can't be had here: only the
// members that src/ calls. Nothing is sent anywhere: each call is recorded in Analytics.Events (the same
// list as GA.Events) as "Method argument" and written to the log.
using System.Collections.Generic;
using UnityEngine;

namespace Umeng
{
    public class Analytics
    {
        /// <summary>Every call made, oldest first, e.g. "PageBegin FirstPage" or "Event Banner_3".</summary>
        public static readonly List<string> Events = new List<string>();

        protected static void Record(string method, string argument)
        {
            string entry = method + " " + argument;
            lock (Events) Events.Add(entry);
            Debug.Log("[Umeng] " + entry);
        }

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId) { Record("Start", appKey + " " + channelId); }
        public static void SetLogEnabled(bool value) { Record("SetLogEnabled", value.ToString()); }

        public static void PageBegin(string pageName) { Record("PageBegin", pageName); }
        public static void PageEnd(string pageName) { Record("PageEnd", pageName); }
        public static void Event(string eventId) { Record("Event", eventId); }
        public static void EventBegin(string eventId) { Record("EventBegin", eventId); }
        public static void EventEnd(string eventId) { Record("EventEnd", eventId); }
    }

    /// <summary>The game-analytics calls; they record into the same list as Analytics.</summary>
    public class GA : Analytics
    {
        public static void ProfileSignIn(string userId) { Record("ProfileSignIn", userId); }
        public static void ProfileSignOff() { Record("ProfileSignOff", ""); }

        public static void StartLevel(string level) { Record("StartLevel", level); }
        public static void FinishLevel(string level) { Record("FinishLevel", level); }
    }
}
