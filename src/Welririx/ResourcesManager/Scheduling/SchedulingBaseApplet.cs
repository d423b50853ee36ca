/*
 * Builds availability tables for scheduling pools of employees, fleet equipment, plant equipment
 * and vehicles, and for usage groups, and puts them into grids on the page. Each
 * LoadResourceTableFor* method picks either one pool by m_ScheduleKey or every pool matching
 * m_TypeCode. It then walks each day from m_StartDate to m_EndDate and calls a GetTimeFor* method
 * for that day. That method asks each member for its free time blocks and hands them to
 * AddTimeToPoolDataTable or AddTimeToGroupDataTable, which turn them into rows. The protected
 * fields are the shared inputs, so they need to hold the wanted range and filters before a load,
 * and m_GridCount numbers rows across calls. OnSelectPoolTable copies a selected pool row back
 * into the time edit boxes, and ClearWOSchedules blanks control values.
 */
using System;
using System.Collections;
using System.Data;
using System.Security;
using System.Security.Principal;
using System.Web.UI;

using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Workflow;
using Welririx.Security;
using Welririx.Security.Permissions;
using Welririx.Logging;
using Welririx.UI;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Data;
using Welririx.UI.Web.VisualApplets;
using Welririx.Resources;
using Welririx.WorkOrder;
using Welririx.AssetManagement;

namespace Welririx.ResourcesManager.Scheduling
{
	/// <summary>
	/// Holds the search inputs and the row counter that the load and selection methods read. The
	/// fields live as long as the instance, so filters and row keys carry over from one load to the
	/// next.
	/// </summary>
	public class SchedulingBaseApplet : ChildVisualApplet
	{
		protected int m_WorkOrderNumber			= 1;

		/// <summary>
		/// Values above 1 make each load read that single pool or group by key. The default of 1,
		/// or anything lower, loads the whole collection instead.
		/// </summary>
		protected int m_ScheduleKey				= 1;
		/// <summary>
		/// Row key counter, pre-incremented for every row added. The first row gets key 2, and
		/// later loads keep counting upward rather than restarting.
		/// </summary>
		protected int m_GridCount				= 1;
        protected int m_ProjectNumber           = 1;
		
		/// <summary>
		/// Compared with "Employee" in OnSelectPoolTable to pick gEmpPoolSchedules. Any other
		/// value, including empty, picks gFPVPoolSchedules.
		/// </summary>
		protected string m_ScheduleType			= "";
		/// <summary>
		/// Empty means no type filter. Otherwise a singly loaded pool must have this code, and a
		/// collection gets it as its PoolType or GroupType before loading.
		/// </summary>
		protected string m_TypeCode				= "";

		/// <summary>
		/// Only the date part is used. Loads visit every day from this one through m_EndDate
		/// inclusive, and visit none when the end is earlier than the start.
		/// </summary>
		protected DateTime m_StartDate			= new DateTime(); 
		protected DateTime m_EndDate			= new DateTime();
		/// <summary>
		/// Passed unchanged to every availability call as the bounds of the searched part of each
		/// day.
		/// </summary>
		protected string m_StartTime			= "";
		protected string m_EndTime				= "";

		protected string m_CurrentUrl			= "";

		protected string m_Avail_TimePeriod		= "";
		protected string m_Avail_GroupID		= "";
		/// <summary>
		/// TimeSpan.MinValue means no minimum duration, so every block passes the length filter in
		/// the AddTime* methods. OnSelectPoolTable treats TimeSpan.Zero and MinValue as "use the
		/// block's own end time"; any other value is added to the start time.
		/// </summary>
		protected TimeSpan m_Duration		= TimeSpan.MinValue;
		/// <summary>
		/// Set from the gcPDate cell of the selected row by OnSelectPoolTable.
		/// </summary>
		protected DateTime m_Avail_Date			= new DateTime();
		/// <summary>
		/// Passed negated to the employee and group availability calls. The fleet, plant and
		/// vehicle calls do not take it.
		/// </summary>
		protected bool m_UseNonWorkHours		= false;

		protected int m_Add_ScheduleKey			= 1;
		protected string m_Add_ScheduleType		= "";
		protected string m_Add_TypeCode			= "";
		protected string m_Add_JobClass			= "";

		protected string m_RemoveResource		= "";

		protected ArrayList m_EmpList = new ArrayList();
		protected ArrayList m_FeqList = new ArrayList();
		protected ArrayList m_PeqList = new ArrayList();
		protected ArrayList m_VehList = new ArrayList();
		
		public SchedulingBaseApplet() : base()
		{
		}

