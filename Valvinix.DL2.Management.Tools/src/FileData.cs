/*
 * Data holders for a file-system entry: a size on FileSystemContentDataEntry, and on FileData the
 * folder, movie dimensions, frame count and rate, sound flag and error and warning flags, all as
 * plain get/set properties with no checks.
 */
using System;
using System.Xml.Serialization;
using Valvinix.DL2.Tools;

namespace Valvinix.DL2.Management.Services.Client.ContentService
{
	/// <summary>
	/// Marked Serializable so instances can be serialized by the runtime formatters.
	/// </summary>
	[Serializable]
	public class FileSystemContentDataEntry : FileSystemEntryData
	{
		private long size;

		public long Size
		{
			get
			{
				return size;
			}
			set
			{
				size = value;
			}
		}
	}

	[Serializable]
	public class FileData : FileSystemContentDataEntry
	{
		private string folder;

		/// <summary>
		/// Stored and returned as given; no code here relates it to Folder.
		/// </summary>
		private int folderDmx;

		// movie properties
		private int movieHeight;

		private int movieWidth;

		private int frameCount;

		private bool hasErrors;

		private bool hasWarnings;

		private bool hasSound;

		private float frameRate;

		/// <summary>
		/// A public parameterless constructor is what XmlSerializer needs to create instances when
		/// deserializing.
		/// </summary>
		public FileData()
		{
		}

		public string Folder
		{
			get
			{
				return folder;
			}
			set
			{
				folder = value;
			}
		}

		public int FolderDmx
		{
			get
			{
				return this.folderDmx;
			}
			set
			{
				folderDmx = value;
			}
		}

		public int MovieHeight
		{
			get
			{
				return this.movieHeight;
			}
			set
			{
				movieHeight = value;
			}
		}

		public int MovieWidth
		{
			get
			{
				return this.movieWidth;
			}
			set
			{
				movieWidth = value;
			}
		}

		public int FrameCount
		{
			get
			{
				return this.frameCount;
			}
			set
			{
				frameCount = value;
			}
		}

		public float FrameRate
		{
			get
			{
				return this.frameRate;
			}
			set
			{
				frameRate = value;
			}
		}

		public bool HasSound
		{
			get
			{
				return hasSound;
			}
			set
			{
				this.hasSound = value;
			}
		}

		public bool HasErrors
		{
			get
			{
				return this.hasErrors;
			}
			set
			{
				this.hasErrors = value;
			}
		}

		public bool HasWarnings
		{
			get
			{
				return this.hasWarnings;
			}
			set
			{
				this.hasWarnings = value;
			}
		}
	}
}
