using System.Collections;

namespace Valvinix.DL2.Management.Tools
{
	/// <summary>
	/// Is told by ConfigSetManager of each new value of the keys it watches.
	/// </summary>
	public interface ConfigSetChangeNotificationClient
	{
		void Notify(string configSetKey, string configSetValue);

		ArrayList GetConfigSetKeysToWatch();
	}
}