		/// <summary>
		/// Fills gEmpPoolSchedules with one row per free time block of each employee, for each day
		/// in the range. An exception inside is shown through OpenErrorBox, and the result gathered
		/// so far is returned instead of being thrown.
		/// </summary>
		public Welririx.Core.Result LoadResourceTableForEmployee()
		{
			Welririx.Core.Result res = Welririx.Core.Result.Success;

			try
			{
				DataTable dataTable = new DataTable();

				// Times of day are dropped so the day loop compares whole dates. A start at 17:00
				// and an end the next day at 08:00 still covers both days.
				DateTime startDate = new DateTime(m_StartDate.Year, m_StartDate.Month, m_StartDate.Day);
				DateTime endDate = new DateTime(m_EndDate.Year, m_EndDate.Month, m_EndDate.Day);
				DateTime CheckDate = new DateTime(m_StartDate.Year, m_StartDate.Month, m_StartDate.Day);

				if(m_ScheduleKey > 1)
				{
					// NewComponent builds the pool from its type name. A null return skips
					// loading, and the grid then gets a table with no columns.
					IPoolEmployeeType oPool = (IPoolEmployeeType)NewComponent("Welririx.ResourcesManager.Scheduling.PoolEmployeeType");
					if (oPool != null)
					{
						oPool.PoolTypeKey = m_ScheduleKey;
						// This single-pool branch assigns the load result, while the collection
						// branch adds to it with +=.
						res = oPool.LoadByKey();

						if(res.IsSuccess && !res.IsNoDataFound)
						{
							// A pool whose type code differs from a non-empty m_TypeCode adds no
							// rows, yet the grid still receives the empty table.
							if(m_TypeCode.Length == 0 || oPool.PoolType.Code == m_TypeCode)
							{
								while(CheckDate.Date <= endDate.Date)
								{
									res += GetTimeForEmployeePool(oPool, dataTable, CheckDate);
									CheckDate = CheckDate.AddDays(1.0);
								}
							}
						}
					}
				}
				else
				{
					IPoolEmployeeTypeCollection oPools = (IPoolEmployeeTypeCollection)NewComponent("Welririx.ResourcesManager.Scheduling.PoolEmployeeTypeCollection");
					if (oPools != null)
					{
						if(m_TypeCode.Length > 0)
							oPools.PoolType = m_TypeCode;

						res += oPools.Load();

						if(res.IsSuccess && !res.IsNoDataFound)
						{
							foreach(IPoolEmployeeType oPool in oPools)
							{
								// CheckDate is reset for each pool so every pool is checked over
								// the full range. Without the reset, only the first pool would get
								// rows.
								CheckDate = startDate;
								while(CheckDate.Date <= endDate.Date)
								{
									res += GetTimeForEmployeePool(oPool, dataTable, CheckDate);
									CheckDate = CheckDate.AddDays(1.0);
								}
							}
						}
					}
				}

				// Rows from every pool and every day go into this single table, and AddData is
				// called even when it is empty.
				Grid schedGrid = FindControl("gEmpPoolSchedules") as Grid;
				if(schedGrid != null)
				{
					schedGrid.AddData(dataTable, false);
				}
			}
			catch(Exception e)
			{
				OpenErrorBox(e);
			}

			return res;
		}

		/// <summary>
		/// Same flow as the employee load, using fleet pool components and the gFPVPoolSchedules
		/// grid.
		/// </summary>
		public Welririx.Core.Result LoadResourceTableForFleet()
		{
			Welririx.Core.Result res = Welririx.Core.Result.Success;

			try
			{
				DataTable dataTable = new DataTable();

				DateTime startDate = new DateTime(m_StartDate.Year, m_StartDate.Month, m_StartDate.Day);
				DateTime endDate = new DateTime(m_EndDate.Year, m_EndDate.Month, m_EndDate.Day);
				DateTime CheckDate = new DateTime(m_StartDate.Year, m_StartDate.Month, m_StartDate.Day);

				if(m_ScheduleKey > 1)
				{
					IPoolFleetEquipmentType oPool = (IPoolFleetEquipmentType)NewComponent("Welririx.ResourcesManager.Scheduling.PoolFleetEquipmentType");
					if (oPool != null)
					{
						oPool.PoolTypeKey = m_ScheduleKey;
						res = oPool.LoadByKey();

						if(res.IsSuccess && !res.IsNoDataFound)
						{
							if(m_TypeCode.Length == 0 || oPool.PoolType.Code == m_TypeCode)
							{
								while(CheckDate.Date <= endDate.Date)
								{
									res += GetTimeForFleetPool(oPool, dataTable, CheckDate);
									CheckDate = CheckDate.AddDays(1.0);
								}
							}
						}
					}
				}
				else
				{
					IPoolFleetEquipmentTypeCollection oPools = (IPoolFleetEquipmentTypeCollection)NewComponent("Welririx.ResourcesManager.Scheduling.PoolFleetEquipmentTypeCollection");
					if (oPools != null)
					{
						if(m_TypeCode.Length > 0)
							oPools.PoolType = m_TypeCode;

						res += oPools.Load();

						if(res.IsSuccess && !res.IsNoDataFound)
						{
							foreach(IPoolFleetEquipmentType oPool in oPools)
							{
								CheckDate = startDate;
								while(CheckDate.Date <= endDate.Date)
								{
									res += GetTimeForFleetPool(oPool, dataTable, CheckDate);
									CheckDate = CheckDate.AddDays(1.0);
								}
							}
						}
					}
				}

				Grid schedGrid = FindControl("gFPVPoolSchedules") as Grid;
				if(schedGrid != null)
				{
					schedGrid.AddData(dataTable, false);
				}
			}
			catch(Exception e)
			{
				OpenErrorBox(e);
			}

			return res;
		}

