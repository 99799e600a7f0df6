/*
 * Connects and disconnects a remote disk resource through the Windows mpr.dll WNet functions,
 * using a given user name and password. EstablishConnection fills a NETRESOURCE and calls
 * WNetAddConnection2. TearDownConnection cancels the connection by the same path through
 * WNetCancelConnection2. Neither method throws or returns a status: nonzero results and caught
 * exceptions are only written to MemoryLogger, so callers cannot tell from the call whether it
 * worked.
 */
using System.Runtime.InteropServices;

namespace Valvinix.DL2.Tools
{
    /// <summary>
    /// Field order and types mirror the native NETRESOURCEW layout, because the struct is passed by
    /// reference to WNetAddConnection2W; reordering or retyping fields would misalign the native
    /// call.
    /// </summary>
    internal struct NETRESOURCE
    {
        public uint dwScope;
        public uint dwType;
        public uint dwDisplayType;
        public uint dwUsage;
        [MarshalAs(UnmanagedType.LPWStr)] public string lpLocalName;
        [MarshalAs(UnmanagedType.LPWStr)] public string lpRemoteName;
        [MarshalAs(UnmanagedType.LPWStr)] public string lpComment;
        [MarshalAs(UnmanagedType.LPWStr)] public string lpProvider;
    }


    public sealed class WNetWin32Wrapper
    {
        internal const uint RESOURCETYPE_ANY = 0x00000000;
        internal const uint RESOURCETYPE_DISK = 0x00000001;
        internal const uint RESOURCETYPE_PRINT = 0x00000002;

        // WNetAddConnection2 Enumeration indicating
        internal const uint CONNECT_UPDATE_PROFILE = 0x00000001;
        internal const uint CONNECT_UPDATE_RECENT = 0x00000002;
        internal const uint CONNECT_TEMPORARY = 0x00000004;
        internal const uint CONNECT_INTERACTIVE = 0x00000008;
        internal const uint CONNECT_PROMPT = 0x00000010;
        internal const uint CONNECT_NEED_DRIVE = 0x00000020;
        internal const uint CONNECT_REFCOUNT = 0x00000040;
        internal const uint CONNECT_REDIRECT = 0x00000080;
        internal const uint CONNECT_LOCALDRIVE = 0x00000100;
        internal const uint CONNECT_CURRENT_MEDIA = 0x00000200;
        internal const uint CONNECT_DEFERRED = 0x00000400;
        internal const uint CONNECT_RESERVED = 0xFF000000;
        internal const uint CONNECT_COMMANDLINE = 0x00000800;
        internal const uint CONNECT_CMD_SAVECRED = 0x00001000;

        /// <summary>
        /// SetLastError lets Marshal.GetLastWin32Error read the native error after the call, and
        /// the W entry point matches the Unicode string marshaling.
        /// </summary>
        [DllImport("mpr.dll", EntryPoint = "WNetAddConnection2W", SetLastError = true, ExactSpelling = true,
            CharSet = CharSet.Unicode)]
        internal static extern int WNetAddConnection2(ref NETRESOURCE netResource,
            [MarshalAs(UnmanagedType.LPWStr)] string password,
            [MarshalAs(UnmanagedType.LPWStr)] string username, uint dwFlags);

        [DllImport("mpr.dll", EntryPoint = "WNetCancelConnection2W", SetLastError = true, ExactSpelling = true,
            CharSet = CharSet.Unicode)]
        internal static extern int WNetCancelConnection2([MarshalAs(UnmanagedType.LPWStr)] string name,
            uint dwFlags,
            bool bForce);

        public static void EstablishConnection(string path, string userName, string password)
        {
            try
            {
                var nr = new NETRESOURCE();

                // Only dwType is set among the numeric fields, so scope, display type and usage
                // stay zero; a null local name connects without mapping a drive letter.
                nr.dwType = RESOURCETYPE_DISK;
                nr.lpLocalName = null;
                nr.lpRemoteName = path;
                nr.lpProvider = null;

                // CONNECT_UPDATE_PROFILE asks Windows to remember the connection in the user
                // profile, so it can persist beyond this session.
                int result = WNetAddConnection2(ref nr, password, userName, CONNECT_UPDATE_PROFILE);

                if (result != 0)
                {
                    // The returned value is already the error code; the last Win32 error is logged
                    // next to it.
                    int error = Marshal.GetLastWin32Error();

                    MemoryLogger.LogWriteError(string.Format(
                        "SecureUNCConnection.EstablishConnection encountered an error : {0} GetLastWin32Error returned : {1}",
                        result, error));
                }
            }
            catch (System.Exception ex)
            {
                MemoryLogger.LogWriteException(ex);
            }
        }

        public static void TearDownConnection(string path)
        {
            try
            {
                var flags = (uint) 0;
                var force = false;

                // Zero flags leave the remembered profile entry in place, and force false makes
                // the cancel fail, for example with ERROR_OPEN_FILES, instead of closing open
                // files.
                int result = WNetCancelConnection2(path, flags, force);

                if (result != 0)
                {
                    int error = Marshal.GetLastWin32Error();

                    MemoryLogger.LogWriteError(string.Format(
                        "SecureUNCConnection.TearDownConnection encountered an error : {0} GetLastWin32Error returned : {1}  path name : {2}",
                        result, error, path));
                }
            }
            catch (System.Exception ex)
            {
                MemoryLogger.LogWriteException(ex);
            }
        }

        /// <summary>
        /// Private constructor keeps the class static-only.
        /// </summary>
        private WNetWin32Wrapper()
        {
        }
    }
}
