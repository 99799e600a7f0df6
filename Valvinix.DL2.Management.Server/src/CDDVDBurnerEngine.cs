/*
 * Wraps the StarBurn engine so a caller can collect files and folders into a Joliet image, mirror
 * them in a WinForms TreeView and burn the image to one chosen drive; it can also erase, eject,
 * load and query discs. Nearly every member acts on the drive at SelectedDeviceIndexValue, so set
 * that index first. AddFileToImage and AddFolderToImage grow the shared size, file and folder
 * totals, and EmptyImage resets them. SetTestWrite sets the flag that BurnJolietImage passes to
 * the drive. Long operations attach a CDDVDBurnerCallback built from the caller's progress form
 * before they start, and failures surface as a false result plus a message box.
 */
using Valvinix.DL2.Management.Server.Dialog;
using StarBurn;
using System;
using System.Windows.Forms;
using System.IO;

namespace Valvinix.DL2.Management.Server
{
	/// <summary>
	/// Owns the StarBurn registration, the device list and the current image, and releases them
	/// through Dispose.
	/// </summary>
	internal class CDDVDBurnerEngine:IDisposable
	{
		private CDevices Devices;
		private CRegistration Registration;
		private CJolietImage JolietImage;
		/// <summary>
		/// Starts false, so burns are real writes unless SetTestWrite accepts a request for a test
		/// write.
		/// </summary>
		private bool TestWrite;
		/// <summary>
		/// Defaults to 0, the first drive. Most members only reject negative values, so the caller
		/// must keep the index below DeviceCount.
		/// </summary>
		private int selectedDeviceIndex;
		private int totalNumberOfFiles;
		private int totalNumberOfFolders;
		/// <summary>
		/// Running byte total for the image: the file length for each added file, and the summed
		/// lengths of every file on disk beneath each added folder.
		/// </summary>
		private UInt64 totalImageSize;
		private bool ejectAfterBurn = true;

		private readonly string licenseKey = "YOUR_STARBURN_LICENSE_KEY";

		/// <summary>
		/// Tree item that keeps a reference to its image node, so duplicate checks can compare the
		/// node's AbsoluteName instead of the shorter text shown in the tree.
		/// </summary>
		internal class CustomVisualNode : TreeNode
		{
			public CNode JoiletNode;

			public CustomVisualNode(string Name, CNode JNode)
			{
				JoiletNode = JNode;
				Text = Name;
			}
		}

		/// <summary>
		/// Sets the license key on the registration object before it creates the device list and
		/// the image. If a step's check fails, it shows a message and returns, which leaves the
		/// later fields null.
		/// </summary>
		public CDDVDBurnerEngine()
		{
			Registration = new CRegistrationClass();

			if (Registration == null)
			{
				MessageBox.Show("Cannot Find CD/DVD Burner Engine!");
				return;
			}

			Registration.SetLicenseKey(licenseKey);

			Devices = new CDevicesClass();

			if (Devices == null)
			{
				MessageBox.Show("CD/DVD Burner Engine Returns an Error!");
				return;
			}

			JolietImage = new CJolietImageClass();

			if (JolietImage == null)
			{
				MessageBox.Show("CD/DVD Burner Engine Returns An Error!");
			}
		}

		/// <summary>
		/// Runs Dispose when the object is collected without an explicit Dispose call. Dispose then
		/// suppresses this finalizer.
		/// </summary>
		~CDDVDBurnerEngine()
		{
			Dispose();
		}

		public bool EjectAfterBurn
		{
			get
			{
				return ejectAfterBurn;
			}
			set
			{
				ejectAfterBurn = value;
			}
		}

		/// <summary>
		/// Returns 0 when there is no device list, so the range checks in GetDeviceInfo, EjectDisc
		/// and LoadDisc reject every index.
		/// </summary>
		public int DeviceCount
		{
			get
			{
				if (Devices == null)
				{
					return 0;
				}

				return Devices.Count;
			}
		}