		/// <summary>
		/// Same flow for plant pools. It writes to gFPVPoolSchedules, the grid the fleet and
		/// vehicle loads also use.
		/// </summary>
		public Welririx.Core.Result LoadResourceTableForPlant()
		{
			Welririx.Core.Result res = Welririx.Core.Result.Success;

			try
			{
				DataTable dataTable = new DataTable();

				DateTime startDate = new DateTime(m_StartDate.Year, m_StartDate.Month, m_StartDate.Day);
				DateTime endDate = new DateTime(m_EndDate.Year, m_EndDate.Month, m_EndDate.Day);
				DateTime CheckDate = new DateTime(m_StartDate.Year, m_StartDate.Month, m_StartDate.Day);

				if(m_ScheduleKey > 1)
				{
					IPoolPlantEquipmentType oPool = (IPoolPlantEquipmentType)NewComponent("Welririx.ResourcesManager.Scheduling.PoolPlantEquipmentType");
					if (oPool != null)
					{
						oPool.PoolTypeKey = m_ScheduleKey;
						res = oPool.LoadByKey();

						if(res.IsSuccess && !res.IsNoDataFound)
						{
							if(m_TypeCode.Length == 0 || oPool.PoolType.Code == m_TypeCode)
							{
								while(CheckDate.Date <= endDate.Date)
								{
									res += GetTimeForPlantPool(oPool, dataTable, CheckDate);
									CheckDate = CheckDate.AddDays(1.0);
								}
							}
						}
					}
				}
				else
				{
					IPoolPlantEquipmentTypeCollection oPools = (IPoolPlantEquipmentTypeCollection)NewComponent("Welririx.ResourcesManager.Scheduling.PoolPlantEquipmentTypeCollection");
					if (oPools != null)
					{
						if(m_TypeCode.Length > 0)
							oPools.PoolType = m_TypeCode;

						res += oPools.Load();

						if(res.IsSuccess && !res.IsNoDataFound)
						{
							foreach(IPoolPlantEquipmentType oPool in oPools)
							{
								CheckDate = startDate;
								while(CheckDate.Date <= endDate.Date)
								{
									res += GetTimeForPlantPool(oPool, dataTable, CheckDate);
									CheckDate = CheckDate.AddDays(1.0);
								}
							}
						}
					}
				}

				Grid schedGrid = FindControl("gFPVPoolSchedules") as Grid;
				if(schedGrid != null)
				{
					schedGrid.AddData(dataTable, false);
				}
			}
			catch(Exception e)
			{
				OpenErrorBox(e);
			}

			return res;
		}

