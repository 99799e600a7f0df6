using System;
using System.Runtime.InteropServices;

namespace Valvinix.DL2.Tools
{
    public class WinsockWin32Wrapper
    {
        /// <summary>
         /// Creates an Event Object for selection with WSAEventSelect function
         /// </summary>
         /// <returns>the event object's handle</returns>
         /// <remarks>
         /// The initial state is unsignaled and manual reset.
         /// </remarks>
         [DllImport("ws2_32.dll", SetLastError = true, ExactSpelling = true)]
         public static extern IntPtr WSACreateEvent();

         /// <summary>
         /// Closes a handle from WSACreateEvent; returns false on failure, with the cause from
         /// WSAGetLastError.
         /// </summary>
         [DllImport("ws2_32.dll", SetLastError = true, ExactSpelling = true)]
         public static extern bool WSACloseEvent(IntPtr hEvent);

         /// <summary>
         /// Reports the last Winsock error for the calling thread, so read it right after the
         /// failing call on the same thread.
         /// </summary>
         [DllImport("ws2_32.dll", SetLastError = true, ExactSpelling = true)]
         public static extern int WSAGetLastError();
     
    }
}