		public UInt64 ImageSize
		{
			get
			{
				return totalImageSize;
			}
		}

		public int TotalFiles
		{
			get
			{
				return totalNumberOfFiles;
			}
		}

		public int TotalFolders
		{
			get
			{
				return totalNumberOfFolders;
			}
		}

		/// <summary>
		/// Converts logical blocks to bytes at 2048 bytes per block; for example, 1000 blocks gives
		/// 2,048,000 bytes. Any failure, such as no disc or a bad index, returns 0.
		/// </summary>
		public UInt64 DeviceSize
		{
			get
			{
				UInt64 DeviceSize;
				try
				{
					CDevice d = Devices.GetDevice(SelectedDeviceIndexValue);
					CDiscInfo dinfo = d.GetDiscInfo();
					DeviceSize = dinfo.TotalSizeInLBs;
					DeviceSize = DeviceSize * 2048UL;
				}
				catch
				{
					DeviceSize = 0;
				}
				return DeviceSize;
			}
		}

		public int SelectedDeviceIndexValue
		{
			get
			{
				return this.selectedDeviceIndex;
			}
			set
			{
				this.selectedDeviceIndex = value;
			}
		}

		/// <summary>
		/// True only for the four listed rewritable disc types. A failed query, such as one made
		/// with no disc inserted, counts as not rewritable.
		/// </summary>
		private bool DiscRewritable
		{
			get
			{
				if (SelectedDeviceIndexValue < 0)
				{
					MessageBox.Show("No device selected");
					return false;
				}
				CDevice d = Devices.GetDevice(SelectedDeviceIndexValue);

				try
				{
					SBX_DISC_TYPE disctype = d.GetInsertedDiscType();
					if ((disctype == SBX_DISC_TYPE.SBX_DISC_DVDPRW) ||
						(disctype == SBX_DISC_TYPE.SBX_DISC_DVDRWRO) ||
						(disctype == SBX_DISC_TYPE.SBX_DISC_DVDRW) ||
						(disctype == SBX_DISC_TYPE.SBX_DISC_CDRW))
					{
						return true;
					}
				}
				catch
				{
				}

				return false;
			}
		}

		/// <summary>
		/// Checks what the drive can do, not the inserted disc. Write support for any one of the
		/// six listed formats is enough to return true.
		/// </summary>
		private bool DeviceWritable
		{
			get
			{
				if (SelectedDeviceIndexValue < 0)
				{
					MessageBox.Show("No device selected");
					return false;
				}
				CDevice d = Devices.GetDevice(SelectedDeviceIndexValue);

				if (d.SupportDVDPlusRWrite ||
					d.SupportDVDPlusRWWrite ||
					d.SupportDVDRAMWrite ||
					d.SupportDVDRWrite ||
					d.SupportCDRWrite ||
					d.SupportCDRWWrite)
				{
					return true;
				}

				return false;
			}
		}

