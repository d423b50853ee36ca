// Stand-in for the host platform (not part of the scheduling module): typed reads of in-memory rows for the stand-in modules.
using System;
using System.Data;

namespace Welririx.Core.Data
{
	/// <summary>Reads row fields with the platform's null defaults ("" for text, 0, DateTime.MinValue).</summary>
	internal static class RowReader
	{
		/// <summary>The first live row of the table whose column equals the value, or null.</summary>
		public static DataRow FindRow(string table, string column, object value)
		{
			DBOperativeCollection oWhere = new DBOperativeCollection();
			oWhere.Add(new IDOperativeByCommonID("", table + "." + column, ComparisonOperator.Equal, value));
			DataRow[] arrRows = DataStore.Select(table, oWhere);
			return arrRows.Length > 0 ? arrRows[0] : null;
		}

		/// <summary>The live rows of the table whose column equals the value.</summary>
		public static DataRow[] FindRows(string table, string column, object value)
		{
			DBOperativeCollection oWhere = new DBOperativeCollection();
			oWhere.Add(new IDOperativeByCommonID("", table + "." + column, ComparisonOperator.Equal, value));
			return DataStore.Select(table, oWhere);
		}

		public static string GetString(DataRow row, string column)
		{
			if (row == null || !row.Table.Columns.Contains(column) || row[column] == DBNull.Value)
				return "";
			return Convert.ToString(row[column], System.Globalization.CultureInfo.InvariantCulture);
		}

		public static int GetInt(DataRow row, string column)
		{
			if (row == null || !row.Table.Columns.Contains(column) || row[column] == DBNull.Value)
				return 0;
			return Converter.CastToInt(row[column]);
		}

		public static DateTime GetDate(DataRow row, string column)
		{
			if (row == null || !row.Table.Columns.Contains(column) || row[column] == DBNull.Value)
				return NullDefault.DateTimeDefault;
			object oValue = row[column];
			if (oValue is DateTime)
				return (DateTime)oValue;
			DateTime dt;
			return DateTime.TryParse(oValue.ToString(), System.Globalization.CultureInfo.InvariantCulture,
				System.Globalization.DateTimeStyles.None, out dt) ? dt : NullDefault.DateTimeDefault;
		}
	}
}
