/*
 * Runs a three-page wizard that deploys a content archive onto one fixture. Page 0 takes an
 * archive path. Entering page 1 starts a background worker, which validates the archive, deletes
 * all public folders through the content service, extracts PublicFolder entries onto the fixture's
 * public folder share, and assigns DMX values from the ContentDmx.xml entry. The worker's
 * completion handler puts its message on the last page and moves there. FixtureData must be set
 * before the form loads, and cancel requests are checked between stages, with each cancel message
 * saying how far the server content was changed.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Valvinix.DL2.Management.Server.Dialog {
	internal class DeployZipContentWizard : BaseWizard {
		/// <summary>
		/// Supplies the fixture name, IP address and public folder share; OnLoad and CreatePage2
		/// read it, so it must be assigned before the form is shown.
		/// </summary>
		private Valvinix.DL2.Management.Services.Client.ContentService.FixtureData fixtureData;

		private BaseWizardPage tabPage1;
		private BaseWizardPage tabPage2;
		private BaseWizardPage tabPage3;
		private System.Windows.Forms.Button zipFileButton;
		private System.Windows.Forms.Label page1Title;
		private System.Windows.Forms.TextBox zipFileTextBox;
		private System.Windows.Forms.Label page2Title;
		private System.Windows.Forms.Label level1ProgressLabel;
		private System.Windows.Forms.ProgressBar level1ProgressBar;
		private System.Windows.Forms.ProgressBar level0ProgressBar;
		private System.Windows.Forms.Label level0ProgressLabel;
		private System.Windows.Forms.Label page3Title;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.ComponentModel.Container components;

		/// <summary>
		/// Copied from the text box when page 1 is entered, so the worker reads a fixed path
		/// instead of the control.
		/// </summary>
		string zipFileName = "";
		/// <summary>
		/// Per-file progress is reported once every this many 1024-byte reads, so roughly every 10
		/// KB with the value 10.
		/// </summary>
		int progressReportingThrottle = 10;

		/// <summary>
		/// The TextChanged hook keeps Next enabled only while the typed path exists, and the
		/// Closing hook turns a close during deployment into a cancel request.
		/// </summary>
		public DeployZipContentWizard() {
			InitializeComponent();

			zipFileTextBox.TextChanged += new System.EventHandler(zipFileTextBox_TextChanged);
			this.Closing+=new System.ComponentModel.CancelEventHandler(DeployZipContentWizard_Closing);

			if( !DesignMode ) {
				Text = Valvinix.DL2.Tools.Config.Instance().GetConfigString("DeployZipContentWizard.Text", "DeployZipContentWizard");
			}

		}

		protected override void Dispose( bool disposing ) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		private void InitializeComponent() {
			this.tabPage1 = new BaseWizardPage();
			this.zipFileButton = new System.Windows.Forms.Button();
			this.page1Title = new System.Windows.Forms.Label();
			this.zipFileTextBox = new System.Windows.Forms.TextBox();
			this.tabPage2 = new BaseWizardPage();
			this.page2Title = new System.Windows.Forms.Label();
			this.level1ProgressLabel = new System.Windows.Forms.Label();
			this.level1ProgressBar = new System.Windows.Forms.ProgressBar();
			this.level0ProgressBar = new System.Windows.Forms.ProgressBar();
			this.level0ProgressLabel = new System.Windows.Forms.Label();
			this.tabPage3 = new BaseWizardPage();
			this.page3Title = new System.Windows.Forms.Label();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabPage3.SuspendLayout();
			// 
			// AddPageToWizard
			// 
			this.AddPageToWizard( tabPage1 );
			this.AddPageToWizard( tabPage2 );
			this.AddPageToWizard( tabPage3 );

			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.zipFileButton);
			this.tabPage1.Controls.Add(this.page1Title);
			this.tabPage1.Controls.Add(this.zipFileTextBox);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(584, 229);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Choose Zip";
			// 
			// zipFileButton
			// 
			this.zipFileButton.Location = new System.Drawing.Point(384, 80);
			this.zipFileButton.Name = "zipFileButton";
			this.zipFileButton.TabIndex = 14;
			this.zipFileButton.Text = "Browse";
			this.zipFileButton.Click += new System.EventHandler(this.zipFileButton_Click);
			// 
			// page1Title
			// 
			this.page1Title.Location = new System.Drawing.Point(16, 16);
			this.page1Title.Name = "page1Title";
			this.page1Title.Size = new System.Drawing.Size(352, 48);
			this.page1Title.TabIndex = 13;
			this.page1Title.Text = "Choose the content archive file ...";
			// 
			// zipFileTextBox
			// 
			this.zipFileTextBox.Location = new System.Drawing.Point(16, 80);
			this.zipFileTextBox.Name = "zipFileTextBox";
			this.zipFileTextBox.Size = new System.Drawing.Size(352, 20);
			this.zipFileTextBox.TabIndex = 12;
			this.zipFileTextBox.Text = "C:\\Content.dlc";
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.page2Title);
			this.tabPage2.Controls.Add(this.level1ProgressLabel);
			this.tabPage2.Controls.Add(this.level1ProgressBar);
			this.tabPage2.Controls.Add(this.level0ProgressBar);
			this.tabPage2.Controls.Add(this.level0ProgressLabel);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(584, 229);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Unzip";
			// 
			// page2Title
			// 
			this.page2Title.Location = new System.Drawing.Point(16, 16);
			this.page2Title.Name = "page2Title";
			this.page2Title.Size = new System.Drawing.Size(360, 24);
			this.page2Title.TabIndex = 23;
			this.page2Title.Text = "Deploying content archive ...";
			// 
			// level1ProgressLabel
			// 
			this.level1ProgressLabel.Location = new System.Drawing.Point(88, 136);
			this.level1ProgressLabel.Name = "level1ProgressLabel";
			this.level1ProgressLabel.Size = new System.Drawing.Size(408, 32);
			this.level1ProgressLabel.TabIndex = 22;
			this.level1ProgressLabel.Text = "level1ProgressLabel";
			// 
			// level1ProgressBar
			// 
			this.level1ProgressBar.Location = new System.Drawing.Point(88, 168);
			this.level1ProgressBar.Name = "level1ProgressBar";
			this.level1ProgressBar.Size = new System.Drawing.Size(408, 16);
			this.level1ProgressBar.TabIndex = 21;
			// 
			// level0ProgressBar
			// 
			this.level0ProgressBar.Location = new System.Drawing.Point(88, 96);
			this.level0ProgressBar.Name = "level0ProgressBar";
			this.level0ProgressBar.Size = new System.Drawing.Size(408, 16);
			this.level0ProgressBar.TabIndex = 20;
			// 
			// level0ProgressLabel
			// 
			this.level0ProgressLabel.Location = new System.Drawing.Point(88, 64);
			this.level0ProgressLabel.Name = "level0ProgressLabel";
			this.level0ProgressLabel.Size = new System.Drawing.Size(408, 32);
			this.level0ProgressLabel.TabIndex = 19;
			this.level0ProgressLabel.Text = "level0ProgressLabel";
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.page3Title);
			this.tabPage3.Location = new System.Drawing.Point(4, 22);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(584, 229);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.Text = "Done";
			// 
			// page3Title
			// 
			this.page3Title.Location = new System.Drawing.Point(16, 16);
			this.page3Title.Name = "page3Title";
			this.page3Title.Size = new System.Drawing.Size(552, 176);
			this.page3Title.TabIndex = 14;
			this.page3Title.Text = "Done";
			// 
			// openFileDialog
			// 
			this.openFileDialog.DefaultExt = "dlc";
			this.openFileDialog.Filter = "Archive (*.dlc)|*.dlc";
			this.openFileDialog.InitialDirectory = "asdf";
			this.openFileDialog.Title = "Choose Archive";
			// 
			// DeployZipContentWizard
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(592, 371);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DeployZipContentWizard";
			this.Text = "";
			Point p = new Point(RightmostScreen().Location.X + 10, 20);
			this.Location = p;
			this.tabPage1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Reads fixtureData.FixtureName, so FixtureData must be set before Show; Back is disabled
		/// because this is the first page.
		/// </summary>
		protected override void OnLoad( EventArgs e ) {
			if( !DesignMode ) {
				CreatePage1();
				CreatePage2();
				BackButtonEnabled = false;
				page1Title.Text = string.Format("Choose the content archive file to deploy on \"{0}\"\nWarning, this will replace all user content on this server.",fixtureData.FixtureName);
			}
			base.OnLoad(e);
		}

		#region Dual-Screen Fix
		/// <summary>
		/// Starts from an empty rectangle at X 0 and keeps the screen whose left edge is furthest
		/// right, e.g. screens at X 0 and X 1920 give the 1920 one; if no screen lies right of 0
		/// the empty rectangle at the origin is returned.
		/// </summary>
		internal static Rectangle RightmostScreen() {
			Rectangle rect = new Rectangle();
			foreach( Screen screen in Screen.AllScreens ) {
				if( screen.Bounds.Location.X > rect.Location.X ) {
					rect = screen.Bounds;
				}
			}
			return rect;
		}
    
		/// <summary>
		/// Setting Location raises this event again, so each correction returns early; the second
		/// pass sees a valid position and reaches base. A window left of the rightmost screen moves
		/// to 10 pixels inside it with Y clamped to 0.
		/// </summary>
		protected override void OnLocationChanged(EventArgs e) {
			Rectangle rightMostScreen = RightmostScreen();
			if( Location.X < rightMostScreen.Location.X ) {
				int y = Location.Y;
				if( y < 0 ) {
					y = 0;
				}
				Location = new Point( rightMostScreen.Location.X + 10, y );
				return;
			}
			if( Location.Y < 0 ) {            
				Location = new Point( Location.X, 0 );
				return;
			}
			base.OnLocationChanged (e);
		}
		#endregion

		/// <summary>
		/// Restores the last used path; assigning Text raises TextChanged, which sets the Next
		/// button state.
		/// </summary>
		private void CreatePage1() {
			zipFileTextBox.Text = MainClass.GetSetting( "CreateZipContentWizardFile", "" );
		}

		private void CreatePage2() {
			level0ProgressBar.Value = 0;
			level0ProgressLabel.Text = "";
			level1ProgressBar.Value = 0;
			level1ProgressLabel.Text = "";
			string title = string.Format("Deploying content archive onto \"{0}\"", fixtureData.FixtureName);
			page2Title.Text = title;
		}

		public Valvinix.DL2.Management.Services.Client.ContentService.FixtureData FixtureData {
			get { return fixtureData;}
			set { fixtureData = value;}
		}

		/// <summary>
		/// Saves the typed path so the next run of the wizard starts with it.
		/// </summary>
		protected override void HandleCancelButton() {
			MainClass.SetSetting( "CreateZipContentWizardFile", zipFileTextBox.Text );
		}

		/// <summary>
		/// Page 0 checks the file again before advancing, because the file can vanish after Next
		/// was enabled. Page 1 does nothing, since the worker's completion moves the wizard on, and
		/// page 2 is the Finish step, which hides the wizard.
		/// </summary>
		protected override void HandleNextButton() {
			MainClass.SetSetting( "CreateZipContentWizardFile", zipFileTextBox.Text );
			if( SelectedPageIndex == 0 ) {
				if( !System.IO.File.Exists(zipFileTextBox.Text) ) {
					MessageBox.Show( "File does not exist" );
					return;
				}
				NextPage();
			} else if( SelectedPageIndex == 1 ) {
			} else if( SelectedPageIndex == 2 ) {
				this.Hide();
			}
		}

		protected override void HandleBackButton() {
			BackPage();
		}

		private void EnableNextButtonIfValidFile() {
			if( System.IO.File.Exists(zipFileTextBox.Text) ) {
				NextButtonEnabled = true;
			} else {
				NextButtonEnabled = false;
			}
		}

		/// <summary>
		/// While the worker runs, the close is refused, Cancel is disabled and a cancel request
		/// plus a level-0 message at 100 percent is sent; the user has to close again once the
		/// worker has finished.
		/// </summary>
		private void DeployZipContentWizard_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
			if( backgroundWorker.IsRunning ) {
				CancelButtonEnabled = false;
				backgroundWorker.CancelAsync();
				backgroundWorker.ReportProgress(0,100,"Canceling, please wait...");
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Button states are reset first and then overridden per page. Entering page 1 snapshots
		/// the path and starts the worker with Next disabled, so the work can't be skipped. Page 2
		/// shows Finish and disables Cancel.
		/// </summary>
		protected override void HandleNewPageSelection() {
			SetNextTextToNext();
			NextButtonEnabled = true;
			CancelButtonEnabled = true;
			if( SelectedPageIndex == 1 ) {
				NextButtonEnabled = false;
				CancelButtonEnabled = true;
				zipFileName = zipFileTextBox.Text;
				backgroundWorker.RunWorkerAsync();
			} else if( SelectedPageIndex == 2 ) {
				SetNextTextToFinish();
				NextButtonEnabled = true;
				CancelButtonEnabled = false;
			}
		}

		/// <summary>
		/// Assigning the same path again raises no TextChanged, so in that case the Next check is
		/// called directly.
		/// </summary>
		private void zipFileButton_Click(object sender, System.EventArgs e) {
			DialogResult r = openFileDialog.ShowDialog( ParentForm );
			if( r == DialogResult.OK ) {
				if( zipFileTextBox.Text == openFileDialog.FileName ) {
					EnableNextButtonIfValidFile();
				}
				zipFileTextBox.Text = openFileDialog.FileName;
			}
		}

		private void zipFileTextBox_TextChanged(object sender, System.EventArgs e) {
			EnableNextButtonIfValidFile();
		}

		/// <summary>
		/// StartWork reports its own failures as completion messages; these handlers only log
		/// anything that still escapes, and the inner one also shows a message box.
		/// </summary>
		protected override void BackgroundWorkerDoWork(object sender, Valvinix.DL2.Management.Tools.Common.DoWorkEventArgs e) {
			try {
				backgroundWorker.ReportProgress(0,0,"Starting");
				backgroundWorker.ReportProgress(1,0,"");
				try {
					StartWork();
				} catch( Exception ex ) {
					Valvinix.DL2.Tools.MemoryLogger.LogWriteException(ex);
					MessageBox.Show( "Error deploying zip content." );
				}
			} catch( Exception ex ) {
				Valvinix.DL2.Tools.MemoryLogger.LogWriteException(ex);
			}
		}

		/// <summary>
		/// Level 0 is the overall stage and level 1 the current step or file; other levels are
		/// ignored. ProgressBar.Value accepts only values within Minimum..Maximum, which is 0..100
		/// here. DoEvents lets the labels repaint.
		/// </summary>
		protected override void BackgroundWorkerProgressChanged(object sender, Valvinix.DL2.Management.Tools.Common.ProgressChangedEventArgs e) {
			if( e.Level == 0 ) {
				level0ProgressBar.Value = e.Percentage;
				level0ProgressLabel.Text = e.Message;
			} else if( e.Level == 1 ) {
				level1ProgressBar.Value = e.Percentage;
				level1ProgressLabel.Text = e.Message;
			}
			Application.DoEvents();
		}

		/// <summary>
		/// Moving to the next page raises HandleNewPageSelection for page 2, which turns Next into
		/// Finish.
		/// </summary>
		protected override void BackgroundWorkerRunWorkerCompleted(object sender, Valvinix.DL2.Management.Tools.Common.RunWorkerCompletedEventArgs e) {
			page3Title.Text = e.CompletionMessage;
			NextPage();
		}

		/// <summary>
		/// Every entry must be exactly ContentDmx.xml or start with PublicFolder or PublicObject; a
		/// single other entry makes the result false, and an archive with no entries passes.
		/// </summary>
		private static bool ValidateContentArchive( ICSharpCode.SharpZipLib.Zip.ZipFile zf ) {
			bool valid = true;
			foreach( ICSharpCode.SharpZipLib.Zip.ZipEntry entry in zf ) {
				if( !entry.Name.Equals("ContentDmx.xml") && !entry.Name.StartsWith("PublicFolder") && !entry.Name.StartsWith("PublicObject")) {
					valid = false;
				}
			}
			return valid;
		}
	
		/// <summary>
		/// Reads the zip stream's current entry to its end in 1 KB chunks and decodes it as UTF-8;
		/// e.g. a 2500-byte entry is read as 1024, 1024, 452, then 0, giving expected 2500.
		/// </summary>
		private static string PerformAutoDmx( ICSharpCode.SharpZipLib.Zip.ZipInputStream zipInStream ) {
			byte[] buffer = new byte[1024];
			int read = zipInStream.Read( buffer, 0, buffer.Length );        
			int expected = read;
			MemoryStream ms = new MemoryStream();
			ms.Write( buffer, 0, read );
			while( read > 0 ) {
				read = zipInStream.Read( buffer, 0, buffer.Length );
				expected += read;
				ms.Write( buffer, 0, read );
			}
			byte[] totalBuffer = new byte[expected];
			ms.Seek(0,SeekOrigin.Begin);
			ms.Read( totalBuffer, 0, totalBuffer.Length );
			string xml = System.Text.Encoding.UTF8.GetString(totalBuffer);
			return xml;
		}

		/// <summary>
		/// The folder gets exactly one trailing separator, so a share ending "\share" does not also
		/// match "\share2\x". GetFullPath resolves ".." segments first, and the comparison ignores
		/// case.
		/// </summary>
		private static bool IsInsideFolder( string folder, string path ) {
			string root = Path.GetFullPath( folder ).TrimEnd( Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar ) + Path.DirectorySeparatorChar;
			string full = Path.GetFullPath( path );
			return full.StartsWith( root, StringComparison.OrdinalIgnoreCase );
		}

		/// <summary>
		/// Sends two reports in order, the overall stage on level 0 and the current step on level
		/// 1.
		/// </summary>
		private void UpdateProgressBar( int nLevel0, string strLevel0, int nLevel1, string strLevel1 ) {
			BackgroundWorker.ReportProgress( 0, nLevel0, strLevel0 );
			BackgroundWorker.ReportProgress( 1, nLevel1, strLevel1 );
		}

		/// <summary>
		/// Connects to the share first; the finally block tears it down on every exit, including
		/// the early return on cancel.
		/// </summary>
		private void StartWork() {
			try {
				Tools.SecureUNCConnection.EstablishConnection( fixtureData.PublicFolderShare );
				UpdateProgressBar( 1, string.Format("Deploying content archive onto \"{0}\"", fixtureData.FixtureName), 0, string.Format("Validating archive...") );
				Valvinix.DL2.Management.Services.Client.ContentService.ContentService cs = Services.GetContentService( fixtureData.IpAddress );
				// This ZipFile is used only for validation and the entry count; extraction goes
				// through a separate ZipInputStream.
				ICSharpCode.SharpZipLib.Zip.ZipFile zf = new ICSharpCode.SharpZipLib.Zip.ZipFile( zipFileName );
				bool validArchive = ValidateContentArchive( zf );
				if( !validArchive ) {
					backgroundWorker.ReportCompletionMessage( string.Format( "Invalid archive file {0}", zipFileName ) );
				} else {
					if( backgroundWorker.CancellationPending ) {
						backgroundWorker.ReportCompletionMessage( string.Format( "Cancelled archive deployment to \"{0}\"\nNo content modifications have been made to this server", fixtureData.FixtureName  ) );
					} else {
						UpdateProgressBar( 2, string.Format( "Deploying content archive onto \"{0}\"", fixtureData.FixtureName ), 0, string.Format( "Deleting user content..." ) );
						// Any locked public file aborts with FileLockedException before anything
						// is deleted.
						string filename = cs.IsAnyPublicContentLocked();
						if( filename.Length > 0 ) {
							throw new Valvinix.DL2.Tools.FileLockedException(filename);
						}
						// An empty string means success; any other text becomes the error shown in
						// the Failed completion message.
						filename = cs.DeleteAllPublicFolders();
						if( filename != "" ) {
							throw new Exception( filename );
						}
						if( backgroundWorker.CancellationPending ) {
							backgroundWorker.ReportCompletionMessage( string.Format( "Cancelled archive deployment to \"{0}\"\nAt this stage of archive deployment all user content has been removed from this server", fixtureData.FixtureName ) );
						} else {
							UpdateProgressBar( 3, string.Format( "Deploying content archive onto \"{0}\"", fixtureData.FixtureName ), 0, string.Format( "Examining archive..." ) );
                
							int currentCount = 0;
							// One entry is excluded for ContentDmx.xml, e.g. 11 entries give 10
							// files expected.
							int expectedCount = (int)zf.Count-1;
							string dmxxml = string.Empty;
							ICSharpCode.SharpZipLib.Zip.ZipEntry ze;
							ICSharpCode.SharpZipLib.Zip.ZipInputStream zipInStream = new ICSharpCode.SharpZipLib.Zip.ZipInputStream( System.IO.File.OpenRead( zipFileName) );
							while( (ze = zipInStream.GetNextEntry()) != null ) {
								// The reported count is one less than the non-XML entries reached,
								// never below 0.
								if( backgroundWorker.CancellationPending ) {
									int c = 0;
									if( currentCount > 0 ) {
										c = currentCount-1;
									}
									backgroundWorker.ReportCompletionMessage( string.Format( "Cancelled archive deployment to \"{0}\"\nAt this stage of archive deployment {1} files out of {2} total have been deployed", fixtureData.FixtureName, c, expectedCount ) );
									return;
								}
								// The DMX XML is held in memory for SetAllPublicContentDmx and is
								// not written to the share.
								if( ze.Name.Equals("ContentDmx.xml") ) {
									dmxxml = PerformAutoDmx( zipInStream );
								} else {
									currentCount++;
									string filename2;
									// Drops the first path segment for display, e.g.
									// "PublicFolder/Songs/a.wav" shows as "Songs/a.wav".
									if( ze.Name.IndexOf("/") != -1 ) {
										filename2 = ze.Name.Substring(ze.Name.IndexOf("/") + 1);
									} else {
										filename2 = ze.Name;
									}
									// E.g. entry 3 of 10 expected gives 30.
									int percentage = (int)(100*((float)currentCount/(float)expectedCount));
									UpdateProgressBar( percentage, string.Format("Extracting - {0}% - ({1}/{2})", percentage, currentCount, expectedCount) ,0, string.Format("{0} - {1}% - ({2}/{3})", filename2, "0", 0, 0));
									if( ze.Name.StartsWith("PublicFolder") ) {
										// The folder is the text up to the next slash and the file
										// is the rest, e.g. "PublicFolder/Songs/sub/a.wav" gives
										// "Songs" and "sub/a.wav". Names that don't match give
										// empty strings, and entries outside PublicFolder are only
										// counted.
										System.Text.RegularExpressions.Regex filenameRegex = new System.Text.RegularExpressions.Regex( @"PublicFolder/(?<folder>.*?)/(?<file>.*)" );
										string baseFolder = Valvinix.DL2.Tools.RegexTools.GetGroupItem(ze.Name, filenameRegex, "folder","");
										string baseFilename = Valvinix.DL2.Tools.RegexTools.GetGroupItem(ze.Name, filenameRegex, "file","");
										string pathFile = string.Format("\\\\{0}\\{1}\\{2}", fixtureData.PublicFolderShare, baseFolder, baseFilename );
										string publicFolder = string.Format("{0}\\{1}", fixtureData.PublicFolderShare, baseFolder );
										// Rejects entries whose folder or file part resolves
										// outside the share, e.g. "PublicFolder/../x/y"; the
										// exception ends deployment with files already written
										// left in place.
										if( !IsInsideFolder( string.Format("\\\\{0}", fixtureData.PublicFolderShare), pathFile ) || !IsInsideFolder( fixtureData.PublicFolderShare, publicFolder ) ) {
											throw new Exception( string.Format( "Invalid archive entry {0}", ze.Name ) );
										}
										if( !System.IO.Directory.Exists(publicFolder)) {
											System.IO.Directory.CreateDirectory(publicFolder);
										}
										// Directory entries such as "PublicFolder/Songs/" have an
										// empty file part and only create the folder.
										if( baseFolder.Length > 0 && baseFilename.Length > 0 ) {
											// READ FROM ZIP INTO NEW FILE
											byte[] buffer = new byte[1024];
											int read = zipInStream.Read( buffer, 0, buffer.Length );        
											int expected = read;
											// CreateNew throws if the file already exists, so a
											// second entry with the same path fails the
											// deployment.
											FileStream fs = new FileStream( pathFile, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.Read );
											fs.Write( buffer, 0, read );
											int counter = 0;
											while( read > 0 ) {
												counter++;
												read = zipInStream.Read( buffer, 0, buffer.Length );
												expected += read;
												fs.Write( buffer, 0, read );
												if( ( counter % progressReportingThrottle ) == 0 ) {
													// E.g. 10240 bytes written of a 20480-byte entry
													// gives 50.
													int percent2 = (int)((float)expected*100/(float)ze.Size );
													BackgroundWorker.ReportProgress( 1, percent2, string.Format( "{0} {1}% - ({2}/{3} KB)", filename2, percent2, String.Format("{0:N0}", expected/1024), String.Format("{0:N0}", (ze.Size/1024) )));
												}
											}
											fs.Close();
										}
									}
								}				
							}
							zipInStream.Close();

							if( backgroundWorker.CancellationPending ) {
								backgroundWorker.ReportCompletionMessage( string.Format( "Cancelled archive deployment to \"{0}\"\nAt this stage of archive deployment all content has been copied, but the dmx values have not been set", fixtureData.FixtureName ) );
							} else {
								UpdateProgressBar( 98, string.Format( "Deploying content archive onto \"{0}\"", fixtureData.FixtureName ), 35, string.Format( "Assigning DMX values..." ) );								
								// The timeout is scaled by the counted entries, e.g. 10 gives
								// 80000, and the old value is restored afterwards.
								int oldTimeout = cs.Timeout;
								cs.Timeout = currentCount*8000;
								// dmxxml stays empty when the archive has no ContentDmx.xml entry.
								cs.SetAllPublicContentDmx( dmxxml );
								cs.Timeout = oldTimeout;
								backgroundWorker.ReportCompletionMessage( string.Format( "Successfully deployed archive file {0} to \"{1}\"", zipFileName, fixtureData.FixtureName ) );
							}
						}
					}
				}
			} catch( Valvinix.DL2.Tools.FileLockedException ex ) {
				// A locked file is logged as info instead of as an exception, and the completion
				// message names it.
				string filename = string.Format( "Deploy operation interruped by locked file: {0}\nPlease make sure this file is not in use", ex.FileName );
				Valvinix.DL2.Tools.MemoryLogger.LogWriteInfo( filename );
				backgroundWorker.ReportCompletionMessage( string.Format( "Failed to deploy archive file {0} to \"{1}\" \n{2}", zipFileName, fixtureData.FixtureName, filename ) );
			} catch( Exception ex ) {
				Valvinix.DL2.Tools.MemoryLogger.LogWriteException( ex );
				backgroundWorker.ReportCompletionMessage( string.Format( "Failed to deploy archive file {0} to \"{1}\" \n Error: {2}", zipFileName, fixtureData.FixtureName, ex.Message ) );
			} finally {
				Tools.SecureUNCConnection.TearDownConnection( fixtureData.PublicFolderShare );
			}
		}
	}
}
