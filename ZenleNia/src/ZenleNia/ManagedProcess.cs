/*
 * Wraps a natively allocated process object and uses it to start an executable under a different
 * user's credentials. Set CommandLine before calling StartAsUser, because the stored string is
 * what gets passed to native code. Dispose destroys and frees the native object and then nulls the
 * pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace ZenleNia
{
    public unsafe class ManagedProcess : IDisposable
    {
        //
        // Member variables
        // ================
        // 
        ValvinixCommon.Process* m_pProcess;

        string m_strCommandLine;

        public ManagedProcess()
        {
            // Set by the caller before StartAsUser.
            m_strCommandLine = null;
            // Follows the same order as the other wrappers: memory first, then construction inside
            // it, with a finally that frees the memory if construction throws.
            ValvinixCommon.Process* memory = (ValvinixCommon.Process*)NativeMethods.OperatorNew(4u);
            bool constructed = false;
            ValvinixCommon.Process* ProcessClass;
            try
            {
                if (memory != null)
                    ProcessClass = NativeMethods.ConstructProcess(memory);
                else
                    ProcessClass = null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                    NativeMethods.OperatorDelete(memory);
            }
            m_pProcess = ProcessClass;
        }

        public virtual void Dispose()
        {
            Dispose(true);
        }

        public void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            ValvinixCommon.Process* Process = m_pProcess;
            if (Process != null)
            {
                NativeMethods.DestroyProcess(Process);
                NativeMethods.OperatorDelete(Process);
            }
            m_pProcess = null;
            if (disposing)
            {
                GC.SuppressFinalize(this);
            }
        }

        public string CommandLine
        {
            get
            {
                return m_strCommandLine;
            }
            set
            {
                m_strCommandLine = value;
            }
        }

        /// <summary>
        /// Starts exe with CommandLine as the given user; a refused sign-in throws
        /// LogonFailureException.
        /// </summary>
        public void StartAsUser(string exe, string user, string domain, string password)
        {
            // Passes whatever CommandLine holds at this moment, which is null if it was never set;
            // any false result becomes a LogonFailureException that carries no further detail.
            if (!NativeMethods.StartProcessAsUser(m_pProcess, exe, m_strCommandLine, user, domain, password))
                throw new LogonFailureException();
        }

        public void FinalizeNow()
        {
            GC.SuppressFinalize(this);
        }
    }
}
