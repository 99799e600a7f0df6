/*
 * Returns a remoting proxy to the ContentManager at the local IPC endpoint, but only when its Test
 * call succeeds; any failure yields null.
 */
namespace Valvinix.DL2.Management.Tools
{
	using System;

	public class ContentManagerClient
	{
		public static ContentManager GetContentManager()
		{
			try
			{
				string url = "ipc://DLRemotingPort/ContentManager.rem";

				ContentManager cm = (ContentManager)Activator.GetObject(
					typeof(Valvinix.DL2.Management.Tools.ContentManager), url);

				if (cm.Test() == false)
				{
					return null;
				}
				else
				{
					return cm;
				}
			}
			catch (Exception)
			{
				return null;
			}
		}
	}
}
