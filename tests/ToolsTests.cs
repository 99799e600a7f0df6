/*
 * Checks the shared helper library one helper at a time: configuration lookups, network adapters
 * and addresses, registry values, media analysis of clips made with ffmpeg, the display and
 * process wrappers, dispatch of delegates onto a window's thread, and small parsing and
 * file-system helpers. MakeClip is also used by ContentJobTests and writes its clips to the temp
 * folder. Several tests depend on the machine they run on: a Config.xml with the Tests keys, a
 * loopback address, a 1920x1080 primary display with two secondary modes, and a drive D.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Valvinix.DL2.Tools;
using ZenleNia;
using Xunit;

namespace Valvinix.DL2.Tests
{
	public class ToolsTests
	{
		[Fact]
		public void SettingIsReadFromConfigXmlBesideTheProgramAndDefaultsOtherwise()
		{
			// Tests.Setting reads 42, so its default of 7 goes unused, while the absent
			// Tests.Missing gets its default.
			Assert.Equal(42, Config.Instance().GetConfigInt("Tests.Setting", 7));
			Assert.True(Config.Instance().GetConfigBool("Tests.On", false));
			Assert.Equal(7, Config.Instance().GetConfigInt("Tests.Missing", 7));
			// "yes" is not a bool, so the default stands.
			Assert.False(Config.Instance().GetConfigBool("Tests.Flag", false));
		}

		[Fact]
		public void AdaptersListTheirAddressesAndTheClientAddressIsThisMachines()
		{
			// Every adapter's IP list is flattened into one list of addresses, which must include
			// 127.0.0.1.
			var adapters = NetworkAdapterChangeNotifier.Instance.GetListOfNetworkAdapters().Cast<AdapterInfo>().ToList();
			var addresses = adapters.SelectMany(a => a.IpAddressList.Cast<IPAddressInfo>()).Select(i => i.Address).ToList();
			Assert.Contains(IPAddress.Loopback, addresses);

			IPAddress local = NetworkTools.LocalIpAddress;
			Assert.Equal(AddressFamily.InterNetwork, local.AddressFamily);
			// The local address must be IPv4 and belong either to an adapter or to this host's DNS
			// entries.
			Assert.True(addresses.Contains(local) || Dns.GetHostAddresses(Dns.GetHostName()).Contains(local));

			string mac = NetworkTools.FirstAdapterMACAddress;
			// The MAC must be twelve upper-case hex digits with no separators and equal one
			// adapter's address in text form.
			Assert.Matches("^[0-9A-F]{12}$", mac);
			Assert.Contains(adapters, a => a.AdapterAddress.ToString() == mac);
		}

		[Fact]
		public void RegistryValuesRoundTripAndMissingOnesReadAsTheDefault()
		{
			const string key = @"Software\Valvinix\Tests\Registry";
			// The hive is given sometimes as a RegistryRoot value and sometimes as a RegistryKey;
			// both forms address the same key here.
			RegistryTools.SetStringValue(RegistryRoot.HKeyCurrentUser, key, "Dmx", "12");
			RegistryTools.SetDWordValue(RegistryRoot.HKeyCurrentUser, key, "Width", 640);
			Assert.True(RegistryTools.DoesKeyExist(RegistryRoot.HKeyCurrentUser, key));
			// The number stored as the string "12" comes back as the int 12 through the overload
			// with an int default.
			Assert.Equal(12, RegistryTools.GetStringValue(Registry.CurrentUser, key, "Dmx", 0));
			Assert.Equal(640, RegistryTools.GetDWordValue(RegistryRoot.HKeyCurrentUser, key, "Width", 0));
			Assert.Equal("none", RegistryTools.GetStringValue(Registry.CurrentUser, key, "Missing", "none"));

			// After DeleteKey the key is gone and reads return the default, 5.
			RegistryTools.DeleteKey(Registry.CurrentUser, key);
			Assert.False(RegistryTools.DoesKeyExist(Registry.CurrentUser, key));
			Assert.Equal(5, RegistryTools.GetDWordValue(RegistryRoot.HKeyCurrentUser, key, "Width", 5));
		}

		internal static string MakeClip(string name, string ffmpegArguments)
		{
			string path = Path.Combine(Path.GetTempPath(), name);
			// -y overwrites an earlier file, -loglevel error limits the output to errors, and the
			// path is quoted so spaces survive; no shell is used.
			Process ffmpeg = Process.Start(new ProcessStartInfo("ffmpeg", "-y -loglevel error " + ffmpegArguments + " \"" + path + "\"") { UseShellExecute = false });
			ffmpeg.WaitForExit();
			// A nonzero exit code fails the calling test at once.
			Assert.Equal(0, ffmpeg.ExitCode);
			return path;
		}

		[Fact]
		public void MediaAnalysisReadsResolutionRateFramesAndSoundFromFfprobe()
		{
			// A 0.4 s clip at 25 frames per second holds 0.4 × 25 = 10 frames of 64x48 with an mp2
			// sound track; -shortest ends it with the shorter input.
			string clip = MakeClip("dl2-tests-clip.mpg", "-f lavfi -i testsrc=size=64x48:rate=25:duration=0.4 -f lavfi -i sine=duration=0.4 -shortest -c:v mpeg2video -c:a mp2");
			AnalysisResults results = MediaTools.MediaFileCheck(clip);
			Assert.Equal(0, results.GetNumberOfIssues);
			Assert.Equal(64, results.HorizontalResolution);
			Assert.Equal(48, results.VerticalResolution);
			Assert.Equal(25f, results.FrameRate);
			Assert.Equal(10, results.FrameCount);
			Assert.True(results.HasSound);
			// Frame 0 must have a position of zero or more.
			Assert.True(results.GetVideoFramePos(0) >= 0);

			// ffprobe writes its durations with a dot where the culture writes a comma.
			System.Globalization.CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			// The culture is put back in finally so later code on this thread reads numbers as
			// before.
			Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
			try
			{
				Assert.Equal(25f, MediaTools.MediaFileCheck(clip).FrameRate);
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}

		[Fact]
		public void MediaAnalysisRejectsAnAudioOnlyFile()
		{
			// A 0.2 s sine with no video must yield exactly one Error issue and a width of 0.
			string clip = MakeClip("dl2-tests-sound.wav", "-f lavfi -i sine=duration=0.2");
			AnalysisResults results = MediaTools.MediaFileCheck(clip);
			Assert.Equal(1, results.GetNumberOfIssues);
			Assert.Equal(MediaIssueSeverity.Error, results.GetIssue(0).Severity);
			Assert.Equal("Audio only files not supported", results.GetIssue(0).Issue);
			Assert.Equal(0, results.HorizontalResolution);
		}

		[Fact]
		public void DisplaySettingsComeThroughZenleNia()
		{
			using (ManagedDisplaySettings settings = new ManagedDisplaySettings())
			{
				ManagedDisplayParameters primary = settings.GetPrimaryDisplayParameters();
				Assert.Equal(1920u, primary.GetPixelsWidth());
				Assert.Equal(1080u, primary.GetPixelsHeight());
				ManagedDisplayParameters[] available = settings.GetAvailableSecondaryDisplayParameters();
				Assert.Equal(2, available.Length);
				Assert.True(settings.GetSecondaryDisplayParameters() == available[0]);
			}
			// The text gives width x height, then frequency and bits per pixel: 1280x720 at 50 Hz
			// with 16 bits.
			ManagedDisplayParameters parsed = new ManagedDisplayParameters("1280x720 50 16");
			Assert.Equal(1280u, parsed.GetPixelsWidth());
			Assert.Equal(720u, parsed.GetPixelsHeight());
			Assert.Equal(50u, parsed.GetDisplayFrequency());
			Assert.Equal(16u, parsed.GetBitsPerPixel());
			parsed.Dispose();
		}

		[Fact]
		public void StartingAProcessAsAnotherUserIsRefused()
		{
			using (ManagedProcess process = new ManagedProcess())
			{
				process.CommandLine = "Upgrade.wsf";
				// The logon for Administrator fails, so StartAsUser throws LogonFailureException
				// and cscript.exe is not started.
				Assert.Throws<LogonFailureException>(() => process.StartAsUser("cscript.exe", "Administrator", ".", "secret"));
			}
		}

		[Fact]
		public void DelegateIsCarriedOntoTheWindowsThreadAndOthersRunInPlace()
		{
			int uiThread = 0, handledOn = 0;
			Form form = null;
			var ready = new ManualResetEvent(false);
			var handled = new ManualResetEvent(false);
			// A minimized form runs on its own STA thread; Load records that thread's id and
			// signals ready.
			var ui = new Thread(() =>
			{
				form = new Form();
				form.Load += (s, e) => { uiThread = Thread.CurrentThread.ManagedThreadId; ready.Set(); };
				form.WindowState = FormWindowState.Minimized;
				Application.Run(form);
			});
			ui.SetApartmentState(ApartmentState.STA);
			ui.Start();
			Assert.True(ready.WaitOne(20000));

			// The Receiver is added to the form on the form's thread, so the delegate's target is
			// a control and ProcessDelegate must run it on that thread; the test waits on handled
			// before comparing ids.
			var receiver = new Receiver(form, () => { handledOn = Thread.CurrentThread.ManagedThreadId; handled.Set(); });
			DelegateInvoker.ProcessDelegate(new EventHandler(receiver.Handle), this, EventArgs.Empty);
			Assert.True(handled.WaitOne(20000));
			Assert.Equal(uiThread, handledOn);

			int plainThread = 0;
			// A delegate whose target is not a control runs on the calling thread, here with its
			// arguments passed as one array.
			DelegateInvoker.ProcessDelegate(new EventHandler((s, e) => plainThread = Thread.CurrentThread.ManagedThreadId), new object[] { this, EventArgs.Empty });
			Assert.Equal(Thread.CurrentThread.ManagedThreadId, plainThread);
			// A null delegate must not throw.
			DelegateInvoker.ProcessDelegate(null, this, EventArgs.Empty);

			// Closing the form through Invoke ends Application.Run, and Join waits up to 20 s for
			// the thread.
			form.Invoke(new MethodInvoker(form.Close));
			ui.Join(20000);
		}

		/// <summary>
		/// A control placed on the form, serving as the target of the handler delegate so
		/// ProcessDelegate can reach the form's thread through it.
		/// </summary>
		private class Receiver : UserControl
		{
			private readonly Action action;

			public Receiver(Form form, Action action)
			{
				this.action = action;
				form.Invoke(new MethodInvoker(() => form.Controls.Add(this)));
			}

			public void Handle(object sender, EventArgs e)
			{
				action();
			}
		}

		[Fact]
		public void RegexAndNumberHelpersFallBackToTheirDefaults()
		{
			// The lazy folder group stops at the first slash after PublicFolder/.
			var regex = new System.Text.RegularExpressions.Regex(@"PublicFolder/(?<folder>.*?)/(?<file>.*)");
			Assert.Equal("Clips", RegexTools.GetGroupItem("PublicFolder/Clips/a.mpg", regex, "folder", ""));
			// A string the regex does not match returns the default.
			Assert.Equal("none", RegexTools.GetGroupItem("PublicObject/a.obj", regex, "folder", "none"));
			// Text that is not a number, and null, both give the default 3.
			Assert.Equal(3, ConvertTools.GetInt("x3", 3));
			Assert.Equal(3, ConvertTools.GetInt(null, 3));
		}

		[Fact]
		public void AFileHeldOpenCannotBeModifiedAndFoldersAreEmptiedInPlace()
		{
			string folder = Path.Combine(Path.GetTempPath(), "dl2-tests-files");
			Directory.CreateDirectory(Path.Combine(folder, "sub"));
			string file = Path.Combine(folder, "a.txt");
			File.WriteAllText(file, "a");
			// FileShare.None keeps any other opener out, so CanModifyFile reports false until the
			// stream is disposed.
			using (new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.None))
			{
				Assert.False(FileSystemTools.CanModifyFile(file));
			}
			Assert.True(FileSystemTools.CanModifyFile(file));

			// Only the folder's contents, the file and sub, are removed; the folder itself stays.
			FileSystemTools.DeleteAllFilesAndFolders(folder);
			Assert.True(Directory.Exists(folder));
			Assert.Empty(Directory.GetFileSystemEntries(folder));
			// The total space on drive D is never below its free space; both are in megabytes.
			Assert.True(FileSystemTools.GetTotalDiskSpaceInMegs("D") >= FileSystemTools.GetFreeDiskSpaceInMegs("D"));
		}
	}
}
