using System;
using System.ComponentModel;

namespace Valvinix.DL2.Tools
{
	public sealed class DelegateInvoker
	{
		private DelegateInvoker()
		{
		}

		/// <summary>
		/// Calls each target of the delegate with the arguments, and returns when they have run. A
		/// target that lives on another thread's window (an ISynchronizeInvoke that requires it) is
		/// called on that thread. A null delegate does nothing.
		/// </summary>
		public static void ProcessDelegate(Delegate handler, params object[] args)
		{
			if (handler == null)
				return;
			foreach (Delegate target in handler.GetInvocationList())
			{
				ISynchronizeInvoke synchronizeInvoke = target.Target as ISynchronizeInvoke;
				if (synchronizeInvoke != null && synchronizeInvoke.InvokeRequired)
					synchronizeInvoke.Invoke(target, args);
				else
					target.DynamicInvoke(args);
			}
		}
	}
}
