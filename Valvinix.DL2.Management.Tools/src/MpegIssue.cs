using System;

namespace Valvinix.DL2.Management.Services.Client.ContentService
{
	/// <summary>
	/// One problem that the analysis of a media file found.
	/// </summary>
	[Serializable]
	public class MpegIssue
	{
		public enum SeverityDegree
		{
			Error,
			Warning
		}

		private SeverityDegree severity;
		private string message;

		public SeverityDegree Severity
		{
			get { return severity; }
			set { severity = value; }
		}

		public string Message
		{
			get { return message; }
			set { message = value; }
		}
	}
}
