/*
 * Modal dialog with one text box for a DMX number. OK and Cancel only set DialogResult. Dmx parses
 * the trimmed text each time it is read, and gives -1 for text that is not a whole number.
 */
using System.Windows.Forms;

namespace Valvinix.DL2.Management.Server.Dialog
{
	/// <summary>
	/// Asks for a DMX value. Text that is not a whole number reads as -1, which the callers
	/// refuse.
	/// </summary>
	internal class EditDmxDialog : BaseDialog
	{
		private TextBox dmxTextBox;
		private Label label1;

		public EditDmxDialog()
		{
			this.dmxTextBox = new TextBox();
			this.label1 = new Label();
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Size = new System.Drawing.Size(160, 23);
			this.label1.Text = "Enter DMX value";
			this.dmxTextBox.Location = new System.Drawing.Point(16, 40);
			this.dmxTextBox.Size = new System.Drawing.Size(80, 20);
			this.dmxTextBox.Name = "dmxTextBox";
			this.ContentPanel.Controls.Add(this.label1);
			this.ContentPanel.Controls.Add(this.dmxTextBox);
			this.ClientSize = new System.Drawing.Size(292, 221);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditDmxDialog";
			this.Text = "Edit DMX";
		}

		protected override void OnLoad(System.EventArgs e)
		{
			Footer3ButtonVisible = false;
			Footer4ButtonVisible = false;
			Footer5ButtonVisible = false;

			// Enter presses the OK button (footer 2) and Escape the Cancel button (footer 1).
			this.AcceptButton = this.Footer2Button;
			this.CancelButton = this.Footer1Button;

			base.OnLoad (e);
		}

		public int Dmx
		{
			get
			{
				int dmx;
				// " 12 " gives 12. "abc", "", and "99999999999" (too large for an int) give -1.
				// "-5" parses as -5, which is negative as well.
				return int.TryParse(dmxTextBox.Text.Trim(), out dmx) ? dmx : -1;
			}
			set{ dmxTextBox.Text = value.ToString(); }
		}

		protected override void HandleOkButton()
		{
			DialogResult = DialogResult.OK;
		}

		protected override void HandleCancelButton()
		{
			DialogResult = DialogResult.Cancel;
		}
	}
}
