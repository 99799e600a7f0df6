/*
 * A Windows Forms list view that shows the media files of one remote folder, one row per entry,
 * with name, extension, Dmx value, size and date, plus movie width, height, frame count, frame
 * rate, computed length and sound flag for FileData entries. Rows are tinted red when the file has
 * errors and dark goldenrod when it has warnings. SetAsActiveControl stores the fixture, access
 * level and folder, then resets the UI and starts a refresh. One lazily created
 * RemoteMediaFileProxy serves as file system proxy, Dmx setter and thumbnail engine.
 * Double-clicking a file fetches its MPEG issues from the content service and shows them in a
 * dialog.
 */
using System;
using Microsoft.Win32;
using System.Windows.Forms;
using Valvinix.DL2.Management.Services.Client.ContentService;
using System.Drawing;
using Valvinix.DL2.Management.Server.Dialog;
using System.Net;

namespace Valvinix.DL2.Management.Server.Control {
    class FileListViewControl : RemoteFileSystemItemListViewControl {

        /// <summary>
        /// Null until SetAsActiveControl or the FolderData setter runs; IsPublic, IsPrivate,
        /// FileSharePath and TargetFolder dereference it, while CanDrop checks it for null first.
        /// </summary>
        private FolderData folderData;
        private ColumnHeader heightColumnHeader = new ColumnHeader();
        private ColumnHeader widthColumnHeader = new ColumnHeader();
        private ColumnHeader frameCountColumnHeader = new ColumnHeader();
        private ColumnHeader frameRateColumnHeader = new ColumnHeader();
        private ColumnHeader movieLengthColumnHeader = new ColumnHeader();
        private ColumnHeader hasSoundColumnHeader = new ColumnHeader();
        /// <summary>
        /// Shared by the FileSystemProxy, DmxSetter and ThumbnailEngine getters: whichever is read
        /// first creates it, and all three then return that same instance.
        /// </summary>
        private RemoteMediaFileProxy myProxy;

        public FileListViewControl() {
            InitializeComponent();
        }

        /// <summary>
        /// Header captions are set here, but the headers only reach the list through
        /// GetListViewHeaders.
        /// </summary>
        private void InitializeComponent() {

            NameColumnHeader.Width = 200;
            MainMenuItem.Text = "Media Files";

            this.Name = "FileListViewControl";
            this.ListView.DoubleClick += new EventHandler(listView_DoubleClick);

            //
            // heightColumnHeader
            //
            this.heightColumnHeader.Text = "Height";
            this.heightColumnHeader.TextAlign = HorizontalAlignment.Right;
            //
            // widthColumnHeader
            //
            this.widthColumnHeader.Text = "Width";
            this.widthColumnHeader.TextAlign = HorizontalAlignment.Right;
            //
            // frameCountColumnHeader
            //
            this.frameCountColumnHeader.Text = "Frame Count";
            this.frameCountColumnHeader.TextAlign = HorizontalAlignment.Right;
            //
            // frameRateColumnHeader
            //
            this.frameRateColumnHeader.Text = "Frame Rate";
            this.frameRateColumnHeader.TextAlign = HorizontalAlignment.Right;
            //
            // movieLengthColumnHeader
            //
            this.movieLengthColumnHeader.Text = "Movie Length";
            this.movieLengthColumnHeader.TextAlign = HorizontalAlignment.Right;
            //
            // hasSoundColumnHeader
            //
            this.hasSoundColumnHeader.Text = "Has Sound?";
            this.hasSoundColumnHeader.TextAlign = HorizontalAlignment.Right;
        }

        /// <summary>
        /// The order must match the string array built in AddData, because ListViewItem maps array
        /// positions to columns; for example, index 4 is width and receives MovieWidth there.
        /// </summary>
        protected override ColumnHeader[] GetListViewHeaders() {
            return new ColumnHeader[] {
                this.NameColumnHeader,
                this.TypeColumnHeader,
                this.dmxColumnHeader,
                this.SizeColumnHeader,
                this.widthColumnHeader,
                this.heightColumnHeader,
                this.frameCountColumnHeader,
                this.frameRateColumnHeader,
                this.movieLengthColumnHeader,
                this.hasSoundColumnHeader,
                this.DateColumnHeader 
           };
        }

