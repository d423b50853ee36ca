using System;
using System.Data;

using Welririx.Core;

namespace Welririx.ResourcesManager.Scheduling
{
	#region Interfaces

	/// <summary>
	/// A resource-pool type code (table PoolTypeCode), shared by the four pool kinds; it is also the
	/// type of each pool's PoolType.
	/// </summary>
	public interface IPoolTypeCode
	{
		/// <summary>The code; "" when none.</summary>
		string Code { get; set; }

		/// <summary>The code's description; "" until loaded.</summary>
		string Description { get; set; }

		/// <summary>Loads the type code by Code; NoDataFound when the code does not exist.</summary>
		Result Load();
	}

	/// <summary>A usage-group type code (table UsageGroupTypeCode); also the type of a group's GroupType.</summary>
	public interface IUsageGroupTypeCode
	{
		/// <summary>The code; "" when none.</summary>
		string Code { get; set; }

		/// <summary>The code's description; "" until loaded.</summary>
		string Description { get; set; }

		/// <summary>Loads the type code by Code; NoDataFound when the code does not exist.</summary>
		Result Load();
	}

	#endregion

	#region TypeCodeBase

	/// <summary>
	/// A code with a description, read by code (trimmed, case-insensitive) from one table.
	/// </summary>
	public abstract class TypeCodeBase
	{
		private string m_Code			= "";
		private string m_Description	= "";

		protected TypeCodeBase()
		{
		}

		/// <summary>The table the codes live in.</summary>
		internal abstract string TableName { get; }

		/// <summary>The code; "" when none.</summary>
		public string Code
		{
			get { return m_Code; }
			set { m_Code = value ?? ""; }
		}

		/// <summary>The code's description; "" until loaded.</summary>
		public string Description
		{
			get { return m_Description; }
			set { m_Description = value ?? ""; }
		}

		/// <summary>
		/// Loads the type code by Code. A blank or unknown code gives NoDataFound and an empty
		/// description; the code as found in the table replaces the typed one otherwise.
		/// </summary>
		public Result Load()
		{
			DataRow row = m_Code.Trim().Length > 0 ? SchedulingStore.FindRow(TableName, "Code", m_Code.Trim()) : null;
			if (row == null)
			{
				m_Description = "";
				return Result.NoDataFound;
			}

			m_Code = SchedulingStore.GetString(row, "Code");
			m_Description = SchedulingStore.GetString(row, "Description");
			return Result.Success;
		}

		/// <summary>True when the code exists in the table.</summary>
		internal static bool Exists(string table, string code)
		{
			return code != null && code.Trim().Length > 0 && SchedulingStore.FindRow(table, "Code", code.Trim()) != null;
		}
	}

	#endregion

	#region PoolTypeCode

	/// <summary>A resource-pool type code such as EMP or EQP.</summary>
	public class PoolTypeCode : TypeCodeBase, IPoolTypeCode
	{
		public PoolTypeCode() : base()
		{
		}

		internal override string TableName
		{
			get { return SchedulingStore.PoolTypeCodeTable; }
		}
	}

	#endregion

	#region UsageGroupTypeCode

	/// <summary>A usage-group type code such as CREW.</summary>
	public class UsageGroupTypeCode : TypeCodeBase, IUsageGroupTypeCode
	{
		public UsageGroupTypeCode() : base()
		{
		}

		internal override string TableName
		{
			get { return SchedulingStore.UsageGroupTypeCodeTable; }
		}
	}

	#endregion
}
