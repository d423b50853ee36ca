// Stand-in for another product module (Work Management; not part of the scheduling module): work orders and group projects.
using System;
using System.Data;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Resources;

namespace Welririx.WorkManagement
{
	/// <summary>A work order (table WorkOrder).</summary>
	public interface IWorkOrder
	{
		int WorkOrderNumber { get; set; }
		string Description { get; set; }

		/// <summary>The assignee; never null, EmployeeID "" when unassigned.</summary>
		IEmployee AssignedTo { get; }

		/// <summary>Scheduled start; DateTime.MinValue when unset.</summary>
		DateTime ScheduledDateTime { get; set; }

		/// <summary>Scheduled finish; DateTime.MinValue when unset.</summary>
		DateTime ScheduledFinish { get; set; }

		/// <summary>Loads the work order by WorkOrderNumber; NoDataFound when there is none.</summary>
		Result LoadByKey();
	}

	/// <summary>A group project (table GroupProject).</summary>
	public interface IGroupProject
	{
		int GroupProjectKey { get; set; }
		string Description { get; set; }

		/// <summary>Loads the group project by GroupProjectKey; NoDataFound when there is none.</summary>
		Result LoadByKey();
	}

	/// <summary>A work order. The scheduling applets test for this exact full type name.</summary>
	public class WorkOrder : IWorkOrder
	{
		private int m_WorkOrderNumber;
		private string m_Description = "";
		private readonly Employee m_AssignedTo = new Employee();
		private DateTime m_ScheduledDateTime = NullDefault.DateTimeDefault;
		private DateTime m_ScheduledFinish = NullDefault.DateTimeDefault;

		public WorkOrder()
		{
		}

		public int WorkOrderNumber
		{
			get { return m_WorkOrderNumber; }
			set { m_WorkOrderNumber = value; }
		}

		public string Description
		{
			get { return m_Description; }
			set { m_Description = value ?? ""; }
		}

		public IEmployee AssignedTo
		{
			get { return m_AssignedTo; }
		}

		public DateTime ScheduledDateTime
		{
			get { return m_ScheduledDateTime; }
			set { m_ScheduledDateTime = value; }
		}

		public DateTime ScheduledFinish
		{
			get { return m_ScheduledFinish; }
			set { m_ScheduledFinish = value; }
		}

		public Result LoadByKey()
		{
			DataRow row = m_WorkOrderNumber != 0 ? RowReader.FindRow("WorkOrder", "WorkOrderNumber", m_WorkOrderNumber) : null;
			if (row == null)
			{
				m_Description = "";
				m_AssignedTo.EmployeeID = "";
				m_ScheduledDateTime = NullDefault.DateTimeDefault;
				m_ScheduledFinish = NullDefault.DateTimeDefault;
				return Result.NoDataFound;
			}
			m_Description = RowReader.GetString(row, "Description");
			m_AssignedTo.EmployeeID = RowReader.GetString(row, "AssignedTo").Trim();
			m_ScheduledDateTime = RowReader.GetDate(row, "ScheduledDateTime");
			m_ScheduledFinish = RowReader.GetDate(row, "ScheduledFinish");
			return Result.Success;
		}
	}

	/// <summary>A group project.</summary>
	public class GroupProject : IGroupProject
	{
		private int m_GroupProjectKey;
		private string m_Description = "";

		public GroupProject()
		{
		}

		public int GroupProjectKey
		{
			get { return m_GroupProjectKey; }
			set { m_GroupProjectKey = value; }
		}

		public string Description
		{
			get { return m_Description; }
			set { m_Description = value ?? ""; }
		}

		public Result LoadByKey()
		{
			DataRow row = m_GroupProjectKey != 0 ? RowReader.FindRow("GroupProject", "GroupProjectKey", m_GroupProjectKey) : null;
			if (row == null)
			{
				m_Description = "";
				return Result.NoDataFound;
			}
			m_Description = RowReader.GetString(row, "Description");
			return Result.Success;
		}
	}
}
