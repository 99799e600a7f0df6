/*
 * Lets the user pick a burner drive and erase its disc while progress and status are shown. The
 * constructor fills the drive list from the engine. Erase starts a worker thread that stores the
 * chosen drive index on the engine and calls EraseDisc, passing this form as the progress sink.
 * The engine reports back through ShowProgress and UpdateStatus, which re-enter on the UI thread
 * through Invoke. Cancel and closing the window both call CancelDiscOperation, but only while an
 * erase is running.
 */
using System;
using System.Drawing;
using System.Threading;
using System.ComponentModel;
using System.Windows.Forms;

namespace Valvinix.DL2.Management.Server.Dialog
{
	internal class CDDVDEraseDialog : System.Windows.Forms.Form, ICDDVDBurnerShowProgress
	{
		private System.Windows.Forms.Label eraseDialogStaticLabel;
		private System.Windows.Forms.ProgressBar eraseDialogProgressBar;
		private System.Windows.Forms.Button eraseOKButton;
		private System.Windows.Forms.Button eraseCancelButton;
		private System.Windows.Forms.ComboBox devicesComboBox;
		private System.Windows.Forms.Label deviceStaticLabel;

		private CDDVDBurnerEngine BurnerEngine;
		private System.Windows.Forms.StatusBar eraseDialogStatusBar;
		/// <summary>
		/// Set by the worker thread only around the EraseDisc call, so a cancel is sent to the
		/// engine only during an erase.
		/// </summary>
		private bool bIsErasing;
		private delegate void ShowProgressCallback(int Percent, int remainTime);
		private delegate void UpdateStatusCallback(string status);
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public CDDVDEraseDialog( CDDVDBurnerEngine engine )
		{
			InitializeComponent();

			BurnerEngine = engine;
			if( BurnerEngine != null )
			{
				// With no drives, both buttons are disabled, so the dialog has nothing to start or
				// cancel from its buttons.
				if( BurnerEngine.DeviceCount == 0 )
				{
					this.eraseOKButton.Enabled = false;
					this.eraseCancelButton.Enabled = false;
				}

				for( int i=0; i<BurnerEngine.DeviceCount; i++ )
				{
					string str = BurnerEngine.GetDeviceInfo( i );
					this.devicesComboBox.Items.Add( str );
					if( i == 0 )
					{
						this.devicesComboBox.SelectedItem = this.devicesComboBox.Items[i];
					}
				}
				if( BurnerEngine != null )
				{
					// The engine's stored index replaces the default first-item choice. For
					// example, a value of 2 selects the third drive.
					if( BurnerEngine.SelectedDeviceIndexValue >= 0 )
					{
						int selected = BurnerEngine.SelectedDeviceIndexValue;
						this.devicesComboBox.SelectedItem = this.devicesComboBox.Items[selected];
					}
				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.eraseDialogStaticLabel = new System.Windows.Forms.Label();
			this.eraseDialogProgressBar = new System.Windows.Forms.ProgressBar();
			this.eraseOKButton = new System.Windows.Forms.Button();
			this.eraseCancelButton = new System.Windows.Forms.Button();
			this.devicesComboBox = new System.Windows.Forms.ComboBox();
			this.deviceStaticLabel = new System.Windows.Forms.Label();
			this.eraseDialogStatusBar = new System.Windows.Forms.StatusBar();
			this.SuspendLayout();
			// 
			// eraseDialogStaticLabel
			// 
			this.eraseDialogStaticLabel.Location = new System.Drawing.Point(16, 8);
			this.eraseDialogStaticLabel.Name = "eraseDialogStaticLabel";
			this.eraseDialogStaticLabel.Size = new System.Drawing.Size(96, 16);
			this.eraseDialogStaticLabel.TabIndex = 0;
			this.eraseDialogStaticLabel.Text = "Erase Progress:";
			// 
			// eraseDialogProgressBar
			// 
			this.eraseDialogProgressBar.Location = new System.Drawing.Point(16, 32);
			this.eraseDialogProgressBar.Name = "eraseDialogProgressBar";
			this.eraseDialogProgressBar.Size = new System.Drawing.Size(440, 24);
			this.eraseDialogProgressBar.TabIndex = 1;
			// 
			// eraseOKButton
			// 
			this.eraseOKButton.Location = new System.Drawing.Point(280, 80);
			this.eraseOKButton.Name = "eraseOKButton";
			this.eraseOKButton.Size = new System.Drawing.Size(80, 32);
			this.eraseOKButton.TabIndex = 2;
			this.eraseOKButton.Text = "Erase";
			this.eraseOKButton.Click += new System.EventHandler(this.eraseOKButton_Click);
			// 
			// eraseCancelButton
			// 
			this.eraseCancelButton.Location = new System.Drawing.Point(376, 80);
			this.eraseCancelButton.Name = "eraseCancelButton";
			this.eraseCancelButton.Size = new System.Drawing.Size(80, 32);
			this.eraseCancelButton.TabIndex = 3;
			this.eraseCancelButton.Text = "Cancel";
			this.eraseCancelButton.Click += new System.EventHandler(this.eraseCancelButton_Click);
			// 
			// devicesComboBox
			// 
			this.devicesComboBox.Location = new System.Drawing.Point(16, 88);
			this.devicesComboBox.Name = "devicesComboBox";
			this.devicesComboBox.Size = new System.Drawing.Size(232, 21);
			this.devicesComboBox.TabIndex = 4;
			// 
			// deviceStaticLabel
			// 
			this.deviceStaticLabel.Location = new System.Drawing.Point(16, 64);
			this.deviceStaticLabel.Name = "deviceStaticLabel";
			this.deviceStaticLabel.Size = new System.Drawing.Size(96, 16);
			this.deviceStaticLabel.TabIndex = 5;
			this.deviceStaticLabel.Text = "Drives:";
			// 
			// eraseDialogStatusBar
			// 
			this.eraseDialogStatusBar.Location = new System.Drawing.Point(0, 128);
			this.eraseDialogStatusBar.Name = "eraseDialogStatusBar";
			this.eraseDialogStatusBar.Size = new System.Drawing.Size(472, 22);
			this.eraseDialogStatusBar.TabIndex = 6;
			// 
			// CDDVDEraseDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(472, 150);
			this.Controls.Add(this.eraseDialogStatusBar);
			this.Controls.Add(this.deviceStaticLabel);
			this.Controls.Add(this.devicesComboBox);
			this.Controls.Add(this.eraseCancelButton);
			this.Controls.Add(this.eraseOKButton);
			this.Controls.Add(this.eraseDialogProgressBar);
			this.Controls.Add(this.eraseDialogStaticLabel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CDDVDEraseDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "CDDVDEraseDialog";
			this.Closed += new System.EventHandler(this.CDDVDEraseDialog_Closed);
			this.ResumeLayout(false);

		}
		#endregion

		private void eraseOKButton_Click(object sender, System.EventArgs e)
		{
			// The erase runs off the UI thread so the form keeps handling progress updates and
			// Cancel clicks.
			Thread thread = new Thread( new ThreadStart(DoErase) );
			thread.Start();
		}
		/// <summary>
		/// Runs on its own thread, so the controls are read and set through Invoke on the UI
		/// thread. A dialog closed by Cancel during the erase has lost its window, and what is
		/// reported after that is no longer shown.
		/// </summary>
		private void DoErase()
		{
			// Invoke blocks until the UI thread has disabled Erase and copied the selection, so
			// EraseDisc sees the chosen drive.
			this.Invoke(new MethodInvoker(delegate
			{
				this.eraseOKButton.Enabled = false;
				BurnerEngine.SelectedDeviceIndexValue = this.devicesComboBox.SelectedIndex;
			}));
			bIsErasing = true;
			BurnerEngine.EraseDisc( this );
			bIsErasing = false;
			if (this.IsHandleCreated)
			{
				this.Invoke(new MethodInvoker(delegate { this.eraseCancelButton.Text = "Close"; }));
			}
		}
		private void eraseCancelButton_Click(object sender, System.EventArgs e)
		{
			if( bIsErasing && BurnerEngine != null )
			{
				BurnerEngine.CancelDiscOperation();
			}
			this.Close();
		}

		public void ShowProgress(int Percent, int remainTime)
		{
			// The method calls itself again on the UI thread, and that second call skips this
			// branch.
			if (this.InvokeRequired && this.IsHandleCreated)
			{
				this.Invoke(new ShowProgressCallback(this.ShowProgress), new object[] { Percent, remainTime });
				return;
			}
			// The designer leaves the bar at its default 0 to 100 range, so Percent must stay
			// within it.
			this.eraseDialogProgressBar.Value = Percent;
		}
		public void UpdateStatus(string status)
		{
			if (this.InvokeRequired && this.IsHandleCreated)
			{
				this.Invoke(new UpdateStatusCallback(this.UpdateStatus), new object[] { status });
				return;
			}
			this.eraseDialogStatusBar.Text = status;
		}

		private void CDDVDEraseDialog_Closed(object sender, System.EventArgs e)
		{
			// This also covers closing the window from the title bar during an erase, not only the
			// Cancel button.
			if( bIsErasing && BurnerEngine != null )
			{
				BurnerEngine.CancelDiscOperation();
			}
		}
	}
}
