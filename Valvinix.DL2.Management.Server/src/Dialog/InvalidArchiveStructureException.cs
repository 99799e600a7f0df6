/*
 * Exception subclass with no state of its own; each of its four constructors, including the
 * serialization one, forwards its arguments to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace Valvinix.DL2.Management.Server.Dialog
{
	internal class InvalidArchiveStructureException : Exception
	{
		public InvalidArchiveStructureException() : base()
		{
		}

		public InvalidArchiveStructureException(String msg) : base(msg)
		{
		}		

		public InvalidArchiveStructureException(String message, Exception innerException) : base(message, innerException)
		{
		}

		protected InvalidArchiveStructureException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
