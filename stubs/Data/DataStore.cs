// Stand-in for the host platform (not part of the scheduling module): the in-memory database of a run.
using System;
using System.Collections;
using System.Data;
using System.IO;

namespace Welririx.Core.Data
{
	/// <summary>
	/// The data of a run: one DataSet merged from every "*Data.xml" file (inline schema) found under the
	/// application's base directory. It is loaded on first use; changes stay in memory until <see cref="Reset"/>.
	/// </summary>
	public static class DataStore
	{
		private static readonly object s_Lock = new object();
		private static DataSet s_Data;

		/// <summary>The merged data, loaded on first use.</summary>
		public static DataSet Data
		{
			get
			{
				lock (s_Lock)
				{
					if (s_Data == null)
						s_Data = Load(AppDomain.CurrentDomain.BaseDirectory);
					return s_Data;
				}
			}
		}

		/// <summary>Drops every in-memory change: the next use reloads the files.</summary>
		public static void Reset()
		{
			lock (s_Lock)
			{
				s_Data = null;
			}
		}

		/// <summary>The table of that name, or null when there is none.</summary>
		public static DataTable Table(string name)
		{
			if (name == null || name.Length == 0)
				return null;
			DataSet ds = Data;
			return ds.Tables.Contains(name) ? ds.Tables[name] : null;
		}

		/// <summary>
		/// The live (not deleted) rows of the table that match the criteria, in table order; all of them
		/// when the criteria are null or empty, none when the table does not exist.
		/// </summary>
		public static DataRow[] Select(string table, DBOperativeCollection criteria)
		{
			DataTable dt = Table(table);
			if (dt == null)
				return new DataRow[0];
			ArrayList alRows = new ArrayList();
			lock (s_Lock)
			{
				foreach (DataRow row in dt.Rows)
				{
					if (row.RowState == DataRowState.Deleted || row.RowState == DataRowState.Detached)
						continue;
					if (criteria == null || criteria.Count == 0 || criteria.Matches(row))
						alRows.Add(row);
				}
			}
			return (DataRow[])alRows.ToArray(typeof(DataRow));
		}

		/// <summary>The next free whole-number key of the column: the largest value + 1, or 1 when there is none.</summary>
		public static int NextKey(string table, string keyColumn)
		{
			DataTable dt = Table(table);
			if (dt == null || !dt.Columns.Contains(keyColumn))
				return 1;
			int iMax = 0;
			lock (s_Lock)
			{
				foreach (DataRow row in dt.Rows)
				{
					if (row.RowState == DataRowState.Deleted || row.RowState == DataRowState.Detached)
						continue;
					object oValue = row[keyColumn];
					if (oValue == null || oValue == DBNull.Value)
						continue;
					int iValue = Converter.CastToInt(oValue);
					if (iValue > iMax)
						iMax = iValue;
				}
			}
			return iMax + 1;
		}

		/// <summary>
		/// Reads every "*Data.xml" under the directory (recursively, in path order; a file name seen
		/// before, such as a second copy of the same file, is skipped) and merges them into one DataSet.
		/// </summary>
		private static DataSet Load(string baseDirectory)
		{
			DataSet dsAll = new DataSet("WelririxData");
			if (baseDirectory == null || !Directory.Exists(baseDirectory))
				return dsAll;

			string[] arrFiles = Directory.GetFiles(baseDirectory, "*Data.xml", SearchOption.AllDirectories);
			Array.Sort(arrFiles, StringComparer.OrdinalIgnoreCase);
			Hashtable htSeen = new Hashtable(StringComparer.OrdinalIgnoreCase);
			foreach (string sPath in arrFiles)
			{
				string sName = Path.GetFileName(sPath);
				if (htSeen.ContainsKey(sName))
					continue;
				htSeen[sName] = sPath;

				DataSet dsFile = new DataSet();
				try
				{
					dsFile.ReadXml(sPath, XmlReadMode.ReadSchema);
				}
				catch (Exception ex)
				{
					throw new InvalidOperationException("Could not read data file " + sPath + ": " + ex.Message, ex);
				}
				dsAll.Merge(dsFile, false, MissingSchemaAction.Add);
			}
			dsAll.AcceptChanges();
			return dsAll;
		}
	}
}
