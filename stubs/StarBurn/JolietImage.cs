// STAND-IN for the StarBurn SDK, the library that drives a CD/DVD burner (a device), which can't be had here:
// the Joliet image that a burn writes. It keeps a tree of nodes that mirror the files and folders
// added from disk (each node's AbsoluteName is the full source path), and Build lays the tree out
// as an ISO 9660/Joliet image with DiscUtils, handed to the drive by a file system handle.
using System;
using System.Collections.Generic;
using System.IO;
using DiscUtils.Iso9660;

namespace StarBurn
{
	public interface CJolietImage
	{
		CNode Root { get; }
		int FileSystemHandle { get; }
		void Build(int option, string volumeLabel, string unused);
		void Cancel();
	}

	public class CJolietImageClass : CJolietImage
	{
		private static readonly Dictionary<int, CDBuilder> built = new Dictionary<int, CDBuilder>();
		private static int lastHandle;
		private readonly CNode root = new CNode(null, "", true);
		private int handle;

		public CNode Root
		{
			get
			{
				return root;
			}
		}

		/// <summary>
		/// Names the image that Build laid out; 0 before Build.
		/// </summary>
		public int FileSystemHandle
		{
			get
			{
				return handle;
			}
		}

		/// <summary>
		/// Lays the tree out as an ISO 9660/Joliet image. It throws when a source is gone or two
		/// entries of one folder share a name. Only the volume label is used here.
		/// </summary>
		public void Build(int option, string volumeLabel, string unused)
		{
			CDBuilder builder = new CDBuilder();
			builder.UseJoliet = true;
			// Volume identifiers take d-characters only: "DL2 Content" becomes "DL2_CONTENT".
			char[] label = (volumeLabel ?? "").ToUpperInvariant().ToCharArray();
			for (int i = 0; i < label.Length; i++)
			{
				if (!char.IsLetterOrDigit(label[i]) || label[i] > 'Z')
				{
					label[i] = '_';
				}
			}
			builder.VolumeIdentifier = new string(label, 0, Math.Min(label.Length, 32));
			for (CNode node = root.FirstKid; node != null; node = node.NextKid)
			{
				AddToBuilder(builder, node, Path.GetFileName(node.AbsoluteName));
			}
			lock (built)
			{
				handle = ++lastHandle;
				built[handle] = builder;
			}
		}

		/// <summary>
		/// Drops the image and its handle.
		/// </summary>
		public void Cancel()
		{
			lock (built)
			{
				built.Remove(handle);
			}
			handle = 0;
		}

		internal static CDBuilder GetBuilt(int handle)
		{
			lock (built)
			{
				CDBuilder builder;
				if (!built.TryGetValue(handle, out builder))
				{
					throw new ArgumentException("No file system has this handle.", "handle");
				}
				return builder;
			}
		}

		private static void AddToBuilder(CDBuilder builder, CNode node, string name)
		{
			if (!node.IsFolder)
			{
				if (!File.Exists(node.AbsoluteName))
				{
					throw new FileNotFoundException("Source file is gone.", node.AbsoluteName);
				}
				builder.AddFile(name, node.AbsoluteName);
				return;
			}
			builder.AddDirectory(name);
			for (CNode kid = node.FirstKid; kid != null; kid = kid.NextKid)
			{
				AddToBuilder(builder, kid, name + "\\" + Path.GetFileName(kid.AbsoluteName));
			}
		}
	}

	/// <summary>
	/// A file or folder of the image. A folder's kids mirror the disk folder it was added from.
	/// </summary>
	public class CNode
	{
		private readonly CNode parent;
		private readonly List<CNode> kids = new List<CNode>();
		private readonly string absoluteName;
		private readonly bool isFolder;
		private readonly ulong fileSize;

		internal CNode(CNode parent, string absoluteName, bool isFolder)
		{
			this.parent = parent;
			this.absoluteName = absoluteName;
			this.isFolder = isFolder;
			if (!isFolder)
			{
				fileSize = (ulong)new FileInfo(absoluteName).Length;
			}
		}

		public string AbsoluteName
		{
			get
			{
				return absoluteName;
			}
		}

		internal bool IsFolder
		{
			get
			{
				return isFolder;
			}
		}

		/// <summary>
		/// A file's length, or the total of a folder's files.
		/// </summary>
		public ulong FileSizeInBytes
		{
			get
			{
				ulong size = fileSize;
				foreach (CNode kid in kids)
				{
					size += kid.FileSizeInBytes;
				}
				return size;
			}
		}

		public CNode FirstKid
		{
			get
			{
				return kids.Count > 0 ? kids[0] : null;
			}
		}

		/// <summary>
		/// The next node of the same folder; null for the last one, so a node just added at the
		/// top has none.
		/// </summary>
		public CNode NextKid
		{
			get
			{
				if (parent == null)
				{
					return null;
				}
				int index = parent.kids.IndexOf(this);
				return index + 1 < parent.kids.Count ? parent.kids[index + 1] : null;
			}
		}

		/// <summary>
		/// Adds a disk file to this folder. The callers always add at the top, so parent is "".
		/// </summary>
		public CNode AddFile(string parent, string path)
		{
			return Add(parent, new CNode(this, Path.GetFullPath(path), false));
		}

		/// <summary>
		/// Adds a disk folder with everything under it.
		/// </summary>
		public CNode AddFolder(string parent, string path)
		{
			CNode folder = new CNode(this, Path.GetFullPath(path), true);
			string[] entries = Directory.GetFileSystemEntries(folder.absoluteName);
			Array.Sort(entries, StringComparer.Ordinal);
			foreach (string entry in entries)
			{
				if (Directory.Exists(entry))
				{
					folder.AddFolder("", entry);
				}
				else
				{
					folder.AddFile("", entry);
				}
			}
			return Add(parent, folder);
		}

		private CNode Add(string parent, CNode node)
		{
			if (!isFolder || !string.IsNullOrEmpty(parent))
			{
				throw new ArgumentException("Nodes are added to a folder, at its top.", "parent");
			}
			kids.Add(node);
			return node;
		}
	}
}