        protected override void AddData(FileSystemContentDataEntry itemData) {

            string myFormattedSize = ListViewContentControl.GetFormattedFileSizeString(itemData.Size);
            // Any size the formatter renders as "0 KB" is shown as "1 KB", so small files do not
            // look empty.
            if (myFormattedSize.Equals("0 KB")) {
                myFormattedSize = "1 KB";
            }

            string myExtension = "";
            // Requiring an index above zero means a name such as ".mpg" gets no extension,
            // "clip.v1.mpg" gets "mpg", and a trailing dot gives an empty extension.
            if (itemData.Name.LastIndexOf(".") > 0) {
                myExtension = itemData.Name.Substring(itemData.Name.LastIndexOf(".") + 1);
            }

            string[] items;
            FileData myMediaFileData = itemData as FileData;
            if (myMediaFileData != null) {

                string hasSound = "no";
                if (myMediaFileData.HasSound) {
                    hasSound = "yes";
                }

                string movieLengthText = GetMovieLengthStringFrameStatistics(myMediaFileData.FrameCount, 
                    myMediaFileData.FrameRate);

                items = new string[] {
                    itemData.Name,
                    myExtension,
                    itemData.Dmx.ToString(),
                    myFormattedSize,
                    string.Format("{0}", myMediaFileData.MovieWidth),
                    string.Format("{0}", myMediaFileData.MovieHeight),
                    string.Format("{0}", myMediaFileData.FrameCount),
                    string.Format("{0}", myMediaFileData.FrameRate),
                    movieLengthText,
                    hasSound,
                    itemData.Date.ToString()
                };

            } else {

                // Entries that are not FileData still get eleven strings, with the six media
                // columns empty, so the date stays in the last column.
                items = new string[] {
                    itemData.Name,
                    myExtension,
                    itemData.Dmx.ToString(),
                    myFormattedSize,
                    String.Empty,
                    String.Empty,
                    String.Empty,
                    String.Empty,
                    String.Empty,
                    String.Empty,
                    itemData.Date.ToString()
                };
            }

            ListViewItem item;
            // Details view uses image index 0; the other views use the file icon.
            if (this.ListView.View == View.Details) {
                item = new ListViewItem(items, 0);
            } else {
                item = new ListViewItem(items, IconImageListControl.FileIcon);
            }
            
            // The double-click handler reads the entry back from Tag and casts it to FileData.
            item.Tag = itemData;

            if (myMediaFileData != null) {

                // Errors take precedence over warnings. UseItemStyleForSubItems must be false, or
                // the per-subitem ForeColor would be ignored.
                if (myMediaFileData.HasErrors) {

                    item.UseItemStyleForSubItems = false;
                    for (int i = 0; i < item.SubItems.Count; i++) {
                        item.SubItems[i].ForeColor = Color.Red;
                    }

                } else if (myMediaFileData.HasWarnings) {

                    item.UseItemStyleForSubItems = false;
                    for (int i = 0; i < item.SubItems.Count; i++) {
                        item.SubItems[i].ForeColor = Color.DarkGoldenrod;
                    }
                }
            }
            this.ListView.Items.Add(item);
            this.ListView.Invalidate(true);
        }

        /// <summary>
        /// Formats as minutes:seconds.hundredths, with hours folded into minutes: 4500 frames at 25
        /// fps gives 180 s and "3:00.00", and 1000 frames at 30 fps gives about 33.333 s and
        /// "0:33.33". Days are not added, and a frame rate of zero or below returns "0".
        /// </summary>
        private string GetMovieLengthStringFrameStatistics(int frameCount, float frameRate) {
            string movieLength = "0";

            if (frameRate > 0) {                
                TimeSpan ts = TimeSpan.FromSeconds(frameCount / frameRate);
                int minutes = ts.Hours * 60 + ts.Minutes;
                // Dividing milliseconds by 10 truncates them to hundredths.
                movieLength = String.Format("{0}:{1:00}.{2:00}", minutes, ts.Seconds, ts.Milliseconds / 10);
            }

            return movieLength;
        }

        /// <summary>
        /// These read the folder's own access type, not the control's AccessType that
        /// SetAsActiveControl sets and the double-click handler uses.
        /// </summary>
        protected override bool IsPublic {
            get {
                return folderData.AccessType == AccessType.Public;
            }
        }

