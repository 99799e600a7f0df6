/*
 * Builds a DataSet with a single table, named Config, that has two string columns and hands out
 * ConfigRow objects, so callers read and write each entry through typed properties. The
 * constructor creates and registers that table once, and Config returns the same instance.
 */
using System;
using System.Data;

namespace Valvinix.DL2.Tools.Source
{
	/// <summary>
	/// Typed DataSet of Config.xml: one table, Config, of Key and Value rows.
	/// </summary>
	[Serializable]
	public class ConfigDataSet : DataSet
	{
		private ConfigDataTable tableConfig;

		public ConfigDataSet()
		{
			this.DataSetName = "ConfigDataSet";
			this.tableConfig = new ConfigDataTable();
			this.Tables.Add(this.tableConfig);
		}

		public ConfigDataTable Config
		{
			get { return this.tableConfig; }
		}

		public class ConfigDataTable : DataTable
		{
			public ConfigDataTable() : base("Config")
			{
				this.Columns.Add("Key", typeof(string));
				this.Columns.Add("Value", typeof(string));
			}

			protected override Type GetRowType()
			{
				return typeof(ConfigRow);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new ConfigRow(builder);
			}
		}

		public class ConfigRow : DataRow
		{
			internal ConfigRow(DataRowBuilder builder) : base(builder)
			{
			}

			public string Key
			{
				// The cast throws InvalidCastException while the cell holds DBNull, as it does in
				// a new row whose Key was never set.
				get { return (string)this["Key"]; }
				set { this["Key"] = value; }
			}

			public string Value
			{
				get { return (string)this["Value"]; }
				set { this["Value"] = value; }
			}
		}
	}
}
