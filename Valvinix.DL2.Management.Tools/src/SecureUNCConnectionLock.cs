using System;

namespace Valvinix.DL2.Management.Tools
{
	/// <summary>
	/// Holds a UNC connection for the span of a using block. The constructor connects and Dispose
	/// disconnects.
	/// </summary>
	public class SecureUNCConnectionLock : IDisposable
	{
		private String path;

		public SecureUNCConnectionLock(String pathArg)
		{
			path = pathArg;
			SecureUNCConnection.EstablishConnection(path);
		}

		~SecureUNCConnectionLock()
		{
			// Finalizer calls dispose...false means nothing managed will get cleaned up.
			Dispose (false);
		}


		/// <summary>
		/// Only the explicit Dispose path tears down. The finalizer path does nothing, so an
		/// instance that is never disposed never disconnects.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Then it was being called by the user.
				SecureUNCConnection.TearDownConnection(path);
			}
		}
		

		/// <summary>
		/// This is an explicit interface implementation, so it can only be called through
		/// IDisposable, for example by using.
		/// </summary>
		void IDisposable.Dispose()
		{
			Dispose(true);

			// Take this object off the finalization queue (so the object only ever gets deleted once...
			GC.SuppressFinalize(this);
		}
	}
}
