using System;

namespace Valvinix.DL2.Tools
{
	/// <summary>
	/// A file that is in use and so cannot be changed or deleted.
	/// </summary>
	public class FileLockedException : Exception
	{
		private string fileName;

		public FileLockedException(string fileName) : base("File is locked: " + fileName)
		{
			this.fileName = fileName;
		}

		public string FileName
		{
			get { return fileName; }
		}
	}
}