		/// <summary>
		/// Same flow for vehicle pools, also writing into gFPVPoolSchedules.
		/// </summary>
		public Welririx.Core.Result LoadResourceTableForVehicle()
		{
			Welririx.Core.Result res = Welririx.Core.Result.Success;

			try
			{
				DataTable dataTable = new DataTable();

				DateTime startDate = new DateTime(m_StartDate.Year, m_StartDate.Month, m_StartDate.Day);
				DateTime endDate = new DateTime(m_EndDate.Year, m_EndDate.Month, m_EndDate.Day);
				DateTime CheckDate = new DateTime(m_StartDate.Year, m_StartDate.Month, m_StartDate.Day);

				if(m_ScheduleKey > 1)
				{
					IPoolVehicleType oPool = (IPoolVehicleType)NewComponent("Welririx.ResourcesManager.Scheduling.PoolVehicleType");
					if (oPool != null)
					{
						oPool.PoolTypeKey = m_ScheduleKey;
						res = oPool.LoadByKey();

						if(res.IsSuccess && !res.IsNoDataFound)
						{
							if(m_TypeCode.Length == 0 || oPool.PoolType.Code == m_TypeCode)
							{
								while(CheckDate.Date <= endDate.Date)
								{
									res += GetTimeForVehiclePool(oPool, dataTable, CheckDate);
									CheckDate = CheckDate.AddDays(1.0);
								}
							}
						}
					}
				}
				else
				{
					IPoolVehicleTypeCollection oPools = (IPoolVehicleTypeCollection)NewComponent("Welririx.ResourcesManager.Scheduling.PoolVehicleTypeCollection");
					if (oPools != null)
					{
						if(m_TypeCode.Length > 0)
							oPools.PoolType = m_TypeCode;

						res += oPools.Load();

						if(res.IsSuccess && !res.IsNoDataFound)
						{
							foreach(IPoolVehicleType oPool in oPools)
							{
								CheckDate = startDate;
								while(CheckDate.Date <= endDate.Date)
								{
									res += GetTimeForVehiclePool(oPool, dataTable, CheckDate);
									CheckDate = CheckDate.AddDays(1.0);
								}
							}
						}
					}
				}

				Grid schedGrid = FindControl("gFPVPoolSchedules") as Grid;
				if(schedGrid != null)
				{
					schedGrid.AddData(dataTable, false);
				}
			}
			catch(Exception e)
			{
				OpenErrorBox(e);
			}

			return res;
		}

		public void ClearWOSchedules()
		{
			// remove control values
			IDictionaryEnumerator control_values = VContext.ControlValues.GetEnumerator();
			// The enumerator over the control values is obtained before ClearData runs. Its keys
			// are then gathered into a list with duplicates skipped, so each control is blanked
			// once.
			VContext.ClearData();

			if (control_values != null)
			{
				ArrayList names = new ArrayList();
				while (control_values.MoveNext())
				{
					string name = control_values.Key.ToString();
					if (!names.Contains(name)) names.Add(name);
				}

				foreach (string id in names)
				{
					// Any id starting with "sr" is handled through the srDateRange SearchRange.
					// Each EditBox inside it gets an empty value by a page command, rather than
					// the range control itself being set.
					if (id.StartsWith("sr"))
					{					
						// SearchRange
						SearchRange srValue = GetControlValueContaining("srDateRange") as SearchRange;

						foreach (object item in srValue.Items)
						{
							if (item is EditBox) Page.AddCommand(new CmdSetControlValue(((EditBox) item).ID, ""));
						}
					}
					else
					{
						// Others
						SetControlValueContaining(id, "");
					}
				}
			}
		}

		/// <summary>
		/// Copies the first selected row of the current pool grid into ebFromTime and ebToTime, and
		/// its date into m_Avail_Date. With no grid state or no selection nothing changes and
		/// Success is returned.
		/// </summary>
		public Welririx.Core.Result OnSelectPoolTable()
		{
			Welririx.Core.Result res = Welririx.Core.Result.Success;

			string timeRange = "";
            GridState poolGridState = null;
            if (m_ScheduleType == "Employee")
            {
               poolGridState = (GetControlValueContaining("gEmpPoolSchedules") as GridState);    
            }
            else
            {
                poolGridState = (GetControlValueContaining("gFPVPoolSchedules") as GridState);    
            }

			if(poolGridState != null && poolGridState.SelectedKey != null)
			{
				// Only the first selected row is read, even if several are selected.
				foreach(GridState.GridCell selCellCol in poolGridState.SelectedRows[0].Cells)
				{
					if (selCellCol.Column.ID == "gcPTimeRange") 
						timeRange = selCellCol.Value.ToString();
					else if (selCellCol.Column.ID == "gcPDate") 
						m_Avail_Date = (DateTime)selCellCol.Value;	
				}

				if(timeRange.Length > 0)
				{
					// AddTimeToPoolDataTable builds the range text as start and end TimeOfDay
					// joined by " - ", e.g. "08:00:00 - 09:30:00". Splitting on '-' and then ':'
					// keeps hours and minutes, giving 08:00 for the start here.
					string[] time_periods = timeRange.Split('-');
					string tempTime = GetControlValueContaining("ebFromTime").ToString();

					string[] tempTimes = time_periods[0].Split(':');
					SetControlValueContaining("ebFromTime", tempTimes[0] + ":" + tempTimes[1]);

					// When m_Duration is zero or unset the end box gets the slot's own end time;
					// otherwise the end is start plus m_Duration. Hours are not wrapped at 24, so
					// 22:30 plus 2:45 gives "25:15", and minutes are not padded, so 09:00 plus 1:05
					// gives "10:5".
					if(m_Duration == TimeSpan.Zero || m_Duration == TimeSpan.MinValue)
					{
						tempTime = GetControlValueContaining("ebToTime").ToString();

						string[] toTimes = time_periods[1].Split(':');               
						SetControlValueContaining("ebToTime", toTimes[0] + ":" + toTimes[1]);
					}
					else
					{
						// Worked case: starting at 08:45 with m_Duration 1:30 gives 75 minutes,
						// which carries to 10:15. Both minute parts are below 60, so one carry is
						// enough, and any Days part of m_Duration is not added.
						int minutes = Converter.CastToInt(tempTimes[1]) + m_Duration.Minutes;
						int hours = Converter.CastToInt(tempTimes[0]) + m_Duration.Hours;
						if(minutes >= 60)
						{
							hours++;
							minutes = minutes - 60;
						}

						SetControlValueContaining("ebToTime", hours + ":" + minutes);
					}
				}
			}
			
			return res;
		}

