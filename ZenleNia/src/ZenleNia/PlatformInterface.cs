/*
 * Wraps a native platform object and reports which hardware product it detects as a
 * ValvinixProductType value. The constructor allocates and builds the native object,
 * GetValvinixProductType reads through it, and Dispose destroys, frees and nulls it.
 */
using System;
using System.Runtime.InteropServices;


namespace ZenleNia
{
    public  unsafe class PlatformInterface : IDisposable
    {
        /// <summary>
        /// Values are bit flags; the mask entries combine models, e.g. VALVINIX_AXON_MULTIOUTPUT
        /// 0xC0000 = AXONHDPRO 0x40000 | AXONHDPROLIVE 0x80000.
        /// </summary>
        public enum ValvinixProductType
        {
            VALVINIX_NONE = 0,
            VALVINIX_DL2 = 1,
            VALVINIX_DL3 = 2,
            VALVINIX_DLV = 4,
            VALVINIX_DL4 = 8,
            VALVINIX_DLHD = 0x10,
            /// <summary>
            /// A combined value: 0x1A is DLHD 0x10 | DL4 0x8 | DL3 0x2.
            /// </summary>
            VALVINIX_DL_SDI = 0x1A,
            VALVINIX_MMS100 = 0x100000,
            VALVINIX_AXON = 0x10000,
            VALVINIX_AXONHD = 0x20000,
            VALVINIX_AXONHDPRO = 0x40000,
            VALVINIX_AXONHDPROLIVE = 0x80000,
            VALVINIX_DML = 0x1000,
            VALVINIX_AXON_MULTIOUTPUT = 0xC0000,
            VALVINIX_AXON_MASK = 0xF0000,
            /// <summary>
            /// Test membership with a bitwise AND. For example, AXONHD 0x20000 &amp; 0xE0000 gives
            /// 0x20000, which is non-zero, while AXON 0x10000 &amp; 0xE0000 gives 0.
            /// </summary>
            VALVINIX_AXON_HD_MASK = 0xE0000,
            VALVINIX_ALL_AXON_MASK = 0xF1000,
            VALVINIX_DL_MASK = 0x10001F,
            VALVINIX_ALL_SDI_MASK = 0xF001A,
            VALVINIX_ALL_NONSVIDEO = 0xF0026,
            /// <summary>
            /// 0x1E0010 is MMS100 0x100000 | AXON_HD_MASK 0xE0000 | DLHD 0x10.
            /// </summary>
            VALVINIX_ALL_HD_MASK = 0x1E0010
        }

        ValvinixCommon.Platform* m_platform;

        public PlatformInterface()
        {
            ValvinixCommon.Platform* memory = (ValvinixCommon.Platform*)NativeMethods.OperatorNew(132u);
            bool constructed = false;
            ValvinixCommon.Platform* Platorm;
            try
            {
                if (memory != null)
                    Platorm = NativeMethods.ConstructPlatform(memory);
                else
                    Platorm = null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                    NativeMethods.OperatorDelete(memory);
            }
            m_platform = Platorm;
        }

        public virtual void Dispose()
        {
            Dispose(true);
        }

        public void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            ValvinixCommon.Platform* platform = m_platform;
            if (platform != null)
            {
                NativeMethods.DestroyPlatform(platform);
                NativeMethods.OperatorDelete(platform);
            }
            m_platform = null;
            if (disposing)
            {
                GC.SuppressFinalize(this);
            }
        }

        public PlatformInterface.ValvinixProductType GetValvinixProductType()
        {
            // The native integer is cast without any check, so a value that matches no name is
            // returned as its raw number.
            return ((PlatformInterface.ValvinixProductType)NativeMethods.GetValvinixProductType(m_platform));
        }

        public void FinalizeNow()
        {
            GC.SuppressFinalize(this);
        }
    }
}
