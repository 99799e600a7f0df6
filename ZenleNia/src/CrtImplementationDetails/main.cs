/*
 * Keeps one process-wide stack of shutdown callbacks and runs them, newest first, when the current
 * AppDomain unloads or the process exits. The static constructor creates the lock and then the
 * single instance, and that instance's constructor subscribes one handler to both events.
 * AddHandler pushes callbacks under the lock, and the unload handler walks the stack under the
 * same lock, so no push can happen in the middle of a run. A serializable exception type with the
 * usual constructor pair is declared alongside.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Threading;

namespace CrtImplementationDetails
{
	/// <summary>
	/// Uninitializes the module on DomainUnload or ProcessExit for this AppDomain.
	/// </summary>
	internal class ModuleUninitializer : System.Collections.Stack
	{
		/// <summary>
		/// Adds an EventHandler to the Stack so that when it's uninitialized, the delegates are fired in LIFO order.
		/// </summary>
		/// <param name="handler">An EventHandler to add to the Stack.</param>
		[System.Security.SecuritySafeCritical]
		internal void AddHandler(System.EventHandler handler) {
			// Monitor.Enter sets this to true only once the lock is actually held, so the finally
			// releases the lock only in that case, even if Enter itself fails.
			bool lockTaken = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try {
				RuntimeHelpers.PrepareConstrainedRegions();
				Monitor.Enter(@lock, ref lockTaken);
				// Prepares the handler's code ahead of time so that it can later run inside the
				// constrained region during unload.
				RuntimeHelpers.PrepareDelegate(handler);
				base.Push(handler);
			}
			finally {
				if (lockTaken)
					Monitor.Exit(@lock);
			}
		}
		
		private static object @lock;
		internal static ModuleUninitializer _ModuleUninitializer;
		
		[System.Security.SecurityCritical]
		static ModuleUninitializer()
		{
			@lock = new object();
			_ModuleUninitializer = new ModuleUninitializer();
		}
		
		[System.Security.SecuritySafeCritical]
		private ModuleUninitializer()
		{
			System.EventHandler eh = new System.EventHandler(SingletonDomainUnload);
			System.AppDomain.CurrentDomain.DomainUnload += eh;
			System.AppDomain.CurrentDomain.ProcessExit += eh;
		}

		/// <summary>
		/// Subscribed to both DomainUnload and ProcessExit, and passes the source and arguments of
		/// whichever event fired to every stored handler.
		/// </summary>
		[System.Runtime.ConstrainedExecution.PrePrepareMethod]
		[System.Security.SecurityCritical]
		private void SingletonDomainUnload(object source, EventArgs arguments) {
			bool lockTaken = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try {
				RuntimeHelpers.PrepareConstrainedRegions();
				Monitor.Enter(@lock, ref lockTaken);
				// Fire in LIFO order
				System.Collections.IEnumerator enumerator = GetEnumerator();
				try {
					// Enumerating a Stack starts at the top, so the handler added last runs first;
					// if a handler throws, the remaining ones are skipped and the exception leaves
					// after the lock is released.
					while (enumerator.MoveNext())
						((System.EventHandler)enumerator.Current)(source, arguments);
				}
				finally {
					System.IDisposable disposable = enumerator as System.IDisposable;
					if (disposable != null) 
						disposable.Dispose();
				}
			}
			finally {
				if (lockTaken)
					Monitor.Exit(@lock);
			}
		}
	}
	
	[System.Serializable]
	internal class OpenMPWithMultipleAppdomainsException : Exception {
		/// <summary>
		/// Serialization constructor that lets a [Serializable] exception be rebuilt from a
		/// SerializationInfo.
		/// </summary>
		protected OpenMPWithMultipleAppdomainsException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
		public OpenMPWithMultipleAppdomainsException() : base() { }
	}
}
