/*
 * Data read for import: the table, the target table name and the columns' info, from which
 * SQLScript builds its insert scripts and statistics.
 */
using System.Collections.Generic;
using System.Data;

namespace Utils.Import
{
	public class ImportFileBase
	{
		private DataTable dt;
		private List<ImportColumnInfo> columnsInfo = new List<ImportColumnInfo>();

		public ImportFileBase(DataTable dt)
		{
			this.dt = dt;
			foreach (DataColumn column in dt.Columns)
				columnsInfo.Add(new ImportColumnInfo(column));
		}

		public DataTable DataTable { get { return dt; } }
		public string TableName { get { return dt.TableName; } }
		public List<ImportColumnInfo> ColumnsInfo { get { return columnsInfo; } }
	}

	public class ImportColumnInfo
	{
		private string name;
		private int maxLen;

		public ImportColumnInfo(DataColumn column)
		{
			name = column.ColumnName;
			maxLen = column.MaxLength;
		}

		public string Name { get { return name; } }
		/// <summary>
		/// The longest text the column takes; -1 means no limit.
		/// </summary>
		public int MaxLen { get { return maxLen; } }
	}

	/// <summary>
	/// Statistics of the values written to one column: how many and the longest.
	/// </summary>
	public class StatColumn
	{
		private ImportColumnInfo info;
		private int count;
		private int maxLength;

		public StatColumn(ImportColumnInfo info)
		{
			this.info = info;
		}

		public ImportColumnInfo ImportColumnInfo { get { return info; } }
		public int Count { get { return count; } }
		public int MaxLength { get { return maxLength; } }

		public void UpdateStat(string val)
		{
			count++;
			if (val != null && val.Length > maxLength)
				maxLength = val.Length;
		}
	}
}
