/*
 * Lets the user edit one configuration value, choosing the input control from
 * ConfigurationData.ValidationData. Its first comma-separated field selects Regex text entry, an
 * Enumeration dropdown or a Button, and the other fields give the pattern, the choices or the
 * button caption. Setting ConfigurationData builds the UI, so it must be assigned before the
 * dialog is shown. Footer1 acts as Cancel and Footer2 as OK, and OK writes the result back into
 * the same ConfigurationData object.
 */
using System;
using System.Windows.Forms;

namespace Valvinix.DL2.Management.Server.Dialog {
	internal class EditConfigurationDialog : BaseDialog	{
		private Valvinix.DL2.Management.Services.Client.ConfigurationService.ConfigurationData configurationData;
		private System.Windows.Forms.TextBox configurationTextBox;
		private System.Windows.Forms.Label descLabel;
		private System.Windows.Forms.ComboBox configurationComboBox;
		private System.Windows.Forms.Button configurationButton;
		private System.ComponentModel.Container components = null;

		public EditConfigurationDialog() {
			InitializeComponent();
			// OK stays disabled until a value changes or passes validation.
			Footer2Button.Enabled=false;
			configurationTextBox.TextChanged += new EventHandler(configurationTextBox_TextChanged);
			if( !DesignMode ) {
				Text = Valvinix.DL2.Tools.Config.Instance().GetConfigString("EditConfigurationDialog.Text", "Edit Configuration");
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
			this.configurationTextBox = new System.Windows.Forms.TextBox();
			this.descLabel = new System.Windows.Forms.Label();
			this.configurationComboBox = new System.Windows.Forms.ComboBox();
			this.configurationButton = new System.Windows.Forms.Button();
			this.ContentPanel.SuspendLayout();
			// 
			// ContentPanel
			// 
			this.ContentPanel.Controls.Add(this.configurationComboBox);
			this.ContentPanel.Controls.Add(this.descLabel);
			this.ContentPanel.Controls.Add(this.configurationTextBox);
			this.ContentPanel.Controls.Add(this.configurationButton);
			this.ContentPanel.Name = "contentPanel";
			this.ContentPanel.Size = new System.Drawing.Size(292, 105);
			// 
			// configurationTextBox
			// 
			this.configurationTextBox.Location = new System.Drawing.Point(16, 40);
			this.configurationTextBox.Name = "configurationTextBox";
			this.configurationTextBox.Size = new System.Drawing.Size(264, 20);
			this.configurationTextBox.TabIndex = 0;
			this.configurationTextBox.Text = "";
			// 
			// descLabel
			// 
			this.descLabel.Location = new System.Drawing.Point(16, 16);
			this.descLabel.Name = "descLabel";
			this.descLabel.Size = new System.Drawing.Size(208, 23);
			this.descLabel.TabIndex = 1;
			this.descLabel.Text = "Enter new Configuration Value";
			// 
			// configurationComboBox
			// 
			this.configurationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.configurationComboBox.Location = new System.Drawing.Point(16, 40);
			this.configurationComboBox.Name = "configurationComboBox";
			this.configurationComboBox.Size = new System.Drawing.Size(264, 21);
			this.configurationComboBox.TabIndex = 2;
			// 
			// configurationButton
			// 
			this.configurationButton.Location = new System.Drawing.Point(16, 40);
			this.configurationButton.Name = "configurationButton";
			this.configurationButton.Size = new System.Drawing.Size(264, 23);
			this.configurationButton.TabIndex = 3;
			this.configurationButton.Text = "configurationButton";
			this.configurationButton.Click += new System.EventHandler(this.configurationButton_Click);
			// 
			// EditConfigurationDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 221);
			this.Footer1ButtonVisible = true;
			this.Footer2ButtonVisible = true;
			this.Footer3ButtonVisible = true;
			this.Footer4ButtonVisible = true;
			this.Footer5ButtonVisible = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditConfigurationDialog";
			this.Text = "";
			this.ContentPanel.ResumeLayout(false);

		}
		#endregion

		protected override void OnLoad( EventArgs e ) {
			Footer3ButtonVisible = false;
			Footer4ButtonVisible = false;
			Footer5ButtonVisible = false;
			this.AcceptButton = Footer2Button;
			this.CancelButton = Footer1Button;
			base.OnLoad (e);
		}

		/// <summary>
		/// E.g. "Enumeration,Low,High" gives a dropdown holding Low and High. All three input
		/// controls share one location, so only the one made visible shows. Data without a comma
		/// gives an empty choice list.
		/// </summary>
		private void ConfigureGui() {
			string[] data = configurationData.ValidationData.Split( ',' );
			string[] validationData = new String[ data.Length - 1 ];
			for(int i = 1;i< data.Length;i++) {
				validationData[i-1] = data[i];
			}
			configurationTextBox.Visible=false;
			configurationComboBox.Visible = false;
			configurationButton.Visible = false;
			Footer2ButtonVisible = true;

			if( configurationData.ValidationData.StartsWith( "Regex" ) ) {
				descLabel.Text = "Enter a new configuration value";
				configurationTextBox.Visible=true;
			} else if( configurationData.ValidationData.StartsWith("Enumeration") ) {
				descLabel.Text = "Choose a new configuration value";
				configurationComboBox.Visible = true;
				configurationComboBox.Items.Clear();
				configurationComboBox.DataSource = validationData;
				// Binding DataSource selects the first item; if that differs from the current
				// value, OK is enabled at once because accepting would change it.
				if( configurationData.Value != configurationComboBox.SelectedItem.ToString() ) {
					Footer2Button.Enabled = true;
				}
				configurationComboBox.SelectedIndexChanged += new EventHandler(configurationComboBox_SelectedIndexChanged);

			} else if( configurationData.ValidationData.StartsWith( "Button" ) ) {
				descLabel.Text = "";
				configurationButton.Visible = true;
				
				// A Button setting is applied by its own button, so OK is hidden.
				Footer2ButtonVisible = false;
				configurationButton.Text = validationData[0];
			} else {
				descLabel.Text = "Enter a new configuration value";
				configurationTextBox.Visible=true;
			}
		}

		public Valvinix.DL2.Management.Services.Client.ConfigurationService.ConfigurationData ConfigurationData {
			get {return configurationData;}
			set {
				configurationData = value;
				ConfigureGui();
			}
		}	

		/// <summary>
		/// Only "Regex" data with a non-empty pattern is checked. The pattern is everything after
		/// the first comma, so it may itself contain commas; e.g. "Regex,^\d+$" accepts "42" and
		/// rejects "a". The match is unanchored unless the pattern anchors it.
		/// </summary>
		private bool ValidateValue( bool showMessage ) {
			bool accepted = true;
			int index = configurationData.ValidationData.IndexOf(',');
			if( index >= 0 ) {
				string regexString = configurationData.ValidationData.Substring(index+1);
				if( configurationData.ValidationData.StartsWith("Regex") ) {
					if( regexString.Length > 0 ) {
						if( !System.Text.RegularExpressions.Regex.Match( configurationTextBox.Text, regexString ).Success ) {
							if( showMessage ) {
								MessageBox.Show( string.Format("Invalid. \n\r\n\r{0}", configurationData.ValidationDataDescription), "Error");
							}
							accepted = false;
						}
					}
				}
			}
			return accepted;
		}

		/// <summary>
		/// The text value is taken first and replaced by the dropdown choice when the dropdown is
		/// visible.
		/// </summary>
		protected override void HandleOkButton() {
			if( !ValidateValue(true) ) {
				return;
			}
			configurationData.Value = configurationTextBox.Text;
			if( configurationComboBox.Visible ) {
				configurationData.Value = (string) configurationComboBox.SelectedItem;
			}
			DialogResult = DialogResult.OK;
		}

		protected override void HandleCancelButton() {
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}

		/// <summary>
		/// The caller sees DialogResult.OK with an empty Value.
		/// </summary>
		private void configurationButton_Click(object sender, System.EventArgs e) {
			configurationData.Value = "";
			DialogResult = DialogResult.OK;
			Hide();
		}

		private void configurationTextBox_TextChanged(object sender, System.EventArgs e) {
			if( !ValidateValue(false) ) {
				Footer2Button.Enabled = false;
			} else {
				Footer2Button.Enabled = true;
			}
		}

		/// <summary>
		/// Any selection change enables OK, even one back to the current value.
		/// </summary>
		private void configurationComboBox_SelectedIndexChanged(object sender, System.EventArgs e) {
			if( !Footer2Button.Enabled ) {
				Footer2Button.Enabled = true;
			}
		}
	}
}
