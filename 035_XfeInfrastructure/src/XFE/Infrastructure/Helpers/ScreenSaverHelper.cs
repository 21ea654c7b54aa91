/*
 * Reads and sets the Windows screen saver on/off flag through SystemParametersInfo.
 */
using System;
using System.Runtime.InteropServices;

namespace XFE.Infrastructure.Helpers
{
    /// <summary>Windows' screen saver switch (SystemParametersInfo), turned off during a run.</summary>
    public static class ScreenSaverHelper
    {
        private const uint SpiGetScreenSaveActive = 16;
        private const uint SpiSetScreenSaveActive = 17;
        private const uint SpifSendWinIniChange = 2;

        public static bool GetScreenSaverActive()
        {
            bool active = false;
            // The flag is written into active. The return value is ignored, so a failed call
            // reports false.
            SystemParametersInfo(SpiGetScreenSaveActive, 0, ref active, 0);
            return active;
        }

        /// <summary>1 switches the screen saver on, 0 off.</summary>
        public static void SetScreenSaverActive(int active)
        {
            bool unused = false;
            // The new state goes in the second argument, and the reference argument is unused.
            // SendWinIniChange tells running programs about the change.
            SystemParametersInfo(SpiSetScreenSaveActive, (uint)active, ref unused, SpifSendWinIniChange);
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool SystemParametersInfo(uint action, uint param, ref bool value, uint winIni);
    }
}
