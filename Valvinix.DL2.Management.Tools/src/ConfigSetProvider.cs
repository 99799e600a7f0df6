using System.Collections;

namespace Valvinix.DL2.Management.Tools
{
	/// <summary>
	/// Gives the current values of some configuration keys, which ConfigSetManager then asks it
	/// for instead of reading its store.
	/// </summary>
	public interface ConfigSetProvider
	{
		string GetConfigurationValue(string configSetKey);

		ArrayList GetSupportedConfigSetKeys();
	}
}