        protected override bool IsPrivate {
            get {
                return folderData.AccessType == AccessType.Private;
            }
        }

        protected override string FileFilterRegularExpression {
            get {
                return FixtureData.MediaFileFilterRegex;
            }
        }

        protected override string FileFilterRegularExpressionDescription {
            get {
                return FixtureData.MediaFileFilterDesc;
            }
        }

        protected override string FileSharePath {
            get {
                return folderData.SharePath;
            }
        }

        protected override string TargetFolder {
            get {
                return this.FolderData.Name;
            }
        }

        /// <summary>
        /// Limit on items per folder, handed to the base class.
        /// </summary>
        protected override int MaximumItemsPerFolder {
            get {
                return 255;
            }
        }

        protected override string LowercaseItemCategoryName {
            get {
                return "file";
            }
        }

        protected override string UppercaseItemCategoryName {
            get {
                return "Files";
            }
        }

        /// <summary>
        /// All three proxy getters repeat the same lazy creation so any one of them can be read
        /// first.
        /// </summary>
        protected override IFileSystemProxy FileSystemProxy {
            get {
                if (this.myProxy == null) {
                    this.myProxy = new RemoteMediaFileProxy();
                }
                return this.myProxy;
            }
        }

        protected override IDmxSetter DmxSetter {
            get {
                if (this.myProxy == null) {
                    this.myProxy = new RemoteMediaFileProxy();
                }
                return this.myProxy;
            }
        }

        protected override IThumbnailEngineProxy ThumbnailEngine {
            get {
                if (this.myProxy == null) {
                    this.myProxy = new RemoteMediaFileProxy();
                }
                return this.myProxy;
            }
        }
        
        public FolderData FolderData {
            get {
                return this.folderData;
            }
            set {
                this.folderData = value;
            }
        }


        /// <summary>
        /// With no folder selected, a drop has no target, so it is refused before the base class
        /// checks the data.
        /// </summary>
        protected override bool CanDrop(IDataObject data) {
            if (this.FolderData == null) {
                return false;
            }
            return base.CanDrop(data);
        }

        #region Public Methods

        /// <summary>
        /// The fields are assigned before ResetUi and StartRefresh so that the refresh already sees
        /// the new fixture, access level and folder.
        /// </summary>
        public void SetAsActiveControl(FixtureData myFixture, FolderData myFolder, AccessType myAccessLevel) {
            this.FixtureData = myFixture;
            this.AccessType = myAccessLevel;
            this.FolderData = myFolder;
            this.ResetUi();
            this.StartRefresh();
            this.BringToFront();
        }

        #endregion

        #region Event Handlers

        private void listView_DoubleClick(object sender, EventArgs e) {

            // Only the first selected item is handled; the loop breaks after it even when its Tag
            // is not FileData.
            foreach (ListViewItem item in this.ListView.Items) {
                if (item.Selected == true) {

                    FileData fileData = item.Tag as FileData;
                    if (fileData != null) {

                        // Stays null when AccessType is neither Private nor Public or the call
                        // throws a WebException, and then no dialog is shown.
                        MpegIssue[] issues = null;
                        // The content service is chosen by the IP address stored on the file
                        // entry, not by the folder.
                        ContentService fileContentService = Services.GetContentService(fileData.IpAddress);
                        try {
                            if (this.AccessType == AccessType.Private) {
                                issues = fileContentService.GetPrivateFileIssues(fileData.Folder, fileData.Name);
                            }
                            if (this.AccessType == AccessType.Public) {
                                issues = fileContentService.GetPublicFileIssues(fileData.Folder, fileData.Name);
                            }

                        } catch (WebException ex) {
                            MessageBox.Show(ex.Message);
                        }

                        // A non-null but empty issue array still opens the dialog.
                        if (issues != null) {
                            MpegIssueDisplayDialog dialog = new MpegIssueDisplayDialog();
                            dialog.SetFileName(fileData.Name);
                            dialog.SetIssuesToDisplay(issues);
                            dialog.ShowDialog(this);
                        }
                    }
                    break;
                }
            }
        }
        #endregion
    }
}
