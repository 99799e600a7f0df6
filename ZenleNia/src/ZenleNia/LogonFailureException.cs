/*
 * Thrown by ManagedProcess.StartAsUser when the native start call returns false.
 */
using System;

namespace ZenleNia
{
    public class LogonFailureException : Exception
    {
      
        public LogonFailureException()
        {
        }
    }
}
