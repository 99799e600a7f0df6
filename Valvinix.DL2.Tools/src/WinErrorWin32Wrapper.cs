namespace Valvinix.DL2.Tools
{
    /// <summary>
    /// Standard Win32 error codes, compared against results such as those from WNetAddConnection2.
    /// </summary>
    public struct WinErrorWin32Wrapper
    {
        /// <summary>
        /// The operation completed successfully.
        /// </summary>
        public const int
            NO_ERROR = 0;

        /// <summary>
        /// The operation completed successfully.
        /// </summary>
        public const int
            ERROR_SUCCESS = 0;

        /// <summary>
        /// Access is denied.
        /// </summary>
        public const int
            ERROR_ACCESS_DENIED = 5;

        public const int
            ERROR_BAD_DEV_TYPE = 66;

        public const int
            ERROR_BAD_NET_NAME = 67;

        public const int
            ERROR_ALREADY_ASSIGNED = 85;

        public const int
            ERROR_INVALID_PASSWORD = 86;

        /// <summary>
        /// The requested resource is in use.
        /// </summary>
        public const int
            ERROR_BUSY = 170;

        public const int
            ERROR_BAD_DEVICE = 1200;

        public const int
            ERROR_NO_NET_OR_BAD_PATH = 1203;

        public const int
            ERROR_BAD_PROVIDER = 1204;

        public const int
            ERROR_CANNOT_OPEN_PROFILE = 1205;

        public const int
            ERROR_BAD_PROFILE = 1206;

        /// <summary>
        /// The provider put details in its extended error, which is fetched separately from this
        /// code.
        /// </summary>
        public const int
            ERROR_EXTENDED_ERROR = 1208;

        public const int
            ERROR_NO_NETWORK = 1222;

        /// <summary>
        /// The operation was canceled by the user.
        /// </summary>
        public const int
            ERROR_CANCELLED = 1223;

        /// <summary>
        /// Returned when cancelling a connection that is not currently established.
        /// </summary>
        public const int
            ERROR_NOT_CONNECTED = 2250;

        /// <summary>
        /// There are open files.
        /// </summary>
        public const int
            ERROR_OPEN_FILES = 2401;
    }
}
