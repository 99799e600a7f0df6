/*
 * Exercises the CD/DVD burner engine and its dialogs against a drive whose written disc ends up as
 * an ISO image file, which the tests read back with DiscUtils' CDReader to check what was burnt.
 * BlankDisc gives each test an engine on the first drive holding a blank, erasable DVD+RW, erasing
 * first if an earlier test left data. MakeFolder writes a small two-level tree to burn. The tests
 * share one drive, so they sit in the Discovery collection, whose tests xUnit never runs in
 * parallel. They rely on the DiscImage file existing after a burn and being gone after an erase.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DiscUtils.Iso9660;
using Valvinix.DL2.Management.Server;
using Valvinix.DL2.Management.Server.Dialog;
using Xunit;

namespace Valvinix.DL2.Tests
{
	/// <summary>
	/// Shares the Discovery collection with ContentJobTests, so none of these tests runs alongside
	/// those.
	/// </summary>
	[Collection("Discovery")]
	public class BurnerTests
	{
		// The drive's disc is this image (tests/Config.xml names its folder).
		private const string DiscImage = "/tmp/dl2-tests-discs/disc.iso";

		/// <summary>
		/// Records every callback the engine makes, so a test can assert on the last percent and
		/// the last status text; remainTime is not kept.
		/// </summary>
		private class Progress : ICDDVDBurnerShowProgress
		{
			public readonly List<int> Percents = new List<int>();
			public readonly List<string> Statuses = new List<string>();

			public void ShowProgress(int percent, int remainTime)
			{
				Percents.Add(percent);
			}

			public void UpdateStatus(string status)
			{
				Statuses.Add(status);
			}
		}

		/// <summary>
		/// Opens the engine as the wizard does, with the first drive and a blank disc.
		/// </summary>
		private static CDDVDBurnerEngine BlankDisc()
		{
			// Index 0 selects the first drive; a disc an earlier test left written is erased with
			// no progress sink, so each test starts from the same blank state.
			var engine = new CDDVDBurnerEngine();
			engine.SelectedDeviceIndexValue = 0;
			if (!engine.CheckDeviceBlank())
			{
				engine.EraseDisc(null);
			}
			// These asserts stop the test early if the drive is not a DVD+RW, or if erasing did
			// not leave it blank, erasable and loaded.
			Assert.Equal("DVD+RW", engine.DeviceType);
			Assert.True(engine.CheckDeviceBlank() && engine.CheckDeviceErasable() && engine.ContainsDisc);
			return engine;
		}

		private static string MakeFolder(string name)
		{
			// Writes folder/a.txt ("first") and folder/sub/b.txt ("second"); creating the sub path
			// also creates the folder, and a rerun overwrites both files.
			string folder = Path.Combine(Path.GetTempPath(), name);
			Directory.CreateDirectory(Path.Combine(folder, "sub"));
			File.WriteAllText(Path.Combine(folder, "a.txt"), "first");
			File.WriteAllText(Path.Combine(folder, "sub", "b.txt"), "second");
			return folder;
		}

		[Fact]
		public void AFolderIsBurntToTheDiscAndAddingItsFileAgainIsRefused()
		{
			string folder = MakeFolder("dl2-tests-burn");
			using (CDDVDBurnerEngine engine = BlankDisc())
			{
				var tree = new TreeView();
				// The folder becomes one root node named after it, whose children are its file and
				// then its subfolder.
				Assert.True(engine.AddFolderToImage(tree, folder));
				Assert.Equal(new[] { "dl2-tests-burn" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
				Assert.Equal(new[] { "a.txt", "sub" }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
				// Adding a.txt a second time is refused with an Error box; MessageBoxes.Answer
				// closes that box and returns its caption, and the tree keeps its single root.
				Assert.Equal(new[] { "Error" }, MessageBoxes.Answer(() => Assert.False(engine.AddFileToImage(tree, Path.Combine(folder, "a.txt")))));
				Assert.Single(tree.Nodes);

				var progress = new Progress();
				// A successful burn must drive the progress sink to 100 percent and end on the
				// status Ready!.
				Assert.True(engine.BurnJolietImage(progress));
				Assert.Equal(100, progress.Percents.Last());
				Assert.Equal("Ready!", progress.Statuses.Last());
				// The disc is ejected after the burn.
				Assert.False(engine.ContainsDisc);
			}
			// The image is read after the engine is disposed, with backslash-separated paths, and
			// each file must hold the text MakeFolder wrote.
			using (FileStream iso = File.OpenRead(DiscImage))
			{
				var disc = new CDReader(iso, true);
				Assert.Equal("first", new StreamReader(disc.OpenFile(@"dl2-tests-burn\a.txt", FileMode.Open)).ReadToEnd());
				Assert.Equal("second", new StreamReader(disc.OpenFile(@"dl2-tests-burn\sub\b.txt", FileMode.Open)).ReadToEnd());
			}
		}

		[Fact]
		public void TheEraseDialogEmptiesABurntDisc()
		{
			using (CDDVDBurnerEngine engine = BlankDisc())
			{
				// Keeping the disc in the drive lets the test see it is no longer blank and then
				// erase it through the dialog.
				engine.EjectAfterBurn = false;
				// Only a.txt is added, without its folder, to a fresh TreeView.
				Assert.True(engine.AddFileToImage(new TreeView(), Path.Combine(MakeFolder("dl2-tests-erase"), "a.txt")));
				// BurnJolietImage accepts null as the progress sink.
				Assert.True(engine.BurnJolietImage(null));
				Assert.False(engine.CheckDeviceBlank());

				using (var dialog = new CDDVDEraseDialog(engine))
				{
					// Each control is set on the thread that shows the dialog, not the erase's own.
					var setters = new List<int>();
					// Each handler records the id of the thread that raised the change, so the
					// last assert can require exactly one id: this test thread's.
					EventHandler changed = (s, e) => setters.Add(Thread.CurrentThread.ManagedThreadId);
					dialog.Controls["eraseOKButton"].EnabledChanged += changed;
					dialog.Controls["eraseCancelButton"].TextChanged += changed;
					dialog.Controls["eraseDialogStatusBar"].TextChanged += changed;
					// Show is not modal, so the test thread keeps running and pumps the dialog's
					// messages itself with DoEvents below.
					dialog.Show();
					((Button)dialog.Controls["eraseOKButton"]).PerformClick();
					// The erase runs on the dialog's own thread, which renames Cancel to Close when done.
					for (int i = 0; i < 500 && dialog.Controls["eraseCancelButton"].Text != "Close"; i++)
					{
						// Up to 500 rounds of 20 ms, about ten seconds, wait for Cancel to read
						// Close; DoEvents lets queued control updates run on this thread
						// meanwhile.
						Application.DoEvents();
						Thread.Sleep(20);
					}
					// These asserts run even if the wait ran out, so a slow erase shows up as a
					// wrong status or progress value.
					Assert.Equal("Ready!", dialog.Controls["eraseDialogStatusBar"].Text);
					Assert.Equal(100, ((ProgressBar)dialog.Controls["eraseDialogProgressBar"]).Value);
					Assert.Equal(new[] { Thread.CurrentThread.ManagedThreadId }, setters.Distinct());
				}
				Assert.True(engine.CheckDeviceBlank());
				// The erase leaves no image file behind.
				Assert.False(File.Exists(DiscImage));
			}
		}

		[Fact]
		public void ABurnTooLargeForTheDiscOrWithNoDiscFailsAndLeavesTheDiscBlank()
		{
			// 5L << 30 is 5 × 2^30 = 5,368,709,120 bytes; SetLength gives the file that length
			// without the test writing any data.
			string large = Path.Combine(Path.GetTempPath(), "dl2-tests-5GB.bin");
			using (FileStream sparse = File.Create(large))
			{
				sparse.SetLength(5L << 30);
			}
			using (CDDVDBurnerEngine engine = BlankDisc())
			{
				Assert.True(engine.AddFileToImage(new TreeView(), large));
				// Adding still succeeds although the image is larger than the disc; the size only
				// stops the burn.
				Assert.True(engine.ImageSize > engine.DeviceSize);
				var progress = new Progress();
				Assert.Equal(new[] { "Error" }, MessageBoxes.Answer(() => Assert.False(engine.BurnJolietImage(progress))));
				// The refused burn reports Burn Failed and leaves the disc blank.
				Assert.Equal("Burn Failed", progress.Statuses.Last());
				Assert.True(engine.CheckDeviceBlank());

				// With the disc ejected, the burn fails with the status Disc not empty!; LoadDisc
				// then loads it again and it must still be blank.
				Assert.True(engine.EjectDisc());
				Assert.Equal(new[] { "Error" }, MessageBoxes.Answer(() => Assert.False(engine.BurnJolietImage(progress))));
				Assert.Equal("Disc not empty!", progress.Statuses.Last());
				Assert.True(engine.LoadDisc());
				Assert.True(engine.CheckDeviceBlank());
			}
			File.Delete(large);
		}

		/// <summary>
		/// The wizard as File › Burn CD/DVD opens it: a folder burnt page by page, then the wizard
		/// opened again from the menu erases the disc.
		/// </summary>
		[Fact]
		public void TheWizardFromTheMenuBurnsAChosenFolderAndOpensAgainToEraseTheDisc()
		{
			// Deleting the image first makes the later read prove that this test's burn wrote it.
			File.Delete(DiscImage);
			string folder = MakeFolder("dl2-tests-burn-wizard");
			// MainForm runs on its own STA thread with a message loop; every step below reaches it
			// through the Ui helpers, which invoke onto that thread or poll it.
			using (UiThread ui = new UiThread(() => new MainForm()))
			{
				// Menu calls the click handler by reflection without waiting, and WaitForForm then
				// polls the open forms until the wizard is visible.
				Ui.Menu(ui.Form, "burnCDDVDMenuItem_Click");
				var wizard = (CDDVDBurnerWizard)Ui.WaitForForm(f => f is CDDVDBurnerWizard, "the burner wizard");
				// The first Next leads to the page whose addDirButton is pressed next.
				Ui.Press(wizard, wizard.Footer2Button);
				// The browser's SelectedPath is set on the wizard's thread before the button opens
				// it; AnswerFileDialog(null) types nothing and accepts, so that path is taken.
				Ui.On(wizard, () => Ui.Field<FolderBrowserDialog>(wizard, "folderBrowserDialog").SelectedPath = folder);
				Ui.Press(wizard, Ui.Field<Button>(wizard, "addDirButton"));
				Ui.AnswerFileDialog(null);
				// The same folder again would put its paths on the disc twice.
				Ui.Press(wizard, Ui.Field<Button>(wizard, "addDirButton"));
				Ui.AnswerFileDialog(null);
				// The second add is refused with this message, and the tree keeps one root node.
				Assert.Equal("Node with this name already exists!", Ui.AnswerMessageBox());
				Assert.Equal(new[] { "dl2-tests-burn-wizard" }, Ui.On(wizard, () => Ui.Field<TreeView>(wizard, "filesTreeView").Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray()));
				Ui.Press(wizard, wizard.Footer2Button);
				// Footer2Button reads Burn on the next page; the burn is over once it reads Finish
				// and is enabled again.
				Ui.WaitUntil(() => Ui.On(wizard, () => wizard.Footer2ButtonText) == "Burn", "the burn page");
				Ui.Press(wizard, wizard.Footer2Button);
				Ui.WaitUntil(() => Ui.On(wizard, () => wizard.Footer2ButtonText == "Finish" && wizard.Footer2Button.Enabled), "the burn");
				// The newest line of the status list must read Ready!.
				Assert.Equal("Ready!", Ui.On(wizard, () => Ui.Field<ListBox>(wizard, "statusListBox").Items.Cast<string>().Last()));
				Ui.Press(wizard, wizard.Footer2Button);
				// IsClosed also treats a hidden form, or one without a handle, as closed.
				Ui.WaitUntil(() => Ui.IsClosed(wizard), "the wizard to close");
				using (FileStream iso = File.OpenRead(DiscImage))
				{
					Assert.Equal("second", new StreamReader(new CDReader(iso, true).OpenFile(@"dl2-tests-burn-wizard\sub\b.txt", FileMode.Open)).ReadToEnd());
				}

				// Opened again once the first has closed; its Erase empties the disc.
				Ui.Menu(ui.Form, "burnCDDVDMenuItem_Click");
				// The first wizard has closed, so the variable is bound to the newly shown one.
				wizard = (CDDVDBurnerWizard)Ui.WaitForForm(f => f is CDDVDBurnerWizard, "the burner wizard again");
				Ui.Press(wizard, Ui.Field<Button>(wizard, "eraseButton"));
				var erase = (CDDVDEraseDialog)Ui.WaitForForm(f => f is CDDVDEraseDialog, "the erase dialog");
				// The erase dialog's Cancel button reads Close once erasing is done; pressing it
				// closes the dialog, and Footer1Button then closes the wizard.
				Ui.Press(erase, Ui.Field<Button>(erase, "eraseOKButton"));
				Button close = Ui.Field<Button>(erase, "eraseCancelButton");
				Ui.WaitUntil(() => Ui.On(erase, () => close.Text) == "Close", "the erase");
				Ui.Press(erase, close);
				Ui.WaitUntil(() => Ui.IsClosed(erase), "the erase dialog to close");
				Ui.Press(wizard, wizard.Footer1Button);
				Ui.WaitUntil(() => Ui.IsClosed(wizard), "the wizard to close");
			}
			// Erasing through the wizard must have removed the image the burn wrote.
			Assert.False(File.Exists(DiscImage));
		}
	}
}
