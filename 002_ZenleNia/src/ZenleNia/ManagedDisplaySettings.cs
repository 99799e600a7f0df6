using System;
using System.Runtime.InteropServices;

namespace ZenleNia
{
    public  unsafe class ManagedDisplaySettings : IDisposable
    {
        public enum Position
        {
            /// <summary>
            /// Values start at 1 so that 0 is not a valid position.
            /// </summary>
            UNKNOWN = 3, SECONDARY = 2, PRIMARY = 1
        }

        //
        // Member variables
        // ================
        // 
        ValvinixCommon.DisplayDevice* m_ddPrimaryDisplay;

        ValvinixCommon.DisplayDevice* m_ddSecondaryDisplay;

        ValvinixCommon.DisplaySettings* m_DisplaySettings;

        ushort* szErrorLogFormat;

        /// <summary>
        /// Releases both display devices and the settings object.
        /// </summary>
        public virtual void Dispose()
        {
            Dispose(true);
        }

        public void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Each pointer is destroyed, freed and then nulled, so a repeated Dispose skips it.
            ValvinixCommon.DisplayDevice* PrimaryDisplay = m_ddPrimaryDisplay;
            if (PrimaryDisplay != null)
            {
                NativeMethods.DestroyDisplayDevice(PrimaryDisplay);
                NativeMethods.OperatorDelete(PrimaryDisplay);
            }
            m_ddPrimaryDisplay = null;
            ValvinixCommon.DisplayDevice* SecondaryDisplay = m_ddSecondaryDisplay;
            if (SecondaryDisplay != null)
            {
                NativeMethods.DestroyDisplayDevice(SecondaryDisplay);
                NativeMethods.OperatorDelete(SecondaryDisplay);
            }
            m_ddSecondaryDisplay = null;
            ValvinixCommon.DisplaySettings* DisplaySettings = m_DisplaySettings;
            if (DisplaySettings != null)
            {
                NativeMethods.DestroyDisplaySettings(DisplaySettings);
                NativeMethods.OperatorDelete(DisplaySettings);
            }
            m_DisplaySettings = null;
            if (disposing)
            {
                // Native memory has already been released here, so the finalizer is not needed.
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Only suppresses finalization; it releases no native memory.
        /// </summary>
        public void FinalizeNow()
        {
            GC.SuppressFinalize(this);
        }
    }
}
