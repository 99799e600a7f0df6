/*
 * Drives the program's wizards and dialogs end to end against two StandInFixture servers that
 * xUnit starts once for the whole class and stops after its last test. Each test prepares its
 * input (fresh temp folders, hand-built zip archives, files seeded into server B), opens a wizard
 * on its own thread through DialogThread or UiThread, and steps through the pages with the Ui
 * helpers, answering message boxes and file dialogs. It then checks the outcome from outside the
 * program: archive entries against a server's public folder on disk, and DMX text against what the
 * content service reports. Server A is only read, while deploy, clone, delete and upgrade change
 * server B.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using ICSharpCode.SharpZipLib.Zip;
using Valvinix.DL2.Management.Server;
using Valvinix.DL2.Management.Server.Control;
using Valvinix.DL2.Management.Server.Dialog;
using Valvinix.DL2.Management.Services.Client.ContentService;
using Xunit;

namespace Valvinix.DL2.Tests
{
	/// <summary>
	/// The wizards and dialogs through their own code, page by page, against two
	/// fixture stand-ins: A (127.0.0.2, its seeded content is only read) and B (127.0.0.3, which
	/// the jobs change).
	/// </summary>
	[Collection("Discovery")]
	public class WizardTests : IClassFixture<WizardTests.Servers>
	{
		/// <summary>
		/// Shared by every test of the class through IClassFixture. The field initializers start A
		/// and then B, and Dispose stops them in the reverse order.
		/// </summary>
		public sealed class Servers : IDisposable
		{
			public readonly StandInFixture A = new StandInFixture();
			/// <summary>
			/// A second address and folder, so the jobs that change B never touch the content the
			/// tests read from A.
			/// </summary>
			public readonly StandInFixture B = new StandInFixture("127.0.0.3", "/tmp/dl2-tests-fixture-b");

			public void Dispose()
			{
				B.Dispose();
				A.Dispose();
			}
		}

		/// <summary>
		/// xUnit builds the class again for each test, so these records are rebuilt every time
		/// while the servers behind them stay running.
		/// </summary>
		private readonly Servers servers;
		private readonly FixtureData a;
		private readonly FixtureData b;

		public WizardTests(Servers servers)
		{
			this.servers = servers;
			a = Fixture("Server A", servers.A);
			b = Fixture("Server B", servers.B);
		}

		/// <summary>
		/// What discovery hands the program for a server.
		/// </summary>
		private static FixtureData Fixture(string name, StandInFixture server)
		{
			FixtureData fixtureData = new FixtureData();
			fixtureData.FixtureName = name;
			fixtureData.IpAddress = server.ServerAddress;
			fixtureData.Model = "eMotion";
			fixtureData.SoftwareVersion = "1.0.0.0";
			fixtureData.UniqueNumber = "WIZARD" + server.ServerAddress;
			fixtureData.PublicFolderShare = @"\\" + server.ServerAddress + @"\PublicFolder";
			fixtureData.PublicObjectShare = @"\\" + server.ServerAddress + @"\PublicObject";
			return fixtureData;
		}

		private static string NewFolder(string name)
		{
			// Anything left by an earlier run is deleted first, so each test starts with an empty
			// folder.
			string folder = Path.Combine(Path.GetTempPath(), name);
			if (Directory.Exists(folder))
				Directory.Delete(folder, true);
			Directory.CreateDirectory(folder);
			return folder;
		}

		/// <summary>
		/// Relative path ('/') and bytes of every file under a folder.
		/// </summary>
		private static SortedDictionary<string, byte[]> Files(string root)
		{
			// Ordinal order matches the order Entries uses, so the key sequences of a folder and
			// an archive can be compared with Assert.Equal. Substring drops the root and its
			// separator, so /x/PublicFolder/Stills/testcard.png under /x/PublicFolder becomes
			// "Stills/testcard.png".
			var files = new SortedDictionary<string, byte[]>(StringComparer.Ordinal);
			foreach (string file in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
				files.Add(file.Substring(root.Length + 1), File.ReadAllBytes(file));
			return files;
		}

		private static SortedDictionary<string, byte[]> Entries(string archive)
		{
			// Maps each entry name, as stored in the archive, to its decompressed bytes.
			var entries = new SortedDictionary<string, byte[]>(StringComparer.Ordinal);
			using (ZipFile zip = new ZipFile(archive))
			{
				foreach (ZipEntry entry in zip)
				{
					using (var stream = new MemoryStream())
					{
						zip.GetInputStream(entry).CopyTo(stream);
						entries.Add(entry.Name, stream.ToArray());
					}
				}
			}
			return entries;
		}

		private static string MakeArchive(string path, params KeyValuePair<string, byte[]>[] entries)
		{
			// Disposing the zip stream finishes the archive before its path is returned and opened
			// again.
			using (var zip = new ZipOutputStream(File.Create(path)))
			{
				foreach (var entry in entries)
				{
					zip.PutNextEntry(new ZipEntry(entry.Key));
					zip.Write(entry.Value, 0, entry.Value.Length);
				}
			}
			return path;
		}

		private static KeyValuePair<string, byte[]> Entry(string name, byte[] data)
		{
			return new KeyValuePair<string, byte[]>(name, data);
		}

		private static string Dmx(FixtureData server)
		{
			// Parsing and re-serializing without formatting makes whitespace irrelevant. XElement
			// output also drops the XML declaration, which is why the expected DMX strings below
			// have none.
			return XElement.Parse(Services.GetContentService(server.IpAddress).GetAllPublicContentDmx()).ToString(SaveOptions.DisableFormatting);
		}

		private static string Text(byte[] data)
		{
			return System.Text.Encoding.UTF8.GetString(data);
		}

		/// <summary>
		/// A file from A's seeded content, used as the bytes for every seeded file and archive
		/// entry.
		/// </summary>
		private string Still
		{
			get { return Path.Combine(servers.A.PublicFolder, "Stills/testcard.png"); }
		}

		private void Seed(string relativePath)
		{
			// Copying with overwrite lets a test seed the same path again on a later run.
			string file = Path.Combine(servers.B.PublicFolder, relativePath);
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.Copy(Still, file, true);
		}

		/// <summary>
		/// File > Create Local Archive, and File > Exit afterwards: the program still ends once a
		/// wizard's Finish has hidden it.
		/// </summary>
		[Fact]
		public void LocalArchiveFromTheMenuHoldsTheChosenMediaAndObjectsAndTheProgramStillExits()
		{
			string folder = NewFolder("dl2-tests-local-archive");
			File.WriteAllText(Path.Combine(folder, "clip.mpg"), "clip");
			File.WriteAllText(Path.Combine(folder, "cube.obj"), "o cube");
			foreach (string name in new[] { "a.mpg", "b.mpg", "c.mpg", "d.mpg" })
				File.WriteAllText(Path.Combine(folder, name), name);
			string archive = Path.Combine(folder, "local.dlc");
			string folders = Path.Combine(folder, "folders.dlc");
			using (var ui = new UiThread(() => new MainForm()))
			{
				// Menu invokes the handler through BeginInvoke, so the test thread goes on to wait
				// for the wizard to appear.
				Ui.Menu(ui.Form, "createArchiveMenuItem_Click");
				var wizard = (BaseDialog)Ui.WaitForForm(f => f is CreateLocalZipContentWizard, "the wizard");
				// Next with nothing chosen must be refused with a message box, which is answered
				// with OK.
				Ui.Next(wizard);
				Assert.Equal("Please select at least one valid media file or object file.", Ui.AnswerMessageBox());

				Ui.Press(wizard, Ui.Field<Button>(wizard, "addMediaFolderBtn"));
				// The new folder is selected so that the media file added next goes into it.
				Ui.On(wizard, () => { TreeView tree = Ui.Field<TreeView>(wizard, "mediaFilesTreeView"); return tree.SelectedNode = tree.Nodes[0]; });
				Ui.Press(wizard, Ui.Field<Button>(wizard, "addMediaBtn"));
				Ui.AnswerFileDialog(Path.Combine(folder, "clip.mpg"));
				Ui.Press(wizard, Ui.Field<Button>(wizard, "addObjectsBtn"));
				Ui.AnswerFileDialog(Path.Combine(folder, "cube.obj"));
				Ui.Next(wizard);
				// Opens a file dialog, answered with the archive path.
				Ui.Press(wizard, Ui.Field<Button>(wizard, "zipFileButton"));
				Ui.AnswerFileDialog(archive);
				Ui.Next(wizard);
				Ui.WaitForFinish(wizard);
				Assert.Equal("Successfully created the eMotion local content archive " + archive, Ui.Text(wizard, "page3Title"));
				Ui.Next(wizard);
				// Finish hides the wizard, so closing is detected by IsClosed rather than by
				// disposal.
				Ui.WaitUntil(() => Ui.IsClosed(wizard), "the wizard to close");

				// Media added while a file is selected go into that file's folder, and folders
				// renamed alike are archived as one folder.
				Ui.Menu(ui.Form, "createArchiveMenuItem_Click");
				wizard = (BaseDialog)Ui.WaitForForm(f => f is CreateLocalZipContentWizard, "the wizard");
				TreeView media = Ui.Field<TreeView>(wizard, "mediaFilesTreeView");
				Action<Func<TreeNode>, string> add = (select, name) =>
				{
					Ui.On(wizard, () => media.SelectedNode = select());
					Ui.Press(wizard, Ui.Field<Button>(wizard, "addMediaBtn"));
					Ui.AnswerFileDialog(Path.Combine(folder, name));
				};
				for (int i = 0; i < 3; i++)
					Ui.Press(wizard, Ui.Field<Button>(wizard, "addMediaFolderBtn"));
				// The presses are only queued through BeginInvoke, so the nodes are counted until
				// all three folders exist.
				Ui.WaitUntil(() => Ui.On(wizard, () => media.Nodes.Count) == 3, "three folders");
				add(() => media.Nodes[0], "a.mpg");
				add(() => media.Nodes[1], "b.mpg");
				// Nodes[1].Nodes[0] is b.mpg, so c.mpg goes into b.mpg's folder, as the assertion
				// below shows.
				add(() => media.Nodes[1].Nodes[0], "c.mpg");
				add(() => media.Nodes[2], "d.mpg");
				// The third folder takes the first folder's name, so d.mpg ends up next to a.mpg
				// in MyMedia0.
				Ui.On(wizard, () => media.Nodes[2].Text = "MyMedia0");
				Ui.Next(wizard);
				Ui.Press(wizard, Ui.Field<Button>(wizard, "zipFileButton"));
				Ui.AnswerFileDialog(folders);
				Ui.Next(wizard);
				Ui.WaitForFinish(wizard);
				Assert.Equal("Successfully created the eMotion local content archive " + folders, Ui.Text(wizard, "page3Title"));
				Ui.Next(wizard);
				Ui.WaitUntil(() => Ui.IsClosed(wizard), "the wizard to close");

				Ui.Menu(ui.Form, "exitMenuItem_Click");
				// The main window is hidden after each Finish, yet Exit must still dispose it.
				Ui.WaitUntil(() => ui.Form.IsDisposed, "the main window to close");
			}
			// By now the form is disposed, so UiThread.Dispose only joins the thread.
			var entries = Entries(archive);
			Assert.Equal(new[] { "ContentDmx.xml", "PublicFolder/MyMedia0/clip.mpg", "PublicObject/cube.obj" }, entries.Keys);
			Assert.Equal("clip", Text(entries["PublicFolder/MyMedia0/clip.mpg"]));
			// The whole ContentDmx.xml text is compared, declaration included, because it is read
			// straight from the archive rather than re-serialized.
			Assert.Equal("<?xml version=\"1.0\"?><Content><Folder Name=\"MyMedia0\" Dmx=\"2\"><File Name=\"clip.mpg\" Dmx=\"1\" /></Folder><Object Name=\"cube.obj\" Dmx=\"150\" /></Content>",
				Text(entries["ContentDmx.xml"]));
			// Only the names are checked: a.mpg and d.mpg share MyMedia0, while b.mpg and c.mpg
			// share MyMedia1.
			Assert.Equal(new[] { "ContentDmx.xml", "PublicFolder/MyMedia0/a.mpg", "PublicFolder/MyMedia0/d.mpg", "PublicFolder/MyMedia1/b.mpg", "PublicFolder/MyMedia1/c.mpg" }, Entries(folders).Keys);
		}

		[Fact]
		public void ServerArchiveHoldsTheServersPublicFilesAndDmx()
		{
			string archive = Path.Combine(NewFolder("dl2-tests-server-archive"), "a.dlc");
			using (var run = new DialogThread(() => new CreateZipContentWizard { FixtureData = a }))
			{
				// The name box is still empty at this point, so the wizard refuses with the .dlc
				// message.
				run.Next();
				Assert.Equal("Invalid name, archive must have .dlc extension.", Ui.AnswerMessageBox());
				Ui.On(run.Dialog, () => Ui.Field<TextBox>(run.Dialog, "zipFileTextBox").Text = archive);
				run.Next();
				run.WaitForFinish();
				// This title ends with a newline.
				Assert.Equal("Successfully created archive " + archive + " from \"Server A\"\n", run.Text("page3Title"));
				run.Next();
				Assert.True(run.Ended());
			}
			var entries = Entries(archive);
			Assert.Equal(Dmx(a), XElement.Parse(Text(entries["ContentDmx.xml"])).ToString(SaveOptions.DisableFormatting));
			// With the DMX removed, the archive holds only PublicFolder entries. They must match
			// A's files one for one, in ordinal order and byte for byte.
			entries.Remove("ContentDmx.xml");
			var files = Files(servers.A.PublicFolder);
			// Guards against the comparisons passing when both sides are empty.
			Assert.NotEmpty(files);
			Assert.Equal(files.Keys.Select(k => "PublicFolder/" + k), entries.Keys);
			Assert.Equal(files.Values, entries.Values);
		}

		/// <summary>
		/// Runs the deploy wizard against B with the archive path typed in. It returns the last
		/// page's title whether the deploy succeeded or failed, and only after the dialog has
		/// ended.
		/// </summary>
		private string Deploy(string archive)
		{
			using (var run = new DialogThread(() => new DeployZipContentWizard { FixtureData = b }))
			{
				Ui.On(run.Dialog, () => Ui.Field<TextBox>(run.Dialog, "zipFileTextBox").Text = archive);
				run.Next();
				run.WaitForFinish();
				string result = run.Text("page3Title");
				run.Next();
				Assert.True(run.Ended());
				return result;
			}
		}

		[Fact]
		public void DeployReplacesTheServersContentAndSetsItsDmx()
		{
			// Old content is seeded first so the test can show that deploy removes it: only
			// Show/intro.png may remain afterwards.
			Seed("Old/old.png");
			string archive = MakeArchive(Path.Combine(NewFolder("dl2-tests-deploy"), "show.dlc"),
				Entry("ContentDmx.xml", System.Text.Encoding.UTF8.GetBytes("<?xml version=\"1.0\"?><Content><Folder Name=\"Show\" Dmx=\"5\"><File Name=\"intro.png\" Dmx=\"3\" /></Folder></Content>")),
				Entry("PublicFolder/Show/intro.png", File.ReadAllBytes(Still)));

			Assert.Equal("Successfully deployed archive file " + archive + " to \"Server B\"", Deploy(archive));
			Assert.Equal(new[] { "Show/intro.png" }, Files(servers.B.PublicFolder).Keys);
			Assert.Equal("<Content><Folder Name=\"Show\" Dmx=\"5\"><File Name=\"intro.png\" Dmx=\"3\" /></Folder></Content>", Dmx(b));
		}

		/// <summary>
		/// The checks deploy rests on: an archive holds only ContentDmx.xml, PublicFolder and
		/// PublicObject entries, and no content is deleted while a file of the server is locked.
		/// </summary>
		[Fact]
		public void DeployRefusesAnArchiveOfTheWrongStructureAndLockedContent()
		{
			Seed("Kept/kept.png");
			string folder = NewFolder("dl2-tests-deploy-refused");
			// The archive holds neither ContentDmx.xml nor PublicFolder or PublicObject entries,
			// so it must be refused with B's content untouched.
			string wrong = MakeArchive(Path.Combine(folder, "wrong.dlc"), Entry("notes.txt", new byte[] { 1 }));
			Assert.Equal("Invalid archive file " + wrong, Deploy(wrong));
			Assert.Contains("Kept/kept.png", Files(servers.B.PublicFolder).Keys);

			string good = MakeArchive(Path.Combine(folder, "good.dlc"), Entry("PublicFolder/New/new.png", File.ReadAllBytes(Still)));
			string kept = Path.Combine(servers.B.PublicFolder, "Kept/kept.png");
			// An immutable file cannot be opened for writing, even by root: the server finds it locked.
			Process.Start("chattr", "+i " + kept).WaitForExit();
			// The finally block always clears the immutable flag. Without it, the file could no
			// longer be removed, neither by later tests nor by the fixture's rm -rf.
			try
			{
				// The reported path uses the server's backslash separator.
				Assert.Equal("Failed to deploy archive file " + good + " to \"Server B\" \nDeploy operation interruped by locked file: Kept\\kept.png\nPlease make sure this file is not in use", Deploy(good));
			}
			finally
			{
				Process.Start("chattr", "-i " + kept).WaitForExit();
			}
			// The refused deploy neither deleted the kept file nor added the new one.
			var files = Files(servers.B.PublicFolder).Keys;
			Assert.Contains("Kept/kept.png", files);
			Assert.DoesNotContain("New/new.png", files);
		}

		[Fact]
		public void CloneCopiesTheSourcesContentAndDmxOntoTheCheckedServer()
		{
			Seed("Extra/extra.png");
			CloneContentWizard wizard = null;
			// The wizard is captured so its results can be read after the dialog thread has ended.
			// The source A is also in the list handed to the wizard.
			using (var run = new DialogThread(() => wizard = new CloneContentWizard { FixtureDataList = new[] { a, b }, SourceFixtureData = a }))
			{
				ListView list = Ui.Field<ListView>(wizard, "listView");
				// The list offers only B, so the source is left out of its own destinations.
				Assert.Equal(new[] { "Server B" }, Ui.On(wizard, () => list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray()));
				// Next stays disabled until a destination is checked.
				Assert.False(Ui.On(wizard, () => wizard.Footer2Button.Enabled));
				Ui.On(wizard, () => list.Items[0].Checked = true);
				run.Next();
				// Waits until the title is filled in, that is, until it is non-empty and no longer
				// equals the field name.
				Ui.WaitUntil(() => run.Text("page2Title").Length > 0 && run.Text("page2Title") != "page2Title", "the confirmation");
				Assert.Equal("Confirm clone of content on \"Server A\" to \"Server B\".\nWarning, all user content on destination servers will be overwritten.", run.Text("page2Title"));
				run.Next();
				run.WaitForFinish();
				run.Next();
				Assert.True(run.Ended());
			}
			Assert.Equal(CloneContentWizard.OPERATION_RESULT.OP_SUCCESS, wizard.OperationResult);
			Assert.Equal(new[] { b }, wizard.SelectedFixtureDataList);
			var source = Files(servers.A.PublicFolder);
			var destination = Files(servers.B.PublicFolder);
			// B ends up with exactly A's files and bytes, so the seeded Extra file is gone.
			Assert.Equal(source.Keys, destination.Keys);
			Assert.Equal(source.Values, destination.Values);
			Assert.Equal(Dmx(a), Dmx(b));
		}

		[Fact]
		public void DeleteContentEmptiesTheServersPublicFolders()
		{
			Seed("Doomed/doomed.png");
			DeleteAllContentDialog dialog = null;
			using (var run = new DialogThread(() => dialog = new DeleteAllContentDialog { FixtureData = b }))
			{
				// The text sits in a Label inside the ProgressLabel, reached by reflection in two
				// steps.
				Label label = Ui.Field<Label>(Ui.Field<ProgressLabel>(dialog, "progressLabel"), "label");
				Assert.Equal("Delete all content from \"Server B\"?", Ui.On(dialog, () => label.Text));
				run.Next();
				// The deletion finishes later, so the test waits for both the enabled button and
				// the success text.
				Ui.WaitUntil(() => Ui.On(dialog, () => dialog.Footer2Button.Enabled && label.Text.StartsWith("Success")), "the deletion");
				Assert.Equal("Successfully deleted all content from \"Server B\".", Ui.On(dialog, () => label.Text));
				run.Next();
				Assert.True(run.Ended());
			}
			Assert.Equal(DeleteAllContentDialog.OPERATION_RESULT.OP_SUCCESS, dialog.OperationResult);
			// The public folder itself remains, but empty.
			Assert.Empty(Directory.GetFileSystemEntries(servers.B.PublicFolder));
		}

		[Fact]
		public void UpgradeCopiesThePackageAndShowsTheServersAnswer()
		{
			string folder = NewFolder("dl2-tests-upgrade");
			string package = Path.Combine(folder, "upgrade.bdl");
			string other = Path.Combine(folder, "upgrade.zip");
			// The two files hold the same bytes and differ only in extension.
			File.WriteAllText(package, "package");
			File.WriteAllText(other, "package");
			string upgradeRoot = Path.Combine(servers.B.Folder, "D/DigitalLight/UpgradeRoot");
			// An earlier package is placed in the upgrade root, to show it is gone once the new
			// one is copied.
			File.WriteAllText(Path.Combine(upgradeRoot, "old.bdl"), "old");
			// SelectedFixtureDataList makes B the only server ticked when the list first appears.
			using (var run = new DialogThread(() => new UpgradeWizard { SelectedFixtureDataList = new[] { b }, FixtureDataList = new[] { a, b } }))
			{
				BaseDialog wizard = run.Dialog;
				ListView list = Ui.Field<ListView>(wizard, "listView");
				TextBox file = Ui.Field<TextBox>(wizard, "upgradeFileTextBox");
				Func<string[]> ticked = () => Ui.On(wizard, () => list.Items.Cast<ListViewItem>().Where(i => i.Checked).Select(i => i.Text).ToArray());
				Assert.Equal(new[] { "Server B" }, ticked());
				// Not a .bdl package: the eMotion servers are left out, and Next finds none ticked.
				Ui.On(wizard, () => file.Text = other);
				run.Next();
				Ui.WaitUntil(() => Ui.On(wizard, () => list.Items.Count) == 0, "the servers to be left out");
				run.Next();
				Assert.Equal("Must select at least 1 Server to upgrade", Ui.AnswerMessageBox());
				// After footer3Button, the .bdl package is typed in and Next leads to the server
				// list again.
				Ui.Press(wizard, Ui.Field<Button>(wizard, "footer3Button"));
				Ui.On(wizard, () => file.Text = package);
				run.Next();
				Ui.WaitUntil(() => Ui.On(wizard, () => list.Items.Count) == 2, "both servers");
				// The empty choice made on the servers' page is now the selection.
				Assert.Empty(ticked());
				// Index 1 is B, the second server in FixtureDataList.
				Ui.On(wizard, () => list.Items[1].Checked = true);
				Assert.Equal(new[] { "Server B" }, ticked());
				run.Next();
				run.WaitForFinish();
				// The package is plain text, so the server's answer is a decrypt failure, shown on
				// the last page.
				Assert.Equal("Upgrade operation encountered an error while invoking upgrade service \"Server B\".\n\nMessage: Failed to decrypt upgrade file.", run.Text("page4Title"));
				run.Next();
				Assert.True(run.Ended());
			}
			// The package was copied under its own name, and old.bdl no longer exists.
			Assert.Equal(new[] { "upgrade.bdl" }, Directory.GetFiles(upgradeRoot).Select(Path.GetFileName));
			Assert.Equal("package", File.ReadAllText(Path.Combine(upgradeRoot, "upgrade.bdl")));
			// The first call and four retries.
			Assert.Equal(5, File.ReadLines(Path.Combine(servers.B.Folder, "D/DigitalLight/critical.txt")).Count(l => l.Contains("StartUpgrade failed: Failed to decrypt upgrade file.")));
		}

		/// <summary>
		/// Download Log on a server list that shows one server, the file dialog answered with the
		/// target.
		/// </summary>
		private static UiThread DownloadLog(FixtureData server, string target)
		{
			// Hosts a FixtureListViewControl on a bare form with its own message loop. The list
			// shows one server keyed by its UniqueNumber, its row is selected, the menu handler
			// runs, and the save dialog is answered. The caller disposes the returned UiThread
			// after waiting for the result.
			FixtureListViewControl list = null;
			var ui = new UiThread(() =>
			{
				var form = new Form();
				list = new FixtureListViewControl();
				form.Controls.Add(list);
				return form;
			});
			ui.Call(() =>
			{
				list.RefreshFixtureList(new SortedList { { server.UniqueNumber, server } });
				// The assignment yields true, which gives Call a value to return.
				return Ui.Field<ListView>(list, "listView").Items[0].Selected = true;
			});
			Ui.Menu(list, "downloadLogFileMenuItem_Click");
			Ui.AnswerFileDialog(target);
			return ui;
		}

		[Fact]
		public void DownloadLogCopiesTheServersLogToTheChosenFile()
		{
			string target = Path.Combine(NewFolder("dl2-tests-log"), "a.dlf");
			using (var ui = DownloadLog(a, target))
			{
				// The progress dialog closes itself when the copy is done.
				Ui.WaitUntil(() => ui.Call(() => Application.OpenForms.OfType<ProgressDialog>().Count()) == 0 && File.Exists(target), "the download");
			}
			byte[] log = File.ReadAllBytes(Path.Combine(servers.A.Folder, "D/DigitalLight/critical.txt"));
			byte[] copy = File.ReadAllBytes(target);
			Assert.NotEmpty(copy);
			// The copy is compared with the start of the server's log, which the server may have
			// appended to since the copy was made.
			Assert.Equal(log.Take(copy.Length), copy);
		}

		[Fact]
		public void DownloadLogTellsWhenTheServersLogCannotBeCopied()
		{
			string target = Path.Combine(NewFolder("dl2-tests-log-failed"), "gone.dlf");
			FixtureData gone = new FixtureData { FixtureName = "Gone", IpAddress = "127.0.0.9", Model = "eMotion", UniqueNumber = "WIZARDGONE" };
			using (DownloadLog(gone, target))
			{
				// The box is answered inside the using block, before the form is closed.
				Assert.Equal("Log file download failed.", Ui.AnswerMessageBox());
			}
			// A failed download leaves no file at the target.
			Assert.False(File.Exists(target));
		}
	}
}
