using System;
using System.Collections;
using System.Data;
using System.Globalization;

using Welririx.Core;
using Welririx.Core.Data;

namespace Welririx.ResourcesManager.Scheduling
{
	/// <summary>
	/// The scheduling module's tables (SchedulingData.xml) and the typed row access the module's
	/// business objects share. Every read skips deleted rows; every write goes to the run's DataStore.
	/// </summary>
	internal static class SchedulingStore
	{
		#region Table names

		public const string PoolTypeCodeTable				= "PoolTypeCode";
		public const string UsageGroupTypeCodeTable			= "UsageGroupTypeCode";

		public const string PoolEmployeeTypeTable			= "PoolEmployeeType";
		public const string PoolFleetEquipmentTypeTable		= "PoolFleetEquipmentType";
		public const string PoolPlantEquipmentTypeTable		= "PoolPlantEquipmentType";
		public const string PoolVehicleTypeTable			= "PoolVehicleType";

		public const string PoolEmployeeTable				= "PoolEmployee";
		public const string PoolFleetEquipmentTable			= "PoolFleetEquipment";
		public const string PoolPlantEquipmentTable			= "PoolPlantEquipment";
		public const string PoolVehicleTable				= "PoolVehicle";

		public const string UsageGroupTypeTable				= "UsageGroupType";
		public const string UsageGroupEmployeeTable			= "UsageGroupEmployee";
		public const string UsageGroupFleetEquipmentTable	= "UsageGroupFleetEquipment";
		public const string UsageGroupPlantEquipmentTable	= "UsageGroupPlantEquipment";
		public const string UsageGroupVehicleTable			= "UsageGroupVehicle";

		public const string EmployeeScheduleTable			= "EmployeeSchedule";
		public const string FleetEquipmentScheduleTable		= "FleetEquipmentSchedule";
		public const string PlantEquipmentScheduleTable		= "PlantEquipmentSchedule";
		public const string VehicleScheduleTable			= "VehicleSchedule";

		/// <summary>
		/// Pool and usage-group keys of 1 or less mean "none chosen" to the applets, so the first
		/// key ever handed out is 2.
		/// </summary>
		public const int FirstKey = 2;

		#endregion

		#region Reads

		/// <summary>The live rows of the table whose column equals the value (case-insensitive for text); none when the table is missing.</summary>
		public static DataRow[] FindRows(string table, string column, object value)
		{
			ArrayList alRows = new ArrayList();
			DataTable dt = DataStore.Table(table);
			if (dt == null || !dt.Columns.Contains(column))
				return new DataRow[0];

			foreach (DataRow row in dt.Rows)
			{
				if (!IsLive(row))
					continue;
				if (SameValue(row[column], value))
					alRows.Add(row);
			}
			return (DataRow[])alRows.ToArray(typeof(DataRow));
		}

		/// <summary>The live rows of the table matching both column values; none when the table is missing.</summary>
		public static DataRow[] FindRows(string table, string column1, object value1, string column2, object value2)
		{
			ArrayList alRows = new ArrayList();
			foreach (DataRow row in FindRows(table, column1, value1))
			{
				if (row.Table.Columns.Contains(column2) && SameValue(row[column2], value2))
					alRows.Add(row);
			}
			return (DataRow[])alRows.ToArray(typeof(DataRow));
		}

		/// <summary>The first live row of the table whose column equals the value, or null.</summary>
		public static DataRow FindRow(string table, string column, object value)
		{
			DataRow[] arrRows = FindRows(table, column, value);
			return arrRows.Length > 0 ? arrRows[0] : null;
		}

		/// <summary>Every live row of the table, in table order; none when the table is missing.</summary>
		public static DataRow[] AllRows(string table)
		{
			return DataStore.Select(table, null);
		}

		/// <summary>False for rows that were deleted or removed.</summary>
		public static bool IsLive(DataRow row)
		{
			return row != null && row.RowState != DataRowState.Deleted && row.RowState != DataRowState.Detached;
		}

		public static string GetString(DataRow row, string column)
		{
			if (row == null || !row.Table.Columns.Contains(column) || row[column] == DBNull.Value)
				return "";
			return System.Convert.ToString(row[column], CultureInfo.InvariantCulture);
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
			return DateTime.TryParse(oValue.ToString(), CultureInfo.InvariantCulture, DateTimeStyles.None, out dt)
				? dt : NullDefault.DateTimeDefault;
		}

		#endregion

		#region Writes

		/// <summary>The table, or an exception naming it when the data files do not hold it.</summary>
		public static DataTable RequireTable(string table)
		{
			DataTable dt = DataStore.Table(table);
			if (dt == null)
				throw new InvalidOperationException("The scheduling data has no table " + table + " (SchedulingData.xml not loaded?)");
			return dt;
		}

		/// <summary>The next free key of the table, never below <see cref="FirstKey"/>.</summary>
		public static int NextKey(string table, string keyColumn)
		{
			return Math.Max(FirstKey, DataStore.NextKey(table, keyColumn));
		}

		/// <summary>A new row of the table, not added yet.</summary>
		public static DataRow NewRow(string table)
		{
			return RequireTable(table).NewRow();
		}

		/// <summary>Adds the row to its table.</summary>
		public static void AddRow(DataRow row)
		{
			row.Table.Rows.Add(row);
		}

		/// <summary>Sets a field, writing DBNull for a null value.</summary>
		public static void SetField(DataRow row, string column, object value)
		{
			if (!row.Table.Columns.Contains(column))
				return;
			row[column] = value ?? DBNull.Value;
		}

		/// <summary>Removes every given row from its table.</summary>
		public static void RemoveRows(DataRow[] rows)
		{
			foreach (DataRow row in rows)
			{
				if (IsLive(row))
					row.Table.Rows.Remove(row);
			}
		}

		#endregion

		#region Helpers

		/// <summary>Compares a field with a value: numbers as numbers, text trimmed and case-insensitive.</summary>
		private static bool SameValue(object field, object value)
		{
			bool bFieldNull = field == null || field == DBNull.Value;
			bool bValueNull = value == null || value == DBNull.Value;
			if (bFieldNull || bValueNull)
				return bFieldNull && bValueNull;

			if (value is int || value is Enum)
				return Converter.CastToInt(field) == System.Convert.ToInt32(value, CultureInfo.InvariantCulture)
					&& field.ToString().Trim().Length > 0;

			return String.Compare(System.Convert.ToString(field, CultureInfo.InvariantCulture).Trim(),
				System.Convert.ToString(value, CultureInfo.InvariantCulture).Trim(),
				StringComparison.OrdinalIgnoreCase) == 0;
		}

		#endregion
	}
}
