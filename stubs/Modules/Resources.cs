// Stand-in for another product module (Resources; not part of the scheduling module): employees, shifts and job classes.
using System;
using System.Collections;
using System.Data;
using Welririx.Core;
using Welririx.Core.Data;

namespace Welririx.Resources
{
	#region Interfaces

	/// <summary>An employee. Everything but EmployeeID is read from the data for the current EmployeeID.</summary>
	public interface IEmployee
	{
		string EmployeeID { get; set; }

		/// <summary>"First [Middle] Last"; "" when the employee does not exist.</summary>
		string Name { get; }

		/// <summary>The employee's weekly shift rows, loaded lazily for the current EmployeeID.</summary>
		AvailabilityCollection Availabilities { get; }

		/// <summary>The employee's job classes, loaded lazily for the current EmployeeID.</summary>
		JobClassificationCollection JobClassifications { get; }

		/// <summary>Loads the employee by EmployeeID; NoDataFound when there is none.</summary>
		Result LoadByKey();

		/// <summary>Fills blocks (start DateTime -> end DateTime) with the off-shift spans inside [from, to].</summary>
		Result GetEmployeeUnavailableTime(DateTime from, DateTime to, ref Hashtable blocks);
	}

	/// <summary>One weekly shift of an employee.</summary>
	public interface IAvailability
	{
		/// <summary>English weekday name, as DayOfWeek.ToString() gives it ("Monday").</summary>
		string DayOfWeekString { get; }

		/// <summary>First day the shift applies; DateTime.MinValue when open.</summary>
		DateTime EffectiveDate { get; }

		/// <summary>Last day the shift applies; DateTime.MinValue when open.</summary>
		DateTime ExpireDate { get; }

		/// <summary>Start of the shift; only the time of day counts.</summary>
		DateTime ShiftBeginTime { get; }

		/// <summary>End of the shift; only the time of day counts.</summary>
		DateTime ShiftEndTime { get; }
	}

	/// <summary>A job class (trade or qualification).</summary>
	public interface IJobClass
	{
		string Code { get; set; }
		string Description { get; set; }

		/// <summary>Loads the job class by Code; NoDataFound when there is none.</summary>
		Result Load();
	}

	/// <summary>Links an employee to a job class.</summary>
	public interface IJobClassification
	{
		IJobClass JobClassification { get; }
	}

	#endregion

	#region Employee

	/// <summary>
	/// An employee (table Employee), with shifts (table Availability) and job classes (table
	/// JobClassification). The dependent data is read lazily for whatever EmployeeID holds at the time,
	/// so callers may set only EmployeeID and read on.
	/// </summary>
	public class Employee : IEmployee
	{
		private const string TableName = "Employee";

		private string m_EmployeeID = "";
		private string m_Name = "";
		private string m_NameLoadedFor;
		private AvailabilityCollection m_Availabilities;
		private string m_AvailabilitiesLoadedFor;
		private JobClassificationCollection m_JobClassifications;
		private string m_JobClassificationsLoadedFor;

		public Employee()
		{
		}

		public string EmployeeID
		{
			get { return m_EmployeeID; }
			set { m_EmployeeID = value ?? ""; }
		}

		public string Name
		{
			get
			{
				if (m_NameLoadedFor != m_EmployeeID)
					ReadEmployee();
				return m_Name;
			}
		}

		public AvailabilityCollection Availabilities
		{
			get
			{
				if (m_Availabilities == null || m_AvailabilitiesLoadedFor != m_EmployeeID)
				{
					m_Availabilities = new AvailabilityCollection(m_EmployeeID);
					m_AvailabilitiesLoadedFor = m_EmployeeID;
				}
				return m_Availabilities;
			}
		}

		public JobClassificationCollection JobClassifications
		{
			get
			{
				if (m_JobClassifications == null || m_JobClassificationsLoadedFor != m_EmployeeID)
				{
					m_JobClassifications = new JobClassificationCollection(m_EmployeeID);
					m_JobClassificationsLoadedFor = m_EmployeeID;
				}
				return m_JobClassifications;
			}
		}

