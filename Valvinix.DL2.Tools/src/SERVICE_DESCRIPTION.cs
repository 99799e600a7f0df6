/*
 * Carries one description string, marshaled as a pointer to a null-terminated UTF-16 string.
 */
using System.Runtime.InteropServices;

namespace Valvinix.DL2.Tools
{
    public struct SERVICE_DESCRIPTION
    {
        /// <summary>
        /// Service Description 
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)] public string Description;
    }
}
