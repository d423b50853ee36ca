// Stand-in for another product module (CRM; not part of the scheduling module): service requests.
using System;
using System.Data;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Resources;

namespace Welririx.CRM
{
	/// <summary>A service request (table ServiceRequest).</summary>
	public interface IServiceRequest
	{
		int ServiceRequestNumber { get; set; }
		string Description { get; set; }

		/// <summary>The inspector; never null, EmployeeID "" when none is assigned.</summary>
		IEmployee Inspector { get; }

		/// <summary>Scheduled start; DateTime.MinValue when unset.</summary>
		DateTime ScheduledStartDateTime { get; set; }

		/// <summary>Due date and time; DateTime.MinValue when unset.</summary>
		DateTime ScheduledDueDateTime { get; set; }

		/// <summary>Loads the request by ServiceRequestNumber; NoDataFound when there is none.</summary>
		Result LoadByKey();
	}

	/// <summary>A service request. The scheduling applets test for this exact full type name.</summary>
	public class ServiceRequest : IServiceRequest
	{
		private int m_ServiceRequestNumber;
		private string m_Description = "";
		private readonly Employee m_Inspector = new Employee();
		private DateTime m_ScheduledStartDateTime = NullDefault.DateTimeDefault;
		private DateTime m_ScheduledDueDateTime = NullDefault.DateTimeDefault;

		public ServiceRequest()
		{
		}

		public int ServiceRequestNumber
		{
			get { return m_ServiceRequestNumber; }
			set { m_ServiceRequestNumber = value; }
		}

		public string Description
		{
			get { return m_Description; }
			set { m_Description = value ?? ""; }
		}

		public IEmployee Inspector
		{
			get { return m_Inspector; }
		}

		public DateTime ScheduledStartDateTime
		{
			get { return m_ScheduledStartDateTime; }
			set { m_ScheduledStartDateTime = value; }
		}

		public DateTime ScheduledDueDateTime
		{
			get { return m_ScheduledDueDateTime; }
			set { m_ScheduledDueDateTime = value; }
		}

		public Result LoadByKey()
		{
			DataRow row = m_ServiceRequestNumber != 0 ? RowReader.FindRow("ServiceRequest", "ServiceRequestNumber", m_ServiceRequestNumber) : null;
			if (row == null)
			{
				m_Description = "";
				m_Inspector.EmployeeID = "";
				m_ScheduledStartDateTime = NullDefault.DateTimeDefault;
				m_ScheduledDueDateTime = NullDefault.DateTimeDefault;
				return Result.NoDataFound;
			}
			m_Description = RowReader.GetString(row, "Description");
			m_Inspector.EmployeeID = RowReader.GetString(row, "Inspector").Trim();
			m_ScheduledStartDateTime = RowReader.GetDate(row, "ScheduledStartDateTime");
			m_ScheduledDueDateTime = RowReader.GetDate(row, "ScheduledDueDateTime");
			return Result.Success;
		}
	}
}