		public Result LoadByKey()
		{
			m_Availabilities = null;
			m_JobClassifications = null;
			return ReadEmployee() ? Result.Success : Result.NoDataFound;
		}

		/// <summary>
		/// For each day touched by [from, to], the parts of that day inside the window that no shift of
		/// that weekday (in effect on that date) covers. A day without a shift is unavailable as a whole.
		/// </summary>
		public Result GetEmployeeUnavailableTime(DateTime from, DateTime to, ref Hashtable blocks)
		{
			if (blocks == null)
				blocks = new Hashtable();
			if (to <= from)
				return Result.Success;

			for (DateTime dtDay = from.Date; dtDay < to; dtDay = dtDay.AddDays(1))
			{
				DateTime dtLow = from > dtDay ? from : dtDay;
				DateTime dtHigh = to < dtDay.AddDays(1) ? to : dtDay.AddDays(1);
				if (dtHigh <= dtLow)
					continue;

				// Working spans of that date, sorted by start.
				ArrayList alShifts = new ArrayList();
				foreach (IAvailability oAv in Availabilities)
				{
					if (!AppliesOn(oAv, dtDay))
						continue;
					DateTime dtBegin = dtDay + oAv.ShiftBeginTime.TimeOfDay;
					DateTime dtEnd = dtDay + oAv.ShiftEndTime.TimeOfDay;
					// A shift ending at or before its start runs to the end of the day.
					if (dtEnd <= dtBegin)
						dtEnd = dtDay.AddDays(1);
					alShifts.Add(new DateTime[] { dtBegin, dtEnd });
				}
				alShifts.Sort(new SpanStartComparer());

				// Walk the window and record every gap between shifts.
				DateTime dtCursor = dtLow;
				foreach (DateTime[] arrSpan in alShifts)
				{
					if (arrSpan[1] <= dtCursor)
						continue;
					if (arrSpan[0] >= dtHigh)
						break;
					if (arrSpan[0] > dtCursor)
						blocks[dtCursor] = arrSpan[0];
					dtCursor = arrSpan[1];
					if (dtCursor >= dtHigh)
						break;
				}
				if (dtCursor < dtHigh)
					blocks[dtCursor] = dtHigh;
			}
			return Result.Success;
		}

		/// <summary>True when the shift row is for that date's weekday and in effect on that date.</summary>
		private static bool AppliesOn(IAvailability availability, DateTime day)
		{
			if (availability.DayOfWeekString != day.DayOfWeek.ToString())
				return false;
			if (availability.EffectiveDate != NullDefault.DateTimeDefault && availability.EffectiveDate.Date > day)
				return false;
			if (availability.ExpireDate != NullDefault.DateTimeDefault && availability.ExpireDate.Date < day)
				return false;
			return true;
		}

		/// <summary>Reads the name of the current EmployeeID; false when there is no such employee.</summary>
		private bool ReadEmployee()
		{
			DataRow row = m_EmployeeID.Length > 0 ? RowReader.FindRow(TableName, "EmployeeID", m_EmployeeID) : null;
			m_NameLoadedFor = m_EmployeeID;
			if (row == null)
			{
				m_Name = "";
				return false;
			}
			string sName = "";
			foreach (string sPart in new string[] {
				RowReader.GetString(row, "FirstName"), RowReader.GetString(row, "MiddleName"), RowReader.GetString(row, "LastName") })
			{
				string sTrimmed = sPart.Trim();
				if (sTrimmed.Length == 0)
					continue;
				sName = sName.Length == 0 ? sTrimmed : sName + " " + sTrimmed;
			}
			m_Name = sName;
			return true;
		}

		/// <summary>Orders spans (DateTime[2]) by their start.</summary>
		private class SpanStartComparer : IComparer
		{
			public int Compare(object x, object y)
			{
				return ((DateTime[])x)[0].CompareTo(((DateTime[])y)[0]);
			}
		}
	}

	#endregion

	#region Availability

