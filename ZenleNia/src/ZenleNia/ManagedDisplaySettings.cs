/*
 * Queries the display modes of the primary and secondary displays through one natively allocated
 * settings object. Each query builds new ManagedDisplayParameters instances and lets native code
 * fill them through their NativeParameters pointer, so the caller owns every returned object and
 * must dispose it. Dispose releases the two display-device pointers and then the settings object,
 * each one only if it is set.
 */
using System;
using System.Runtime.InteropServices;

namespace ZenleNia
{
    public  unsafe class ManagedDisplaySettings : IDisposable
    {
        public enum Position
        {
            /// <summary>
            /// Passed to native code as its number: PRIMARY as 1 and SECONDARY as 2.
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

        public ManagedDisplaySettings()
        {
            ValvinixCommon.DisplaySettings* memory = (ValvinixCommon.DisplaySettings*)NativeMethods.OperatorNew(4u);
            m_DisplaySettings = (memory != null) ? NativeMethods.ConstructDisplaySettings(memory) : null;
        }

        public ManagedDisplayParameters GetPrimaryDisplayParameters()
        {
            return GetDisplayParameters(Position.PRIMARY);
        }

        public ManagedDisplayParameters GetSecondaryDisplayParameters()
        {
            return GetDisplayParameters(Position.SECONDARY);
        }

        public ManagedDisplayParameters[] GetAvailablePrimaryDisplayParameters()
        {
            return GetAvailableDisplayParameters(Position.PRIMARY);
        }

        public ManagedDisplayParameters[] GetAvailableSecondaryDisplayParameters()
        {
            return GetAvailableDisplayParameters(Position.SECONDARY);
        }

        /// <summary>
        /// The current mode of the display at that position.
        /// </summary>
        private ManagedDisplayParameters GetDisplayParameters(Position position)
        {
            ManagedDisplayParameters parameters = new ManagedDisplayParameters();
            // Native code writes the current mode directly into the new object's native memory,
            // for example for position 2 when SECONDARY is requested.
            NativeMethods.GetDisplayParameters(m_DisplaySettings, (int)position, parameters.NativeParameters);
            return parameters;
        }

        /// <summary>
        /// Every mode the display at that position offers.
        /// </summary>
        private ManagedDisplayParameters[] GetAvailableDisplayParameters(Position position)
        {
            // The array is sized from the native count, so a count of zero gives an empty array;
            // each index i from 0 to count - 1 then gets its own new object, filled by the native
            // call.
            uint count = NativeMethods.GetAvailableDisplayParametersCount(m_DisplaySettings, (int)position);
            ManagedDisplayParameters[] available = new ManagedDisplayParameters[count];
            for (uint i = 0; i < count; i++)
            {
                available[i] = new ManagedDisplayParameters();
                NativeMethods.GetAvailableDisplayParameters(m_DisplaySettings, (int)position, i, available[i].NativeParameters);
            }
            return available;
        }

        public virtual void Dispose()
        {
            Dispose(true);
        }

        public void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Each native pointer is destroyed, freed and nulled in turn, so a repeated call finds
            // nothing left to release.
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
                GC.SuppressFinalize(this);
            }
        }

        public void FinalizeNow()
        {
            GC.SuppressFinalize(this);
        }
    }
}
