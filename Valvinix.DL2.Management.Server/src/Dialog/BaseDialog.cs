/*
 * Defines a base dialog form with a header image strip, a content panel for subclasses, and a row
 * of five footer buttons. Button clicks are routed to virtual hooks that subclasses override.
 * Footer 1 (Cancel) and footer 2 (OK) each call their own hook and then a cancel or OK hook.
 * Properties expose the buttons, their text and visibility, the content panel and a background
 * worker with a stored argument.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.XPath;
using System.Xml.Xsl;
using Valvinix.DL2.Management.Tools.Common;
using Valvinix.DL2.Management.Server.Control;


namespace Valvinix.DL2.Management.Server.Dialog
{
	internal	class BaseDialog : Form
	{
		/// <summary>
		/// Only stored and returned here; the form itself never reads it.
		/// </summary>
		private object backgroundWorkerArgument;

		/// <summary>
		/// The BackgroundWorker type from Tools.Common, not the one in System.ComponentModel; it is
		/// set up to report progress and allow cancellation.
		/// </summary>
		private BackgroundWorker backgroundWorker;

		private Panel contentPanel;
		private Panel buttonPanel;

		private Panel mainPanel;
		private Panel headerPanel;
		private Panel footerPanel;

		private PictureBox footerPictureBox;
		private PictureBox headerPictureBox;
		private Button footer5Button;
		private Button footer4Button;
		private Button footer3Button;
		private System.Windows.Forms.PictureBox header2PictureBox;
		private Button footer1Button;
		private Button footer2Button;
		private Valvinix.DL2.Management.Server.Control.IconImageListControl iconImageListControl;
		private System.ComponentModel.Container components = null;

		public BaseDialog()
		{
			this.InitializeComponent();
		}

		protected override void Dispose (bool disposing)
		{
			if (disposing)
			{
				if(components != null)
					components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// WinForms docks in reverse order of adding, so headerPanel (Top, 60) docks first, then
		/// footerPanel (Bottom, 8), and mainPanel fills the rest: 371 - 60 - 8 = 303. Inside it,
		/// buttonPanel takes the bottom 48 and contentPanel the remaining 255. The buttons run
		/// right to left 80 px apart (1 at 504, 2 at 424, 3 at 344, 4 at 264, 5 at 184) and are
		/// anchored top-right, so they stay right-aligned on resize.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseDialog));
			this.contentPanel = new System.Windows.Forms.Panel();
			this.buttonPanel = new System.Windows.Forms.Panel();
			this.footer5Button = new System.Windows.Forms.Button();
			this.footer4Button = new System.Windows.Forms.Button();
			this.footer3Button = new System.Windows.Forms.Button();
			this.footer1Button = new System.Windows.Forms.Button();
			this.footer2Button = new System.Windows.Forms.Button();
			this.mainPanel = new System.Windows.Forms.Panel();
			this.iconImageListControl = new Valvinix.DL2.Management.Server.Control.IconImageListControl();
			this.backgroundWorker = new Valvinix.DL2.Management.Tools.Common.BackgroundWorker();
			this.headerPictureBox = new System.Windows.Forms.PictureBox();
			this.headerPanel = new System.Windows.Forms.Panel();
			this.header2PictureBox = new System.Windows.Forms.PictureBox();
			this.footerPanel = new System.Windows.Forms.Panel();
			this.footerPictureBox = new System.Windows.Forms.PictureBox();
			this.buttonPanel.SuspendLayout();
			this.mainPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.headerPictureBox)).BeginInit();
			this.headerPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.header2PictureBox)).BeginInit();
			this.footerPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.footerPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// contentPanel
			// 
			this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.contentPanel.Location = new System.Drawing.Point(0, 0);
			this.contentPanel.Name = "contentPanel";
			this.contentPanel.Size = new System.Drawing.Size(592, 255);
			this.contentPanel.TabIndex = 0;
			// 
			// buttonPanel
			// 
			this.buttonPanel.Controls.Add(this.footer5Button);
			this.buttonPanel.Controls.Add(this.footer4Button);
			this.buttonPanel.Controls.Add(this.footer3Button);
			this.buttonPanel.Controls.Add(this.footer1Button);
			this.buttonPanel.Controls.Add(this.footer2Button);
			this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.buttonPanel.Location = new System.Drawing.Point(0, 255);
			this.buttonPanel.Name = "buttonPanel";
			this.buttonPanel.Size = new System.Drawing.Size(592, 48);
			this.buttonPanel.TabIndex = 1;
			// 
			// footer5Button
			// 
			this.footer5Button.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.footer5Button.Location = new System.Drawing.Point(184, 13);
			this.footer5Button.Name = "footer5Button";
			this.footer5Button.Size = new System.Drawing.Size(75, 23);
			this.footer5Button.TabIndex = 9;
			this.footer5Button.Text = "Button5";
			this.footer5Button.Click += new System.EventHandler(this.footer5Button_Click);
			// 
			// footer4Button
			// 
			this.footer4Button.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.footer4Button.Location = new System.Drawing.Point(264, 13);
			this.footer4Button.Name = "footer4Button";
			this.footer4Button.Size = new System.Drawing.Size(75, 23);
			this.footer4Button.TabIndex = 8;
			this.footer4Button.Text = "Button4";
			this.footer4Button.Click += new System.EventHandler(this.footer4Button_Click);
			// 
			// footer3Button
			// 
			this.footer3Button.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.footer3Button.Location = new System.Drawing.Point(344, 13);
			this.footer3Button.Name = "footer3Button";
			this.footer3Button.Size = new System.Drawing.Size(75, 23);
			this.footer3Button.TabIndex = 7;
			this.footer3Button.Text = "Button3";
			this.footer3Button.Click += new System.EventHandler(this.footer3Button_Click);
			// 
			// footer1Button
			// 
			this.footer1Button.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.footer1Button.Location = new System.Drawing.Point(504, 13);
			this.footer1Button.Name = "footer1Button";
			this.footer1Button.Size = new System.Drawing.Size(75, 23);
			this.footer1Button.TabIndex = 6;
			this.footer1Button.Text = "Cancel";
			this.footer1Button.Click += new System.EventHandler(this.footer1Button_Click);
			// 
			// footer2Button
			// 
			this.footer2Button.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.footer2Button.Location = new System.Drawing.Point(424, 13);
			this.footer2Button.Name = "footer2Button";
			this.footer2Button.Size = new System.Drawing.Size(75, 23);
			this.footer2Button.TabIndex = 5;
			this.footer2Button.Text = "OK";
			this.footer2Button.Click += new System.EventHandler(this.footer2Button_Click);
			// 
			// mainPanel
			// 
			this.mainPanel.Controls.Add(this.contentPanel);
			this.mainPanel.Controls.Add(this.buttonPanel);
			this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainPanel.Location = new System.Drawing.Point(0, 60);
			this.mainPanel.Name = "mainPanel";
			this.mainPanel.Size = new System.Drawing.Size(592, 303);
			this.mainPanel.TabIndex = 2;
			// 
			// backgroundWorker
			// 
			this.backgroundWorker.WorkerReportsProgress = true;
			this.backgroundWorker.WorkerSupportsCancellation = true;
			// 
			// headerPictureBox
			// 
			this.headerPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.headerPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("headerPictureBox.Image")));
			this.headerPictureBox.Location = new System.Drawing.Point(0, 0);
			this.headerPictureBox.Name = "headerPictureBox";
			this.headerPictureBox.Size = new System.Drawing.Size(592, 60);
			this.headerPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.headerPictureBox.TabIndex = 3;
			this.headerPictureBox.TabStop = false;
			// 
			// headerPanel
			// 
			this.headerPanel.Controls.Add(this.header2PictureBox);
			this.headerPanel.Controls.Add(this.headerPictureBox);
			this.headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.headerPanel.Location = new System.Drawing.Point(0, 0);
			this.headerPanel.Name = "headerPanel";
			this.headerPanel.Size = new System.Drawing.Size(592, 60);
			this.headerPanel.TabIndex = 4;
			// 
			// header2PictureBox
			// 
			this.header2PictureBox.Dock = System.Windows.Forms.DockStyle.Left;
			this.header2PictureBox.Image = ((System.Drawing.Image)(resources.GetObject("header2PictureBox.Image")));
			this.header2PictureBox.Location = new System.Drawing.Point(0, 0);
			this.header2PictureBox.Name = "header2PictureBox";
			this.header2PictureBox.Size = new System.Drawing.Size(200, 60);
			this.header2PictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.header2PictureBox.TabIndex = 4;
			this.header2PictureBox.TabStop = false;
			// 
			// footerPanel
			// 
			this.footerPanel.Controls.Add(this.footerPictureBox);
			this.footerPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.footerPanel.Location = new System.Drawing.Point(0, 363);
			this.footerPanel.Name = "footerPanel";
			this.footerPanel.Size = new System.Drawing.Size(592, 8);
			this.footerPanel.TabIndex = 5;
			// 
			// footerPictureBox
			// 
			this.footerPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.footerPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("footerPictureBox.Image")));
			this.footerPictureBox.Location = new System.Drawing.Point(0, 0);
			this.footerPictureBox.Name = "footerPictureBox";
			this.footerPictureBox.Size = new System.Drawing.Size(592, 8);
			this.footerPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.footerPictureBox.TabIndex = 0;
			this.footerPictureBox.TabStop = false;
			// 
			// BaseDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(592, 371);
			this.Controls.Add(this.mainPanel);
			this.Controls.Add(this.footerPanel);
			this.Controls.Add(this.headerPanel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "BaseDialog";
			this.Text = "BaseDialog";
			this.buttonPanel.ResumeLayout(false);
			this.mainPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.headerPictureBox)).EndInit();
			this.headerPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.header2PictureBox)).EndInit();
			this.footerPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.footerPictureBox)).EndInit();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Hiding the dialog ends it when it is shown modally, as on Windows; Mono keeps the modal
		/// loop of a hidden dialog running, and the windows it disabled stay disabled.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			// A DialogResult already chosen, such as OK from HandleOkButton, is kept; only a hide
			// without a result becomes Cancel.
			if (!Visible && Modal && DialogResult == DialogResult.None)
			{
				DialogResult = DialogResult.Cancel;
			}
		}

		/// <summary>
		/// Neither base hook sets DialogResult, so the Cancel button closes the dialog only if a
		/// subclass does so.
		/// </summary>
		private void footer1Button_Click(object sender, EventArgs e)
		{
			this.HandleFooter1Button();
			this.HandleCancelButton();
		}

		/// <summary>
		/// The footer-specific hook runs before the OK hook, so a subclass can prepare state there
		/// before OK handling.
		/// </summary>
		private void footer2Button_Click(object sender, EventArgs e)
		{
			this.HandleFooter2Button();
			this.HandleOkButton();
		}

		/// <summary>
		/// Footers 3 to 5 only call their own hook and never close the dialog themselves.
		/// </summary>
		private void footer3Button_Click(object sender, EventArgs e)
		{
			this.HandleFooter3Button();
		}
		private void footer4Button_Click(object sender, EventArgs e)
		{
			this.HandleFooter4Button();
		}

		private void footer5Button_Click(object sender, EventArgs e)
		{
			this.HandleFooter5Button();
		}

		protected virtual void HandleFooter1Button()
		{
		}

		protected virtual void HandleOkButton()
		{
		}

		protected virtual void HandleFooter2Button()
		{
		}

		protected virtual void HandleCancelButton()
		{
		}

		protected virtual void HandleFooter3Button()
		{
		}

		protected virtual void HandleFooter4Button()
		{
		}

		protected virtual void HandleFooter5Button()
		{
		}

		#region Properties
		/// <summary>
		/// Exposes the control itself so subclasses can enable it or make it the AcceptButton, as
		/// the about box does.
		/// </summary>
		[System.ComponentModel.Category("FooterButtons")]
		public Button Footer1Button
		{
			get
			{
				return this.footer1Button;
			}
		}

		[System.ComponentModel.Category("FooterButtons")]
		public bool Footer1ButtonVisible
		{
			// Before the form is shown this reads false even after being set to true, because
			// WinForms reports a child as visible only when its parents are.
			get
			{
				return this.footer1Button.Visible;
			}
			 set
			{
				this.footer1Button.Visible = value;
			}
		}

		[System.ComponentModel.Category("FooterButtons")]
		public string Footer1ButtonText
		{
			get
			{
				return this.footer1Button.Text;
			}
			set
			{
				this.footer1Button.Text = value;
			}
		}


		[System.ComponentModel.Category("FooterButtons")]
		public Button Footer2Button
		{
			get
			{
				return this.footer2Button;
			}
		}

		[System.ComponentModel.Category("FooterButtons")]
		public bool Footer2ButtonVisible
		{
			get
			{
				return this.footer2Button.Visible;
			}
			set
			{
				this.footer2Button.Visible = value;
			}
		}

		[System.ComponentModel.Category("FooterButtons")]
		public string Footer2ButtonText
		{
			get
			{
				return this.footer2Button.Text;
			}
			set
			{
				this.footer2Button.Text = value;
			}
		}

		[System.ComponentModel.Category("FooterButtons")]
		public bool Footer3ButtonVisible
		{
			get
			{
				return this.footer3Button.Visible;
			}
			set
			{
				this.footer3Button.Visible = value;
			}
		}

		[System.ComponentModel.Category("FooterButtons")]
		public string Footer3ButtonText
		{
			get	
			{
				return this.footer3Button.Text;
			}
			set
			{
				this.footer3Button.Text = value;
			}
		}

		[System.ComponentModel.Category("FooterButtons")]
		public bool Footer4ButtonVisible
		{
			get
			{
				return this.footer4Button.Visible;
			}
			set
			{
				this.footer4Button.Visible = value;
			}
		}

		[System.ComponentModel.Category("FooterButtons")]
		public string Footer4ButtonText
		{
			get	
			{
				return this.footer4Button.Text;
			}
			set
			{
				this.footer4Button.Text = value;
			}
		}

		[System.ComponentModel.Category("FooterButtons")]
		public bool Footer5ButtonVisible
		{
			get	
			{
				return this.footer5Button.Visible;
			}
			set
			{
				this.footer5Button.Visible = value;
			}
		}

		[System.ComponentModel.Category("FooterButtons")]
		public string Footer5ButtonText
		{
			get
			{
				return this.footer5Button.Text;
			}
			set
			{
				this.footer5Button.Text = value;
			}
		}

		[System.ComponentModel.Category("BaseWizard")]
		protected IconImageListControl IconImageListControl
		{
			get
			{
				return this.iconImageListControl;
			}
		}

		/// <summary>
		/// Callers start and watch background work through this shared instance, which is created
		/// once with the form.
		/// </summary>
		[System.ComponentModel.Category("BaseWizard")]
		public BackgroundWorker	BackgroundWorker
		{
			get
			{
				return this.backgroundWorker;
			}
		}

		[System.ComponentModel.Category("BaseWizard")]
		protected Panel	ContentPanel
		{
			get
			{
				return this.contentPanel;
			}
		}

		/// <summary>
		/// Lets callers hand an object to the background work through the dialog; the dialog only
		/// holds the reference.
		/// </summary>
		[System.ComponentModel.Category("BaseWizard")]
		public object BackgroundWorkerArgument
		{
			get
			{
				return this.backgroundWorkerArgument;
			}
			set
			{
				this.backgroundWorkerArgument = value;
			}
		}

		#endregion
	}
}
