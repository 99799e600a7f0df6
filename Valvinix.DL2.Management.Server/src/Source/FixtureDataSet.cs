/*
 * Builds an in-memory table with four string columns, filled one row per AddFixtureRow call and
 * reached through the Fixture property.
 */
using System;
using System.Data;

namespace Valvinix.DL2.Management.Server.Source
{
	/// <summary>
	/// Typed DataSet of the servers found: one Fixture row per server.
	/// </summary>
	[Serializable]
	internal class FixtureDataSet : DataSet
	{
		private FixtureDataTable tableFixture;

		public FixtureDataSet()
		{
			this.DataSetName = "FixtureDataSet";
			this.tableFixture = new FixtureDataTable();
			this.Tables.Add(this.tableFixture);
		}

		public FixtureDataTable Fixture
		{
			get { return this.tableFixture; }
		}

		public class FixtureDataTable : DataTable
		{
			public FixtureDataTable() : base("Fixture")
			{
				// This column order fixes the order in which AddFixtureRow must pass its values.
				foreach (string column in new string[] { "UniqueNumber", "Hostname", "IpAddress", "String1" })
					this.Columns.Add(column, typeof(string));
			}

			public void AddFixtureRow(string uniqueNumber, string hostname, string ipAddress, string string1)
			{
				// Values map to columns by position, so this array order must match the column
				// list.
				this.Rows.Add(new object[] { uniqueNumber, hostname, ipAddress, string1 });
			}
		}
	}
}
