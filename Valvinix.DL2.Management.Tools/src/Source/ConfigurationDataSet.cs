/*
 * Defines a typed DataSet with one table, "Configuration", whose rows expose each column as a
 * typed property. The constructor builds that table and adds it to Tables. The table's two
 * overrides make the DataSet machinery create ConfigurationRow objects, so any row of the table
 * can be cast to ConfigurationRow.
 */
using System;
using System.Data;

namespace Valvinix.DL2.Management.Tools.Source
{
	/// <summary>
	/// Typed DataSet of ConfigurationDataSet.xml: one row per configuration value of the server.
	/// </summary>
	[Serializable]
	public class ConfigurationDataSet : DataSet
	{
		private ConfigurationDataTable tableConfiguration;

		public ConfigurationDataSet()
		{
			this.DataSetName = "ConfigurationDataSet";
			// The field and Tables hold the same table, so Configuration and
			// Tables["Configuration"] return one instance.
			this.tableConfiguration = new ConfigurationDataTable();
			this.Tables.Add(this.tableConfiguration);
		}

		public ConfigurationDataTable Configuration
		{
			get { return this.tableConfiguration; }
		}

		public class ConfigurationDataTable : DataTable
		{
			public ConfigurationDataTable() : base("Configuration")
			{
				// The row properties look columns up by these names, so a renamed column here must
				// be renamed there too.
				foreach (string column in new string[] { "Path", "Name", "DisplayName", "Value", "DefaultValue" })
					this.Columns.Add(column, typeof(string));
				this.Columns.Add("ReadOnly", typeof(bool));
				this.Columns.Add("ValidationData", typeof(string));
				this.Columns.Add("ValidationDataDescription", typeof(string));
			}

			protected override Type GetRowType()
			{
				return typeof(ConfigurationRow);
			}

			/// <summary>
			/// NewRow and rows loaded from XML are built here, which is what makes every row a
			/// ConfigurationRow.
			/// </summary>
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new ConfigurationRow(builder);
			}
		}

		/// <summary>
		/// A column the file leaves out reads as "" (or false).
		/// </summary>
		public class ConfigurationRow : DataRow
		{
			internal ConfigurationRow(DataRowBuilder builder) : base(builder)
			{
			}

			private string GetText(string column)
			{
				// A DBNull cell would fail the string cast, so it reads as "".
				return IsNull(column) ? "" : (string)this[column];
			}

			public string Path { get { return GetText("Path"); } set { this["Path"] = value; } }
			public string Name { get { return GetText("Name"); } set { this["Name"] = value; } }
			public string DisplayName { get { return GetText("DisplayName"); } set { this["DisplayName"] = value; } }
			public string Value { get { return GetText("Value"); } set { this["Value"] = value; } }
			public string DefaultValue { get { return GetText("DefaultValue"); } set { this["DefaultValue"] = value; } }
			public bool ReadOnly { get { return !IsNull("ReadOnly") && (bool)this["ReadOnly"]; } set { this["ReadOnly"] = value; } }
			public string ValidationData { get { return GetText("ValidationData"); } set { this["ValidationData"] = value; } }
			public string ValidationDataDescription { get { return GetText("ValidationDataDescription"); } set { this["ValidationDataDescription"] = value; } }
		}
	}
}
