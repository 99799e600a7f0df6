/*
 * Forwards burn progress from the StarBurn callback to an optional progress display, passing on
 * only reports whose percentage differs from the last one forwarded.
 */
using System;
using System.Windows.Forms;
using StarBurn;
using Valvinix.DL2.Management.Server.Dialog;

namespace Valvinix.DL2.Management.Server
{
	internal class CDDVDBurnerCallback : IStarBurnCallBack
	{
		private ICDDVDBurnerShowProgress ShowProgressForm;
		/// <summary>
		/// Starts at zero, so a first report of 0 percent is not forwarded.
		/// </summary>
		private int LastPercentWritten;

		public CDDVDBurnerCallback(ICDDVDBurnerShowProgress form)
		{
			this.ShowProgressForm = form;
		}

		public void ProgressCallBack(int Percent, int Time) 
		{
			if ( this.ShowProgressForm != null &&
				!this.LastPercentWritten.Equals(Percent) )
			{
				ShowProgressForm.ShowProgress(Percent, Time);
				this.LastPercentWritten = Percent;
			}
		}
	}
}