		/// <summary>
		/// Asks each employee in the pool for free blocks on CheckDate and passes the blocks to
		/// AddTimeToPoolDataTable. res is reassigned for every employee, so the returned result
		/// reflects the last employee handled.
		/// </summary>
		protected Welririx.Core.Result GetTimeForEmployeePool(IPoolEmployeeType oPool,
												   DataTable dataTable,
												   DateTime CheckDate)
		{
            Welririx.Core.Result res = Welririx.Core.Result.Success;

			string tempPoolType = "Employee";
			// One hashtable is reused for every employee and passed by ref. AddTimeToPoolDataTable
			// reads its keys as block start times and its values as block end times.
			Hashtable htTimeBlock = new Hashtable();

			foreach(IPoolEmployee oPoolEmp in oPool.PoolEmployees)
			{				
				res = oPoolEmp.GetResourceAvailability(CheckDate, 
					m_StartTime, m_EndTime, !m_UseNonWorkHours, ref htTimeBlock);

				if(res.IsSuccess && htTimeBlock.Count > 0)
				{
					// Employees pass EmployeeID as both the resource ID and the key, and pass the
					// name as the info that is split into first and last names.
					res += AddTimeToPoolDataTable(tempPoolType, 
						dataTable, 
						oPoolEmp.Employee.EmployeeID, 
						oPoolEmp.Employee.EmployeeID, 
						oPoolEmp.Employee.Name, 
						oPoolEmp.OrderOfAssignment,
						htTimeBlock,
						CheckDate);
				}
			}

			return  res;
		}

		/// <summary>
		/// Fleet version of the per-day step. The asset ID becomes the resource ID, AssetKey as
		/// text the key, and UnitDesc the description, and no work-hours flag is passed.
		/// </summary>
		protected Welririx.Core.Result GetTimeForFleetPool(IPoolFleetEquipmentType oPool,
													 DataTable dataTable,
													 DateTime CheckDate)
		{
            Welririx.Core.Result res = Welririx.Core.Result.Success;

			string tempPoolType = "Fleet";
			Hashtable htTimeBlock = new Hashtable();

			foreach(IPoolFleetEquipment oFleet in oPool.PoolFleetEquipments)
			{
				res = oFleet.GetResourceAvailability(CheckDate, 
					m_StartTime, m_EndTime, ref htTimeBlock);

				if(res.IsSuccess && htTimeBlock.Count > 0)
				{
					res += AddTimeToPoolDataTable(tempPoolType, 
						dataTable,
						oFleet.Asset.ID, 
						oFleet.Asset.AssetKey.ToString(), 
						oFleet.Asset.UnitDesc, 
						oFleet.OrderOfAssignment,
						htTimeBlock,
						CheckDate
						);
				}
			}

			return  res;
		}

