/*
 * Gives static access to fixture settings kept in an XML DataSet file next to the executable and,
 * when enabled, in a ConfigSetManager. Each read or write loads the file anew through
 * GetConfigFileDataSet, and writes save the whole DataSet back. When a ConfigSetManager is
 * available, its values take precedence over the file's for single values and for the list. The
 * static constructor resolves the file path and refreshes the two display rows before any member
 * runs.
 */
using System;
using System.IO;
using System.Text;
using Valvinix.DL2.Management.Tools.Source;
using Valvinix.DL2.Tools;
using ZenleNia;
using System.Data;
using System.Collections.Generic;

namespace Valvinix.DL2.Management.Tools
{
	public class ConfigurationSystem
	{
		static ConfigurationSystem ()
		{
			// Exceptions are logged and not rethrown, so the class still initializes, though
			// configurationFile may then be null and later file reads will fail.
			try
			{
				configurationFile = ApplicationTools.GetExecutableRelativeFile("ConfigurationDataSet.xml");

				// Must run after configurationFile is assigned, since it reads and rewrites that
				// file.
				SetupDisplayConfigurationData();

			}
			catch (Exception ex)
			{
				MemoryLogger.LogWriteException(ex);
			}
		}

		/// <summary>
		/// The order the displays should be shown in.
		/// </summary>
		public static string DisplayOrder
		{
			get { return GetStringConfigurationValue("Hardware\\DisplayOrder"); }
			set { SetConfigurationData("Hardware\\DisplayOrder", value); }
		}

		/// <summary>
		/// Fixtureid of the fixture.
		/// </summary>
		public static int FixtureId
		{
			get { return GetIntConfigurationValue("DMX\\FixtureID"); }
		}

		/// <summary>
		/// Get the free diskspace on the fixture.
		/// </summary>
		public static int FreeDiskSpace
		{
			get { return GetIntConfigurationValue("DMX\\DiskFreeSpace"); }
		}

		/// <summary>
		/// Fixture model.
		/// </summary>
		public static string Model
		{
			get { return GetStringConfigurationValue("Menu\\FixtureModel"); }
		}

		/// <summary>
		/// Fixture name.
		/// </summary>
		public static string FixtureName
		{
			get
			{
				string name = GetStringConfigurationValue("Menu\\FixtureName");
				if ((name == null) || (name.Length == 0))
				{
					// Use the unique number as name as fall back,
					// if there is no name
					return FixtureUniqueNumber;
				}
				return name; 
			}
		}

		/// <summary>
		/// The unique number of the fixture.
		/// </summary>
		public static string FixtureUniqueNumber
		{
			get
			{
				// The manager path asks the manager for the number; without a manager the local
				// provider supplies it.
				if (ConfigSetManager != null)
				{
					return ConfigSetManager.GetValue(@"Menu\UniqueNumber");
				}
				else
				{
					return LocalConfigSetProvider.GetUniqueNumber();
				}
			}
		}

		/// <summary>
		/// Get the configuration data list for the fixture.
		/// </summary>
		public static ConfigurationData[] GetConfigurationDataList()
		{
			ConfigurationDataSet cfDataSet = GetConfigFileDataSet();

			List<ConfigurationData> cdList = new List<ConfigurationData>();
			// The address and fixture id are resolved once here and shared by every row, instead
			// of once per row.
			string ipAddress = NetworkTools.LocalIpAddress.ToString();
			int fixtureid = FixtureId;
			// An empty filter selects every row, sorted by Path, so the array comes out in path
			// order.
			foreach (DataRow dr in cfDataSet.Configuration.Select("", "Path ASC"))
			{
				ConfigurationDataSet.ConfigurationRow cfRow = (ConfigurationDataSet.ConfigurationRow)dr;
				cdList.Add(ConvertToConfigurationData(cfRow, ipAddress, fixtureid));
			}

			ConfigurationData[] configurationDataList = cdList.ToArray();
			return configurationDataList;
		}

		private static ConfigurationData ConvertToConfigurationData(ConfigurationDataSet.ConfigurationRow dr,
			string ipAddress, int fixtureID)
		{
			ConfigurationData cd = new ConfigurationData();
			cd.IpAddress = ipAddress;
			cd.FixtureId = fixtureID;
			cd.Path = dr.Path;
			cd.Name = dr.Name;
			cd.DisplayName = dr.DisplayName;
			cd.Value = dr.Value;
			cd.DefaultValue = dr.DefaultValue;
			cd.ReadOnly = dr.ReadOnly;
			cd.ValidationData = dr.ValidationData;

			// Every '4' character in the stored validation text is replaced by the model's layer
			// limit. For example, an AxonHD model turns "4" into "10", and a DLV model leaves it
			// as "4".
			if (cd.Path.Contains("NumberOfMediaLayers"))
			{
				cd.ValidationData = dr.ValidationData.Replace("4", MaximumNumberOfMediaLayers.ToString());
			}

			cd.ValidationDataDescription = dr.ValidationDataDescription;

			// The file value copied above is only a fallback; with a manager present its value
			// replaces it.
			if (ConfigSetManager != null)
			{
				cd.Value = ConfigSetManager.GetValue(dr.Path);
			}

			return cd;

		}

