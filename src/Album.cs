using System;
using System.Collections;
using System.Data;

namespace AlbumMaker
{
	/// <summary>
	/// The track list of an album: one row a track with its file name, full path and length in
	/// bytes. The table makes its rows as TracksRow, also when rows are added through the plain
	/// DataTable, so the track list can be shuffled and reordered by copying rows.
	/// </summary>
	public class Album : DataSet
	{
		private TracksDataTable tableTracks = new TracksDataTable();

		public Album()
		{
			this.DataSetName = "Album";
			this.Tables.Add(this.tableTracks);
		}

		public TracksDataTable Tracks
		{
			get { return this.tableTracks; }
		}

		public class TracksDataTable : DataTable, IEnumerable
		{
			public TracksDataTable() : base("Tracks")
			{
				this.Columns.Add("TrackName", typeof(string));
				this.Columns.Add("TrackFullName", typeof(string));
				this.Columns.Add("TrackLength", typeof(long));
			}

			public int Count
			{
				get { return this.Rows.Count; }
			}

			public TracksRow this[int index]
			{
				get { return (TracksRow)this.Rows[index]; }
			}

			public TracksRow NewTracksRow()
			{
				return (TracksRow)this.NewRow();
			}

			public void AddTracksRow(TracksRow row)
			{
				this.Rows.Add(row);
			}

			public void RemoveTracksRow(TracksRow row)
			{
				this.Rows.Remove(row);
			}

			public IEnumerator GetEnumerator()
			{
				return this.Rows.GetEnumerator();
			}

			protected override Type GetRowType()
			{
				return typeof(TracksRow);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new TracksRow(builder);
			}
		}

		public class TracksRow : DataRow
		{
			internal TracksRow(DataRowBuilder builder) : base(builder)
			{
			}

			public string TrackName
			{
				get { return (string)this["TrackName"]; }
				set { this["TrackName"] = value; }
			}

			public string TrackFullName
			{
				get { return (string)this["TrackFullName"]; }
				set { this["TrackFullName"] = value; }
			}

			public long TrackLength
			{
				get { return (long)this["TrackLength"]; }
				set { this["TrackLength"] = value; }
			}
		}
	}
}