		/// <summary>
		/// Describes the inserted disc, not the drive. It stays "Unknown" when the disc type is not
		/// one of the listed cases or the query throws.
		/// </summary>
		public string DeviceType
		{
			get
			{
				string devicetype = "Unknown";
				if (SelectedDeviceIndexValue < 0)
				{
					MessageBox.Show("No device selected");
					return devicetype;
				}
				CDevice d = Devices.GetDevice(SelectedDeviceIndexValue);
				try
				{
					SBX_DISC_TYPE v = d.GetInsertedDiscType();
					switch (v)
					{
						case SBX_DISC_TYPE.SBX_DISC_CDROM:
							devicetype = "CDROM";
							break;
						case SBX_DISC_TYPE.SBX_DISC_CDR:
							devicetype = "CDR";
							break;
						case SBX_DISC_TYPE.SBX_DISC_CDRW:
							devicetype = "CDRW";
							break;
						case SBX_DISC_TYPE.SBX_DISC_DVDROM:
							devicetype = "DVDROM";
							break;
						case SBX_DISC_TYPE.SBX_DISC_DVDR:
							devicetype = "DVDR";
							break;
						case SBX_DISC_TYPE.SBX_DISC_DVDRAM:
							devicetype = "DVDRAM";
							break;
						case SBX_DISC_TYPE.SBX_DISC_DVDRW:
							devicetype = "DVDRWRO";
							break;
						case SBX_DISC_TYPE.SBX_DISC_DVDRWRO:
							devicetype = "DVDROM";
							break;
						case SBX_DISC_TYPE.SBX_DISC_DVDPRW:
							devicetype = "DVD+RW";
							break;
						case SBX_DISC_TYPE.SBX_DISC_DDCDROM:
							devicetype = "DDCDROM";
							break;
						case SBX_DISC_TYPE.SBX_DISC_DDCDR:
							devicetype = "DDCDR";
							break;
						case SBX_DISC_TYPE.SBX_DISC_DDCDRW:
							devicetype = "DDCDRW";
							break;
						case SBX_DISC_TYPE.SBX_DISC_DVDPR:
							devicetype = "DVD+R";
							break;
					}
				}
				catch
				{
				}
				return devicetype;
			}
		}

