// Stand-in for the Umeng analytics SDK's Analytics (namespace Umeng): each call prints its event.
using System;

namespace Umeng
{
    public static class Analytics
    {
        /// <summary>
        /// Only writes the app key and channel to the console; no analytics session is started or
        /// sent anywhere, as the real SDK does.
        /// </summary>
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            Console.WriteLine("[Umeng] StartWithAppKeyAndChannelId " + appKey + " " + channelId);
        }

        public static void SetLogEnabled(bool value)
        {
            Console.WriteLine("[Umeng] SetLogEnabled " + value);
        }

        public static void Event(string eventId)
        {
            Console.WriteLine("[Umeng] Event " + eventId);
        }

        public static void Event(string eventId, string label)
        {
            Console.WriteLine("[Umeng] Event " + eventId + " " + label);
        }

        public static void onPause()
        {
            Console.WriteLine("[Umeng] onPause");
        }

        public static void onResume()
        {
            Console.WriteLine("[Umeng] onResume");
        }

        public static void onKillProcess()
        {
            Console.WriteLine("[Umeng] onKillProcess");
        }
    }
}