		/// <summary>
		/// Plant version, mapping asset fields the same way as the fleet version.
		/// </summary>
		protected Welririx.Core.Result GetTimeForPlantPool(IPoolPlantEquipmentType oPool,
														 DataTable dataTable,
														 DateTime CheckDate)
		{
            Welririx.Core.Result res = Welririx.Core.Result.Success;

			string tempPoolType = "Plant";
			Hashtable htTimeBlock = new Hashtable();

			foreach(IPoolPlantEquipment oPlant in oPool.PoolPlantEquipments)
			{
				res = oPlant.GetResourceAvailability(CheckDate, 
					m_StartTime, m_EndTime, ref htTimeBlock);

				if(res.IsSuccess && htTimeBlock.Count > 0)
				{
					res += AddTimeToPoolDataTable(tempPoolType, 
						dataTable, 
						oPlant.Asset.ID, 
						oPlant.Asset.AssetKey.ToString(), 
						oPlant.Asset.UnitDesc, 
						oPlant.OrderOfAssignment,
						htTimeBlock,
						CheckDate);
				}
			}

			return  res;
		}

		/// <summary>
		/// Vehicle version, mapping asset fields the same way as the fleet version.
		/// </summary>
		protected Welririx.Core.Result GetTimeForVehiclePool(IPoolVehicleType oPool,
														 DataTable dataTable,
														 DateTime CheckDate)
		{
            Welririx.Core.Result res = Welririx.Core.Result.Success;

			string tempPoolType = "Vehicle";
			Hashtable htTimeBlock = new Hashtable();

			foreach(IPoolVehicle oVeh in oPool.PoolVehicles)
			{
				res = oVeh.GetResourceAvailability(CheckDate, 
					m_StartTime, m_EndTime, ref htTimeBlock);

				if(res.IsSuccess && htTimeBlock.Count > 0)
				{
					res += AddTimeToPoolDataTable(tempPoolType, 
						dataTable, 
						oVeh.Asset.ID, 
						oVeh.Asset.AssetKey.ToString(), 
						oVeh.Asset.UnitDesc, 
						oVeh.OrderOfAssignment,
						htTimeBlock,
						CheckDate);
				}
			}

			return  res;
		}

		/// <summary>
		/// Appends one row per block whose length is at least m_Duration. Columns are created only
		/// when the table is still empty, from that call's poolType. Employee tables get first and
		/// last name columns, others get one description column, and later rows must match
		/// whichever layout was created.
		/// </summary>
		protected Welririx.Core.Result AddTimeToPoolDataTable(string poolType,
															DataTable dataTable,
															string ResourceID,
															string ResourceKey,
															string ResourceInfo,
															int Order,
															Hashtable htTimeBlock,
															DateTime CheckDate)
		{
			Welririx.Core.Result res = Welririx.Core.Result.Success;

            DateTime today = new DateTime(CheckDate.Year, CheckDate.Month, CheckDate.Day);

			if(dataTable.Columns.Count <= 0)
			{
				dataTable.Columns.Add("gcPDate", typeof(DateTime));
				dataTable.Columns.Add("gcPTimeRange", typeof(string));
				dataTable.Columns.Add("gcPResource", typeof(string));
                if (poolType == "Employee")
                {
                    dataTable.Columns.Add("gcFName", typeof(string));
                    dataTable.Columns.Add("gcLName", typeof(string));
                }
                else
                {
                    dataTable.Columns.Add("gcDescription", typeof(string));
                }
				dataTable.Columns.Add("gcPResourceKey", typeof(string));
				dataTable.Columns.Add("gcPKey", typeof(Int32));
				// gcPSort is yyyyMMdd followed by the start HHmm and the order of assignment.
				dataTable.Columns.Add("gcPSort", typeof(string));
			}

			// Hashtable enumeration order is not defined, so rows arrive in no set order and
			// gcPSort gives each one a sortable key.
			IDictionaryEnumerator myHTEnumerator = htTimeBlock.GetEnumerator();
			while(myHTEnumerator.MoveNext())
			{
				// Length is the end time of day minus the start time of day. For example, 08:00 to
				// 09:30 gives 1:30 and passes when m_Duration is 1:30 or less.
				TimeSpan duration = ((DateTime)myHTEnumerator.Value).TimeOfDay - ((DateTime)myHTEnumerator.Key).TimeOfDay;
				if(duration >= m_Duration)
				{
                    if (poolType == "Employee")
                    {
                        // The name is split on single spaces. "Ann Lee" gives Ann and Lee, "Ann M
                        // Lee" takes Lee from the third word, and a one-word name leaves both
                        // parts empty.
                        string[] empDesc = ResourceInfo.Split(' ');
                        string empFName = "";
                        string empLName = "";
                        if (empDesc.Length > 1)
                        {
                            empFName = empDesc[0];
                            if (empDesc.Length > 2)
                                empLName = empDesc[2];
                            else
                                empLName = empDesc[1];
                        }
    
					    // Add a new row in the table.
					    dataTable.Rows.Add(new object[] {today,
						                               ((DateTime)myHTEnumerator.Key).TimeOfDay.ToString() + " - " + ((DateTime)myHTEnumerator.Value).TimeOfDay.ToString(),
						                               ResourceID, 
						                               empFName,
						                               empLName,
						                               ResourceKey,
													   ++m_GridCount,
													   today.Year.ToString() + today.Month.ToString().PadLeft(2,'0') + today.Day.ToString().PadLeft(2,'0') + ((DateTime)myHTEnumerator.Key).Hour.ToString().PadLeft(2,'0') + ((DateTime)myHTEnumerator.Key).Minute.ToString().PadLeft(2,'0') + Order.ToString()});
                    }
                    else
                    {
                        //Add a new row in the table.
					    dataTable.Rows.Add(new object[] {today,
						                               ((DateTime)myHTEnumerator.Key).TimeOfDay.ToString() + " - " + ((DateTime)myHTEnumerator.Value).TimeOfDay.ToString(),
						                               ResourceID, 
						                               ResourceInfo,
						                               ResourceKey,
													   ++m_GridCount,
													   today.Year.ToString() + today.Month.ToString().PadLeft(2,'0') + today.Day.ToString().PadLeft(2,'0') + ((DateTime)myHTEnumerator.Key).Hour.ToString().PadLeft(2,'0') + ((DateTime)myHTEnumerator.Key).Minute.ToString().PadLeft(2,'0') + Order.ToString()});
                    }
				}
			}
			return res;
		}

