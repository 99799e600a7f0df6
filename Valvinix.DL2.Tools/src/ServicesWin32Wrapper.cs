/*
 * Declares advapi32 service-control functions and access masks, and uses them to set the
 * description text of a Windows service. WriteDescription opens the local service control manager,
 * then opens a service by name through that manager. It passes a description structure to
 * ChangeServiceConfig2 at the description info level, then closes the service handle before the
 * manager handle. Each later step runs only when the handle it depends on is non-zero, so a failed
 * open quietly skips the rest.
 */
using System;
using System.Runtime.InteropServices;

namespace Valvinix.DL2.Tools
{
    public static class ServicesWin32Wrapper
    {
        #region Imports

        /// <summary>
        /// Standard rights (0x000F0000) are OR-ed into both all-access masks below.
        /// </summary>
        private const uint STANDARD_RIGHTS_REQUIRED = 0x000F0000;
        private const uint SC_MANAGER_CONNECT = 0x00001;
        private const uint SC_MANAGER_CREATE_SERVICE = 0x00002;
        private const uint SC_MANAGER_ENUMERATE_SERVICE = 0x00004;
        private const uint SC_MANAGER_LOCK = 0x00008;
        private const uint SC_MANAGER_QUERY_LOCK_STATUS = 0x00010;
        private const uint SC_MANAGER_MODIFY_BOOT_CONFIG = 0x00020;
        /// <summary>
        /// Combines to 0x000F003F, which is the standard rights plus the six manager bits 0x01
        /// through 0x20.
        /// </summary>
        private const uint SC_MANAGER_ALL_ACCESS = STANDARD_RIGHTS_REQUIRED
                                         | SC_MANAGER_CONNECT
                                         | SC_MANAGER_CREATE_SERVICE
                                         | SC_MANAGER_ENUMERATE_SERVICE
                                         | SC_MANAGER_LOCK
                                         | SC_MANAGER_QUERY_LOCK_STATUS
                                         | SC_MANAGER_MODIFY_BOOT_CONFIG;

        private const uint SERVICE_QUERY_CONFIG = 0x00001;
        private const uint SERVICE_CHANGE_CONFIG = 0x00002;
        private const uint SERVICE_QUERY_STATUS = 0x00004;
        private const uint SERVICE_ENUMERATE_DEPENDENTS = 0x00008;
        private const uint SERVICE_START = 0x00010;
        private const uint SERVICE_STOP = 0x00020;
        private const uint SERVICE_PAUSE_CONTINUE = 0x00040;
        private const uint SERVICE_INTERROGATE = 0x00080;
        private const uint SERVICE_USER_DEFINED_CONTROL = 0x00100;
        /// <summary>
        /// Combines to 0x000F01FF, which is the standard rights plus the nine service bits 0x001
        /// through 0x100.
        /// </summary>
        private const uint SERVICE_ALL_ACCESS = STANDARD_RIGHTS_REQUIRED |
                                                SERVICE_QUERY_CONFIG |
                                                SERVICE_CHANGE_CONFIG |
                                                SERVICE_QUERY_STATUS |
                                                SERVICE_ENUMERATE_DEPENDENTS |
                                                SERVICE_START |
                                                SERVICE_STOP |
                                                SERVICE_PAUSE_CONTINUE |
                                                SERVICE_INTERROGATE |
                                                SERVICE_USER_DEFINED_CONTROL;

        /// <summary>
        /// Info-level codes passed as dwInfoLevel to ChangeServiceConfig2; each code selects which
        /// structure the API expects in lpInfo.
        /// </summary>
        private const uint SERVICE_CONFIG_DESCRIPTION = 1;
        private const uint SERVICE_CONFIG_FAILURE_ACTIONS = 2;
        private const uint SERVICE_CONFIG_DELAYED_AUTO_START_INFO = 3;
        private const uint SERVICE_CONFIG_FAILURE_ACTIONS_FLAG = 4;
        private const uint SERVICE_CONFIG_PRESHUTDOWN_INFO = 7;
        private const uint SERVICE_CONFIG_REQUIRED_PRIVILEGES_INFO = 6;
        private const uint SERVICE_CONFIG_SERVICE_SID_INFO = 5;


        /// <summary>
        /// Returns a manager handle, or IntPtr.Zero on failure; SetLastError lets
        /// Marshal.GetLastWin32Error report the reason afterwards.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "OpenSCManagerW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern IntPtr OpenSCManager(
            string lpMachineName,
            string lpDatabaseName,
            uint dwDesiredAccess);

        /// <summary>
        /// Returns IntPtr.Zero when the service is not installed or the requested access is
        /// refused.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "OpenServiceW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern IntPtr OpenService(
            IntPtr hSCManager,
            string lpServiceName,
            uint dwDesiredAccess);

        /// <summary>
        /// AsAny marshals lpInfo by its runtime type, so the object passed must match the layout
        /// that the chosen info level expects.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "ChangeServiceConfig2W", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern bool ChangeServiceConfig2(IntPtr hService, uint dwInfoLevel,
        [MarshalAs(UnmanagedType.AsAny)]
     object lpInfo);

        [DllImport("advapi32.dll", EntryPoint = "CloseServiceHandle", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern bool CloseServiceHandle(IntPtr hSCObject);


        #endregion

        #region Methods

        
        public static void WriteDescription(string description)
        {
            try
            {
                // Null machine and database names select the default service database on the local
                // machine; the all-access mask can be refused to a process without enough rights,
                // which yields IntPtr.Zero.
                IntPtr hSCM = OpenSCManager(null, null, SC_MANAGER_ALL_ACCESS);

                if (hSCM != IntPtr.Zero)
                {
                    // The service name is fixed here, so the service must already exist under
                    // exactly this name for the open to succeed.
                    IntPtr service = OpenService(hSCM, "HESWebserver", SERVICE_ALL_ACCESS);

                    if (service != IntPtr.Zero)
                    {
                        SERVICE_DESCRIPTION sdBuf = new SERVICE_DESCRIPTION();

                        sdBuf.Description = "The Stagelight Web Server.";

                        // The description info level tells the API to read sdBuf as a description
                        // structure.
                        bool returnValue = ChangeServiceConfig2(service, SERVICE_CONFIG_DESCRIPTION, sdBuf);

                        // The service handle is closed before the manager handle that was used to
                        // open it.
                        CloseServiceHandle(service);
                    }
                    CloseServiceHandle(hSCM);
                }
            }
            catch (NullReferenceException e)
            {
                string message = e.Message;
            }
        }
        #endregion


    }
}