		/// <summary>
		/// Get the configurationData object for a specific path.
		/// Path example: "DMX\OscOnUdpPortsActive".
		/// </summary>
		public static ConfigurationData GetConfigurationData(string path)
		{
			ConfigurationDataSet cfDataSet = GetConfigFileDataSet();

			// The path is quoted for the DataTable filter, so a quote in the path is doubled (O'x
			// becomes O''x) instead of ending the literal.
			foreach (DataRow dr in cfDataSet.Configuration.Select(string.Format("Path = '{0}'", EscapeFilterValue(path)), "Path ASC"))
			{
				ConfigurationDataSet.ConfigurationRow cfRow = (ConfigurationDataSet.ConfigurationRow)dr;
				// Equals is an exact, case-sensitive comparison, so only rows whose Path matches
				// exactly are used.
				if (cfRow.Path.Equals(path))
				{
					ConfigurationData cf = ConvertToConfigurationData(cfRow, NetworkTools.LocalIpAddress.ToString(), FixtureId);
					return cf;
				}
			}

			// Reached when no row matches, so callers must expect an exception for unknown paths.
			throw new Exception("Path does not exist.");
		}

		/// <summary>
		/// Set configurationdata.
		///	Value is set to the config set manager and the configuration file.
		/// </summary>
		public static void SetConfigurationData(string path, string valu)
		{
			// The manager is updated first, then the file. If the file step throws, the manager
			// already holds the new value.
			if (ConfigSetManager != null)
			{
				ConfigSetManager.SetValue(path, valu);
			}

			ConfigurationDataSet cfDataSet = GetConfigFileDataSet();

			foreach (DataRow dr in cfDataSet.Configuration.Select(string.Format("Path = '{0}'", EscapeFilterValue(path)), "Path ASC"))
			{
				ConfigurationDataSet.ConfigurationRow cfRow = (ConfigurationDataSet.ConfigurationRow)dr;
				if (cfRow.Path.Equals(path))
				{
					// Every row with this exact path is updated. If none matches, the file is
					// still rewritten with no change.
					cfRow.Value = valu;
				}
			}

			// AcceptChanges marks the rows unchanged, so the whole DataSet is saved as plain
			// current data and the complete file is overwritten.
			cfDataSet.AcceptChanges();
			cfDataSet.WriteXml(configurationFile);
		}

		/// <summary>
		/// The max number of media layers for the fixture.
		/// </summary>
		public static int MaximumNumberOfMediaLayers
		{
			get
			{
				string model = Model;
				// Model names map to fixed limits: DLV gives 4, the three Axon HD variants give
				// 10, and any other name gives 9.
				if (model.Equals("DLV"))
				{
					return 4;
				}

				if (model.Equals("AxonHDPro") ||
					model.Equals("AxonHDProLive") ||
					model.Equals("AxonHD"))
				{
					return 10;
				}

				return 9;
			}
		}

