/*
 * Confirmation dialog that, on OK, asks the content service at the fixture's IP address to delete
 * all public content and shows the outcome in a progress label. The first OK press disables both
 * footer buttons and starts the base class's background worker. The worker sets operationResult
 * and reports a message, and on completion only OK is re-enabled, so the next OK closes the form.
 * Cancel records OP_CANCEL and closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Valvinix.DL2.Management.Server.Control;
using Valvinix.DL2.Management.Services.Client.ContentService;
using Valvinix.DL2.Management.Services.Client;
using Valvinix.DL2.Management.Tools.Common;

using Valvinix.DL2.Management.Tools;

using Valvinix.DL2.Tools;

namespace Valvinix.DL2.Management.Server.Dialog 
{
	internal class DeleteAllContentDialog : BaseDialog
	{
		/// <summary>
		/// Outcome the caller reads through OperationResult. OP_BEGINNING is the default zero value
		/// and means no deletion has been started.
		/// </summary>
		public enum OPERATION_RESULT
		{
			OP_BEGINNING, 
			OP_SUCCESS,
			OP_CANCEL,
			OP_FAIL
		};

		private FixtureData fixtureData;
		private ProgressLabel progressLabel;

		private OPERATION_RESULT operationResult;
		
		
		public DeleteAllContentDialog()
		{			
			InitializeComponent();

            Footer3ButtonVisible = false;
            Footer4ButtonVisible = false;
            Footer5ButtonVisible = false;
			                    
			Footer1ButtonText = "Cancel";            
            Footer2ButtonText = "OK";

            this.Text = "Delete Content";
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose (disposing);
		}

        /// <summary>
        /// Keeps the screen whose left edge has the greatest X. The starting empty rectangle sits
        /// at X 0, so a screen at X 0 or less is never picked; if there are only such screens, the
        /// result is an empty rectangle at the origin.
        /// </summary>
        internal static System.Drawing.Rectangle RightmostScreen()
        {
            System.Drawing.Rectangle bounds = new System.Drawing.Rectangle();
            foreach (System.Windows.Forms.Screen screen in System.Windows.Forms.Screen.AllScreens)
            {
                if (screen.Bounds.Location.X > bounds.Location.X)
                {
                    bounds = screen.Bounds;
                }
            }
            return bounds;
        }

        /// <summary>
        /// A form left of the rightmost screen is moved 10 pixels inside that screen's left edge,
        /// with a negative Y clamped to 0; with the rightmost screen at X 1920, (-300, -5) becomes
        /// (1930, 0). The new Location raises this event again, and base runs only once no
        /// correction is needed.
        /// </summary>
        protected override void OnLocationChanged(System.EventArgs e)
        {
            System.Drawing.Rectangle rightScreen = RightmostScreen();

            if (Location.X < rightScreen.Location.X)
            {
                int y = Location.Y;
                if (y < 0)
                {
                    y = 0;
                }
                Location = new System.Drawing.Point(rightScreen.Location.X + 10, y);
            }
            else if (Location.Y < 0)
            {
                Location = new System.Drawing.Point(Location.X, 0);
            }
            else
                base.OnLocationChanged(e);
        }
        
#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
            this.progressLabel = new Valvinix.DL2.Management.Server.Control.ProgressLabel();
            this.ContentPanel.SuspendLayout();
            // 
            // BackgroundWorker
            // 
            this.BackgroundWorker.DoWork += new System.EventHandler<Valvinix.DL2.Management.Tools.Common.DoWorkEventArgs>(this.backgroundWorker_DoWork);
            this.BackgroundWorker.RunWorkerCompleted += new System.EventHandler<Valvinix.DL2.Management.Tools.Common.RunWorkerCompletedEventArgs>(this.backgroundWorker_RunWorkerCompleted);
            this.BackgroundWorker.ProgressChanged += new System.EventHandler<Valvinix.DL2.Management.Tools.Common.ProgressChangedEventArgs>(this.backgroundWorker_ProgressChanged);
            // 
            // ContentPanel
            //
            this.ContentPanel.Controls.Add(this.progressLabel);
            this.ContentPanel.Name = "contentPanel";
            this.ContentPanel.Size = new System.Drawing.Size(352, 97);
            // 
            // progressLabel
            // 
            this.progressLabel.Location = new System.Drawing.Point(8, 8);
            this.progressLabel.Name = "progressLabel";
            this.progressLabel.Size = new System.Drawing.Size(336, 80);
            this.progressLabel.TabIndex = 0;
            // 
            // DeleteAllContentDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(352, 213);
            this.Footer1ButtonText = "Close";
            this.Footer1ButtonVisible = true;
            this.Footer2ButtonVisible = true;
            this.Footer3ButtonVisible = true;
            this.Footer4ButtonVisible = true;
            this.Footer5ButtonVisible = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DeleteAllContentDialog";
            this.Location = new System.Drawing.Point(RightmostScreen().Location.X + 10, 20);
            this.ContentPanel.ResumeLayout(false);

		}
#endregion

		public Valvinix.DL2.Management.Services.Client.ContentService.FixtureData FixtureData 
		{
			get 
			{
				return fixtureData;
			}
			set 
			{
				fixtureData = value;
			}
		}

		public OPERATION_RESULT OperationResult
		{
			get 
			{
				return operationResult;
			}			
		}


		/// <summary>
		/// While the state is still OP_BEGINNING, this press starts the worker and disables both
		/// buttons so the delete cannot start twice or be cancelled midway. After the worker has
		/// set OP_SUCCESS or OP_FAIL, the same button closes the form.
		/// </summary>
		protected override void HandleOkButton()
		{
			if(operationResult == OPERATION_RESULT.OP_BEGINNING) 
			{
				Footer1Button.Enabled = false;
				Footer2Button.Enabled = false;
				BackgroundWorker.RunWorkerAsync(null);
			} 
			else 
			{
				Close();
			}
		}

        protected override void HandleCancelButton()
        {
            operationResult = OPERATION_RESULT.OP_CANCEL;
            Close();
        }

        void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Commence work
                progressLabel.Start();

				ContentService contentService = Services.GetContentService(fixtureData.IpAddress);
				string lockedFiles = contentService.DeleteAllPublicContent();
				
				// A non-empty return names a locked file, and the catch below turns it into a
				// failure message.
				if(lockedFiles != "") 
				{
					throw new Exception(string.Format("Cannot delete all content because file {0} is locked. Please make sure this file is not in use", lockedFiles));
				}

                progressLabel.Stop();

                // Allow other threads to finish
                System.Threading.Thread.Sleep(300);

                // Notify complete
                this.BackgroundWorker.ReportProgress(0, string.Format("Successfully deleted all content from \"{0}\".", fixtureData.FixtureName));
                operationResult = OPERATION_RESULT.OP_SUCCESS;
            }
            catch (Exception exception)
            {
                MemoryLogger.LogWriteException(exception);
                operationResult = OPERATION_RESULT.OP_FAIL;
                this.BackgroundWorker.ReportProgress(0, string.Format("Error occurred while deleting content!\n{0}", exception.Message));
            }
        }
        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressLabel.LabelText = e.Message;
        }

        /// <summary>
        /// Only OK is re-enabled, so the user leaves through OK, which now closes the form.
        /// </summary>
        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Footer2Button.Enabled = true;
        }

        /// <summary>
        /// FixtureData must be set before the dialog is shown, because the prompt is built from its
        /// FixtureName here.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            progressLabel.LabelText = string.Format("Delete all content from \"{0}\"?", fixtureData.FixtureName);

			base.OnLoad(e);
        }
	}
}
