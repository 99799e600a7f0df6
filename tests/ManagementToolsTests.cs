/*
 * Tests for the management tools that host the server side in this process through the ServerHost
 * fixture, built once for the class. They drive it through the client calls: discovery and
 * performance announcements, the settings manager and its watchers, the public content tree with
 * its DMX numbers, thumbnails and archives, file copying, the clock master and the upgrade checks.
 * The host lends the content manager an Engine that logs each call as a string, and tests compare
 * that log. Before each test the class constructor empties the content folders, the ContentKey
 * subtree and the log. The shared collection keeps these tests from running beside ProgramTests on
 * the discovery port.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Win32;
using Valvinix.DL2.Management.Services.Client.ConfigurationService;
using Valvinix.DL2.Management.Services.Client.ContentService;
using Valvinix.DL2.Management.Tools;
using Valvinix.DL2.Tools;
using Xunit;

namespace Valvinix.DL2.Tests
{
	/// <summary>
	/// Hosts 004's server side in this process as a server's host program does: the remoting
	/// objects, the notification thread and a graphics engine, on the roots that tests/Config.xml
	/// names. Its tests share the channel, the registry and the content root, so they are one class.
	/// </summary>
	public class ServerHost : IDisposable
	{
		/// <summary>
		/// Every folder the fixture makes lies under this root, and both the constructor and
		/// Dispose remove it whole with rm -rf.
		/// </summary>
		public const string Root = "/tmp/dl2-tests";
		/// <summary>
		/// The test class deletes this subtree before every test, and the folder test checks that a
		/// deleted folder leaves no key beneath it.
		/// </summary>
		public const string ContentKey = @"Software\Valvinix\Tests\ContentRoot";
		/// <summary>
		/// The hardware values and Menu\FixtureModel are read under this key, and Dispose deletes
		/// its Tests subtree, where the settings test stores its keys.
		/// </summary>
		private const string SettingsKey = @"Software\Valvinix\Configuration";
		/// <summary>
		/// This same instance is handed to InitializeContentManager, so whatever the content
		/// manager asks of its engine ends up in Edits.
		/// </summary>
		public readonly Engine Engine = new Engine();
		public readonly ConfigSetManager Settings;
		/// <summary>
		/// Runs PerformConfigSetNotifications; Dispose sets Menu\Quit and then waits at most five
		/// seconds for it.
		/// </summary>
		private readonly Thread notifications;
		/// <summary>
		/// Read by the field initializer before the constructor body switches the model to AxonHD,
		/// with eMotion as the default, so Dispose can write the earlier value back.
		/// </summary>
		private readonly string model = RegistryTools.GetStringValue(Registry.LocalMachine, SettingsKey + @"\Menu", "FixtureModel", "eMotion");

		/// <summary>
		/// The steps run in order: wipe and rebuild the folders, seed the registry, check the
		/// channel is free, register the remoting objects from the cwd folder, then fetch the
		/// manager, start notifications and set up the content manager over that channel.
		/// </summary>
		public ServerHost()
		{
			// rm, not Directory.Delete: MONO_IOMAP would map the names like Windows paths in it.
			Process.Start("rm", "-rf " + Root).WaitForExit();
			// ContentManager's constructor lists its fixed roots, relative to the working folder. mkdir
			// makes them under these very names: MONO_IOMAP would map Directory.CreateDirectory's.
			foreach (string folder in new[] { "content/PublicFolder", "content/PrivateFolder", "upgrade", "thumbs", @"cwd/c:\DigitalLight\ContentRoot\PublicFolder",
				@"cwd/c:\DigitalLight\ContentRoot\PrivateFolder", @"cwd/c:\DigitalLight\ContentRoot\PrivateObject", @"cwd/c:\DigitalLight\ContentRoot\PrivateIris" })
				Process.Start("mkdir", "-p \"" + Path.Combine(Root, folder) + "\"").WaitForExit();
			// WMI is missing under Mono, so the hardware values are seeded where their provider keeps
			// them; the private categories exist, so no registry template is read.
			foreach (string value in new[] { "CPU", "HardDrive", "Motherboard" })
				RegistryTools.SetStringValue(Registry.LocalMachine, SettingsKey + @"\Hardware", value, "Tests " + value);
			// CreateSubKey opens a key that already exists, so rerunning the fixture over a kept
			// registry does no harm.
			foreach (string category in new[] { "PrivateFolder", "PrivateObject", "PrivateIris" })
				Registry.LocalMachine.CreateSubKey(@"Software\Valvinix\ContentRoot\" + category).Close();
			// No remoting objects are registered in this process yet, so a manager reachable here
			// belongs to some other process on the same ipc port.
			if (ConfigSetManagerClient.GetConfigSetManager() != null)
				throw new InvalidOperationException("Another process serves ipc://DLRemotingPort; stop it first.");

			// The working folder changes only around registration, so the relative roots resolve
			// under Root/cwd, and the finally block puts it back even if registration throws.
			string workingFolder = Environment.CurrentDirectory;
			Environment.CurrentDirectory = Path.Combine(Root, "cwd");
			try
			{
				RemotingInitializer.InitializeChannelAndRegisterRemoteObjects();
			}
			finally
			{
				Environment.CurrentDirectory = workingFolder;
			}
			// If the manager is still unreachable after registration, the exception carries the
			// logged lines so the cause shows in the test output.
			Settings = ConfigSetManagerClient.GetConfigSetManager() ?? throw new InvalidOperationException(string.Join("\n", MemoryLogger.Lines));
			// As a background thread it cannot keep the test process alive if the five-second Join
			// in Dispose runs out.
			notifications = new Thread(Settings.PerformConfigSetNotifications) { IsBackground = true };
			notifications.Start();
			// Not eMotion, so that the locators do not hand on this server's own values by themselves.
			Settings.SetValue(@"Menu\FixtureModel", "AxonHD");
			// The content manager is fetched over the channel only once registration has
			// succeeded; from here on its engine calls land in Engine.Edits.
			ContentManagerClient.GetContentManager().InitializeContentManager(Engine);
		}

		/// <summary>
		/// The model is written back before Menu\Quit, while the notification thread is still
		/// running, and the channel is unregistered only after that.
		/// </summary>
		public void Dispose()
		{
			Settings.SetValue(@"Menu\FixtureModel", model);
			Settings.SetValue(@"Menu\Quit", "DLApplicationShutdown");
			notifications.Join(5000);
			// Single throws unless exactly one channel is named ipc; unregistering it frees the
			// port for a later fixture in the same process.
			ChannelServices.UnregisterChannel(ChannelServices.RegisteredChannels.Single(c => c.ChannelName == "ipc"));
			// Passing false makes a missing subtree a no-op instead of an exception.
			Registry.LocalMachine.DeleteSubKeyTree(@"Software\Valvinix\Tests", false);
			Registry.LocalMachine.DeleteSubKeyTree(SettingsKey + @"\Tests", false);
			Process.Start("rm", "-rf " + Root).WaitForExit();
		}
	}

	/// <summary>
	/// The render engine that the host hands to ContentManager: it records what it is told.
	/// </summary>
	public class Engine : MarshalByRefObject, IGraphicsEngine
	{
		/// <summary>
		/// Remoting calls can reach this object on other threads while a test reads it, so every
		/// write and read takes the list's lock.
		/// </summary>
		public readonly List<string> Edits = new List<string>();

		/// <summary>
		/// A null lifetime service gives the object a lease that never ends, so the content
		/// manager's reference does not expire during a long run.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}

		/// <summary>
		/// Each call is kept as one formatted line; for example, EditMediaFolder on folder Shows
		/// with 5 records "folder Shows 5", which tests compare exactly.
		/// </summary>
		private void Add(string format, params object[] args)
		{
			lock (Edits)
				Edits.Add(string.Format(format, args));
		}

		public void EditMediaFile(FileData file, int dmx) { Add("file {0}/{1} {2}", file.Folder, file.Name, dmx); }
		public void EditMediaFile(FileData file, string newFile) { Add("file {0}/{1} to {2}", file.Folder, file.Name, newFile); }
		public void EditMediaFolder(FolderData folder, int dmx) { Add("folder {0} {1}", folder.Name, dmx); }
		public void EditMediaFolder(FolderData folder, string newFolder) { Add("folder {0} to {1}", folder.Name, newFolder); }
		public void RemoveAllMediaFolders() { Add("remove all"); }
		public void RefreshAllContent() { Add("refresh"); }

		/// <summary>
		/// Logs only the file name. It refuses any path ending in broken.jpg so a test can see a
		/// failed thumbnail. Otherwise it writes the source path into the thumbnail file, so the
		/// file's existence proves the call reached here.
		/// </summary>
		public bool GenerateThumbnail(string filePath, string thumbnailPath)
		{
			Add("thumbnail {0}", Path.GetFileName(filePath));
			if (filePath.EndsWith("broken.jpg"))
				return false;
			File.WriteAllText(thumbnailPath, filePath);
			return true;
		}
	}

	// The discovery port is shared with the program's tests.
	[Collection("Discovery")]
	public class ManagementToolsTests : IClassFixture<ServerHost>
	{
		private const string Public = ServerHost.Root + "/content/PublicFolder";
		/// <summary>
		/// Ends in a slash so that relative thumbnail paths can be appended directly.
		/// </summary>
		private const string Thumbs = ServerHost.Root + "/thumbs/";
		private readonly ServerHost host;
		/// <summary>
		/// The local address that share paths, configuration rows and performance messages are
		/// expected to carry.
		/// </summary>
		private readonly string ip = NetworkTools.LocalIpAddress.ToString();

		/// <summary>
		/// Each test starts from an empty content root.
		/// </summary>
		public ManagementToolsTests(ServerHost host)
		{
			this.host = host;
			FileSystemTools.DeleteAllFilesAndFolders(Public);
			FileSystemTools.DeleteAllFilesAndFolders(ServerHost.Root + "/content/PrivateFolder");
			Registry.LocalMachine.DeleteSubKeyTree(ServerHost.ContentKey, false);
			lock (host.Engine.Edits)
				host.Engine.Edits.Clear();
		}

		/// <summary>
		/// Copies under the lock so an assertion compares a stable snapshot rather than the live
		/// list.
		/// </summary>
		private string[] Edits()
		{
			lock (host.Engine.Edits)
				return host.Engine.Edits.ToArray();
		}

		/// <summary>
		/// Creates a public folder whose files each contain their own name; for example,
		/// Content("A", "x.jpg") makes A/x.jpg containing "x.jpg", which the archive test reads
		/// back. Returns the folder's absolute path.
		/// </summary>
		private static string Content(string folder, params string[] files)
		{
			FileSystem.TouchPublicFolder(folder);
			foreach (string file in files)
				File.WriteAllText(Path.Combine(Public, folder, file), file);
			return Path.Combine(Public, folder);
		}

		/// <summary>
		/// Any exception type passes, provided its message contains the given text.
		/// </summary>
		private static void Fails(string message, Action action)
		{
			Assert.Contains(message, Assert.ThrowsAny<Exception>(action).Message);
		}

		/// <summary>
		/// The first event that the locator raises once both run, or null after the given time.
		/// </summary>
		private static T Locate<T>(Locator locator, Publisher publisher, Action<EventHandler<T>> subscribe, int milliseconds) where T : EventArgs
		{
			using (locator)
			using (publisher)
			{
				T received = null;
				var arrived = new ManualResetEvent(false);
				subscribe((s, e) => { received = e; arrived.Set(); });
				try
				{
					locator.Locate();
					publisher.Advertise();
					arrived.WaitOne(milliseconds);
					return received;
				}
				finally
				{
					publisher.Stop();
					locator.Stop();
					// Stop does not wait for a tick already sending, which still reads the
					// configuration file that the next test may write.
					Thread.Sleep(300);
				}
			}
		}

		private static IDiscoveryMessage Discover(int milliseconds)
		{
			var locator = new DiscoveryLocator();
			// The locator is created first so the subscribe callback can attach the handler to
			// that same instance.
			DiscoveryReceivedEventArgs args = Locate<DiscoveryReceivedEventArgs>(locator, new DiscoveryPublisher(), h => locator.OnDiscoveryMessageReceived += h, milliseconds);
			return args == null ? null : args.DiscoveryMessage;
		}

		[Fact]
		public void APublishedServerIsLocatedWithItsDataAndTheAddressItSentFrom()
		{
			// Address is where the datagram came from, while Data holds the values the server
			// configured, including its own address in ip.
			IDiscoveryMessage message = Discover(5000);
			Assert.NotNull(message);
			Assert.Equal(IPAddress.Loopback, message.Address);
			Assert.Equal(new object[] { 1, "DL2 Server 1", ip, NetworkTools.FirstAdapterMACAddress, @"\\127.0.0.1\PublicFolder" },
				new object[] { message.Data.FixtureId, message.Data.FixtureName, message.Data.IpAddress, message.Data.UniqueNumber, message.Data.PublicFolderShare });
		}

		[Fact]
		public void ServersWithoutAnIdOrOfAnotherModelAreNotReported()
		{
			// Each row holds a key, a value that should keep the server out of discovery, and the
			// value to restore: a fixture id of 0, then the AxonHD model.
			foreach (string[] setting in new[] { new[] { @"DMX\FixtureID", "0", "1" }, new[] { @"Menu\FixtureModel", "AxonHD", "eMotion" } })
			{
				ConfigurationSystem.SetConfigurationData(setting[0], setting[1]);
				try
				{
					Assert.Null(Discover(1000));
				}
				finally
				{
					// Restored in finally so a failed assertion does not leave the configuration
					// file changed for later tests.
					ConfigurationSystem.SetConfigurationData(setting[0], setting[2]);
				}
			}
		}

		[Fact]
		public void PublishedPerformanceIsLocatedWithTheServersValues()
		{
			// Values go in as strings and come back as decimals; for example, "12.5" is expected
			// as 12.5m and "0.25" as 0.25m.
			host.Settings.SetValue(@"Performance\CPU", "12.5");
			host.Settings.SetValue(@"Performance\Memory", "40");
			host.Settings.SetValue(@"Performance\Disk", "0.25");
			var locator = new PerformanceLocator();
			PerformanceMessage message = Locate<PerformanceDataReceivedEventArgs>(locator, new PerformancePublisher(), h => locator.OnPerformanceDataReceived += h, 5000).message;
			Assert.Equal(new object[] { 12.5m, 40m, 0.25m, ip }, new object[] { message.CpuUtilization, message.MemoryUsage, message.DiskReadQueue, message.SourceAddress });
		}

		/// <summary>
		/// Watches only Tests\Watched. It derives from MarshalByRefObject so the manager calls
		/// Notify back through remoting rather than on a copy.
		/// </summary>
		private class Watcher : MarshalByRefObject, ConfigSetChangeNotificationClient
		{
			public readonly List<string> Seen = new List<string>();
			public readonly ManualResetEvent Notified = new ManualResetEvent(false);

			public void Notify(string key, string value)
			{
				Seen.Add(key + "=" + value);
				Notified.Set();
			}

			public ArrayList GetConfigSetKeysToWatch()
			{
				return new ArrayList { @"Tests\Watched" };
			}
		}

		[Fact]
		public void SettingsAreStoredServedByTheirProvidersAndWatchersAreTold()
		{
			ConfigSetManager settings = ConfigSetManagerClient.GetConfigSetManager();
			Assert.True(RemotingServices.IsTransparentProxy(settings));
			Assert.Equal("Tests CPU", settings.GetValue(@"Hardware\CPU"));
			Assert.Equal(NetworkTools.FirstAdapterMACAddress, settings.GetValue(@"Menu\UniqueNumber"));
			// Free space must be at least 1 and no more than the total, both read as integers.
			Assert.InRange(int.Parse(settings.GetValue(@"DMX\DiskFreeSpace")), 1, int.Parse(settings.GetValue(@"DMX\DiskTotalSpace")));
			settings.SetValue(@"Tests\Stored", "1");
			Assert.Equal("1", settings.GetValue(@"Tests\Stored"));
			// An unknown key that has a path returns null, while a key with no path at all throws,
			// as the next test shows.
			Assert.Null(settings.GetValue(@"Tests\Never"));

			var watcher = new Watcher();
			settings.RegisterConfigSetChangeNotificationClient(watcher);
			// Tests\Other is set first and is not watched, so Seen holding only the Watched entry
			// shows the watch list is applied.
			settings.SetValue(@"Tests\Other", "1");
			settings.SetValue(@"Tests\Watched", "On");
			Assert.True(watcher.Notified.WaitOne(5000));
			settings.UnRegisterConfigSetChangeNotificationClient(watcher);
			Assert.Equal(new[] { @"Tests\Watched=On" }, watcher.Seen);
		}

		[Fact]
		public void SettingsRefuseKeysWithoutAPathAndASecondManager()
		{
			Fails("failed to set key", () => host.Settings.SetValue("NoPath", "1"));
			Fails("Failed to get value", () => host.Settings.GetValue("NoPath"));
			// The fixture already holds the one manager allowed in this process.
			Fails("cannot create more than one instance", () => new ConfigSetManager());
		}

		[Fact]
		public void TheContentManagerIsReachedOverRemotingAndDrivesTheEngine()
		{
			ContentManager manager = ContentManagerClient.GetContentManager();
			Assert.NotNull(manager);
			// The call goes through to Engine, which only writes the source path into the target,
			// so /a.jpg need not exist.
			Assert.True(manager.GenerateThumbnail("/a.jpg", Thumbs + "a.jpg"));
			Assert.True(File.Exists(Thumbs + "a.jpg"));
			manager.RefreshAllContent();
			manager.RemoveAllMediaFolders();
			Assert.Equal(new[] { "thumbnail a.jpg", "refresh", "remove all" }, Edits());
			// A null engine is rejected with ArgumentNullException.
			Assert.Throws<ArgumentNullException>(() => manager.InitializeContentManager(null));
		}

		[Fact]
		public void FoldersAndFilesAreListedCreatedRenamedAndDeleted()
		{
			string clips = Content("Clips");
			FileSystem.TouchPublicFile("Clips", "a.jpg");
			// The file is overwritten with 3000 zero bytes so that Size can be checked as 3000.
			File.WriteAllBytes(Path.Combine(clips, "a.jpg"), new byte[3000]);
			Directory.CreateDirectory(ServerHost.Root + "/content/PrivateFolder/Logos");

			FolderData folder = Assert.Single(FileSystem.GetFolderDataList(AccessType.Public));
			Assert.Equal(new object[] { "Clips", 1, @"\PublicFolder\Clips", clips, @"\\" + ip + @"\PublicFolder\Clips", 0 },
				new object[] { folder.Name, folder.FileCount, folder.RelativePath, folder.AbsolutePath, folder.SharePath, folder.Dmx });
			FileData file = Assert.Single(FileSystem.GetFileDataList(AccessType.Public, "Clips"));
			Assert.Equal(new object[] { "Clips", "a.jpg", 3000L, @"\PublicFolder\Clips\a.jpg" }, new object[] { file.Folder, file.Name, file.Size, file.RelativePath });
			// A private folder has no share, so its SharePath is empty.
			Assert.Equal("", Assert.Single(FileSystem.GetFolderDataList(AccessType.Private)).SharePath);

			// Renames report the new absolute path to the engine, and deleting a file or folder
			// first resets its DMX to 0, which shows up as the second entry of each pair.
			FileSystem.RenamePublicFolder("Clips", "Shows");
			FileSystem.RenamePublicFile("Shows", "a.jpg", "b.jpg");
			FileSystem.SetPublicFileDmx("Shows", "b.jpg", 1);
			FileSystem.DeletePublicFile("Shows", "b.jpg");
			FileSystem.SetPublicFolderDmx("Shows", 5);
			FileSystem.DeletePublicFolder("Shows");
			Assert.Empty(FileSystem.GetFolderDataList(AccessType.Public));
			Assert.False(RegistryTools.DoesKeyExist(Registry.LocalMachine, ServerHost.ContentKey + @"\PublicFolder\Shows"));
			Assert.Equal(new[] { "folder Clips to " + Public + "/Shows", "file Shows/a.jpg to " + Public + "/Shows/b.jpg",
				"file Shows/b.jpg 1", "file Shows/b.jpg 0", "folder Shows 5", "folder Shows 0" }, Edits());
		}

		[Fact]
		public void DmxNumbersAreSetAutoSetAndResetAndTheNextFreeIsFound()
		{
			// Folder numbers start at 2. With B set to 2 the next free is 3, AutoSet gives A 3,
			// and AutoSetAll gives only the unnumbered C 4. Resetting A frees 3 again, and
			// resetting all frees 2.
			Content("A", "x.jpg", "y.jpg", "z.jpg");
			Content("B");
			Content("C");
			FileSystem.SetPublicFolderDmx("B", 2);
			Assert.Equal(3, FileSystem.GetNextPublicFolderDmx());
			FileSystem.AutoSetPublicFolderDmx("A");
			FileSystem.AutoSetAllPublicFolderDmx();
			Assert.Equal(new[] { 3, 2, 4 }, new[] { "A", "B", "C" }.Select(f => FileSystem.GetFolderDmx(AccessType.Public, f)));
			FileSystem.ResetPublicFolderDmx("A");
			Assert.Equal(3, FileSystem.GetNextPublicFolderDmx());
			FileSystem.ResetAllPublicFolderDmx();
			Assert.Equal(2, FileSystem.GetNextPublicFolderDmx());

			// File numbers start at 1. With y at 1, x is auto-set to 2 and AutoSetAll gives only z
			// 3. Resetting x makes 2 the lowest free number again.
			FileSystem.SetPublicFileDmx("A", "y.jpg", 1);
			Assert.Equal(2, FileSystem.GetNextPublicFileDmx("A"));
			FileSystem.AutoSetPublicFileDmx("A", "x.jpg");
			FileSystem.AutoSetAllPublicFileDmx("A");
			Assert.Equal(new[] { 2, 1, 3 }, new[] { "x.jpg", "y.jpg", "z.jpg" }.Select(f => FileSystem.GetFileData(AccessType.Public, "A", f).Dmx));
			FileSystem.ResetPublicFileDmx("A", "x.jpg");
			Assert.Equal(2, FileSystem.GetNextPublicFileDmx("A"));
			FileSystem.ResetAllPublicFileDmx("A");
			Assert.All(FileSystem.GetFileDataList(AccessType.Public, "A"), f => Assert.Equal(0, f.Dmx));
			Assert.Contains("folder C 4", Edits());
			Assert.Contains("file A/z.jpg 3", Edits());
		}

		[Fact]
		public void BadNamesNumbersAndMissingContentAreRefused()
		{
			// Each refusal quotes the offending path or value in parentheses, and the checks below
			// confirm that nothing changed.
			Content("A", "f.jpg");
			Content("B");
			Fails(@"Folder already exists. (\PublicFolder\A)", () => FileSystem.TouchPublicFolder("A"));
			Fails("Invalid name. (../Escape)", () => FileSystem.TouchPublicFolder("../Escape"));
			Fails(@"Folder does not exist. (\PublicFolder\Missing)", () => FileSystem.GetFileDataList(AccessType.Public, "Missing"));
			Fails(@"Folder already exists. (\PublicFolder\B)", () => FileSystem.RenamePublicFolder("A", "B"));
			Fails(@"Error renaming file. File does not exist. (\PublicFolder\A\g.jpg)", () => FileSystem.RenamePublicFile("A", "g.jpg", "h.jpg"));
			// Folders accept 2 to 240, so 241 fails; files accept 1 to 255, so 256 fails below.
			Fails("Dmx value invalid, must be 2-240 (241)", () => FileSystem.SetPublicFolderDmx("A", 241));
			FileSystem.SetPublicFolderDmx("A", 5);
			Fails("Dmx value already exists. (5)", () => FileSystem.SetPublicFolderDmx("B", 5));
			Fails("Dmx value invalid, must be 1-255 (256)", () => FileSystem.SetPublicFileDmx("A", "f.jpg", 256));
			Assert.False(Directory.Exists(ServerHost.Root + "/content/Escape"));
			// A refused duplicate leaves B unnumbered.
			Assert.Equal(0, FileSystem.GetFolderDmx(AccessType.Public, "B"));
		}

		[Fact]
		public void AllContentDmxIsWrittenAsXmlAndReadBack()
		{
			Content("A", "x.jpg");
			Content("B");
			FileSystem.SetPublicFolderDmx("A", 3);
			FileSystem.SetPublicFileDmx("A", "x.jpg", 7);
			string xml = FileSystem.GetAllPublicContentDmx();
			// A folder with files nests them as File elements, while a folder without files is a
			// self-closing element with Dmx 0.
			Assert.Contains("<Folder Name=\"A\" Dmx=\"3\"><File Name=\"x.jpg\" Dmx=\"7\" /></Folder>", xml);
			Assert.Contains("<Folder Name=\"B\" Dmx=\"0\" />", xml);

			FileSystem.ResetAllPublicFolderDmx();
			FileSystem.ResetAllPublicFileDmx("A");
			// Reading the XML back restores both numbers after the resets, and the engine's last
			// call is a full refresh.
			FileSystem.SetAllPublicContentDmx(xml);
			Assert.Equal(3, FileSystem.GetFolderDmx(AccessType.Public, "A"));
			Assert.Equal(7, FileSystem.GetFileDmx(AccessType.Public, "A", "x.jpg"));
			Assert.Equal("refresh", Edits().Last());
		}

		[Fact]
		public void ALockedFileIsNamedAndKeepsItsContentFromBeingDeleted()
		{
			string folder = Content("A", "x.jpg");
			// FileShare.None holds the file so that no other open can succeed until the using
			// block ends.
			using (new FileStream(Path.Combine(folder, "x.jpg"), FileMode.Open, FileAccess.Read, FileShare.None))
			{
				// The locked file is named by its path relative to the public folder, and an empty
				// string means nothing is locked.
				Assert.Equal(@"A\x.jpg", FileSystem.IsAnyPublicContentLocked());
				// Delete-all returns the locked file's name and leaves the file in place, as the
				// check after the using block confirms.
				Assert.Equal(@"A\x.jpg", FileSystem.DeleteAllPublicContent());
				Fails(@"Cannot delete folder A because file A\x.jpg is locked", () => FileSystem.DeletePublicFolder("A"));
				Fails(@"Cannot rename file A\x.jpg", () => FileSystem.RenamePublicFile("A", "x.jpg", "y.jpg"));
			}
			Assert.True(File.Exists(Path.Combine(folder, "x.jpg")));
			Assert.Equal("", FileSystem.IsAnyPublicContentLocked());
		}

		[Fact]
		public void ConfigurationIsListedReadAndWrittenToTheFileBesideTheProgram()
		{
			ConfigurationData name = ConfigurationSystem.GetConfigurationDataList().Single(c => c.Path == @"Menu\FixtureName");
			Assert.Equal(new object[] { "DL2 Server 1", "Fixture Name", ip, 1 }, new object[] { name.Value, name.DisplayName, name.IpAddress, name.FixtureId });
			// The display rows are rewritten from the display settings when the class loads.
			Assert.StartsWith("Enumeration,1920x1080", ConfigurationSystem.GetConfigurationData(@"Menu\PrimaryDisplayParameters").ValidationData);
			// The path in lower case is not found, so lookup goes by exact case.
			Fails("Path does not exist.", () => ConfigurationSystem.GetConfigurationData(@"dmx\protocol"));

			ConfigurationSystem.SetConfigurationData(@"DMX\Protocol", "sACN");
			try
			{
				Assert.Equal("sACN", ConfigurationSystem.GetConfigurationData(@"DMX\Protocol").Value);
				// The written value lands in ConfigurationDataSet.xml in the program's base
				// folder, where the Locate helper's trailing wait also guards reads.
				Assert.Contains("<Value>sACN</Value>", File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ConfigurationDataSet.xml")));
			}
			finally
			{
				// Restored in finally so the configuration file keeps Art-Net for later tests.
				ConfigurationSystem.SetConfigurationData(@"DMX\Protocol", "Art-Net");
			}
		}

		/// <summary>
		/// IsStreamOwner is false so that disposing the zip writer completes the archive without
		/// closing the MemoryStream, which is then rewound for reading.
		/// </summary>
		private static MemoryStream Archive(Action<ZipOutputStream> write)
		{
			var archive = new MemoryStream();
			using (var zip = new ZipOutputStream(archive) { IsStreamOwner = false })
				write(zip);
			archive.Position = 0;
			return archive;
		}

		[Fact]
		public void AnArchiveOfThePublicContentReplacesItWithItsDmxNumbers()
		{
			Content("A", "x.jpg");
			FileSystem.SetPublicFolderDmx("A", 4);
			FileSystem.SetPublicFileDmx("A", "x.jpg", 2);
			// The assistant's method is passed as the writer. The archive lists ContentDmx.xml
			// first, then each file under PublicFolder/ with forward slashes.
			MemoryStream archive = Archive(new ContentArchiveAssistant().CreateDL2ContentArchive);
			var names = new List<string>();
			using (var zip = new ZipInputStream(archive) { IsStreamOwner = false })
				for (ZipEntry entry; (entry = zip.GetNextEntry()) != null;)
					names.Add(entry.Name);
			Assert.Equal(new[] { "ContentDmx.xml", "PublicFolder/A/x.jpg" }, names);

			// The archive replaces the whole public tree: Old disappears, and A returns with its
			// content and both DMX numbers.
			FileSystem.DeletePublicFolder("A");
			Content("Old");
			archive.Position = 0;
			new ContentArchiveAssistant().ReplaceAllDL2PublicContent(new ZipInputStream(archive));
			Assert.Equal("A", Assert.Single(FileSystem.GetFolderDataList(AccessType.Public)).Name);
			Assert.Equal("x.jpg", File.ReadAllText(Path.Combine(Public, "A", "x.jpg")));
			Assert.Equal(4, FileSystem.GetFolderDmx(AccessType.Public, "A"));
			Assert.Equal(2, FileSystem.GetFileDmx(AccessType.Public, "A", "x.jpg"));
		}

		[Fact]
		public void AnArchiveIsRefusedOverLockedContentAndEntriesOutsideThePublicFolder()
		{
			string folder = Content("A", "x.jpg");
			// The entry's name climbs two levels out of PublicFolder.
			MemoryStream archive = Archive(zip => { zip.PutNextEntry(new ZipEntry("PublicFolder/../../escape.txt")); zip.WriteByte(1); });
			using (new FileStream(Path.Combine(folder, "x.jpg"), FileMode.Open, FileAccess.Read, FileShare.None))
				Fails(@"A\x.jpg", () => new ContentArchiveAssistant().ReplaceAllDL2PublicContent(new ZipInputStream(archive) { IsStreamOwner = false }));
			Assert.True(File.Exists(Path.Combine(folder, "x.jpg")));
			// Extracting the escaping entry throws an ArgumentException, and no escape.txt appears
			// above the content root.
			Assert.ThrowsAny<ArgumentException>(() => new ContentArchiveAssistant().ExtractDL2ContentArchive(new ZipInputStream(archive)));
			Assert.False(File.Exists(ServerHost.Root + "/escape.txt"));
		}

		/// <summary>
		/// Returns the queued answers in order; Dequeue throws when the queue is empty, so an extra
		/// prompt fails the test.
		/// </summary>
		private class Answers : FileCopy.CancelMessageBoxHandler
		{
			public readonly Queue<DialogResult> Queue = new Queue<DialogResult>();

			public DialogResult ShowDialogBox()
			{
				return Queue.Dequeue();
			}
		}

		[Fact]
		public void FilesAreCopiedWithProgressAndCancelledOnlyWhenTheUserConfirms()
		{
			string source = Path.Combine(ServerHost.Root, "source.bin"), target = Path.Combine(ServerHost.Root, "target.bin");
			// 200000 bytes is reported as 195 kilobytes (200000 / 1024 = 195.3, truncated). The
			// target starts out read-only with other content, yet the copy replaces it.
			File.WriteAllBytes(source, Enumerable.Range(0, 200000).Select(i => (byte)i).ToArray());
			File.WriteAllText(target, "old");
			File.SetAttributes(target, FileAttributes.ReadOnly);
			var answers = new Answers();
			var copy = new FileCopy(answers);
			var progress = new List<CopyFileProgressEventArgs>();
			copy.CopyFileProgress += (s, e) => progress.Add(e);
			// CopyFile returns nonzero on success and 0 when the copy fails or is cancelled.
			Assert.NotEqual(0, copy.CopyFile(source, target));
			Assert.Equal(File.ReadAllBytes(source), File.ReadAllBytes(target));
			Assert.Equal(new object[] { "source.bin", 195L, 0, 100 },
				new object[] { progress.Last().FileName, progress.Last().TotalKilobytes, progress.First().Percent100, progress.Last().Percent100 });

			// The user is asked at each step while cancelling is asked for: "No" goes on, "Yes" stops
			// and removes the copy.
			copy.CopyFileProgress += (s, e) => copy.CancelCopyFile = true;
			answers.Queue.Enqueue(DialogResult.No);
			answers.Queue.Enqueue(DialogResult.Yes);
			// Both queued answers must be consumed, and the cancelled copy must leave no target
			// behind.
			Assert.Equal(0, copy.CopyFile(source, target));
			Assert.Empty(answers.Queue);
			Assert.False(File.Exists(target));
			// A missing source gives 0 rather than an exception.
			Assert.Equal(0, copy.CopyFile(source + ".missing", target));
		}

		[Fact]
		public void TheClockMasterIsTheLowestDiscoveredAddress()
		{
			var clock = new GlobalClockManager();
			try
			{
				// Feeds one discovery message for the address to the manager, then reads back
				// Status and MasterIPAddress from its registry key.
				Func<string, string> discover = address =>
				{
					var message = new DiscoveryAdvertise(new FixtureData()) { Address = IPAddress.Parse(address) };
					clock.DiscoveryReceivedEventHandler(this, new DiscoveryReceivedEventArgs(message));
					string key = GlobalClockManager.DiscoveryRootKey;
					return RegistryTools.GetStringValue(Registry.LocalMachine, key, "Status", "") + " " + RegistryTools.GetStringValue(Registry.LocalMachine, key, "MasterIPAddress", "");
				};
				Assert.Equal("Master " + ip, discover(ip));
				Assert.Equal("Slave 0.0.0.2", discover("0.0.0.2"));
				clock.RemoveFixture(IPAddress.Parse("0.0.0.2"));
				Assert.Equal("Slave 0.0.0.3", discover("0.0.0.3"));
				clock.RemoveAllFixtures();
				Assert.Equal("Master " + ip, discover(ip));
			}
			finally
			{
				// The refresh timer is disposed so it stops after the test, even when an assertion
				// fails.
				clock.gclkRegistryRefreshTimer.Dispose();
			}
		}

		[Fact]
		public void AnUpgradeIsRefusedOutsideItsFolderWithoutItsZipAndWhenItCannotBeDecrypted()
		{
			// The name is checked against the upgrade folder before the file's existence is
			// checked.
			Fails("UpgradeZip must be located in the upgrade folder.", () => Upgrade.StartUpgrade("../content/x.zip"));
			Fails("UpgradeZip not found.", () => Upgrade.StartUpgrade("missing.zip"));
			string zip = Path.Combine(ServerHost.Root, "upgrade", "Upgrade.zip");
			File.WriteAllText(zip, "package");
			// The decryption stand-in refuses, and the package is left as it was.
			Fails("Failed to decrypt upgrade file.", () => Upgrade.StartUpgrade("Upgrade.zip"));
			// The refused package is left unchanged in place.
			Assert.Equal("package", File.ReadAllText(zip));
		}

		[Fact]
		public void ThumbnailsAreMadeOnceAndFollowTheirFileWhenRenamedOrDeleted()
		{
			Content("A", "x.jpg", "broken.jpg");
			// The thumbnail path joins the access type and folder name and appends _.jpg to the
			// file name. The second call returns the same path, and the log shows the engine was
			// asked only once for x.jpg.
			string thumbnail = FileSystem.GetFileThumbnailRelativePath(AccessType.Public, "A", "x.jpg");
			Assert.Equal(@"Thumbnails\PublicFolderA\x.jpg_.jpg", thumbnail);
			Assert.Equal(thumbnail, FileSystem.GetFileThumbnailRelativePath(AccessType.Public, "A", "x.jpg"));
			Assert.True(File.Exists(Thumbs + thumbnail));
			// A failed thumbnail gives a null path.
			Assert.Null(FileSystem.GetFileThumbnailRelativePath(AccessType.Public, "A", "broken.jpg"));
			Assert.Equal(new[] { "thumbnail x.jpg", "thumbnail broken.jpg" }, Edits());

			// Renaming moves the thumbnail to the new name, and deleting the file removes it.
			FileSystem.RenamePublicFile("A", "x.jpg", "y.jpg");
			Assert.False(File.Exists(Thumbs + thumbnail));
			Assert.True(File.Exists(Thumbs + @"Thumbnails\PublicFolderA\y.jpg_.jpg"));
			FileSystem.DeletePublicFile("A", "y.jpg");
			Assert.False(File.Exists(Thumbs + @"Thumbnails\PublicFolderA\y.jpg_.jpg"));
		}
	}
}