		private static void SetupDisplayConfigurationData()
		{
			ConfigurationDataSet configDataSet = GetConfigFileDataSet();

			using (ManagedDisplaySettings displaySetting = new ManagedDisplaySettings())
			{
				// Make these have the same index!!!

				ManagedDisplayParameters[] activeDisplayParameters = new ManagedDisplayParameters[2]{
					displaySetting.GetPrimaryDisplayParameters(),
					displaySetting.GetSecondaryDisplayParameters()};

				ManagedDisplayParameters[][] availableDisplayParameters = new ManagedDisplayParameters[2][];
				availableDisplayParameters[0] = displaySetting.GetAvailablePrimaryDisplayParameters();
				availableDisplayParameters[1] = displaySetting.GetAvailableSecondaryDisplayParameters();

				string[] filters = new string[2]{
					"Path = 'Menu\\PrimaryDisplayParameters'",
					"Path = 'Menu\\SecondaryDisplayParameters'"};

				for (int i = 0; i < 2; i++)
				{
					// The current mode is written as width x height, then frequency and bits per
					// pixel, for example "1920x1080 60 32".
					string valu = string.Format("{0}x{1} {2} {3}",
						activeDisplayParameters[i].GetPixelsWidth(),
						activeDisplayParameters[i].GetPixelsHeight(),
						activeDisplayParameters[i].GetDisplayFrequency(),
						activeDisplayParameters[i].GetBitsPerPixel());

					// The validation text is "Enumeration" followed by one comma-separated entry
					// per available mode, in the same format as the value, so the current mode can
					// be offered as one of the choices.
					StringBuilder sb = new StringBuilder("Enumeration");
					foreach (ManagedDisplayParameters managedDisplayParameters in availableDisplayParameters[i])
					{
						sb.Append(",");
						sb.Append(managedDisplayParameters.GetPixelsWidth());
						sb.Append("x");
						sb.Append(managedDisplayParameters.GetPixelsHeight());
						sb.Append(" ");
						sb.Append(managedDisplayParameters.GetDisplayFrequency());
						sb.Append(" ");
						sb.Append(managedDisplayParameters.GetBitsPerPixel());
					}

					// Only rows whose Path matches the filter for this display are changed; if
					// none exists, nothing is added.
					foreach (DataRow dr in configDataSet.Configuration.Select(filters[i], "Path ASC"))
					{
						ConfigurationDataSet.ConfigurationRow cfRow = (ConfigurationDataSet.ConfigurationRow)dr;
						cfRow.Value = valu;
						cfRow.ValidationData = sb.ToString();
					}
				}
			}

			configDataSet.AcceptChanges();
			configDataSet.WriteXml(configurationFile);

		}

		/// <summary>
		/// Check if the ConfigSetManager should be used;
		/// if not, the local configuration is used.
		/// </summary>
		private static bool IsConfigSetManagerActive()
		{
			// When the setting is absent, the default is true, so the manager is used.
			return Config.Instance().GetConfigBool("ConfigSetManagerActive", true);
		}

		private static ConfigSetManager ConfigSetManager
		{
			get
			{
				// The client is looked up lazily. If it returns null, the lookup is repeated on
				// the next access.
				if (configSetManager == null && IsConfigSetManagerActive())
				{
					configSetManager = ConfigSetManagerClient.GetConfigSetManager();
				}

				return configSetManager;
			}
		}

		private static ConfigurationDataSet GetConfigFileDataSet()
		{
			ConfigurationDataSet cfDataSet = new ConfigurationDataSet();
			// Each call creates a new DataSet from disk, so edits to one returned set are not seen
			// by others until written.
			cfDataSet.ReadXml(configurationFile);
			return cfDataSet;
		}

		private static int GetIntConfigurationValue(string valuePath)
		{
			if (ConfigSetManager != null)
			{
				string valu = ConfigSetManager.GetValue(valuePath);
				// A manager value is converted with 0 passed as the fallback argument.
				return ConvertTools.GetInt(valu, 0);
			}
			else
			{
				// If no row matches, 0 is returned; with several matches, the last one processed
				// sets the result.
				int ret = 0;
				ConfigurationDataSet cfDataSet = GetConfigFileDataSet();

				foreach (DataRow dr in cfDataSet.Configuration.Select(string.Format("Path = '{0}'", EscapeFilterValue(valuePath)), "Path ASC"))
				{
					ConfigurationDataSet.ConfigurationRow cfRow = (ConfigurationDataSet.ConfigurationRow)dr;
					if (cfRow.Path.Equals(valuePath))
					{
						ret = ConvertTools.GetInt(cfRow.Value, ret);
					}
				}

				return ret;
			}

		}

		private static string GetStringConfigurationValue(string valuePath)
		{
			if (ConfigSetManager != null)
			{
				return ConfigSetManager.GetValue(valuePath);
			}
			else
			{
				// Without a manager, an unknown path yields an empty string rather than null.
				string ret = "";
				ConfigurationDataSet cfDataSet = GetConfigFileDataSet();

				foreach (DataRow dr in cfDataSet.Configuration.Select(string.Format("Path = '{0}'", EscapeFilterValue(valuePath)), "Path ASC"))
				{
					ConfigurationDataSet.ConfigurationRow cfRow = (ConfigurationDataSet.ConfigurationRow)dr;
					if (cfRow.Path.Equals(valuePath))
					{
						ret = cfRow.Value;
					}
				}

				return ret;
			}
		}

		private static string EscapeFilterValue(string value)
		{
			// Doubling single quotes keeps the value inside the quoted literal of a DataTable
			// filter expression.
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// Assigned only in the static constructor; null until then or if that assignment fails.
		/// </summary>
		private static readonly string configurationFile = null;
		/// <summary>
		/// Cache for the ConfigSetManager property; stays null while the manager is disabled or not
		/// found.
		/// </summary>
		private static ConfigSetManager configSetManager = null;
	}


}
