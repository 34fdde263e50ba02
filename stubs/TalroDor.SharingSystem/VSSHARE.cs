// Stand-in for the TalroDor sharing system (VSSHARE): takes a screenshot of the finished tower and
// shows a share icon for it. There is no screen: the state is kept and each step is printed.
using System;

namespace TalroDor.SharingSystem
{
    public static class VSSHARE
    {
        public static bool haveScreenshotAvailable;
        static bool iconShown;

        // The icon object is named "__screenshot__"; the game destroys it when it leaves the round.
        public static void DOTakeScreenShot()
        {
            haveScreenshotAvailable = true;
            new UnityEngine.GameObject("__screenshot__");
            Console.WriteLine("[VSSHARE] screenshot taken");
        }

        // Shows the screenshot button; false while there is no screenshot to show.
        public static bool DOOpenScreenshotButton()
        {
            if (!haveScreenshotAvailable)
                return false;
            if (!iconShown)
                Console.WriteLine("[VSSHARE] screenshot button shown");
            iconShown = true;
            return true;
        }

        public static void DOHideScreenshotIcon()
        {
            iconShown = false;
            haveScreenshotAvailable = false;
            Console.WriteLine("[VSSHARE] screenshot icon hidden");
        }
    }
}
