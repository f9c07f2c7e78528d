/*
 * Holds the prefix and suffix as a typed DataSet with one table, general, of two string columns.
 * Its rows come out as generalRow because the table overrides GetRowType and NewRowFromBuilder.
 * Callers make a row with NewgeneralRow, fill it, add it with AddgeneralRow and later read it back
 * by index.
 */
using System;
using System.Data;

namespace AlbumMaker
{
	/// <summary>
	/// The saved settings (AlbumMakerSettings.mos): one row of the table general holds the album
	/// prefix and suffix. A value missing from the file reads as null.
	/// </summary>
	public class Settings : DataSet
	{
		private generalDataTable tablegeneral = new generalDataTable();

		public Settings()
		{
			this.DataSetName = "Settings";
			this.Tables.Add(this.tablegeneral);
		}

		public generalDataTable general
		{
			get { return this.tablegeneral; }
		}

		public class generalDataTable : DataTable
		{
			public generalDataTable() : base("general")
			{
				this.Columns.Add("prefix", typeof(string));
				this.Columns.Add("suffix", typeof(string));
			}

			public int Count
			{
				get { return this.Rows.Count; }
			}

			public generalRow this[int index]
			{
				get { return (generalRow)this.Rows[index]; }
			}

			public generalRow NewgeneralRow()
			{
				return (generalRow)this.NewRow();
			}

			public void AddgeneralRow(generalRow row)
			{
				this.Rows.Add(row);
			}

			protected override Type GetRowType()
			{
				return typeof(generalRow);
			}

			/// <summary>
			/// NewRow calls this, so rows made through NewgeneralRow or the plain DataTable are
			/// generalRow, and the casts in the indexer and NewgeneralRow hold.
			/// </summary>
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new generalRow(builder);
			}
		}

		public class generalRow : DataRow
		{
			internal generalRow(DataRowBuilder builder) : base(builder)
			{
			}

			public string prefix
			{
				// as turns the DBNull of an unset cell into null, where a cast would throw
				// InvalidCastException.
				get { return this["prefix"] as string; }
				set { this["prefix"] = value; }
			}

			public string suffix
			{
				get { return this["suffix"] as string; }
				set { this["suffix"] = value; }
			}
		}
	}
}