		/* UsageGroup */
		public Welririx.Core.Result LoadResourceTableForGroup()
		{
			// Group counterpart of the pool loads. It reads one UsageGroupType by m_ScheduleKey or
			// all types filtered by GroupType, runs GetTimeForGroup for each day in the range, and
			// fills gGroupSchedules.
			Welririx.Core.Result res = Welririx.Core.Result.Success;

			try
			{
				DataTable dataTable = new DataTable();

				DateTime startDate = new DateTime(m_StartDate.Year, m_StartDate.Month, m_StartDate.Day);
				DateTime endDate = new DateTime(m_EndDate.Year, m_EndDate.Month, m_EndDate.Day);
				DateTime CheckDate = new DateTime(m_StartDate.Year, m_StartDate.Month, m_StartDate.Day);

				if(m_ScheduleKey > 1)
				{
					IUsageGroupType oGroup = (IUsageGroupType)NewComponent("Welririx.ResourcesManager.Scheduling.UsageGroupType");
					if (oGroup != null)
					{
						oGroup.UsageGroupKey = m_ScheduleKey;
						res = oGroup.LoadByKey();

						if(res.IsSuccess && !res.IsNoDataFound)
						{
							if(m_TypeCode.Length == 0 || oGroup.GroupType.Code == m_TypeCode)
							{
								while(CheckDate.Date <= endDate.Date)
								{
									res += GetTimeForGroup(oGroup, dataTable, CheckDate);
									CheckDate = CheckDate.AddDays(1.0);
								}
							}
						}
					}
				}
				else
				{
					IUsageGroupTypeCollection oGroups = (IUsageGroupTypeCollection)NewComponent("Welririx.ResourcesManager.Scheduling.UsageGroupTypeCollection");
					if (oGroups != null)
					{
						if(m_TypeCode.Length > 0)
							oGroups.GroupType = m_TypeCode;

						res += oGroups.Load();

						if(res.IsSuccess && !res.IsNoDataFound)
						{
							foreach(IUsageGroupType oGroup in oGroups)
							{
								CheckDate = startDate;
								while(CheckDate.Date <= endDate.Date)
								{
									res += GetTimeForGroup(oGroup, dataTable, CheckDate);
									CheckDate = CheckDate.AddDays(1.0);
								}
							}
						}
					}
				}

				Grid schedGrid = FindControl("gGroupSchedules") as Grid;
				if(schedGrid != null)
				{
					schedGrid.AddData(dataTable, false);
				}
			}
			catch(Exception e)
			{
				OpenErrorBox(e);
			}

			return res;
		}