	/// <summary>One row of table Availability.</summary>
	public class Availability : IAvailability
	{
		private string m_DayOfWeekString = "";
		private DateTime m_EffectiveDate = NullDefault.DateTimeDefault;
		private DateTime m_ExpireDate = NullDefault.DateTimeDefault;
		private DateTime m_ShiftBeginTime = NullDefault.DateTimeDefault;
		private DateTime m_ShiftEndTime = NullDefault.DateTimeDefault;

		public Availability()
		{
		}

		internal Availability(DataRow row)
		{
			m_DayOfWeekString = RowReader.GetString(row, "DayOfWeek");
			m_EffectiveDate = RowReader.GetDate(row, "EffectiveDate");
			m_ExpireDate = RowReader.GetDate(row, "ExpireDate");
			m_ShiftBeginTime = RowReader.GetDate(row, "ShiftBeginTime");
			m_ShiftEndTime = RowReader.GetDate(row, "ShiftEndTime");
		}

		public string DayOfWeekString { get { return m_DayOfWeekString; } }
		public DateTime EffectiveDate { get { return m_EffectiveDate; } }
		public DateTime ExpireDate { get { return m_ExpireDate; } }
		public DateTime ShiftBeginTime { get { return m_ShiftBeginTime; } }
		public DateTime ShiftEndTime { get { return m_ShiftEndTime; } }
	}

	/// <summary>The shift rows of one employee.</summary>
	public class AvailabilityCollection : IEnumerable
	{
		private readonly ArrayList m_Items = new ArrayList();

		internal AvailabilityCollection(string employeeId)
		{
			if (employeeId == null || employeeId.Length == 0)
				return;
			foreach (DataRow row in RowReader.FindRows("Availability", "EmployeeID", employeeId))
				m_Items.Add(new Availability(row));
		}

		public int Count { get { return m_Items.Count; } }

		public IAvailability this[int index] { get { return (IAvailability)m_Items[index]; } }

		public IEnumerator GetEnumerator()
		{
			return m_Items.GetEnumerator();
		}
	}

	#endregion

	#region Job classes

	/// <summary>A job class (table JobClass), loaded by Code.</summary>
	public class JobClass : IJobClass
	{
		private string m_Code = "";
		private string m_Description = "";

		public JobClass()
		{
		}

		public string Code
		{
			get { return m_Code; }
			set { m_Code = value ?? ""; }
		}

		public string Description
		{
			get { return m_Description; }
			set { m_Description = value ?? ""; }
		}

		public Result Load()
		{
			DataRow row = m_Code.Trim().Length > 0 ? RowReader.FindRow("JobClass", "Code", m_Code.Trim()) : null;
			if (row == null)
			{
				m_Description = "";
				return Result.NoDataFound;
			}
			m_Code = RowReader.GetString(row, "Code");
			m_Description = RowReader.GetString(row, "Description");
			return Result.Success;
		}
	}

	/// <summary>One row of table JobClassification: an employee's job class.</summary>
	public class EmployeeJobClassification : IJobClassification
	{
		private readonly JobClass m_JobClass = new JobClass();

		public EmployeeJobClassification()
		{
		}

		internal EmployeeJobClassification(DataRow row)
		{
			m_JobClass.Code = RowReader.GetString(row, "JobClassCode");
			m_JobClass.Load();
		}

		public IJobClass JobClassification { get { return m_JobClass; } }
	}

	/// <summary>The job classes of one employee.</summary>
	public class JobClassificationCollection : IEnumerable
	{
		private readonly ArrayList m_Items = new ArrayList();

		internal JobClassificationCollection(string employeeId)
		{
			if (employeeId == null || employeeId.Length == 0)
				return;
			foreach (DataRow row in RowReader.FindRows("JobClassification", "EmployeeID", employeeId))
				m_Items.Add(new EmployeeJobClassification(row));
		}

		public int Count { get { return m_Items.Count; } }

		public IJobClassification this[int index] { get { return (IJobClassification)m_Items[index]; } }

		public IEnumerator GetEnumerator()
		{
			return m_Items.GetEnumerator();
		}
	}

	#endregion
}
