// Stand-in for Unity Ads (UnityEngine.Advertisements): a plain ad stand-in, not the service. It is
// ready at once, and Show writes a line and counts the ad instead of showing one.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static int shownFrame = -2;

        public static bool isInitialized => true;

        /// <summary>
        /// From Show until the end of the next frame.
        /// </summary>
        public static bool isShowing => Time.frameCount <= shownFrame + 1;

        /// <summary>
        /// How many ads were shown.
        /// </summary>
        public static int shownCount { get; private set; }

        public static bool IsReady() => true;

        public static void Show()
        {
            shownCount++;
            shownFrame = Time.frameCount;
            Console.WriteLine("Unity ad shown");
        }
    }
}
