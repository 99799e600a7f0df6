/*
 * Plays tones through the kernel32 Beep function, where each call produces one tone at a frequency
 * in hertz for a duration in milliseconds. The parameterless GoBeep and the GoBeepNNN helpers each
 * delegate to GoBeep(frequency, duration) with a 100 ms duration and the frequency given in their
 * name. The two-tone overload, GoRisingBeep and GoFallingBeep call Beep directly, playing their
 * two tones one after the other.
 */
using System.Runtime.InteropServices;

namespace Valvinix.DL2.Tools
{
    public class SoundTools
    {
        #region Imports
        [DllImport("kernel32.dll")]
        private static extern bool Beep(
            int frequency,
            int duration);

        [DllImport("User32.dll")]
        private static extern bool MessageBeep(
            uint beepType);
        #endregion

        #region Constructor
        public SoundTools()
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Beep returns only after the tone finishes, so the caller blocks for the full duration.
        /// </summary>
        public static void GoBeep(int frequency, int duration)
        {
            Beep(frequency, duration);
        }

        /// <summary>
        /// The second tone starts only after the first one ends, which gives a two-note sequence
        /// lasting duration plus duration2.
        /// </summary>
        public static void GoBeep(int frequency, int duration, int frequency2, int duration2)
        {
            Beep(frequency, duration);
            Beep(frequency2, duration2);
        }

        /// <summary>
        /// Plays the same tone as GoBeep1000, which is 1000 Hz for 100 ms.
        /// </summary>
        public static void GoBeep()
        {
            GoBeep(1000, 100);
        }
        public static void GoBeep100()
        {
            GoBeep(100, 100);
        }
        public static void GoBeep200()
        {
            GoBeep(200, 100);
        }
        public static void GoBeep300()
        {
            GoBeep(300, 100);
        }
        public static void GoBeep400()
        {
            GoBeep(400, 100);
        }
        public static void GoBeep500()
        {
            GoBeep(500, 100);
        }
        public static void GoBeep600()
        {
            GoBeep(600, 100);
        }
        public static void GoBeep700()
        {
            GoBeep(700, 100);
        }
        public static void GoBeep800()
        {
            GoBeep(800, 100);
        }
        public static void GoBeep900()
        {
            GoBeep(900, 100);
        }
        public static void GoBeep1000()
        {
            GoBeep(1000, 100);
        }
        public static void GoBeep1100()
        {
            GoBeep(1100, 100);
        }
        public static void GoBeep1200()
        {
            GoBeep(1200, 100);
        }
        public static void GoBeep1300()
        {
            GoBeep(1300, 100);
        }
        public static void GoBeep1400()
        {
            GoBeep(1400, 100);
        }
        public static void GoBeep1500()
        {
            GoBeep(1500, 100);
        }
        public static void GoBeep1600()
        {
            GoBeep(1600, 100);
        }
        public static void GoBeep1700()
        {
            GoBeep(1700, 100);
        }
        public static void GoBeep1800()
        {
            GoBeep(1800, 100);
        }
        public static void GoBeep1900()
        {
            GoBeep(1900, 100);
        }
        public static void GoBeep2000()
        {
            GoBeep(2000, 100);
        }

        /// <summary>
        /// The second tone is 20% higher and the cast truncates, so 1000 gives 1200, and 333 gives
        /// 399 (from 399.6).
        /// </summary>
        public static void GoRisingBeep(int frequency, int duration)
        {
            Beep(frequency, duration);
            Beep((int)(frequency * 1.2), duration);
        }

        /// <summary>
        /// The second tone is 20% lower and the cast truncates, so 1000 gives 800, and 333 gives
        /// 266 (from 266.4).
        /// </summary>
        public static void GoFallingBeep(int frequency, int duration)
        {
            Beep(frequency, duration);
            Beep((int)(frequency * .8), duration);
        }
        #endregion
    }
}