		/// <summary>
		/// Uses whether GetDiscInfo throws as the test: any exception, including one from a bad
		/// index, reads as no disc.
		/// </summary>
		public bool ContainsDisc
		{
			get
			{
				try
				{
					CDevice d = Devices.GetDevice(SelectedDeviceIndexValue);
					CDiscInfo dinfo = d.GetDiscInfo();
					return true;
				}
				catch
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Returns the drive's product ID, revision and vendor ID joined by single spaces, or an
		/// empty string when the index is outside 0 to DeviceCount-1.
		/// </summary>
		public string GetDeviceInfo(int deviceIndex)
		{
			string devicestring = "";
			if (deviceIndex >= 0 && deviceIndex < DeviceCount)
			{
				CDevice d1 = Devices.GetDevice(deviceIndex);
				devicestring = d1.ProductID + " " + d1.Revision + " " + d1.VendorID;
			}

			return devicestring;
		}

		/// <summary>
		/// Checks both bounds of the index, shows no message, and turns any exception from the
		/// drive into false.
		/// </summary>
		public bool EjectDisc()
		{
			bool status = false;
			if ((selectedDeviceIndex >= 0) &&
				(selectedDeviceIndex < DeviceCount))
			{
				CDevice d = Devices.GetDevice(selectedDeviceIndex);
				try
				{
					d.Eject();
					status = true;
				}
				catch
				{
					status = false;
				}
			}
			return status;
		}

		public bool LoadDisc()
		{
			bool status = false;
			if ((selectedDeviceIndex >= 0) &&
				(selectedDeviceIndex < DeviceCount))
			{
				CDevice d = Devices.GetDevice(selectedDeviceIndex);
				try
				{
					// Calls TestUnitReady after Load, so true means the drive also answered the
					// readiness check.
					d.Load();
					d.TestUnitReady();
					status = true;
				}
				catch
				{
					status = false;
				}
			}
			return status;
		}


		/// <summary>
		/// Requires a rewritable disc and a drive that can write, and shows an error box for each
		/// check that fails.
		/// </summary>
		public bool EraseDisc(ICDDVDBurnerShowProgress progressForm)
		{
			bool status = false;

			if (SelectedDeviceIndexValue < 0)
			{
				MessageBox.Show("No device selected");
				return false;
			}

			CDevice d = Devices.GetDevice(SelectedDeviceIndexValue);

			if (!DiscRewritable)
			{
				MessageBox.Show("DVD is not ReWritable.", "Error");
				return false;
			}

			if (!DeviceWritable)
			{
				MessageBox.Show("Device could not erase DVD disc", "Error");
				return false;
			}

			// Attaches the callbacks before the erase starts so that the drive can report progress
			// to the form while it erases.
			CDDVDBurnerCallback Callback = new CDDVDBurnerCallback(progressForm);
			d.Callback = Callback;

			CDDVDTestWriteDisabledNotify TestWriteDisabledNotify = new CDDVDTestWriteDisabledNotify();
			d.NotifyCallbackTestWriteDisabled = TestWriteDisabledNotify;

			if (progressForm != null)
			{
				progressForm.ShowProgress(0, 0);
			}

			try
			{
				//Erase CD
				d.TestUnitReady();
				d.SetSpeeds(65535u, 65535u);
				if (progressForm != null)
				{
					progressForm.UpdateStatus("Erasing disc...");
				}
				d.Erase(false);
				status = true;
				if (progressForm != null)
				{
					progressForm.ShowProgress(100, 0);
					progressForm.UpdateStatus("Finished!");
				}
			}
			catch
			{
				if (progressForm != null)
				{
					progressForm.UpdateStatus("Failed!");
				}
				MessageBox.Show("Disc operation failed - Please retry!", "Error");
				status = false;
			}

			// Runs after success and after failure alike, so the form ends on "Ready!" and the
			// earlier "Finished!" or "Failed!" is replaced.
			if (progressForm != null)
			{
				progressForm.UpdateStatus("Ready!");
			}
			return status;
		}

		/// <summary>
		/// A failed disc query counts as not blank. BurnJolietImage calls this method, so it will
		/// refuse to burn when there is no disc.
		/// </summary>
		public bool CheckDeviceBlank()
		{
			if (SelectedDeviceIndexValue < 0)
			{
				MessageBox.Show("No device selected");
				return false;
			}
			CDevice d = Devices.GetDevice(SelectedDeviceIndexValue);
			try
			{
				CDiscInfo dinfo = d.GetDiscInfo();
				if (dinfo.IsBlank == true)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			catch { }
			return false;
		}

		/// <summary>
		/// Like CheckDeviceBlank, any exception counts as false.
		/// </summary>
		public bool CheckDeviceErasable()
		{
			if (SelectedDeviceIndexValue < 0)
			{
				MessageBox.Show("No device selected");
				return false;
			}
			CDevice d = Devices.GetDevice(SelectedDeviceIndexValue);
			try
			{
				CDiscInfo dinfo = d.GetDiscInfo();
				if (dinfo.IsErasable == true)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			catch { }
			return false;
		}

		/// <summary>
		/// Rejects a path whose image node already appears anywhere in the tree. Otherwise it adds
		/// the file to the image root and puts a matching item at the tree's top level.
		/// </summary>
		public bool AddFileToImage(TreeView VisualTreeNode, string filename)
		{
			if ((JolietImage != null) && (VisualTreeNode != null))
			{
				if (CheckNodeExists(VisualTreeNode.Nodes, filename) == true)
				{
					MessageBox.Show("Node with this name already exists!", "Error");
					return false;
				}
				CNode Node = this.JolietImage.Root.AddFile("", filename);
				// Adds the size reported by the new image node, so ImageSize grows by exactly this
				// file's bytes.
				totalImageSize = totalImageSize + (Node.FileSizeInBytes);
				string Name = System.IO.Path.GetFileName(filename);
				CustomVisualNode vNode = new CustomVisualNode(Name, Node);
				VisualTreeNode.Nodes.Add(vNode);
				totalNumberOfFiles++;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Adds the folder and its contents to the image, then copies the resulting node hierarchy
		/// into the tree. The folder counters rise as a side effect of FolderSize, not here.
		/// </summary>
		public bool AddFolderToImage(TreeView VisualTreeNode, string folderName)
		{
			if ((JolietImage != null) && (VisualTreeNode != null))
			{

				if (CheckNodeExists(VisualTreeNode.Nodes, folderName) == true)
				{
					MessageBox.Show("Node with this name already exists!", "Error");
					return false;
				}
				CNode Node = this.JolietImage.Root.AddFolder("", folderName);
				// FolderSize walks the folder on disk. For example, a folder holding files of 100
				// and 300 bytes plus a subfolder with one 50-byte file adds 450 bytes, 3 files and
				// 2 folders.
				totalImageSize = totalImageSize + FolderSize(folderName);
				AddToVisualTree(VisualTreeNode.Nodes, Node);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Walks the given node and each sibling reached through NextKid. For each one it adds a
		/// tree item and then recurses into FirstKid, so the tree repeats the image's nesting
		/// depth-first.
		/// </summary>
		private void AddToVisualTree(TreeNodeCollection VisualTreeNode, CNode JoiletNode)
		{
			while (JoiletNode != null && VisualTreeNode != null)
			{
				// The node's absolute name holds the full path; show only the last part
				string s = System.IO.Path.GetFileName(JoiletNode.AbsoluteName);
				CustomVisualNode vNode = new CustomVisualNode(s, JoiletNode);

				VisualTreeNode.Add(vNode);

				if ((JoiletNode != null) &&
					(JoiletNode.FirstKid != null))
				{
					AddToVisualTree(vNode.Nodes, JoiletNode.FirstKid);
				}

				JoiletNode = JoiletNode.NextKid;
			}
		}

		/// <summary>
		/// Depth-first search of one item and its descendants for an exact, case-sensitive
		/// AbsoluteName match.
		/// </summary>
		private bool CheckExist(CustomVisualNode node, string filename)
		{
			if (node.JoiletNode.AbsoluteName == filename)
			{
				return true;
			}
			else
			{
				foreach (CustomVisualNode childnode in node.Nodes)
				{
					if (CheckExist(childnode, filename))
					{
						return true;
					}
				}
			}
			return false;
		}

		private bool CheckNodeExists(TreeNodeCollection nodes, string filename)
		{
			// The foreach casts each item, so the tree must hold only CustomVisualNode items or an
			// InvalidCastException is thrown.
			foreach (CustomVisualNode node in nodes)
			{
				if (CheckExist(node, filename))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The image is cancelled and replaced only when the tree has items, but the counters are
		/// always reset. Returns false if any step throws.
		/// </summary>
		public bool EmptyImage(ref TreeView filesTreeView)
		{
			bool bRetVal = false;
			try
			{
				if (filesTreeView.Nodes.Count != 0)
				{
					filesTreeView.Nodes.Clear();
					JolietImage.Cancel();
					JolietImage = new CJolietImageClass();
				}
				totalImageSize = 0;
				totalNumberOfFiles = 0;
				totalNumberOfFolders = 0;
				bRetVal = true;
			}
			catch { }
			return bRetVal;
		}

		/// <summary>
		/// Checks blank disc, then writable drive, then builds the file system. Drive setup begins
		/// only after the build succeeds, and each failure returns false before later steps run.
		/// </summary>
		public bool BurnJolietImage(ICDDVDBurnerShowProgress progressForm)
		{
			if (SelectedDeviceIndexValue < 0)
			{
				MessageBox.Show("No device selected");
				return false;
			}

			if (CheckDeviceBlank() == false)
			{
				if (progressForm != null)
				{
					progressForm.UpdateStatus("Disc not empty!");
				}
				MessageBox.Show("Disc is not empty.\nPlease erase disc before burning.", "Error");
				return false;
			}

			if (DeviceWritable == false)
			{
				if (progressForm != null)
				{
					progressForm.UpdateStatus("Device is not writable!");
				}
				MessageBox.Show("Device could not write DVD disc", "Error");
				return false;
			}

			CDevice d = Devices.GetDevice(SelectedDeviceIndexValue);

			if (progressForm != null)
			{
				progressForm.ShowProgress(0, 0);
				progressForm.UpdateStatus("Creating filesystem");
			}

			try
			{
				// Builds the file system from everything added so far, and does so again on each
				// call.
				JolietImage.Build(0, "DL2 Content", "");
			}
			catch
			{
				if (progressForm != null)
				{
					progressForm.UpdateStatus("Build CD/DVD Image failed!");
				}
				MessageBox.Show("Build CD/DVD Image failed!", "Error");
				return false;
			}

			try
			{
				if (progressForm != null)
				{
					progressForm.UpdateStatus("Creating device...");
				}

				CDDVDBurnerCallback Callback;
				Callback = new CDDVDBurnerCallback(progressForm);
				d.Callback = Callback;

				CDDVDTestWriteDisabledNotify TestWriteDisabledNotify = new CDDVDTestWriteDisabledNotify();
				d.NotifyCallbackTestWriteDisabled = TestWriteDisabledNotify;

				if (progressForm != null)
				{
					progressForm.UpdateStatus("Testing unit ready...");
				}

				d.TestUnitReady();

				if (progressForm != null)
				{
					progressForm.UpdateStatus("Setting burn speed...");
				}

				d.SetSpeeds(65535u, 65535u);

				if (progressForm != null)
				{
					progressForm.UpdateStatus("Checking Buffer Underrun Protection...");
				}

				// Turns buffer underrun protection on only when the drive supports it and it is
				// currently off.
				bool bEnabled, bSupported;
				d.GetBUP(out bEnabled, out bSupported);
				if ((bSupported == true) && (bEnabled == false))
				{
					d.SetBUP(true);
				}

				if (progressForm != null)
				{
					progressForm.UpdateStatus("Sending optimum power calibration...");
				}

				d.SendOPC();

				if (progressForm != null)
				{
					progressForm.UpdateStatus("Burning...");
				}

				// Writes in one pass from the built file system handle. The TestWrite flag from
				// SetTestWrite decides whether the laser actually writes.
				d.TrackAtOnceFromFileSystemHandle((int)JolietImage.FileSystemHandle, TestWrite, true);

				if (progressForm != null)
				{
					progressForm.ShowProgress(100, 0);
					progressForm.UpdateStatus("Closing Session...");
				}

				// Ejects only after the write call has returned without an exception. If that call
				// throws, the disc stays in the drive.
				if (EjectAfterBurn)
				{
					if (progressForm != null)
					{
						progressForm.UpdateStatus("Ejecting...");
					}
					d.Eject();
				}

				if (progressForm != null)
				{
					progressForm.UpdateStatus("Disc burned successfully!");
				}
			}
			catch
			{
				if (progressForm != null)
				{
					progressForm.UpdateStatus("Burn Failed");
				}
				MessageBox.Show("Burn CD/DVD operation failed!", "Error");
				return false;
			}


			if (progressForm != null)
			{
				progressForm.UpdateStatus("Ready!");
			}

			return true;
		}

		/// <summary>
		/// Asks the selected drive to stop its current operation.
		/// </summary>
		public void CancelDiscOperation()
		{
			if (SelectedDeviceIndexValue < 0)
			{
				MessageBox.Show("No device selected");
				return;
			}
			CDevice d = Devices.GetDevice(SelectedDeviceIndexValue);
			if (d != null)
			{
				d.Cancel();
			}
		}

		/// <summary>
		/// Returns true only when the requested value was stored. For DVD-family types, a request
		/// for true stores false and returns false, while a request for false is accepted.
		/// </summary>
		public bool SetTestWrite(bool bTestWrite)
		{
			bool retval = false;
			if (SelectedDeviceIndexValue < 0)
			{
				return false;
			}

			CDevice d = Devices.GetDevice(SelectedDeviceIndexValue);
			try
			{
				SBX_DISC_TYPE v = d.GetInsertedDiscType();
				switch (v)
				{
					//can normally do test-write to CD's
					case SBX_DISC_TYPE.SBX_DISC_CDROM:
					case SBX_DISC_TYPE.SBX_DISC_CDR:
					case SBX_DISC_TYPE.SBX_DISC_CDRW:
						{
							this.TestWrite = bTestWrite;
							retval = true;
							break;
						}
					//DVD+R/RW are ALWAYS written at once and can NEVER do a test-write
					//DVD-R/RW can only do ONE session, therefore never support test-write and must be handled as previously
					case SBX_DISC_TYPE.SBX_DISC_DVDROM:
					case SBX_DISC_TYPE.SBX_DISC_DVDR:
					case SBX_DISC_TYPE.SBX_DISC_DVDRAM:
					case SBX_DISC_TYPE.SBX_DISC_DVDRW:
					case SBX_DISC_TYPE.SBX_DISC_DVDRWRO:
					case SBX_DISC_TYPE.SBX_DISC_DVDPRW:
					case SBX_DISC_TYPE.SBX_DISC_DDCDROM:
					case SBX_DISC_TYPE.SBX_DISC_DDCDR:
					case SBX_DISC_TYPE.SBX_DISC_DDCDRW:
					case SBX_DISC_TYPE.SBX_DISC_DVDPR:
						{
							if (bTestWrite == true)
							{
								MessageBox.Show("Test-write is not supported for DVD+R/RW or multisession DVD-RW", "Warning");
								this.TestWrite = false;
							}
							else
							{
								this.TestWrite = bTestWrite;
								retval = true;
							}
							break;
						}
				}
			}
			catch { }
			// Disc types outside both case groups, and a failed disc-type query, reach here with
			// TestWrite unchanged and a false result.
			return retval;
		}

		/// <summary>
		/// Drops the device and image references and frees the registration. Suppressing
		/// finalization stops the finalizer from calling this again.
		/// </summary>
		public void Dispose()
		{
			this.Devices = null;
			this.JolietImage = null;
			if (Registration != null)
			{
				Registration.Free();
			}
			GC.SuppressFinalize(this);
		}

		//Use:
		//	get the combined file size of all files in this folder, and return
		//	this size when finsihed.
		//
		//Accepts:
		//	path as a string
		//
		//Returns:
		//	size as UInt64
		//
		private UInt64 FolderFileSize(string path)
		{
			// Only files directly inside the path are counted. If a listing throws, for example
			// when access is denied, this folder adds 0 bytes and no files.
			UInt64 size = 0;
			try
			{
				DirectoryInfo ourDir = new DirectoryInfo(path);
				FileInfo[] files = ourDir.GetFiles();

				foreach (FileInfo file in files)
				{
					size += (UInt64)file.Length;
					this.totalNumberOfFiles++;
				}
			}
			catch { }
			return size;
		}

		//Use:
		//	recursivly get the size of each folder within the given folder,
		//	and add to the amount returned from each call (to FolderFileSize())
		//	then call your self to get the next folder.
		//
		//	append the results from FolderFileSize() to the foldersize value.
		//
		//	return the foldersize.
		//
		//Accepts:
		//	the path to parse as a string.
		//
		//Returns:
		//	UInt64
		//
		private UInt64 FolderSize(string path)
		{
			UInt64 foldersize = 0;
			try
			{
				// Counts this folder before listing its subfolders, so a folder whose subfolders
				// cannot be listed still adds its own files and 1 to the folder count.
				foldersize = FolderFileSize(path);
				this.totalNumberOfFolders++;
				DirectoryInfo[] folders = new DirectoryInfo(path).GetDirectories();

				foreach (DirectoryInfo folder in folders)
				{
					foldersize += FolderSize(folder.FullName);
				}
			}
			catch { }
			return foldersize;
		}
	}

	/// <summary>
	/// Handler attached to the drive for the test-write-disabled notice. Its callback does nothing,
	/// so the notice changes neither TestWrite nor any other state.
	/// </summary>
	public class CDDVDTestWriteDisabledNotify : IStarBurnNotificationCallBack
	{
		public CDDVDTestWriteDisabledNotify() { }

		public void NotifyCallBack()
		{
		}
	}


}