		/// <summary>
		/// Adds full-availability rows, then partial-availability rows that do not exactly repeat a
		/// full block. Each set is labelled with its localized availability text.
		/// </summary>
		private Welririx.Core.Result GetTimeForGroup(IUsageGroupType oGroup,
														 DataTable dataTable,
														 DateTime CheckDate)
		{
			Welririx.Core.Result res = Welririx.Core.Result.Success;
			
			Hashtable fullResHT = new Hashtable();
			Hashtable partialResHT = new Hashtable();

			// Full and partial availability both use the same start and end times and the
			// work-hours flag. A failed full-availability call leaves res failed, and the partial
			// call adds to res.
			res = oGroup.GetFullAvailability(CheckDate, 
				m_StartTime, m_EndTime, !m_UseNonWorkHours, ref fullResHT);

			//add full availability
			if(res.IsSuccess && fullResHT.Count > 0)
			{
				res += AddTimeToGroupDataTable(dataTable,
								oGroup.GroupID,
								fullResHT,
								GetLocalString("FullAvailability"), 
								oGroup.Description,
								CheckDate);
			}

			res += oGroup.GetPartialAvailability(CheckDate, 
				m_StartTime, m_EndTime, !m_UseNonWorkHours, ref partialResHT);

			//add partial availability
			if(partialResHT.Count > 0)
			{
				// Keys are removed while walking a clone, because removing from a Hashtable during
				// its own enumeration makes MoveNext throw InvalidOperationException. A partial
				// block is dropped only when a full block has the same start and the same end; a
				// block that merely overlaps is kept.
				Hashtable tempHT = (Hashtable)partialResHT.Clone();
				IDictionaryEnumerator myHTEnumerator = tempHT.GetEnumerator();
				while(myHTEnumerator.MoveNext())
				{
					if(fullResHT.Contains(myHTEnumerator.Key) && 
						(DateTime)fullResHT[myHTEnumerator.Key] == (DateTime)myHTEnumerator.Value)
					{
						partialResHT.Remove(myHTEnumerator.Key);
					}
				}

				// Partial rows are added whenever the table has entries, whatever res holds at
				// this point.
				res += AddTimeToGroupDataTable(dataTable,
					oGroup.GroupID,
					partialResHT,
					GetLocalString("PartialAvailability"), 
					oGroup.Description,
					CheckDate);
			}

			return  res;
		}

		/// <summary>
		/// resString is seeded with the id, so the id itself comes back when LoadLocalString leaves
		/// the value unchanged.
		/// </summary>
		protected string GetLocalString(string ResourceId)
		{
			string resString = ResourceId;
			LoadLocalString(ref resString, ResourceId);
			return resString;
		}

		/// <summary>
		/// Group form of AddTimeToPoolDataTable with its own gcG column set, the same m_Duration
		/// length filter and the shared m_GridCount key.
		/// </summary>
		protected Welririx.Core.Result AddTimeToGroupDataTable(DataTable dataTable,
			string GroupID,
			Hashtable htTimeBlock,
			string Availability,
			string GroupDesc,
			DateTime CheckDate)
		{
			Welririx.Core.Result res = Welririx.Core.Result.Success;

            DateTime today = new DateTime(CheckDate.Year, CheckDate.Month, CheckDate.Day);

			if(dataTable.Columns.Count <= 0)
			{
				dataTable.Columns.Add("gcGDate", typeof(DateTime));
				dataTable.Columns.Add("gcGTimeRange", typeof(string));
				dataTable.Columns.Add("gcGAvailability", typeof(string));
				dataTable.Columns.Add("gcGGroupID", typeof(string));
				dataTable.Columns.Add("gcGDescription", typeof(string));
				dataTable.Columns.Add("gcGKey", typeof(Int32));
				dataTable.Columns.Add("gcGSort", typeof(string));
			}

			// The sort key puts the availability label between the date digits and the start HHmm.
			// Rows of one day therefore order by label text first and then by start time.
			IDictionaryEnumerator myHTEnumerator = htTimeBlock.GetEnumerator();
			while(myHTEnumerator.MoveNext())
			{
				TimeSpan duration = ((DateTime)myHTEnumerator.Value).TimeOfDay - ((DateTime)myHTEnumerator.Key).TimeOfDay;
				if(duration >= m_Duration)
				{
					// Add a new row in the table.
					dataTable.Rows.Add(new object[] {today,
						((DateTime)myHTEnumerator.Key).TimeOfDay.ToString() + " - " + ((DateTime)myHTEnumerator.Value).TimeOfDay.ToString(),
						Availability, 
						GroupID,
						GroupDesc,
						++m_GridCount,
						today.Year.ToString() + today.Month.ToString().PadLeft(2,'0') + today.Day.ToString().PadLeft(2,'0') + Availability + ((DateTime)myHTEnumerator.Key).Hour.ToString().PadLeft(2,'0') + ((DateTime)myHTEnumerator.Key).Minute.ToString().PadLeft(2,'0')});
				}
			}
			return res;
		}
	}
}
