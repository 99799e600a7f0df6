/*
 * Drives the program's folder and file jobs through its own proxies and list controls against the
 * server StandInFixture provides at StandInFixture.Address, then checks the results through the
 * server and in its public folder on disk. Folder and File look an item up again by name on every
 * call, so each job acts on, and each assert reads, what the server holds at that moment.
 * ShowFileList and the drop test host a list control in a bare form on a UiThread and bind it in
 * the Shown handler, once the form has a window. Some tests copy files into Loops and Stills and
 * leave some there, so later tests see those folders as these leave them.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using Valvinix.DL2.Management.Server;
using Valvinix.DL2.Management.Server.Control;
using Valvinix.DL2.Management.Server.Dialog;
using Valvinix.DL2.Management.Server.Utility;
using Valvinix.DL2.Management.Services.Client.ContentService;
using Xunit;

namespace Valvinix.DL2.Tests
{
	/// <summary>
	/// The content jobs through the program's own controls and proxies, against the fixture
	/// stand-in.
	/// </summary>
	[Collection("Discovery")]
	public class ContentJobTests : IClassFixture<StandInFixture>
	{
		/// <summary>
		/// Every proxy call and service lookup uses this address as the server.
		/// </summary>
		private const string Server = StandInFixture.Address;
		private readonly StandInFixture server;
		/// <summary>
		/// xUnit builds the test class once per test, so each test gets its own pair of proxies.
		/// </summary>
		private readonly RemoteFolderProxy folders = new RemoteFolderProxy();
		private readonly RemoteMediaFileProxy files = new RemoteMediaFileProxy();

		public ContentJobTests(StandInFixture server)
		{
			this.server = server;
		}

		private FolderData Folder(string name)
		{
			// Lists the root of the public area and returns the folder with that name, or null
			// when there is none; SingleOrDefault throws if two share the name.
			return folders.GetItemListInFolder(Server, AccessType.Public, "").Cast<FolderData>().SingleOrDefault(f => f.Name == name);
		}

		private FileData File(string folder, string name)
		{
			// Lists the public files of the named folder the same way and returns the one with
			// that name, or null.
			return files.GetItemListInFolder(Server, AccessType.Public, folder).Cast<FileData>().SingleOrDefault(f => f.Name == name);
		}

		/// <summary>
		/// The file list of a folder as the program shows it: the control that a folder's node
		/// activates, on a window of its own.
		/// </summary>
		private static UiThread ShowFileList(string folder)
		{
			// The fixture and folder data are fetched on the test thread before the form exists,
			// so the UI thread only builds and binds the controls.
			FixtureData fixture = Services.GetContentService(Server).GetFixtureData();
			FolderData folderData = Services.GetContentService(Server).GetPublicFolderData(folder);
			FileListViewControl list = null;
			UiThread ui = new UiThread(() =>
			{
				Form form = new Form();
				list = new FileListViewControl();
				list.Dock = DockStyle.Fill;
				form.Controls.Add(list);
				// The control is bound only once the form is shown, when its window exists.
				form.Shown += (s, e) => list.SetAsActiveControl(fixture, folderData, AccessType.Public);
				return form;
			});
			// Polls the single ListView under the form up to 100 times, 100 ms apart, about ten
			// seconds, reading its row count on the UI thread through Call; if it stays empty the
			// loop just ends and the caller's asserts fail.
			for (int i = 0; i < 100 && ui.Call(() => UiThread.AllControls(ui.Form).OfType<ListView>().Single().Items.Count) == 0; i++)
				System.Threading.Thread.Sleep(100);
			return ui;
		}

		[Fact]
		public void FoldersAndTheFilesOfAFolderAreListedWithTheirValues()
		{
			// The public root must hold exactly Clips, Loops and Stills, sorted here so the
			// listing order does not matter; the private root only needs to be non-empty.
			Assert.Equal(new[] { "Clips", "Loops", "Stills" }, folders.GetItemListInFolder(Server, AccessType.Public, "").Select(f => f.Name).OrderBy(n => n).ToArray());
			Assert.NotEmpty(folders.GetItemListInFolder(Server, AccessType.Private, ""));
			using (UiThread ui = ShowFileList("Clips"))
			{
				ListView list = UiThread.AllControls(ui.Form).OfType<ListView>().Single();
				// Reads the texts of the testsrc.mpg row on the UI thread, in column order.
				string[] row = ui.Call(() => list.Items.Cast<ListViewItem>().Single(i => i.Text == "testsrc.mpg").SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray());
				FileData testsrc = File("Clips", "testsrc.mpg");
				// Name, type, DMX, size, width, height, frames, rate, length, sound, date.
				Assert.Equal(new[] { "testsrc.mpg", "mpg", testsrc.Dmx.ToString(), testsrc.Size / 1024 + " KB", "320", "240" }, row.Take(6).ToArray());
				Assert.Equal(testsrc.Date.ToString(), row[10]);
			}
		}

		[Fact]
		public void PublicFoldersAreCreatedRenamedNumberedAndDeleted()
		{
			// Each step looks the folder up again, so the job receives current data and the assert
			// reads what the server now stores.
			folders.CreateNewItem(Server, "Shows");
			folders.RenameItem(Folder("Shows"), "Show Files");
			// Renaming through the proxy renames the directory under the fixture's PublicFolder.
			Assert.True(Directory.Exists(Path.Combine(server.PublicFolder, "Show Files")));
			folders.ChangeItemDmx(Folder("Show Files"), 10);
			Assert.Equal(10, Folder("Show Files").Dmx);
			folders.ResetDmxForItem(Folder("Show Files"));
			Assert.Equal(0, Folder("Show Files").Dmx);
			folders.AutoSetDmxForItem(Folder("Show Files"));
			// AutoSet must give a nonzero number; the exact value is not checked.
			Assert.NotEqual(0, Folder("Show Files").Dmx);
			folders.ResetDmxForFolder(Server, "");
			Assert.All(folders.GetItemListInFolder(Server, AccessType.Public, ""), f => Assert.Equal(0, f.Dmx));
			folders.AutoSetDmxForFolder(Server, "");
			int[] numbers = folders.GetItemListInFolder(Server, AccessType.Public, "").Select(f => f.Dmx).ToArray();
			// After AutoSet on the whole root, every folder must hold a nonzero number no other
			// folder shares: the count of distinct nonzero numbers equals the folder count, as
			// with three folders numbered 1, 2 and 3.
			Assert.Equal(numbers.Length, numbers.Where(n => n != 0).Distinct().Count());
			folders.DeleteItem(Folder("Show Files"));
			Assert.False(Directory.Exists(Path.Combine(server.PublicFolder, "Show Files")));

			// The server refuses a name that is taken and a number out of range.
			Assert.Throws<ApplicationException>(() => folders.RenameItem(Folder("Clips"), "Loops"));
			// The number 300 is refused with a SoapException whose detail states the allowed
			// range, while a taken name raises ApplicationException.
			Assert.Contains("2-240", Assert.Throws<SoapException>(() => folders.ChangeItemDmx(Folder("Clips"), 300)).Detail.InnerText);
		}

		[Fact]
		public void FilesAreRenamedNumberedThumbnailedCheckedAndDeleted()
		{
			// Copies the test clip into Loops as spare.mpg, overwriting a copy an earlier run may
			// have left.
			System.IO.File.Copy(Path.Combine(server.PublicFolder, "Clips/testsrc.mpg"), Path.Combine(server.PublicFolder, "Loops/spare.mpg"), true);
			files.RenameItem(File("Loops", "spare.mpg"), "renamed.mpg");
			files.ChangeItemDmx(File("Loops", "renamed.mpg"), 7);
			Assert.Equal(7, File("Loops", "renamed.mpg").Dmx);
			files.ResetDmxForItem(File("Loops", "renamed.mpg"));
			Assert.Equal(0, File("Loops", "renamed.mpg").Dmx);
			files.AutoSetDmxForItem(File("Loops", "renamed.mpg"));
			Assert.NotEqual(0, File("Loops", "renamed.mpg").Dmx);

			// A 100 by 100 thumbnail is asked for; the returned path is relative to the server and
			// uses backslashes.
			string thumbnail = files.GetThumbnailPathForItem(File("Loops", "renamed.mpg"), AccessType.Public, 100, 100);
			// The share \\<server>\Thumbnails is the folder /<server>/Thumbnails.
			Assert.True(System.IO.File.Exists(("/" + Server + "/" + thumbnail).Replace('\\', '/')), thumbnail);
			// The copied clip must have no issues on the server.
			Assert.Empty(Services.GetContentService(Server).GetPublicFileIssues("Loops", "renamed.mpg"));

			files.DeleteItem(File("Loops", "renamed.mpg"));
			Assert.Null(File("Loops", "renamed.mpg"));
			// A file number of 999 is refused with a range text of its own, unlike the folder
			// range checked above.
			Assert.Contains("must be 1-255", Assert.Throws<SoapException>(() => files.ChangeItemDmx(File("Loops", "rgbtest.mpg"), 999)).Detail.InnerText);
		}

		[Fact]
		public void AutoSetOnSeveralFilesTellsWhenOneOfThemFails()
		{
			foreach (string name in new[] { "first.mpg", "second.mpg" })
				System.IO.File.Copy(Path.Combine(server.PublicFolder, "Clips/testsrc.mpg"), Path.Combine(server.PublicFolder, "Loops", name), true);
			// The stand-in may refuse a listing while it still files away new or deleted files.
			Ui.WaitUntil(() =>
			{
				try
				{
					return File("Loops", "second.mpg") != null;
				}
				catch (SoapException)
				{
					return false;
				}
			}, "the server to list the new files");
			using (UiThread ui = ShowFileList("Loops"))
			{
				ListView list = UiThread.AllControls(ui.Form).OfType<ListView>().Single();
				// The Count predicate sets Selected on every row as it goes, true only for the two
				// copies, and counts those, so one pass both selects them and checks there are
				// exactly two.
				Assert.Equal(2, ui.Call(() => list.Items.Cast<ListViewItem>().Count(i => i.Selected = i.Text == "first.mpg" || i.Text == "second.mpg")));
				// A file that another user has deleted meanwhile.
				System.IO.File.Delete(Path.Combine(server.PublicFolder, "Loops/second.mpg"));
				// list.Parent.Parent is the control whose type or base types declare the handler;
				// Menu calls it on the UI thread without waiting, so the error box can be answered
				// here.
				Ui.Menu(list.Parent.Parent, "autoSetDmxMenuItem_Click");
				string text = Ui.AnswerMessageBox();
				// The box text must start with the failure and say that a file does not exist.
				Assert.StartsWith("AutoSet failed", text);
				Assert.Contains("does not exist", text);
			}
			// The remaining copy is removed so Loops holds what it held before the test.
			System.IO.File.Delete(Path.Combine(server.PublicFolder, "Loops/first.mpg"));
		}

		[Fact]
		public void UploadedFilesLandInTheFolderShareAndAnAudioOnlyOneHasAnIssue()
		{
			// The local folder gets intro.mp4, copied from Clips, and a half-second sine-only clip
			// made by ffmpeg through ToolsTests.MakeClip.
			string local = Path.Combine(Path.GetTempPath(), "dl2-tests-upload");
			Directory.CreateDirectory(local);
			System.IO.File.Copy(Path.Combine(server.PublicFolder, "Clips/smptebars.mp4"), Path.Combine(local, "intro.mp4"), true);
			ToolsTests.MakeClip("dl2-tests-upload/sound.mp4", "-f lavfi -i sine=duration=0.5");
			// The dialog closes itself when the copy is done.
			new UiThread(() =>
			{
				CopyFilesProgressDialog dialog = new CopyFilesProgressDialog();
				// The dialog is built on its UI thread and given the Stills share path and every
				// file of the local folder; WaitUntilClosed then waits up to a minute for it to
				// close itself.
				dialog.SetDestinationFolderAndFileListToCopy(Folder("Stills").SharePath, Directory.GetFiles(local), false);
				return dialog;
			}).WaitUntilClosed();
			// Stills must then hold both uploads beside its own testcard.png.
			Assert.Equal(new[] { "intro.mp4", "sound.mp4", "testcard.png" }, Directory.GetFiles(Path.Combine(server.PublicFolder, "Stills")).Select(Path.GetFileName).OrderBy(n => n).ToArray());
			// The server analyses new files as it lists them.
			Assert.Equal(2, files.GetItemListInFolder(Server, AccessType.Public, "Stills").Cast<FileData>().Count(f => f.Name.EndsWith(".mp4")));
			// The sound-only clip must carry exactly one issue, with the text an audio-only file
			// gets.
			Assert.Equal(new[] { "Audio only files not supported" }, Services.GetContentService(Server).GetPublicFileIssues("Stills", "sound.mp4").Select(i => i.Message));
		}
	
		[Fact]
		public void ASelectedFileOfANumberedFolderBecomesTheTestVideo()
		{
			using (UiThread ui = ShowFileList("Clips"))
			{
				FileData smptebars = File("Clips", "smptebars.mp4");
				ListView list = UiThread.AllControls(ui.Form).OfType<ListView>().Single();
				// The ListView sits two levels under the list control, whose private handlers are
				// invoked by reflection below.
				FileSystemItemListViewControl control = (FileSystemItemListViewControl)list.Parent.Parent;
				BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
				string[] captions = ui.Call(() =>
				{
					list.Items.Cast<ListViewItem>().Single(i => i.Text == "smptebars.mp4").Selected = true;
					// A left click at 0,0 is passed to the mouse-down handler as a user's click
					// would be, after the row is selected and before the menu handler runs.
					typeof(FileSystemItemListViewControl).GetMethod("listView_MouseDown", flags).Invoke(control, new object[] { list, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
					// setTestVideoMenuItem_Click is declared on
					// RemoteFileSystemItemListViewControl and is called with the test class as
					// sender; every box it shows is answered with OK and its caption is returned.
					return MessageBoxes.Answer(() => typeof(RemoteFileSystemItemListViewControl).GetMethod("setTestVideoMenuItem_Click", flags).Invoke(control, new object[] { this, EventArgs.Empty }), DialogResult.OK).ToArray();
				});
				Assert.Equal(new[] { "Set Test Video" }, captions);
				var configuration = Services.GetConfigurationService(Server);
				// The server's menu settings must then name the clip's folder number and file
				// number as the self-test video and switch it On.
				Assert.Equal(smptebars.FolderDmx.ToString(), configuration.GetConfigurationData(@"Menu\SelfTestVideoFolder").Value);
				Assert.Equal(smptebars.Dmx.ToString(), configuration.GetConfigurationData(@"Menu\SelfTestVideoFile").Value);
				Assert.Equal("On", configuration.GetConfigurationData(@"Menu\SelfTestVideo").Value);
			}
		}

		/// <summary>
		/// Exposes the control's protected filter and copy steps so a test can call them directly.
		/// </summary>
		private class FileList : FileListViewControl
		{
			public string[] Filter(string[] fileList)
			{
				return FilterOutInvalidFiles(fileList);
			}

			public void Copy(string[] fileList, string destinationFolder)
			{
				CopyFileList(fileList, destinationFolder);
			}
		}

		[Fact]
		public void OnlyMediaFilesAreTakenAndAFolderHoldsAtMost255()
		{
			string local = Path.Combine(Path.GetTempPath(), "dl2-tests-drop");
			Directory.CreateDirectory(Path.Combine(local, "folder"));
			System.IO.File.WriteAllText(Path.Combine(local, "notes.txt"), "");
			string movie = Path.Combine(local, "movie.mpg");
			System.IO.File.Copy(Path.Combine(server.PublicFolder, "Clips/testsrc.mpg"), movie, true);
			FixtureData fixture = Services.GetContentService(Server).GetFixtureData();
			FolderData stills = Folder("Stills");
			FileList list = null;
			using (UiThread ui = new UiThread(() =>
			{
				Form form = new Form();
				list = new FileList();
				form.Controls.Add(list);
				form.Shown += (s, e) => list.SetAsActiveControl(fixture, stills, AccessType.Public);
				return form;
			}))
			{
				string[] kept = null;
				// Filter runs on the UI thread under MessageBoxes.Answer; the folder, the missing
				// file and the .txt file each raise one box, in input order, and only the .mpg
				// path is kept.
				string[] captions = ui.Call(() => MessageBoxes.Answer(() => kept = list.Filter(new[] { Path.Combine(local, "folder"), Path.Combine(local, "gone.mpg"), Path.Combine(local, "notes.txt"), movie })).ToArray());
				Assert.Equal(new[] { movie }, kept);
				Assert.Equal(new[] { "Error, no folders allowed.", "Error, file not found.", "Error" }, captions);
				// A QuickTime movie is a media file too.
				string mov = Path.Combine(local, "movie.mov");
				System.IO.File.Copy(movie, mov, true);
				// A .mov file passes without any box.
				Assert.Empty(ui.Call(() => MessageBoxes.Answer(() => kept = list.Filter(new[] { mov })).ToArray()));
				Assert.Equal(new[] { mov }, kept);

				// The folder's files and the new ones may not pass 255 (here the folder's own are not
				// counted: the share's path is a Windows one).
				captions = ui.Call(() => MessageBoxes.Answer(() => list.Copy(Enumerable.Repeat(movie, 256).ToArray(), stills.SharePath)).ToArray());
				Assert.Equal(new[] { "Too Many Files" }, captions);
			}
		}

		[Fact]
		public void TheLocalDiskListsFoldersThenFiles()
		{
			string root = Path.Combine(Path.GetTempPath(), "dl2-tests-local");
			// The root is recreated empty so the listings hold only what this test makes.
			if (Directory.Exists(root))
				Directory.Delete(root, true);
			Directory.CreateDirectory(Path.Combine(root, "Media/Deep"));
			System.IO.File.WriteAllText(Path.Combine(root, "Media/a.mpg"), "a");
			// GetFolderList returns full paths of direct subfolders only, so Media/Deep is not
			// listed.
			Assert.Equal(new[] { Path.Combine(root, "Media") }, LocalFileSystemProxy.GetFolderList(root));
			Assert.True(LocalFileSystemProxy.DoesPathContainSubfolders(Path.Combine(root, "Media")));
			// The trailing slash is dropped when the node name is taken.
			Assert.Equal("Media", LocalFileSystemProxy.GetNodeNameForPath(Path.Combine(root, "Media") + "/"));
			LocalFileSystemProxy proxy = new LocalFileSystemProxy();
			// Folders come before files: Deep, then a.mpg.
			Assert.Equal(new[] { "Deep", "a.mpg" }, proxy.GetItemListInFolder(Server, AccessType.Public, Path.Combine(root, "Media")).Select(e => e.Name));
			// Index 1 is a.mpg, which is renamed on disk to b.mpg.
			proxy.RenameItem(proxy.GetItemListInFolder(Server, AccessType.Public, Path.Combine(root, "Media"))[1], "b.mpg");
			Assert.True(System.IO.File.Exists(Path.Combine(root, "Media/b.mpg")));
		}
	}
}
