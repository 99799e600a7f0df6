// STAND-IN for the StarBurn SDK, the library that drives a CD/DVD burner (a device), which can't be had here:
// the drives. There is one virtual rewritable drive; its disc is an ISO image file, disc.iso, in
// the folder that the setting CDDVDBurner.ImageFolder names (by default a folder under the temp
// directory), so the disc is blank while that file is absent. A track-at-once burn writes the
// built Joliet image there, an erase deletes it, and both report progress to the drive's callback
// and can be cancelled. The disc is a DVD+RW.
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Valvinix.DL2.Tools;

namespace StarBurn
{
	public enum SBX_DISC_TYPE
	{
		SBX_DISC_CDROM,
		SBX_DISC_CDR,
		SBX_DISC_CDRW,
		SBX_DISC_DVDROM,
		SBX_DISC_DVDR,
		SBX_DISC_DVDRAM,
		SBX_DISC_DVDRW,
		SBX_DISC_DVDRWRO,
		SBX_DISC_DVDPRW,
		SBX_DISC_DDCDROM,
		SBX_DISC_DDCDR,
		SBX_DISC_DDCDRW,
		SBX_DISC_DVDPR
	}

	public interface IStarBurnCallBack
	{
		void ProgressCallBack(int Percent, int Time);
	}

	public interface IStarBurnNotificationCallBack
	{
		void NotifyCallBack();
	}

	public interface CDevices
	{
		int Count { get; }
		CDevice GetDevice(int index);
	}

	public class CDevicesClass : CDevices
	{
		private readonly CDevice[] devices = { new CDevice() };

		public int Count
		{
			get
			{
				return devices.Length;
			}
		}

		public CDevice GetDevice(int index)
		{
			return devices[index];
		}
	}

	public class CDiscInfo
	{
		/// <summary>
		/// Capacity in 2048-byte blocks.
		/// </summary>
		public uint TotalSizeInLBs;
		public bool IsBlank;
		public bool IsErasable;
	}

	public class CDevice
	{
		private readonly SBX_DISC_TYPE discType = SBX_DISC_TYPE.SBX_DISC_DVDPRW;
		private readonly string imagePath;
		private bool discPresent = true;
		private volatile bool cancelled;

		public IStarBurnCallBack Callback;
		public IStarBurnNotificationCallBack NotifyCallbackTestWriteDisabled;
		public readonly string ProductID = "VIRTUAL DVD-RW";
		public readonly string Revision = "1.0";
		public readonly string VendorID = "STAND-IN";
		public readonly bool SupportDVDPlusRWrite = true;
		public readonly bool SupportDVDPlusRWWrite = true;
		public readonly bool SupportDVDRAMWrite = true;
		public readonly bool SupportDVDRWrite = true;
		public readonly bool SupportCDRWrite = true;
		public readonly bool SupportCDRWWrite = true;

		internal CDevice()
		{
			string folder = Config.Instance().GetConfigString("CDDVDBurner.ImageFolder", Path.Combine(Path.GetTempPath(), "StarBurnDiscs"));
			imagePath = Path.Combine(Path.GetFullPath(folder), "disc.iso");
		}

		public SBX_DISC_TYPE GetInsertedDiscType()
		{
			GetDiscInfo();
			return discType;
		}

		public CDiscInfo GetDiscInfo()
		{
			if (!discPresent)
			{
				throw new COMException("No disc in the drive.");
			}
			CDiscInfo info = new CDiscInfo();
			// A single-layer DVD+RW: 2295104 blocks of 2048 bytes.
			info.TotalSizeInLBs = 2295104u;
			info.IsErasable = true;
			info.IsBlank = !File.Exists(imagePath);
			return info;
		}

		public void Eject()
		{
			discPresent = false;
		}

		public void Load()
		{
			discPresent = true;
		}

		public void TestUnitReady()
		{
		}

		public void SetSpeeds(uint readSpeed, uint writeSpeed)
		{
		}

		public void GetBUP(out bool enabled, out bool supported)
		{
			enabled = false;
			supported = false;
		}

		public void SetBUP(bool enabled)
		{
		}

		public void SendOPC()
		{
		}

		/// <summary>
		/// Stops a running erase or burn, which then throws.
		/// </summary>
		public void Cancel()
		{
			cancelled = true;
		}

		/// <summary>
		/// Empties a rewritable disc, taking about a second (a fifth of it when quick).
		/// </summary>
		public void Erase(bool quick)
		{
			if (!GetDiscInfo().IsErasable)
			{
				throw new COMException("The disc is not rewritable.");
			}
			cancelled = false;
			Stopwatch clock = Stopwatch.StartNew();
			for (int percent = 0; percent <= 100; percent++)
			{
				Progress(percent, clock);
				Thread.Sleep(quick ? 2 : 10);
			}
			File.Delete(imagePath);
		}

		/// <summary>
		/// Burns the built image onto the blank disc as one track, and closes the session. A test
		/// write goes through the same steps and writes nothing.
		/// </summary>
		public void TrackAtOnceFromFileSystemHandle(int handle, bool testWrite, bool closeSession)
		{
			CDiscInfo info = GetDiscInfo();
			if (!info.IsBlank)
			{
				throw new COMException("The disc is not blank.");
			}
			cancelled = false;
			using (Stream image = CJolietImageClass.GetBuilt(handle).Build())
			{
				if ((ulong)image.Length > (ulong)info.TotalSizeInLBs * 2048UL)
				{
					throw new COMException("The image does not fit on the disc.");
				}
				Directory.CreateDirectory(Path.GetDirectoryName(imagePath));
				string partPath = imagePath + ".part";
				Stopwatch clock = Stopwatch.StartNew();
				try
				{
					using (Stream disc = testWrite ? Stream.Null : File.Create(partPath))
					{
						byte[] buffer = new byte[1 << 16];
						int read;
						while ((read = image.Read(buffer, 0, buffer.Length)) > 0)
						{
							disc.Write(buffer, 0, read);
							Progress((int)(image.Position * 100 / image.Length), clock);
						}
					}
					if (!testWrite)
					{
						File.Move(partPath, imagePath);
					}
				}
				finally
				{
					File.Delete(partPath);
				}
			}
		}

		private void Progress(int percent, Stopwatch clock)
		{
			if (cancelled)
			{
				throw new COMException("The operation was cancelled.");
			}
			if (Callback != null)
			{
				int remaining = percent > 0 ? (int)(clock.Elapsed.TotalSeconds * (100 - percent) / percent) : 0;
				Callback.ProgressCallBack(percent, remaining);
			}
		}
	}
}
