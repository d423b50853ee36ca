/*
 * Runs a multi-page web wizard that finds free time for employees, fleet equipment, plant
 * equipment and vehicles and books them against one service request. InitView picks the first
 * page, and OnInfoPageNext or OnResInfoPageNext checks the search inputs and stores them in the m_
 * and m_Add_ fields. InitialLoad then calls a table loader that walks each day of the range and
 * fills a grid with free windows no shorter than m_Duration. A chosen group row leads to a
 * schedule viewer drawn from m_EmpList, m_FeqList, m_PeqList and m_VehList; the add, replace and
 * remove handlers edit those lists, and OnScheduleRequest writes one schedule record per listed
 * resource. SaveStateSettings writes every field to page state and RetrieveStateSettings reads it
 * back under the same key, so a new field needs an entry in both and in CleanUpStateSettings.
 */
using System;
using System.Collections;
using System.Data;
using Welririx.Core;
using Welririx.Core.Workflow;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Core.Configuration;
using Welririx.Criteria;
using Welririx.Threading;
using Welririx.CRM;
using Welririx.Resources;
using Welririx.AssetManagement;
using Welririx.AssetManagement.Fleet;
using Welririx.AssetManagement.Plant;
using Welririx.WorkManagement;
using Welririx.UI.Web;
using Welririx.UI.Web.Events;
using Welririx.UI.Web.State;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Controls.TimeViewer;
using Welririx.UI.Web.Controls.LinearAsset;

namespace Welririx.ResourcesManager.Scheduling
{
	/// <summary>
	/// Works as a child applet: PageUrl, the state methods and InitialLoad are overrides the base
	/// class calls, while the public On... methods are handlers. The viewer's menu commands name
	/// three of these handlers as strings, and OnAddNewResource names OnRefreshFromAddRes as a
	/// string, so renaming one of them breaks that link.
	/// </summary>
	public class ScheduleRequestApplet : ChildVisualApplet
	{
		/// <summary>
		/// Service request number stamped on every schedule record that OnScheduleRequest and
		/// OnSchedulePoolRequest write. InitView sets it from the request object, or from its
		/// argument converted by Converter.CastToInt when that argument is not a request.
		/// </summary>
		private int m_RequestNumber = 1;
		/// <summary>
		/// Key of the group or pool picked on the info page. Every loader treats a value above 1 as
		/// one record to load by key, and 1 or less as a request to load the whole collection, so 1
		/// doubles as "no pool chosen". OnInfoPageNext resets it to 1 before reading the ID box.
		/// </summary>
		private int m_ScheduleKey = 1;
		/// <summary>
		/// Grid row key counter, pre-incremented by the row builders; starting from 1, the first
		/// row added gets key 2.
		/// </summary>
		private int m_GridCount = 1;
		/// <summary>
		/// Resource kind from the ddbType box: "Group", "Employee", "Fleet", "Plant" or "Vehicle".
		/// InitialLoad uses it to choose the pool table loader, and OnSchedulePoolRequest uses it
		/// to choose which kind of schedule record to write. Any other text makes OnInfoPageNext
		/// stop without moving on.
		/// </summary>
		private string m_ScheduleType = "";
		/// <summary>
		/// Optional type code filter. An empty string means no filter: the single-pool loaders then
		/// skip the code comparison, and the collection loaders leave the collection's type filter
		/// unset.
		/// </summary>
		private string m_TypeCode = "";
		/// <summary>
		/// Mirrors the cbNonWorkHour box. Its negation is passed to the employee and group
		/// availability queries. While it is false, the employee booking code clips requested times
		/// to matching availability shifts, and the viewer draws the employee's unavailable time.
		/// </summary>
		private bool m_UseNonWorkHours = false;
		/// <summary>
		/// Inclusive first and last dates of the search. The loaders strip the time of day and
		/// visit each date from start through end.
		/// </summary>
		private DateTime m_StartDate = new DateTime();
		private DateTime m_EndDate = new DateTime();
		/// <summary>
		/// Daily search window as "HH:mm" text, passed unchanged to the availability queries. Blank
		/// input becomes "00:00" and "23:59", which covers a whole day.
		/// </summary>
		private string m_StartTime = "";
		private string m_EndTime = "";
		/// <summary>
		/// Text of the chosen group row's time range cell, in the "hh:mm:ss - hh:mm:ss" form that
		/// AddTimeToGroupDataTable writes. LoadScheduleViewer and the add-resource pool queries
		/// split it on '-' to get the start and end of the window being booked.
		/// </summary>
		private string m_Avail_TimePeriod = "";
		/// <summary>
		/// Group ID of the chosen row. When LoadScheduleViewer reloads from the database, it loads
		/// the group by this ID to fill the four resource lists.
		/// </summary>
		private string m_Avail_GroupID = "";
		/// <summary>
		/// Minimum window length. The row builders drop any window shorter than this; InitView sets
		/// it to zero so every window passes until the info page sets a value.
		/// </summary>
		private TimeSpan m_Duration = TimeSpan.MinValue;
		/// <summary>
		/// Date of the chosen grid row. OnScheduleRequest, LoadScheduleViewer and the add-resource
		/// loaders build all their times on this date. OnTableNext and OnCheckScheduleGroup reset
		/// it to the default DateTime before reading the row, so a row with no gcGDate cell leaves
		/// that value.
		/// </summary>
		private DateTime m_Avail_Date = new DateTime();

		/// <summary>
		/// The m_Add_ fields play the roles of m_ScheduleKey, m_ScheduleType and m_TypeCode for the
		/// add-resource dialog and are kept apart, so adding a resource does not change the main
		/// search. m_Add_JobClass holds a job class code that loaded, or an empty string for no
		/// filter.
		/// </summary>
		private int m_Add_ScheduleKey = 1;
		private string m_Add_ScheduleType = "";
		private string m_Add_TypeCode = "";
		private string m_Add_JobClass = "";
		/// <summary>
		/// Resource key of the viewer row being replaced, such as "EMP_" plus an employee ID. Empty
		/// means the dialog adds without removing; OnAddNewResource removes this resource just
		/// before adding the one picked.
		/// </summary>
		private string m_RemoveResource = "";
		/// <summary>
		/// Resources shown in the schedule viewer and booked by OnScheduleRequest. m_EmpList holds
		/// employee ID strings; the other three hold int asset keys. The element types matter
		/// because ArrayList.Contains and Remove compare with Equals, so a string "12" does not
		/// match a stored int 12. That is why asset keys are converted to int before every lookup.
		/// </summary>
		private ArrayList m_EmpList = new ArrayList();
		private ArrayList m_FeqList = new ArrayList();
		private ArrayList m_PeqList = new ArrayList();
		private ArrayList m_VehList = new ArrayList();
		/// <summary>
		/// Page path relative to PagePath, read only through PageUrl.
		/// </summary>
		private string m_CurrentUrl = "";

		protected override string PageUrl
		{
			// Joins the applet's page folder and m_CurrentUrl. InitView opens this URL and
			// OnTablePrev returns to it; those two are the only places that change m_CurrentUrl.
			get 
			{
				return PagePath + m_CurrentUrl;
			}
		}

		/// <summary>
		/// Adds nothing to the base defaults; the field initialisers and InitView supply the
		/// starting values.
		/// </summary>
		protected override Result SetDefaultValues()
		{
			Result result = base.SetDefaultValues();

			return result;
		}

		/// <summary>
		/// Restores each field from page state under the key SaveStateSettings used. The direct
		/// casts expect the value types that were saved, for example an int for "_RequestNumber"
		/// and an ArrayList for each resource list.
		/// </summary>
		protected override Result RetrieveStateSettings()
		{
			m_RequestNumber = (int)GetStateValue("_RequestNumber");
			m_ScheduleKey = (int)GetStateValue("_ScheduleKey");
			m_GridCount = (int)GetStateValue("_GridCount");

			m_ScheduleType = GetStateValue("_ScheduleType").ToString();
			m_TypeCode = GetStateValue("_TypeCode").ToString();
			m_UseNonWorkHours = (bool)GetStateValue("_UseNonWorkHours");
			// The two search dates are read back through ToString and DateTime.Parse, which
			// round-trips when formatting and parsing use the same culture. m_Avail_Date is cast
			// directly instead.
			m_StartDate = DateTime.Parse(GetStateValue("_StartDate").ToString());
			m_EndDate = DateTime.Parse(GetStateValue("_EndDate").ToString());
			m_StartTime = GetStateValue("_StartTime").ToString();
			m_EndTime = GetStateValue("_EndTime").ToString();
			m_Duration = (TimeSpan)GetStateValue("_Duration");
			m_Avail_Date = (DateTime)GetStateValue("_Avail_Date");
			m_Avail_GroupID = GetStateValue("_Avail_GroupID").ToString();
			m_Avail_TimePeriod = GetStateValue("_Avail_TimePeriod").ToString();
			m_EmpList = (ArrayList)GetStateValue("_EmpList");
			m_FeqList = (ArrayList)GetStateValue("_FeqList");
			m_PeqList = (ArrayList)GetStateValue("_PeqList");
			m_VehList = (ArrayList)GetStateValue("_VehList");

			m_Add_ScheduleKey = (int)GetStateValue("_Add_ScheduleKey");
			m_Add_ScheduleType = GetStateValue("_Add_ScheduleType").ToString();
			m_Add_TypeCode = GetStateValue("_Add_TypeCode").ToString();
			m_Add_JobClass = GetStateValue("_Add_JobClass").ToString();
			m_RemoveResource = GetStateValue("_RemoveResource").ToString();

			return base.RetrieveStateSettings ();
		}

		/// <summary>
		/// Writes every field under its state key so the next request can restore it. The lists are
		/// stored as the ArrayList objects themselves, and final is only passed on to the base
		/// class.
		/// </summary>
		protected override void SaveStateSettings(bool final)
		{
			SaveStateValue("_RequestNumber", m_RequestNumber);
			SaveStateValue("_ScheduleKey", m_ScheduleKey);
			SaveStateValue("_GridCount", m_GridCount);

			SaveStateValue("_ScheduleType", m_ScheduleType);
			SaveStateValue("_TypeCode", m_TypeCode);
			SaveStateValue("_UseNonWorkHours", m_UseNonWorkHours);
			SaveStateValue("_StartDate", m_StartDate);
			SaveStateValue("_EndDate", m_EndDate);
			SaveStateValue("_StartTime", m_StartTime);
			SaveStateValue("_EndTime", m_EndTime);
			SaveStateValue("_Duration", m_Duration);
			SaveStateValue("_Avail_Date", m_Avail_Date);
			SaveStateValue("_Avail_GroupID", m_Avail_GroupID);
			SaveStateValue("_Avail_TimePeriod", m_Avail_TimePeriod);
			SaveStateValue("_EmpList", m_EmpList);
			SaveStateValue("_FeqList", m_FeqList);
			SaveStateValue("_PeqList", m_PeqList);
			SaveStateValue("_VehList", m_VehList);

			SaveStateValue("_Add_ScheduleKey", m_Add_ScheduleKey);
			SaveStateValue("_Add_ScheduleType", m_Add_ScheduleType);
			SaveStateValue("_Add_TypeCode", m_Add_TypeCode);
			SaveStateValue("_Add_JobClass", m_Add_JobClass);
			SaveStateValue("_RemoveResource", m_RemoveResource);

			base.SaveStateSettings(final);
		}

		/// <summary>
		/// Clears every key written by SaveStateSettings, then lets the base class clean up its own
		/// state.
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			ClearStateValue("_RequestNumber");
			ClearStateValue("_ScheduleKey");
			ClearStateValue("_GridCount");

			ClearStateValue("_ScheduleType");
			ClearStateValue("_TypeCode");
			ClearStateValue("_UseNonWorkHours");
			ClearStateValue("_StartDate");
			ClearStateValue("_EndDate");
			ClearStateValue("_StartTime");
			ClearStateValue("_EndTime");
			ClearStateValue("_Duration");
			ClearStateValue("_Avail_Date");
			ClearStateValue("_Avail_GroupID");
			ClearStateValue("_Avail_TimePeriod");
			ClearStateValue("_EmpList");
			ClearStateValue("_FeqList");
			ClearStateValue("_PeqList");
			ClearStateValue("_VehList");

			ClearStateValue("_Add_ScheduleKey");
			ClearStateValue("_Add_ScheduleType");
			ClearStateValue("_Add_TypeCode");
			ClearStateValue("_Add_JobClass");
			ClearStateValue("_RemoveResource");

			base.CleanUpStateSettings();
		}
 
		/// <summary>
		/// Sets up the wizard for one service request and opens its window. When the argument is a
		/// request whose inspector has an employee ID, the info page is skipped: the employee pool
		/// table opens for the inspector's pool, with dates taken from the request. In every other
		/// case the info page opens.
		/// </summary>
		public override Result InitView(object oServiceRequest)
		{
			Result result = Result.Success;
            // The type is matched by its full runtime name, so only an object of exactly that
            // class takes the request path. Anything else goes through Converter.CastToInt as a
            // request number.
            string sTypeName = oServiceRequest.GetType().ToString();
			m_CurrentUrl = "/ScheduleRequestInfoPage.aspx";
			// A zero duration lets every free window through the row filters when the pool table
			// opens straight from here.
			m_Duration = TimeSpan.Zero;

			if (sTypeName == "Welririx.CRM.ServiceRequest")
			{
                IServiceRequest oRequest = (IServiceRequest)oServiceRequest;

                m_RequestNumber = oRequest.ServiceRequestNumber;
                // An empty inspector ID leaves the info page as the start page and m_ScheduleType
                // unchanged, so the user picks the type there.
                if (oRequest.Inspector.EmployeeID != string.Empty)
				{
					m_ScheduleType = "Employee";
					IPoolEmployee oPool = (IPoolEmployee)NewComponent("Welririx.ResourcesManager.Scheduling.PoolEmployee");
					oPool.Employee.EmployeeID = oRequest.Inspector.EmployeeID;
					// If the inspector's pool does not load, m_ScheduleKey and m_TypeCode keep
					// their current values. With the field defaults of 1 and "", the pool table
					// then lists every employee pool with no type filter.
					result = oPool.LoadByID();
					if (result.IsSuccess)
					{
						m_ScheduleKey = oPool.PoolType.PoolTypeKey;
						m_TypeCode = oPool.PoolType.PoolType.Code;
					}

					m_CurrentUrl = "/ScheduleRequestPoolTable.aspx";
					// NullDefault.DateTimeDefault marks a request with no scheduled start; the
					// search then begins at midnight today.
					if (oRequest.ScheduledStartDateTime == NullDefault.DateTimeDefault)
					{
						m_StartDate = ServerApplication.GetDateToday();
						m_StartTime = "00:00";
					}
					else
					{
						m_StartDate = oRequest.ScheduledStartDateTime;
						m_StartTime = ServerApplication.SysConfig.FormatToShortTimeString(oRequest.ScheduledStartDateTime);
					}

					// The request's due time is used only when the start is also set. Otherwise
					// the search runs 30 days past the start and ends at 23:59; for a start of
					// March 5, that end date is April 4.
					if (oRequest.ScheduledStartDateTime != NullDefault.DateTimeDefault && oRequest.ScheduledDueDateTime != NullDefault.DateTimeDefault)
					{
						m_EndDate = oRequest.ScheduledDueDateTime;
						m_EndTime = ServerApplication.SysConfig.FormatToShortTimeString(oRequest.ScheduledDueDateTime);
					}
					else
					{
						m_EndDate = m_StartDate.AddDays(30);
						m_EndTime = "23:59";
					}
				}
			}
			else
			{
				m_RequestNumber = Converter.CastToInt(oServiceRequest);
			}

			// PageUrl now points at either the info page or the pool table, depending on the
			// branch taken above.
			result = OpenWindow(PageUrl);

			return result;
		}

		#region initial

		/// <summary>
		/// Runs the first-load setup for whichever page is showing, matched by its file name
		/// without the leading slash. The base InitialLoad runs last and its result is combined
		/// with the rest. Pages not listed here get only the base behaviour.
		/// </summary>
		protected override Result InitialLoad()
		{
			Result result = Result.Success;

			if (Page.ViewPage == "ScheduleRequestInfoPage.aspx")
			{
				// Info page: defaults the type to Group and points the ID and type code lookups at
				// the group tables, so they agree with the selected type before OnTypeChanged ever
				// runs.
				DropDownBox ddbType = FindControl("ddbType") as DropDownBox;
				if (ddbType != null)
				{	
					ddbType.SelectedValue = "Group";
				}

				EditBox ebID = FindControl("ebID") as EditBox;
				if (ebID != null)
				{	
					ebID.Moniker = "Welririx.ResourcesManager.Scheduling.UsageGroupType";
					ebID.Bind = "UsageGroupType.GroupID";
				}

				EditBox ebTypeCode = FindControl("ebTypeCode") as EditBox;
				if (ebTypeCode != null)
				{	
					ebTypeCode.Moniker = "Welririx.ResourcesManager.Scheduling.UsageGroupTypeCode";
					ebTypeCode.Bind = "UsageGroupTypeCode.Code";
				}
			}
			else if (Page.ViewPage == "ScheduleRequestTable.aspx")
			{
				// Group table: fills gGroupSchedules from the search fields set by OnInfoPageNext.
				result += LoadResourceTableForGroup();
			}
			else if (Page.ViewPage == "ScheduleRequestPoolTable.aspx")
			{
				// Pool table: a type that matches none of the four cases loads no rows, so the
				// grid stays empty.
				switch (m_ScheduleType)
				{
					case "Employee":
						result += LoadResourceTableForEmployee();
						break;
					case "Fleet":
						result += LoadResourceTableForFleet();
						break;
					case "Plant":
						result += LoadResourceTableForPlant();
						break;
					case "Vehicle":
						result += LoadResourceTableForVehicle();
						break;
				}
			}
			else if (Page.ViewPage == "ScheduleRequestAvailCheck.aspx")
			{
				// Availability check: shows the viewer with resources reloaded from the chosen
				// group but without the add, replace and remove menu.
				result += LoadScheduleViewer(false, true);
			}
			else if (Page.ViewPage == "ScheduleRequestSchedPage.aspx")
			{
				// Scheduling page: shows the chosen date above the viewer, formatted by
				// ToShortDateString in the current culture.
				Label lbDate = FindControl("lbDate") as Label;
				if (lbDate != null)
				{
					lbDate.Text = m_Avail_Date.ToShortDateString();
				}

				// A reload clears the four lists and refills them from the group, so any resources
				// added or removed earlier are dropped whenever this page loads fresh. The add and
				// remove handlers redraw without a reload so their changes stay.
				result += LoadScheduleViewer(true, true);
			}
			else if (Page.ViewPage == "ScheduleRequestAddResource.aspx")
			{
				DropDownBox ddbType = FindControl("ddbType") as DropDownBox;
				if (ddbType != null)
				{	
					// Add-resource dialog: it has no Group choice, so the default is Employee and
					// the lookups point at the employee pool tables.
					ddbType.SelectedValue = "Employee";
				}

				EditBox ebID = FindControl("ebID") as EditBox;
				if (ebID != null)
				{	
					ebID.Moniker = "Welririx.ResourcesManager.Scheduling.PoolEmployeeType";
					ebID.Bind = "PoolEmployeeType.PoolID";
				}

				EditBox ebTypeCode = FindControl("ebTypeCode") as EditBox;
				if (ebTypeCode != null)
				{	
					ebTypeCode.Moniker = "Welririx.ResourcesManager.Scheduling.PoolTypeCode";
					ebTypeCode.Bind = "PoolTypeCode.Code";
				}
			}
			else if (Page.ViewPage == "ScheduleRequestAddResourceTable.aspx")
			{
				// Add-resource table: the loader is chosen by the dialog's own type,
				// m_Add_ScheduleType, not the main search type.
				switch (m_Add_ScheduleType)
				{
					case "Employee":
						result += LoadResourceTableForResEmployee();
						break;
					case "Fleet":
						result += LoadResourceTableForResFleet();
						break;
					case "Plant":
						result += LoadResourceTableForResPlant();
						break;
					case "Vehicle":
						result += LoadResourceTableForResVehicle();
						break;
				}
			}

			result += base.InitialLoad();

			return result;
		}
		#endregion

		#region buttons
		/// <summary>
		/// Empties the resource lists before closing the modal viewer, so the empty lists are what
		/// SaveStateSettings writes next.
		/// </summary>
		public Result CloseScheduleViewer()
		{
			m_EmpList.Clear();
			m_FeqList.Clear();
			m_PeqList.Clear();
			m_VehList.Clear();

			return CloseModalView(false);
		}

		/// <summary>
		/// Closes the add dialog without touching the lists. Any key in m_RemoveResource stays
		/// until the next add or replace sets it.
		/// </summary>
		public Result CloseAddResource()
		{
			return CloseModalView(false);
		}

		/// <summary>
		/// Reads the info page into the search fields and moves to a table page when all checks
		/// pass. Each failed check puts a message on its control and clears bSuccess, and the page
		/// stays put. result is overwritten by each lookup's Load, so the returned value reflects
		/// the last lookup plus SetViewPage.
		/// </summary>
		public Result OnInfoPageNext()
		{
			Result result = Result.Success;
			bool bSuccess = true;

			if (ValidatePageControls())
			{
				// The cast expects the checkbox to report a bool value.
				m_UseNonWorkHours = (bool)GetControlValue("cbNonWorkHour");

				string sTimeSpan = GetControlValue("ebDuration").ToString();
				if (sTimeSpan == null || sTimeSpan.Length == 0)
				{
					// A blank duration means no minimum, so every free window is listed.
					m_Duration = TimeSpan.Zero;
				}
				else
				{
					// The duration is read as "H:mm", for example "1:30", which becomes 1h30m. The
					// box is a time box, so ValidatePageControls turns away text with no ':'.
					string[] sTimeInterval = sTimeSpan.Split(':');
					m_Duration = new TimeSpan(Converter.CastToInt(sTimeInterval[0]), Converter.CastToInt(sTimeInterval[1]), 0);
				}

				m_StartTime = GetControlValue("ebStartTime").ToString();
				if (m_StartTime == "")
				{
					m_StartTime = "00:00";
				}

				m_EndTime = GetControlValue("ebEndTime").ToString();
				if (m_EndTime == "")
				{
					m_EndTime = "23:59";
				}

				string[] FromTime = m_StartTime.Split(':');
				string[] ToTime = m_EndTime.Split(':');
				
				// Hours are compared first and minutes break ties; equal times fail. For example,
				// 09:30 to 09:30 is rejected, while 08:45 to 09:10 passes because 8 is less than
				// 9.
				if (Converter.CastToInt(FromTime[0]) > Converter.CastToInt(ToTime[0]) || (Converter.CastToInt(FromTime[0]) == Converter.CastToInt(ToTime[0]) && Converter.CastToInt(FromTime[1]) >= Converter.CastToInt(ToTime[1])))
				{
					this.SetValidationMessage("ebStartTime", GetLocalString("StartTimeBeforeEndTime"));
					bSuccess = false;
				}

				if (bSuccess)
				{
					// Index 0 of the range is the from date and index 1 the to date. A blank from
					// date means today, and a blank to date means 30 days after the from date. If
					// the control returns no SearchRange, both dates keep their earlier values.
					SearchRange srRange = GetControlValue("srDateRange") as SearchRange;
					if (srRange != null)
					{
						if (srRange[0].Text == "")
						{
							m_StartDate = ServerApplication.GetDateToday();
						}
						else
						{
							// DateTime.Parse reads the text with the current culture.
							m_StartDate = DateTime.Parse(srRange[0].Text.ToString());
						}

						if (srRange[1].Text == "")
						{
							m_EndDate = m_StartDate.AddDays(30);
						}
						else
						{
							m_EndDate = DateTime.Parse(srRange[1].Text.ToString());
						}
					}
				}

				if (bSuccess)
				{
					m_ScheduleType = GetControlValue("ddbType").ToString();
					// Reset so that a pool key from an earlier pass does not apply when the ID box
					// is now blank.
					m_ScheduleKey = 1;
					switch (m_ScheduleType)		
					{
						case "Group":
							m_TypeCode = GetControlValue("ebTypeCode").ToString();
							if (m_TypeCode != null && m_TypeCode.Trim().Length > 0)
							{
						  		IUsageGroupTypeCode GroupCode = (IUsageGroupTypeCode)NewComponent("Welririx.ResourcesManager.Scheduling.UsageGroupTypeCode");
								GroupCode.Code = m_TypeCode;
								// Only a no-data result marks the code invalid. The code stays in
								// m_TypeCode either way and later filters the table loaders.
								result = GroupCode.Load();
								if (result.IsNoDataFound)
								{
									this.SetValidationMessage("ebTypeCode", GetLocalString("InvalidTypeCode"));
									bSuccess = false;
								}
							}

							// A group ID that loads sets m_ScheduleKey. A blank ID leaves it at 1,
							// so every group is searched.
							string sGroupID = GetControlValue("ebID").ToString();
							if (sGroupID != null && sGroupID.Trim().Length > 0)
							{
								IUsageGroupType oUGroup = (IUsageGroupType)NewComponent("Welririx.ResourcesManager.Scheduling.UsageGroupType");
								if (oUGroup != null)
								{
									oUGroup.GroupID = sGroupID;
									result = oUGroup.LoadByID();
									if (result.IsSuccess && !result.IsNoDataFound)
									{
										m_ScheduleKey = oUGroup.UsageGroupKey;
									}
									else
									{
										this.SetValidationMessage("ebID", GetLocalString("InvalidGroupID"));
										bSuccess = false;
									}
								}
							}
							break;
						case "Employee":
							m_TypeCode = GetControlValue("ebTypeCode").ToString();
							if (m_TypeCode != null && m_TypeCode.Trim().Length > 0)
							{
								IPoolTypeCode oPoolCode = (IPoolTypeCode)NewComponent("Welririx.ResourcesManager.Scheduling.PoolTypeCode");
								oPoolCode.Code = m_TypeCode;
								result = oPoolCode.Load();
								if (result.IsNoDataFound)
								{
									this.SetValidationMessage("ebTypeCode", GetLocalString("InvalidTypeCode"));
									bSuccess = false;
								}
							}

							// A pool ID that resolves gives m_ScheduleKey, which the table loaders
							// use for that single pool. A blank ID leaves m_ScheduleKey at 1, which
							// the loaders treat as "all pools".
							string sID = GetControlValue("ebID").ToString();
							if (sID != null && sID.Trim().Length > 0)
							{
								IPoolEmployeeType oEmpPool = (IPoolEmployeeType)NewComponent("Welririx.ResourcesManager.Scheduling.PoolEmployeeType");
								if (oEmpPool != null)
								{
									oEmpPool.PoolID = sID;
									result = oEmpPool.LoadByID();
									if (result.IsSuccess && !result.IsNoDataFound)
									{
										m_ScheduleKey = oEmpPool.PoolTypeKey;
									}
									else
									{
										this.SetValidationMessage("ebID", GetLocalString("InvalidPoolID"));
										bSuccess = false;
									}
								}
							}
							break;
						case "Fleet":
							m_TypeCode = GetControlValue("ebTypeCode").ToString();
							if (m_TypeCode != null && m_TypeCode.Trim().Length > 0)
							{
						  		IPoolTypeCode PoolCode = (IPoolTypeCode)NewComponent("Welririx.ResourcesManager.Scheduling.PoolTypeCode");
								PoolCode.Code = m_TypeCode;
								result = PoolCode.Load();
								if (result.IsNoDataFound)
								{
									this.SetValidationMessage("ebTypeCode", GetLocalString("InvalidTypeCode"));
									bSuccess = false;
								}
							}

							// sID was declared in the Employee section; all sections of a C#
							// switch share one scope, so here it is only assigned.
							sID = GetControlValue("ebID").ToString();
							if (sID != null && sID.Trim().Length > 0)
							{
								// Same checks as the Employee section, with the key taken from the
								// fleet equipment pool that matches the ID.
								IPoolFleetEquipmentType oPool = (IPoolFleetEquipmentType)NewComponent("Welririx.ResourcesManager.Scheduling.PoolFleetEquipmentType");
								if (oPool != null)
								{
									oPool.PoolID = sID;
									result = oPool.LoadByID();
									if (result.IsSuccess && !result.IsNoDataFound)
									{
										m_ScheduleKey = oPool.PoolTypeKey;
									}
									else
									{
										this.SetValidationMessage("ebID", GetLocalString("InvalidPoolID"));
										bSuccess = false;
									}
								}
							}
							break;
						case "Plant":
							m_TypeCode = GetControlValue("ebTypeCode").ToString();
							if (m_TypeCode != null && m_TypeCode.Trim().Length > 0)
							{
						  		IPoolTypeCode PoolCode = (IPoolTypeCode)NewComponent("Welririx.ResourcesManager.Scheduling.PoolTypeCode");
								PoolCode.Code = m_TypeCode;
								result = PoolCode.Load();
								if (result.IsNoDataFound)
								{
									this.SetValidationMessage("ebTypeCode", GetLocalString("InvalidTypeCode"));
									bSuccess = false;
								}
							}

							sID = GetControlValue("ebID").ToString();
							if (sID != null && sID.Trim().Length > 0)
							{
								// Same checks again, with the key taken from the plant equipment
								// pool that matches the ID.
								IPoolPlantEquipmentType oPool = (IPoolPlantEquipmentType)NewComponent("Welririx.ResourcesManager.Scheduling.PoolPlantEquipmentType");
								if (oPool != null)
								{
									oPool.PoolID = sID;
									result = oPool.LoadByID();
									if (result.IsSuccess && !result.IsNoDataFound)
									{
										m_ScheduleKey = oPool.PoolTypeKey;
									}
									else
									{
										this.SetValidationMessage("ebID", GetLocalString("InvalidPoolID"));
										bSuccess = false;
									}
								}
							}
							break;
						case "Vehicle":
							m_TypeCode = GetControlValue("ebTypeCode").ToString();
							if (m_TypeCode != null && m_TypeCode.Trim().Length > 0)
							{
						  		IPoolTypeCode PoolCode = (IPoolTypeCode)NewComponent("Welririx.ResourcesManager.Scheduling.PoolTypeCode");
								PoolCode.Code = m_TypeCode;
								result = PoolCode.Load();
								if (result.IsNoDataFound)
								{
									this.SetValidationMessage("ebTypeCode", GetLocalString("InvalidTypeCode"));
									bSuccess = false;
								}
							}

							sID = GetControlValue("ebID").ToString();
							if (sID != null && sID.Trim().Length > 0)
							{
								// Same checks again, with the key taken from the vehicle pool that
								// matches the ID.
								IPoolVehicleType oPool = (IPoolVehicleType)NewComponent("Welririx.ResourcesManager.Scheduling.PoolVehicleType");
								if (oPool != null)
								{
									oPool.PoolID = sID;
									result = oPool.LoadByID();
									if (result.IsSuccess && !result.IsNoDataFound)
									{
										m_ScheduleKey = oPool.PoolTypeKey;
									}
									else
									{
										this.SetValidationMessage("ebID", GetLocalString("InvalidPoolID"));
										bSuccess = false;
									}
								}
							}
							break;
						default:
							// An unknown type stops here without a message.
							bSuccess = false;
							break;
					}
				}

				if (bSuccess)
				{
					// Groups go to the group table. Every pool type shares the pool table, where
					// InitialLoad picks the loader from m_ScheduleType.
					if (m_ScheduleType == "Group")
					{
						result += SetViewPage(PagePath + "/ScheduleRequestTable.aspx");
					}
					else
					{
						result += SetViewPage(PagePath + "/ScheduleRequestPoolTable.aspx");
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Clears the ID and type code boxes and queues client commands that retarget their lookups
		/// to the tables of the newly chosen type. Both boxes get a search family and table, and
		/// the ID box also gets a bind path. An unknown type clears both boxes and leaves the
		/// lookups as they were.
		/// </summary>
		public Result OnTypeChanged()
		{
			Result result = Result.Success;

			SetControlValue("ebID", "");
			SetControlValue("ebTypeCode", "");

			string sType = GetControlValue("ddbType").ToString();

			if (sType == "Group")
			{
				result += Page.AddCommand(new CmdSetControlAttribute("ebID", "searchProdFam", "ResourcesManager.Scheduling"));
				result += Page.AddCommand(new CmdSetControlAttribute("ebID", "searchTable", "UsageGroupType"));
				result += Page.AddCommand(new CmdSetControlAttribute("ebID", "bind", "UsageGroupType.GroupID"));
				result += Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchProdFam", "ResourcesManager.Scheduling"));
				result += Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchTable", "UsageGroupTypeCode"));
			}
			else if (sType == "Employee")
			{
				result += Page.AddCommand(new CmdSetControlAttribute("ebID", "searchProdFam", "ResourcesManager.Scheduling"));
				result += Page.AddCommand(new CmdSetControlAttribute("ebID", "searchTable", "PoolEmployeeType"));
				result += Page.AddCommand(new CmdSetControlAttribute("ebID", "bind", "PoolEmployeeType.PoolID"));
				result += Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchProdFam", "ResourcesManager.Scheduling"));
				result += Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchTable", "PoolTypeCode"));
			}
			else if (sType == "Fleet")
			{
				result += Page.AddCommand(new CmdSetControlAttribute("ebID", "searchProdFam", "ResourcesManager.Scheduling"));
				result += Page.AddCommand(new CmdSetControlAttribute("ebID", "searchTable", "PoolFleetEquipmentType"));
				result += Page.AddCommand(new CmdSetControlAttribute("ebID", "bind", "PoolFleetEquipmentType.PoolID"));
				result += Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchProdFam", "ResourcesManager.Scheduling"));
				result += Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchTable", "PoolTypeCode"));
			}
			else if (sType == "Plant")
			{
				result += Page.AddCommand(new CmdSetControlAttribute("ebID", "searchProdFam", "ResourcesManager.Scheduling"));
				result += Page.AddCommand(new CmdSetControlAttribute("ebID", "searchTable", "PoolPlantEquipmentType"));
				result += Page.AddCommand(new CmdSetControlAttribute("ebID", "bind", "PoolPlantEquipmentType.PoolID"));
				result += Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchProdFam", "ResourcesManager.Scheduling"));
				result += Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchTable", "PoolTypeCode"));
			}
			else if (sType == "Vehicle")
			{
				result += Page.AddCommand(new CmdSetControlAttribute("ebID", "searchProdFam", "ResourcesManager.Scheduling"));
				result += Page.AddCommand(new CmdSetControlAttribute("ebID", "searchTable", "PoolVehicleType"));
				result += Page.AddCommand(new CmdSetControlAttribute("ebID", "bind", "PoolVehicleType.PoolID"));
				result += Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchProdFam", "ResourcesManager.Scheduling"));
				result += Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchTable", "PoolTypeCode"));
			}

			return result;
		}

		/// <summary>
		/// Returns from either table page to the info page through PageUrl; the search fields keep
		/// their values.
		/// </summary>
		public Result OnTablePrev()
		{
			Result result = Result.Success;

			m_CurrentUrl = "/ScheduleRequestInfoPage.aspx";
			result = SetViewPage(PageUrl);

			return result;
		}

		/// <summary>
		/// Reads the date, time range and group ID from the selected group row and moves to the
		/// scheduling page, which builds the viewer from them. With no row selected it sets a
		/// message and stays; when no grid is found it does nothing and returns success.
		/// </summary>
		public Result OnTableNext()
		{
			Result result = Result.Success;

			GridState oGrid = this.GetControlValue("gGroupSchedules") as GridState;
			if (oGrid != null)
			{
				if (oGrid.SelectedKey != null)
				{
					m_Avail_Date = new DateTime();

					// Only the first selected row is read. Its cells are matched by column ID, so
					// their order does not matter.
					foreach (GridState.GridCell oCell in oGrid.SelectedRows[0].Cells)
					{
						if (oCell.Column.ID == "gcGDate")
						{
							m_Avail_Date = (DateTime)oCell.Value;
						}
						else if (oCell.Column.ID == "gcGTimeRange")
						{
							m_Avail_TimePeriod = oCell.Value.ToString();
						}
						else if (oCell.Column.ID == "gcGGroupID")
						{
							m_Avail_GroupID = oCell.Value.ToString();
						}
					}

					result += SetViewPage(PagePath + "/ScheduleRequestSchedPage.aspx", false);
				}
				else
				{
					SetValidationMessage("gGroupSchedules", GetLocalString("SelectItemFromGrid"));
				}
			}

			return result;
		}

		/// <summary>
		/// Reads the selected group row the same way OnTableNext does, then opens the availability
		/// check page as a 720 by 536 modal window titled with the "ResourceAvail" string.
		/// </summary>
		public Result OnCheckScheduleGroup(int iKey)
		{
			Result result = Result.Success;

			m_Avail_Date = new DateTime();
			GridState oGrid = this.GetControlValue("gGroupSchedules") as GridState;
			if (oGrid != null && oGrid.SelectedKey == null)
			{
				SetValidationMessage("gGroupSchedules", GetLocalString("SelectItemFromGrid"));
			}
			else if (oGrid != null)
			{
				foreach (GridState.GridCell oCell in oGrid.SelectedRows[0].Cells)
				{
					if (oCell.Column.ID == "gcGDate")
					{
						m_Avail_Date = (DateTime)oCell.Value;
					}
					else if (oCell.Column.ID == "gcGTimeRange")
					{
						m_Avail_TimePeriod = oCell.Value.ToString();
					}
					else if (oCell.Column.ID == "gcGGroupID")
					{
						m_Avail_GroupID = oCell.Value.ToString();
					}
				}

				// result is still Success at this point, so a selected row always opens the
				// window.
				if (result.IsSuccess)
				{
					result += OpenModalWindow(PagePath + "/ScheduleRequestAvailCheck.aspx", 720, 536, GetLocalString("ResourceAvail"));
				}
			}

			return result;
		}

		/// <summary>
		/// Fills the from and to time boxes from the selected pool row. The end is the window end,
		/// or the window start plus m_Duration when a duration is set.
		/// </summary>
		public Result OnSelectPoolTable()
		{
			Result result = Result.Success;
			string sTimeRange = "";

			GridState oGrid = this.GetControlValue("gPoolSchedules") as GridState;
			if (oGrid != null)
			{
				if (oGrid.SelectedKey != null)
				{
					// The loop stops at the time range cell, so m_Avail_Date is set only if the
					// gcPDate cell comes before it in the row's cell order.
					foreach (GridState.GridCell oCell in oGrid.SelectedRows[0].Cells)
					{
						if (oCell.Column.ID == "gcPTimeRange")
						{
							sTimeRange = oCell.Value.ToString();
							break;
						}
						else if (oCell.Column.ID == "gcPDate")
						{
							m_Avail_Date = (DateTime)oCell.Value;
						}
					}
				}
			}

			if (sTimeRange.Length > 0)
			{
				// The range text is "hh:mm:ss - hh:mm:ss". Splitting on '-' and then ':' keeps the
				// hours and minutes and drops the seconds, so "08:30:00 - 12:00:00" puts "08:30"
				// in the from box.
				string[] arrTimePeriod = sTimeRange.Split('-');
				string sFrom = GetControlValue("ebFromTime").ToString();

				string[] fromtime = arrTimePeriod[0].Split(':');
				SetControlValue("ebFromTime", fromtime[0] + ":" + fromtime[1]);

				if (m_Duration == TimeSpan.Zero)
				{
					string sTo = GetControlValue("ebToTime").ToString();
					string[] totime = arrTimePeriod[1].Split(':');
					SetControlValue("ebToTime", totime[0] + ":" + totime[1]);
				}
				else
				{
					// The duration's hours and minutes are added to the start, and one carry moves
					// 60 minutes into an hour. For example, 08:45 plus 1:30 gives 75 minutes, so
					// the hour becomes 10 and the minutes 15.
					int iMinute = Converter.CastToInt(fromtime[1]) + m_Duration.Minutes;
					int iHour = Converter.CastToInt(fromtime[0]) + m_Duration.Hours;

					if (iMinute >= 60)
					{
						iHour = iHour + 1;
						iMinute = iMinute - 60;
					}

					SetControlValue("ebToTime", iHour + ":" + iMinute);
				}
			}

			return result;
		}

		/// <summary>
		/// Empties the resource lists and goes back to the group table page so a different row can
		/// be chosen.
		/// </summary>
		public Result OnSchedPrev()
		{
			Result result = Result.Success;

			m_EmpList.Clear();
			m_FeqList.Clear();
			m_PeqList.Clear();
			m_VehList.Clear();

			result += SetViewPage(PagePath + "/ScheduleRequestTable.aspx");

			return result;
		}

		/// <summary>
		/// Books every resource in the four lists on the chosen date. The from and to boxes are
		/// combined with m_Avail_Date, and an end earlier than the start sets a message and writes
		/// nothing. Employees are booked first, then fleet, plant and vehicles; the view closes
		/// only if every write succeeded.
		/// </summary>
		public Result OnScheduleRequest()
		{
			Result result = Result.Success;

			string sFromTime = GetControlValue("ebFromTime").ToString();
			string sToTime = GetControlValue("ebToTime").ToString();
            
			string[] FromTime = sFromTime.Split(':');
			string[] ToTime = sToTime.Split(':');

			DateTime FromDate = new DateTime(m_Avail_Date.Year, m_Avail_Date.Month, m_Avail_Date.Day, Converter.CastToInt(FromTime[0]), Converter.CastToInt(FromTime[1]), 0);
			DateTime ToDate = new DateTime(m_Avail_Date.Year, m_Avail_Date.Month, m_Avail_Date.Day, Converter.CastToInt(ToTime[0]), Converter.CastToInt(ToTime[1]), 0);

			// Equal start and end pass this check, unlike the info page check, which rejects them.
			if (ToDate < FromDate)
			{
				string sFromTimeName = GetDecoratedName("ebFromTime");
				result += SetValidationMessage(sFromTimeName, GetLocalString("StartTimeBeforeEndTime"));
			}	
			else
			{
				System.Collections.IEnumerator ienEmp = m_EmpList.GetEnumerator();
				while (ienEmp.MoveNext())
				{
					string sID = (string)ienEmp.Current;

					IEmployeeSchedule oEmployeeSchedule = (IEmployeeSchedule)NewComponent("Welririx.ResourcesManager.Scheduling.EmployeeSchedule");
					// Each loop checks result before writing, so after the first failure no
					// further records are written. Records already written stay.
					if (result.IsSuccess && oEmployeeSchedule != null)
					{
						oEmployeeSchedule.Employee.EmployeeID = sID;
						oEmployeeSchedule.ServiceRequestNumber.ServiceRequestNumber = m_RequestNumber;
						oEmployeeSchedule.Source = ScheduleSource.ServiceRequest;
						oEmployeeSchedule.ScheduledStartDateTime = FromDate;
						oEmployeeSchedule.ScheduledCompletionDateTime = ToDate;
						oEmployeeSchedule.WorkDescription = GetControlValue("htmlWorkDesc").ToString();

						// With work hours only and at least one availability row, the employee is
						// booked only inside shifts that match the booking's weekday. Otherwise
						// the requested times are booked unchanged.
						if (!m_UseNonWorkHours && oEmployeeSchedule.Employee.Availabilities.Count > 0)
						{
							System.Collections.IEnumerator ienAvail = oEmployeeSchedule.Employee.Availabilities.GetEnumerator();
							while (ienAvail.MoveNext())
							{
								IAvailability current = (IAvailability)ienAvail.Current;

								// DayOfWeek.ToString gives the English enum name, such as
								// "Monday", so DayOfWeekString must hold the same text to match.
								if (current.DayOfWeekString == FromDate.DayOfWeek.ToString())
								{
									// An availability row counts only if it applies on the booking
									// date: no effective date or one before it, and no expiry date
									// or one after it.
									if (current.EffectiveDate == NullDefault.DateTimeDefault || current.EffectiveDate < FromDate.Date)
									{
										if (current.ExpireDate == NullDefault.DateTimeDefault || current.ExpireDate > FromDate.Date)
										{
											// The requested times are restored for each matching
											// row, because an earlier row may have clipped them.
											oEmployeeSchedule.ScheduledStartDateTime = new DateTime(m_Avail_Date.Year, m_Avail_Date.Month, m_Avail_Date.Day, Converter.CastToInt(FromTime[0]), Converter.CastToInt(FromTime[1]), 0);
											oEmployeeSchedule.ScheduledCompletionDateTime = new DateTime(m_Avail_Date.Year, m_Avail_Date.Month, m_Avail_Date.Day, Converter.CastToInt(ToTime[0]), Converter.CastToInt(ToTime[1]), 0);

											// There are four cases against the shift: a request
											// inside the shift is booked as asked, and a shift
											// inside the request books the whole shift. An overlap
											// that starts before the shift moves the start to the
											// shift begin, and one that starts after the shift
											// begin moves the end to the shift end. With a shift
											// of 08:00 to 16:00, a request for 07:00 to 10:00
											// books 08:00 to 10:00, and 14:00 to 18:00 books 14:00
											// to 16:00. A request that does not overlap writes
											// nothing for that row.
											if (current.ShiftBeginTime.TimeOfDay <= oEmployeeSchedule.ScheduledStartDateTime.TimeOfDay && current.ShiftEndTime.TimeOfDay >= oEmployeeSchedule.ScheduledCompletionDateTime.TimeOfDay)
											{
												result += oEmployeeSchedule.AddEmployeeSchedule();
											}
											else if (current.ShiftBeginTime.TimeOfDay >= oEmployeeSchedule.ScheduledStartDateTime.TimeOfDay && current.ShiftEndTime.TimeOfDay <= oEmployeeSchedule.ScheduledCompletionDateTime.TimeOfDay)
											{
												oEmployeeSchedule.ScheduledStartDateTime = new DateTime(m_Avail_Date.Year, m_Avail_Date.Month, m_Avail_Date.Day, current.ShiftBeginTime.Hour, current.ShiftBeginTime.Minute, 0);
												oEmployeeSchedule.ScheduledCompletionDateTime = new DateTime(m_Avail_Date.Year, m_Avail_Date.Month, m_Avail_Date.Day, current.ShiftEndTime.Hour, current.ShiftEndTime.Minute, 0);
												result += oEmployeeSchedule.AddEmployeeSchedule();
											}
											else if (current.ShiftBeginTime.TimeOfDay <= oEmployeeSchedule.ScheduledCompletionDateTime.TimeOfDay && oEmployeeSchedule.ScheduledStartDateTime.TimeOfDay <= current.ShiftEndTime.TimeOfDay)
											{
												if ((oEmployeeSchedule.ScheduledStartDateTime.TimeOfDay < current.ShiftBeginTime.TimeOfDay))
												{
													oEmployeeSchedule.ScheduledStartDateTime = new DateTime(m_Avail_Date.Year, m_Avail_Date.Month, m_Avail_Date.Day, current.ShiftBeginTime.Hour, current.ShiftBeginTime.Minute, 0);
													result += oEmployeeSchedule.AddEmployeeSchedule();
												}		
												else if (oEmployeeSchedule.ScheduledStartDateTime.TimeOfDay > current.ShiftBeginTime.TimeOfDay)
												{
													oEmployeeSchedule.ScheduledCompletionDateTime = new DateTime(m_Avail_Date.Year, m_Avail_Date.Month, m_Avail_Date.Day, current.ShiftEndTime.Hour, current.ShiftEndTime.Minute, 0);
                                                    result += oEmployeeSchedule.AddEmployeeSchedule();
												}
											}
										}
									}
								}
								// Each matching row can write its own record, so the scan stops at
								// the first failed write.
								if (result.IsSuccess == false) break;
							}

						}
						else
						{
							// Work outside hours is allowed or no availability rows exist, so the
							// times are booked as entered.
							result += oEmployeeSchedule.AddEmployeeSchedule();
						}
					}
				}

				// The asset lists hold int keys, so each one goes straight into AssetKey. Fleet,
				// plant and vehicle bookings use the requested times without any shift check.
				foreach (int Key in m_FeqList)
				{
					IFleetEquipmentSchedule oFleetSchedule = (IFleetEquipmentSchedule)NewComponent("Welririx.ResourcesManager.Scheduling.FleetEquipmentSchedule");
					if (result.IsSuccess && oFleetSchedule != null)
					{
						oFleetSchedule.Asset.AssetKey = Key;
						oFleetSchedule.ServiceRequestNumber.ServiceRequestNumber = m_RequestNumber;
						oFleetSchedule.Source = ScheduleSource.ServiceRequest;
						oFleetSchedule.ScheduledStartDateTime = FromDate;
						oFleetSchedule.ScheduledCompletionDateTime = ToDate;
						oFleetSchedule.WorkDescription = GetControlValue("htmlWorkDesc").ToString();

						result += oFleetSchedule.AddFleetEquipmentSchedule();
					}
				}

				foreach (int Key in m_PeqList)
				{
					IPlantEquipmentSchedule oPlantSchedule = (IPlantEquipmentSchedule)NewComponent("Welririx.ResourcesManager.Scheduling.PlantEquipmentSchedule");
					if (result.IsSuccess && oPlantSchedule != null)
					{
						oPlantSchedule.Asset.AssetKey = Key;
						oPlantSchedule.ServiceRequestNumber.ServiceRequestNumber = m_RequestNumber;
						oPlantSchedule.Source = ScheduleSource.ServiceRequest;
						oPlantSchedule.ScheduledStartDateTime = FromDate;
						oPlantSchedule.ScheduledCompletionDateTime = ToDate;
						oPlantSchedule.WorkDescription = GetControlValue("htmlWorkDesc").ToString();

						result += oPlantSchedule.AddPlantEquipmentSchedule();
					}
				}

				foreach (int Key in m_VehList)
				{
					IVehicleSchedule oVehicleSchedule = (IVehicleSchedule)NewComponent("Welririx.ResourcesManager.Scheduling.VehicleSchedule");
					if (result.IsSuccess && oVehicleSchedule != null)
					{
						oVehicleSchedule.Asset.AssetKey = Key;
						oVehicleSchedule.ServiceRequestNumber.ServiceRequestNumber = m_RequestNumber;
						oVehicleSchedule.Source = ScheduleSource.ServiceRequest;
						oVehicleSchedule.ScheduledStartDateTime = FromDate;
						oVehicleSchedule.ScheduledCompletionDateTime = ToDate;
						oVehicleSchedule.WorkDescription = GetControlValue("htmlWorkDesc").ToString();

						result += oVehicleSchedule.AddVehicleSchedule();
					}
				}

				if (result.IsSuccess)
				{
					// CloseView gets the requested window as entered, not any shift-clipped times.
					result += CloseView(FromDate, ToDate);
				}

			}

			return result;
		}
		
		/// <summary>
		/// Books the one resource on the selected pool row, using the row's date and the from and
		/// to boxes. The record type follows m_ScheduleType, and employee bookings follow the same
		/// shift rules as OnScheduleRequest.
		/// </summary>
		public Result OnSchedulePoolRequest()
		{
			Result result = Result.Success;
			DateTime dtRowDate = new DateTime();
			string sResourceKey = "";
			string sEmployeeID = string.Empty;

			GridState oGrid = this.GetControlValue("gPoolSchedules") as GridState;
			if (oGrid != null)
			{
				if (oGrid.SelectedKey != null)
				{
					string sFromTime = GetControlValue("ebFromTime").ToString();
					string sToTime = GetControlValue("ebToTime").ToString();
            
					string[] FromTime = sFromTime.Split(':');
					string[] ToTime = sToTime.Split(':');

					// Cells are matched by column ID. gcPResourceKey holds an employee ID or an
					// asset key as text, as the pool row builders wrote it.
					foreach (GridState.GridCell oCell in oGrid.SelectedRows[0].Cells)
					{
						if (oCell.Column.ID == "gcPDate")
						{
							dtRowDate = (DateTime)oCell.Value;
						}
						else if (oCell.Column.ID == "gcPResourceKey")
						{
							sResourceKey = oCell.Value.ToString();
						}
					}

					DateTime FromDate = new DateTime(dtRowDate.Year, dtRowDate.Month, dtRowDate.Day, Converter.CastToInt(FromTime[0]), Converter.CastToInt(FromTime[1]), 0);
					DateTime ToDate = new DateTime(dtRowDate.Year, dtRowDate.Month, dtRowDate.Day, Converter.CastToInt(ToTime[0]), Converter.CastToInt(ToTime[1]), 0);

					// Equal times pass here, as in OnScheduleRequest.
					if (ToDate < FromDate)
					{
						// Code 1111 is a local marker for an end before the start. It skips the
						// booking and is turned into a validation message further down.
						result += new Result(1111, ResultSeverity.Error, "Error");
					}	
					else
					{
						switch (m_ScheduleType)
						{
							case "Employee":
								IEmployeeSchedule oEmployeeSchedule = (IEmployeeSchedule)NewComponent("Welririx.ResourcesManager.Scheduling.EmployeeSchedule");
								if (result.IsSuccess && oEmployeeSchedule != null)
								{
									oEmployeeSchedule.Employee.EmployeeID = sResourceKey;
									oEmployeeSchedule.ServiceRequestNumber.ServiceRequestNumber = m_RequestNumber;
									oEmployeeSchedule.Source = ScheduleSource.ServiceRequest;
									oEmployeeSchedule.ScheduledStartDateTime = FromDate;
									oEmployeeSchedule.ScheduledCompletionDateTime = ToDate;
									oEmployeeSchedule.WorkDescription = GetControlValue("htmlWorkDesc").ToString();

									// Shift clipping follows the same four cases as in
									// OnScheduleRequest, with every time built on the row's date.
									if (!m_UseNonWorkHours && oEmployeeSchedule.Employee.Availabilities.Count > 0)
									{
										System.Collections.IEnumerator ienAvail = oEmployeeSchedule.Employee.Availabilities.GetEnumerator();
										while (ienAvail.MoveNext())
										{
											IAvailability current = (IAvailability)ienAvail.Current;
											
											if (current.DayOfWeekString == FromDate.DayOfWeek.ToString())
											{
												if (current.EffectiveDate == NullDefault.DateTimeDefault || current.EffectiveDate < FromDate.Date)
												{
													if (current.ExpireDate == NullDefault.DateTimeDefault || current.ExpireDate > FromDate.Date)
													{
														// These times are built on the date of the
														// pool row, as FromDate is.
														oEmployeeSchedule.ScheduledStartDateTime = new DateTime(dtRowDate.Year, dtRowDate.Month, dtRowDate.Day, Converter.CastToInt(FromTime[0]), Converter.CastToInt(FromTime[1]), 0);
														oEmployeeSchedule.ScheduledCompletionDateTime = new DateTime(dtRowDate.Year, dtRowDate.Month, dtRowDate.Day, Converter.CastToInt(ToTime[0]), Converter.CastToInt(ToTime[1]), 0);

														if (current.ShiftBeginTime.TimeOfDay <= oEmployeeSchedule.ScheduledStartDateTime.TimeOfDay && current.ShiftEndTime.TimeOfDay >= oEmployeeSchedule.ScheduledCompletionDateTime.TimeOfDay)
														{
															result += oEmployeeSchedule.AddEmployeeSchedule();
														}
														else if (current.ShiftBeginTime.TimeOfDay >= oEmployeeSchedule.ScheduledStartDateTime.TimeOfDay && current.ShiftEndTime.TimeOfDay <= oEmployeeSchedule.ScheduledCompletionDateTime.TimeOfDay)
														{
															oEmployeeSchedule.ScheduledStartDateTime = new DateTime(dtRowDate.Year, dtRowDate.Month, dtRowDate.Day, current.ShiftBeginTime.Hour, current.ShiftBeginTime.Minute, 0);
															oEmployeeSchedule.ScheduledCompletionDateTime = new DateTime(dtRowDate.Year, dtRowDate.Month, dtRowDate.Day, current.ShiftEndTime.Hour, current.ShiftEndTime.Minute, 0);
															result += oEmployeeSchedule.AddEmployeeSchedule();
														}
														else if (current.ShiftBeginTime.TimeOfDay <= oEmployeeSchedule.ScheduledCompletionDateTime.TimeOfDay && oEmployeeSchedule.ScheduledStartDateTime.TimeOfDay <= current.ShiftEndTime.TimeOfDay)
														{
															if ((oEmployeeSchedule.ScheduledStartDateTime.TimeOfDay < current.ShiftBeginTime.TimeOfDay))
															{
																oEmployeeSchedule.ScheduledStartDateTime = new DateTime(dtRowDate.Year, dtRowDate.Month, dtRowDate.Day, current.ShiftBeginTime.Hour, current.ShiftBeginTime.Minute, 0);
																result += oEmployeeSchedule.AddEmployeeSchedule();
															}		
															else if (oEmployeeSchedule.ScheduledStartDateTime.TimeOfDay > current.ShiftBeginTime.TimeOfDay)
															{
																oEmployeeSchedule.ScheduledCompletionDateTime = new DateTime(dtRowDate.Year, dtRowDate.Month, dtRowDate.Day, current.ShiftEndTime.Hour, current.ShiftEndTime.Minute, 0);
																result += oEmployeeSchedule.AddEmployeeSchedule();
															}
														}

													}
												}
											}
											if (result.IsSuccess == false) break;
										}
									}
									else
									{
										result += oEmployeeSchedule.AddEmployeeSchedule();
									}

									// sEmployeeID is set whatever the booking result, but it is
									// read only when result succeeded.
									sEmployeeID = sResourceKey;
								}
								break;
							case "Fleet":
								IFleetEquipmentSchedule oFleetSchedule = (IFleetEquipmentSchedule)NewComponent("Welririx.ResourcesManager.Scheduling.FleetEquipmentSchedule");
								if (result.IsSuccess && oFleetSchedule != null)
								{
									// Asset keys arrive as text from the grid and are converted
									// back to int.
									oFleetSchedule.Asset.AssetKey = Converter.CastToInt(sResourceKey);
									oFleetSchedule.ServiceRequestNumber.ServiceRequestNumber = m_RequestNumber;
									oFleetSchedule.Source = ScheduleSource.ServiceRequest;
									oFleetSchedule.ScheduledStartDateTime = FromDate;
									oFleetSchedule.ScheduledCompletionDateTime = ToDate;
									oFleetSchedule.WorkDescription = GetControlValue("htmlWorkDesc").ToString();

									result += oFleetSchedule.AddFleetEquipmentSchedule();
								}
								break;
							case "Plant":
								IPlantEquipmentSchedule oPlantSchedule = (IPlantEquipmentSchedule)NewComponent("Welririx.ResourcesManager.Scheduling.PlantEquipmentSchedule");
								if (result.IsSuccess && oPlantSchedule != null)
								{
									oPlantSchedule.Asset.AssetKey = Converter.CastToInt(sResourceKey);
									oPlantSchedule.ServiceRequestNumber.ServiceRequestNumber = m_RequestNumber;
									oPlantSchedule.Source = ScheduleSource.ServiceRequest;
									oPlantSchedule.ScheduledStartDateTime = FromDate;
									oPlantSchedule.ScheduledCompletionDateTime = ToDate;
									oPlantSchedule.WorkDescription = GetControlValue("htmlWorkDesc").ToString();

									result += oPlantSchedule.AddPlantEquipmentSchedule();
								}
								break;
							case "Vehicle":
								IVehicleSchedule oVehicleSchedule = (IVehicleSchedule)NewComponent("Welririx.ResourcesManager.Scheduling.VehicleSchedule");
								if (result.IsSuccess && oVehicleSchedule != null)
								{
									oVehicleSchedule.Asset.AssetKey = Converter.CastToInt(sResourceKey);
									oVehicleSchedule.ServiceRequestNumber.ServiceRequestNumber = m_RequestNumber;
									oVehicleSchedule.Source = ScheduleSource.ServiceRequest;
									oVehicleSchedule.ScheduledStartDateTime = FromDate;
									oVehicleSchedule.ScheduledCompletionDateTime = ToDate;
									oVehicleSchedule.WorkDescription = GetControlValue("htmlWorkDesc").ToString();

									result += oVehicleSchedule.AddVehicleSchedule();
								}
								break;
						}
					}

					if (result.IsSuccess)
					{
						// sEmployeeID is set only in the Employee branch, so only employee
						// bookings pass the resource ID to CloseView.
						if (sEmployeeID != string.Empty)
						{
							result += CloseView(FromDate, ToDate, sEmployeeID);
						}
						else
						{
							result += CloseView(FromDate, ToDate);
						}
					}
					else if (result.Code == 1111)
					{
						string sFromTimeName = GetDecoratedName("ebFromTime");
						result = SetValidationMessage(sFromTimeName, GetLocalString("StartTimeBeforeEndTime"));
					}

				}
				else
				{
					SetValidationMessage("gPoolSchedules", GetLocalString("SelectItemFromGrid"));
				}
			}

			return result;
		}

		/// <summary>
		/// Empties the four lists and shows the scheduling page again, so nothing added or removed
		/// by hand is kept.
		/// </summary>
		public Result OnRefreshSchedule()
		{
			Result result = Result.Success;

			m_EmpList.Clear();
			m_FeqList.Clear();
			m_PeqList.Clear();
			m_VehList.Clear();
			
			result += SetViewPage(PagePath + "/ScheduleRequestSchedPage.aspx", false);

			return result;
		}

		/// <summary>
		/// Opens the source record behind a viewer block. LoadScheduleViewer builds the block key
		/// as the source name, '_' and a number, and inspections add '_' and an asset type. Work
		/// orders, service requests and group projects open a child applet with that number, while
		/// inspections look up the applet moniker first. Leave and other-work keys have no number
		/// and match no branch, so nothing opens.
		/// </summary>
		public Result OnOpenScheduleBlock(string sResourceKey, string sBlockKey)
		{
			Result result = Result.Success;
			string sType;

			string[] BlockKey =  sBlockKey.Split('_');
			sType = BlockKey[0];

			if (sType == ScheduleSource.WorkOrder.ToString()) 
			{
				result += CallChildApplet("Welririx.WorkManagement.WorkOrderViewerApplet", new EventDelegate(BackFromSourceViewer), Converter.CastToInt(BlockKey[1])); 
			}
			else if (sType == ScheduleSource.ServiceRequest.ToString()) 
			{
				result += CallChildApplet("Welririx.CRM.SRInfoViewerChildApplet", new EventDelegate(BackFromSourceViewer), Converter.CastToInt(BlockKey[1])); 
			}
			else if (sType == ScheduleSource.GroupProject.ToString()) 
			{
				result += CallChildApplet("Welririx.WorkManagement.GroupProjectViewerApplet", new EventDelegate(BackFromSourceViewer), Converter.CastToInt(BlockKey[1]));
			}
			else if (sType == ScheduleSource.AssetInspection.ToString()) 
			{
                // The third part is the asset type and the first is the source name; a null or
                // empty moniker opens nothing.
                string moniker = BaseClassUtil.GetAssetInspectionAppletMoniker(Converter.CastToInt(BlockKey[2]), BlockKey[0]);
                if (moniker != null && moniker.Length > 0)
					result += OpenApplet(moniker, BlockKey[1]);
			}
			
			return result;
		}

		/// <summary>
		/// Callback for the child applets opened above. It does nothing and reports success, so the
		/// viewer is not redrawn on return.
		/// </summary>
		public Result BackFromSourceViewer(params object[] keys)
		{
			Result result = Result.Success;

			return result;
		}

		/// <summary>
		/// Takes a viewer row key, such as "EMP_" plus an employee ID or "FEQ_" plus an asset key,
		/// and drops that resource from its list. It then redraws the viewer without a reload so
		/// the removal stays. Employee IDs are matched as text and asset keys as ints, to match
		/// what each list holds.
		/// </summary>
		public Result OnRemoveResource(string sResourceKey, string sBlockKey)
		{
			Result result = Result.Success;

			string[] sKey =  sResourceKey.Split('_');
			string sType = sKey[0];

			if (sType == "EMP")
			{
				if (m_EmpList.Contains(sKey[1]))
				{
					m_EmpList.Remove(sKey[1]);
				}
			}
			else if (sType == "FEQ")
			{
				if (m_FeqList.Contains(Converter.CastToInt(sKey[1])))
				{
					m_FeqList.Remove(Converter.CastToInt(sKey[1]));
				}
			}
			else if (sType == "PEQ")
			{
				if (m_PeqList.Contains(Converter.CastToInt(sKey[1])))
				{
					m_PeqList.Remove(Converter.CastToInt(sKey[1]));
				}
			}
			else if (sType == "VEH")
			{
				if (m_VehList.Contains(Converter.CastToInt(sKey[1])))
				{
					m_VehList.Remove(Converter.CastToInt(sKey[1]));
				}
			}
			result += LoadScheduleViewer(true, false);
			
			return result;
		}

		public Result OnAddResource(string sResourceKey, string sBlockKey)
		{
			Result result = Result.Success;

			// Cleared so the dialog adds a resource rather than replacing one; the dialog opens as
			// a 650 by 606 modal.
			m_RemoveResource = "";
            result = OpenModalWindow(PagePath + "/ScheduleRequestAddResource.aspx", 650, 606, GetLocalString("AddResource"));

			return result;
		}

		public Result OnReplaceResource(string sResourceKey, string sBlockKey)
		{
			Result result = Result.Success;

			// The row to replace is only remembered here. It is removed when a new resource is
			// picked in OnAddNewResource, so closing the dialog leaves the lists as they were.
			m_RemoveResource = sResourceKey;
			result = OpenModalWindow(PagePath + "/ScheduleRequestAddResource.aspx", 650, 606, GetLocalString("AddResource"));

			return result;
		}

		/// <summary>
		/// Retargets the lookups like OnTypeChanged does, but for the add dialog and without a
		/// Group choice. The job class box is also cleared and shown only for employees.
		/// </summary>
		public Result OnResTypeChanged()
		{
			Result result = Result.Success;

			SetControlValue("ebID", "");
			SetControlValue("ebTypeCode", "");
			SetControlValue("ebJobClass", "");

			string sType = GetControlValue("ddbType").ToString();

			if (sType == "Employee")
			{
				result += Page.AddCommand(new CmdSetControlAttribute("ebID", "searchProdFam", "ResourcesManager.Scheduling"));
				result += Page.AddCommand(new CmdSetControlAttribute("ebID", "searchTable", "PoolEmployeeType"));
				result += Page.AddCommand(new CmdSetControlAttribute("ebID", "bind", "PoolEmployeeType.PoolID"));
				result += Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchProdFam", "ResourcesManager.Scheduling"));
				result += Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchTable", "PoolTypeCode"));
				result += Page.AddCommand(new CmdSetControlAttribute("ebJobClass", "Visible", true));
			}
			else if (sType == "Fleet")
			{
				result += Page.AddCommand(new CmdSetControlAttribute("ebID", "searchProdFam", "ResourcesManager.Scheduling"));
				result += Page.AddCommand(new CmdSetControlAttribute("ebID", "searchTable", "PoolFleetEquipmentType"));
				result += Page.AddCommand(new CmdSetControlAttribute("ebID", "bind", "PoolFleetEquipmentType.PoolID"));
				result += Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchProdFam", "ResourcesManager.Scheduling"));
				result += Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchTable", "PoolTypeCode"));
				result += Page.AddCommand(new CmdSetControlAttribute("ebJobClass", "Visible", false));
			}
			else if (sType == "Plant")
			{
				result += Page.AddCommand(new CmdSetControlAttribute("ebID", "searchProdFam", "ResourcesManager.Scheduling"));
				result += Page.AddCommand(new CmdSetControlAttribute("ebID", "searchTable", "PoolPlantEquipmentType"));
				result += Page.AddCommand(new CmdSetControlAttribute("ebID", "bind", "PoolPlantEquipmentType.PoolID"));
				result += Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchProdFam", "ResourcesManager.Scheduling"));
				result += Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchTable", "PoolTypeCode"));
				result += Page.AddCommand(new CmdSetControlAttribute("ebJobClass", "Visible", false));
			}
			else if (sType == "Vehicle")
			{
				result += Page.AddCommand(new CmdSetControlAttribute("ebID", "searchProdFam", "ResourcesManager.Scheduling"));
				result += Page.AddCommand(new CmdSetControlAttribute("ebID", "searchTable", "PoolVehicleType"));
				result += Page.AddCommand(new CmdSetControlAttribute("ebID", "bind", "PoolVehicleType.PoolID"));
				result += Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchProdFam", "ResourcesManager.Scheduling"));
				result += Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchTable", "PoolTypeCode"));
				result += Page.AddCommand(new CmdSetControlAttribute("ebJobClass", "Visible", false));
			}

			return result;
		}

		/// <summary>
		/// Checks the add dialog and stores it in the m_Add_ fields the same way OnInfoPageNext
		/// handles the main search. It has no dates, times or duration, and it adds a job class
		/// check for employees. On success it moves to the add-resource table.
		/// </summary>
		public Result OnResInfoPageNext()
		{
			Result result = Result.Success;
			bool bSuccess = true;

			if (ValidatePageControls())
			{
				if (bSuccess)
				{
					m_Add_ScheduleType = GetControlValue("ddbType").ToString();
					// Reset so a blank ID searches every pool of the chosen type.
					m_Add_ScheduleKey = 1;

					switch (m_Add_ScheduleType)		
					{
						case "Employee":
							m_Add_TypeCode = GetControlValue("ebTypeCode").ToString();
							if (m_Add_TypeCode != null && m_Add_TypeCode.Trim().Length > 0)
							{
								IPoolTypeCode oPoolCode = (IPoolTypeCode)NewComponent("Welririx.ResourcesManager.Scheduling.PoolTypeCode");
								oPoolCode.Code = m_Add_TypeCode;
								result = oPoolCode.Load();
								if (result.IsNoDataFound)
								{
									this.SetValidationMessage("ebTypeCode", GetLocalString("InvalidTypeCode"));
									bSuccess = false;
								}
							}

							string sID = GetControlValue("ebID").ToString();
							if (sID != null && sID.Trim().Length > 0)
							{
								IPoolEmployeeType oEmpPool = (IPoolEmployeeType)NewComponent("Welririx.ResourcesManager.Scheduling.PoolEmployeeType");
								if (oEmpPool != null)
								{
									oEmpPool.PoolID = sID;
									result = oEmpPool.LoadByID();
									if (result.IsSuccess && !result.IsNoDataFound)
									{
										m_Add_ScheduleKey = oEmpPool.PoolTypeKey;
									}
									else
									{
										this.SetValidationMessage("ebID", GetLocalString("InvalidPoolID"));
										bSuccess = false;
									}
								}
							}
							
				
							string sJobClass = GetControlValue("ebJobClass").ToString();
							// Cleared first so a blank box removes an earlier filter; it is set
							// only to a code that loads.
							m_Add_JobClass = "";
	
							if (sJobClass != null && sJobClass.Trim().Length > 0)
							{
								IJobClass oJobClass = (IJobClass)NewComponent("Welririx.Resources.JobClass");
								if (oJobClass != null)
								{
									oJobClass.Code = sJobClass;
									result = oJobClass.Load();
									if (result.IsSuccess && !result.IsNoDataFound)
									{
										m_Add_JobClass = oJobClass.Code;
									}
									else
									{
										this.SetValidationMessage("ebJobClass", GetLocalString("InvalidJobClass"));
										bSuccess = false;
									}
								}
							}
							
							break;
						case "Fleet":
							m_Add_TypeCode = GetControlValue("ebTypeCode").ToString();
							if (m_Add_TypeCode != null && m_Add_TypeCode.Trim().Length > 0)
							{
						  		IPoolTypeCode PoolCode = (IPoolTypeCode)NewComponent("Welririx.ResourcesManager.Scheduling.PoolTypeCode");
								PoolCode.Code = m_Add_TypeCode;
								result = PoolCode.Load();
								if (result.IsNoDataFound)
								{
									this.SetValidationMessage("ebTypeCode", GetLocalString("InvalidTypeCode"));
									bSuccess = false;
								}
							}

							sID = GetControlValue("ebID").ToString();
							if (sID != null && sID.Trim().Length > 0)
							{
								IPoolFleetEquipmentType oPool = (IPoolFleetEquipmentType)NewComponent("Welririx.ResourcesManager.Scheduling.PoolFleetEquipmentType");
								if (oPool != null)
								{
									oPool.PoolID = sID;
									result = oPool.LoadByID();
									if (result.IsSuccess && !result.IsNoDataFound)
									{
										m_Add_ScheduleKey = oPool.PoolTypeKey;
									}
									else
									{
										this.SetValidationMessage("ebID", GetLocalString("InvalidPoolID"));
										bSuccess = false;
									}
								}
							}
							break;
						case "Plant":
							m_Add_TypeCode = GetControlValue("ebTypeCode").ToString();
							if (m_Add_TypeCode != null && m_Add_TypeCode.Trim().Length > 0)
							{
						  		IPoolTypeCode PoolCode = (IPoolTypeCode)NewComponent("Welririx.ResourcesManager.Scheduling.PoolTypeCode");
								PoolCode.Code = m_Add_TypeCode;
								result = PoolCode.Load();
								if (result.IsNoDataFound)
								{
									this.SetValidationMessage("ebTypeCode", GetLocalString("InvalidTypeCode"));
									bSuccess = false;
								}
							}

							sID = GetControlValue("ebID").ToString();
							if (sID != null && sID.Trim().Length > 0)
							{
								IPoolPlantEquipmentType oPool = (IPoolPlantEquipmentType)NewComponent("Welririx.ResourcesManager.Scheduling.PoolPlantEquipmentType");
								if (oPool != null)
								{
									oPool.PoolID = sID;
									result = oPool.LoadByID();
									if (result.IsSuccess && !result.IsNoDataFound)
									{
										m_Add_ScheduleKey = oPool.PoolTypeKey;
									}
									else
									{
										this.SetValidationMessage("ebID", GetLocalString("InvalidPoolID"));
										bSuccess = false;
									}
								}
							}
							break;
						case "Vehicle":
							m_Add_TypeCode = GetControlValue("ebTypeCode").ToString();
							if (m_Add_TypeCode != null && m_Add_TypeCode.Trim().Length > 0)
							{
						  		IPoolTypeCode PoolCode = (IPoolTypeCode)NewComponent("Welririx.ResourcesManager.Scheduling.PoolTypeCode");
								PoolCode.Code = m_Add_TypeCode;
								result = PoolCode.Load();
								if (result.IsNoDataFound)
								{
									this.SetValidationMessage("ebTypeCode", GetLocalString("InvalidTypeCode"));
									bSuccess = false;
								}
							}

							sID = GetControlValue("ebID").ToString();
							if (sID != null && sID.Trim().Length > 0)
							{
								IPoolVehicleType oPool = (IPoolVehicleType)NewComponent("Welririx.ResourcesManager.Scheduling.PoolVehicleType");
								if (oPool != null)
								{
									oPool.PoolID = sID;
									result = oPool.LoadByID();
									if (result.IsSuccess && !result.IsNoDataFound)
									{
										m_Add_ScheduleKey = oPool.PoolTypeKey;
									}
									else
									{
										this.SetValidationMessage("ebID", GetLocalString("InvalidPoolID"));
										bSuccess = false;
									}
								}
							}
							break;
						default:
							bSuccess = false;
							break;
					}
				}

				if (bSuccess)
				{
					result += SetViewPage(PagePath + "/ScheduleRequestAddResourceTable.aspx");
				}
			}
			return result;
		}

		/// <summary>
		/// Goes back from the add table to the add dialog; the m_Add_ fields keep their values.
		/// </summary>
		public Result OnResTablePrev()
		{
			Result result = Result.Success;

			result = SetViewPage(PagePath + "/ScheduleRequestAddResource.aspx");
			return result;
		}

		/// <summary>
		/// Adds the resource on the selected row of the add table to the viewer's lists. A pending
		/// replace target is removed first. The new resource is added only if it is not already
		/// listed, and then the dialog closes. The list is chosen by m_Add_ScheduleType.
		/// </summary>
		public Result OnAddNewResource()
		{
			Result result = Result.Success;
			string sResourceKey = "";

			GridState oGrid = this.GetControlValue("gPoolSchedules") as GridState;
			if (oGrid != null)
			{
				if (oGrid.SelectedKey != null)
				{
					foreach (GridState.GridCell oCell in oGrid.SelectedRows[0].Cells)
					{
						if (oCell.Column.ID == "gcPResourceKey")
						{
							sResourceKey = oCell.Value.ToString();
							break;
						}
					}

					if (m_RemoveResource.Length > 0)
					{
						// m_RemoveResource uses the viewer row key form, so the prefix before '_'
						// picks the list.
						string[] sKeys = m_RemoveResource.Split('_');

						if (sKeys[0] == "EMP")
						{
							if (m_EmpList.Contains(sKeys[1]))
							{
								m_EmpList.Remove(sKeys[1]);
							}
						}
						else if (sKeys[0] == "FEQ")
						{
							if (m_FeqList.Contains(Converter.CastToInt(sKeys[1])))
							{
								m_FeqList.Remove(Converter.CastToInt(sKeys[1]));
							}
						}
						else if (sKeys[0] == "PEQ")
						{
							if (m_PeqList.Contains(Converter.CastToInt(sKeys[1])))
							{
								m_PeqList.Remove(Converter.CastToInt(sKeys[1]));
							}
						}
						else if (sKeys[0] == "VEH")
						{
							if (m_VehList.Contains(Converter.CastToInt(sKeys[1])))
							{
								m_VehList.Remove(Converter.CastToInt(sKeys[1]));
							}
						}
					}

					if (sResourceKey != null && sResourceKey.Trim().Length > 0)
					{
						if (m_Add_ScheduleType == "Employee")
						{
							// The Contains check keeps each resource in a list at most once. Asset
							// keys are converted to int to match what their lists hold.
							if (!m_EmpList.Contains(sResourceKey))
							{
								m_EmpList.Add(sResourceKey);
							}

						}
						else if (m_Add_ScheduleType == "Fleet")
						{
							if (!m_FeqList.Contains(Converter.CastToInt(sResourceKey)))
							{
								m_FeqList.Add(Converter.CastToInt(sResourceKey));
							}
						}
						else if (m_Add_ScheduleType == "Plant")
						{
							if (!m_PeqList.Contains(Converter.CastToInt(sResourceKey)))
							{
								m_PeqList.Add(Converter.CastToInt(sResourceKey));
							}
						}
						else if (m_Add_ScheduleType == "Vehicle")
						{
							if (!m_VehList.Contains(Converter.CastToInt(sResourceKey)))
							{
								m_VehList.Add(Converter.CastToInt(sResourceKey));
							}
						}
						// The string names OnRefreshFromAddRes, which redraws the viewer with the
						// changed lists.
						result += CloseModalView("OnRefreshFromAddRes");
					}
				}
				else
				{
					SetValidationMessage("gPoolSchedules", GetLocalString("SelectItemFromGrid"));
				}
			}

			return result;
		}

		/// <summary>
		/// Redraws the viewer with its menu and without a reload, so the lists edited by the add
		/// dialog are what is shown.
		/// </summary>
		public Result OnRefreshFromAddRes()
		{
			return LoadScheduleViewer(true, false);
		}

		#endregion

		/// <summary>
		/// Returns the localised text for a resource ID. The ID is both the lookup key and the
		/// starting value of the ref string, so if LoadLocalString leaves it unchanged, the ID
		/// itself is returned.
		/// </summary>
		private string GetLocalString(string ResourceId)
		{
			string retStr = ResourceId;
			LoadLocalString(ref retStr, retStr);
			return retStr;
		}

		/// <summary>
		/// Fills gGroupSchedules with free windows for each group on each day of the search range.
		/// A key above 1 loads that one group and checks its type code against m_TypeCode;
		/// otherwise the whole collection loads, filtered by m_TypeCode when it is set. An
		/// exception is caught and shown in an error box, and result is returned as it stood.
		/// </summary>
		private Result LoadResourceTableForGroup()
		{
			Result result = Result.Success;

			try 
			{
				DataTable dtTable = new DataTable();

				// The time of day is dropped so the loops step through whole days from start
				// through end inclusive; March 5 to March 7 gives three calls per group.
				DateTime dtStart = new DateTime(m_StartDate.Year, m_StartDate.Month, m_StartDate.Day);
				DateTime dtEnd = new DateTime(m_EndDate.Year, m_EndDate.Month, m_EndDate.Day);
				DateTime dtCheckDate =  new DateTime(m_StartDate.Year, m_StartDate.Month, m_StartDate.Day);
			
				if (m_ScheduleKey > 1)
				{
					IUsageGroupType GroupType = (IUsageGroupType)NewComponent("Welririx.ResourcesManager.Scheduling.UsageGroupType");
					if (GroupType != null)
					{
						GroupType.UsageGroupKey = m_ScheduleKey;
						result = GroupType.LoadByKey();
						if (result.IsSuccess && !result.IsNoDataFound)
						{
							while (dtCheckDate.Date <= dtEnd.Date)
							{
								// The code check does not change with the date, so a group of
								// another type adds no rows on any day.
								if (m_TypeCode.Length == 0 || GroupType.GroupType.Code == m_TypeCode)
								{
									result += GetTimeForGroup(GroupType, dtTable, dtCheckDate);
								}
								dtCheckDate = dtCheckDate.AddDays(1);
							}
						}
					}
				}
				else
				{
					IUsageGroupTypeCollection GroupTypeCollection = (IUsageGroupTypeCollection)NewComponent("Welririx.ResourcesManager.Scheduling.UsageGroupTypeCollection");
					if (GroupTypeCollection != null)
					{
						if (m_TypeCode.Length > 0)
						{
							GroupTypeCollection.GroupType = m_TypeCode;
						}

						result += GroupTypeCollection.Load();
						if (result.IsSuccess && !result.IsNoDataFound)
						{
							foreach (IUsageGroupType oOne in GroupTypeCollection)
							{
								// dtCheckDate is reset for each group, so every group covers the
								// whole range.
								dtCheckDate = dtStart; 
								while (dtCheckDate.Date <= dtEnd.Date)
								{
									result += GetTimeForGroup(oOne, dtTable, dtCheckDate);
									dtCheckDate = dtCheckDate.AddDays(1);
								}						
							}
						}
					}
				}	

				Grid gridGroup = FindControl("gGroupSchedules") as Grid;
				if (gridGroup != null)
				{
					// When no row builder was called, the table reaches the grid with no columns
					// and no rows.
					gridGroup.AddData(dtTable, false);
				}
			}
			catch (Exception e) 
			{ 
				this.OpenErrorBox(e); 
			}

			return result;
		}

		/// <summary>
		/// Adds one day's full and partial windows for one group. Each hashtable maps a window
		/// start to its end. A partial window with the same start and end as a full one is removed
		/// so it is not listed twice.
		/// </summary>
		private Result GetTimeForGroup(IUsageGroupType oGroup, DataTable dataTable, DateTime CheckDate)
		{
			Result result = Result.Success;

			Hashtable htFullTime = new Hashtable();
			Hashtable htPartialTime = new Hashtable();

			// Both queries get the negated non-work-hours flag and the daily window from
			// m_StartTime and m_EndTime.
			result = oGroup.GetFullAvailability(CheckDate, m_StartTime, m_EndTime, !m_UseNonWorkHours, ref htFullTime);
			if (result.IsSuccess && htFullTime.Count > 0)
			{
				result += AddTimeToGroupDataTable(dataTable, oGroup.GroupID, htFullTime, GetLocalString("FullAvailability"), CheckDate);
			}

			// A failure of either step is kept in result. Partial rows are added even when this
			// call reports failure.
			result += oGroup.GetPartialAvailability(CheckDate, m_StartTime, m_EndTime, !m_UseNonWorkHours, ref htPartialTime);
			if (htPartialTime.Count > 0)
			{
				// The removal runs over a copy, because removing entries from a Hashtable while
				// enumerating it makes the enumerator throw.
				Hashtable clonedTable = (Hashtable)htPartialTime.Clone();
				System.Collections.IDictionaryEnumerator ienDictEnum = clonedTable.GetEnumerator();
				while (ienDictEnum.MoveNext())
				{
					if (htFullTime.Contains(ienDictEnum.Key) && (DateTime)htFullTime[ienDictEnum.Key] == (DateTime)ienDictEnum.Value)
					{
						htPartialTime.Remove(ienDictEnum.Key);
					}
				}
				result += AddTimeToGroupDataTable(dataTable, oGroup.GroupID, htPartialTime, GetLocalString("PartialAvailability"), CheckDate);
			}

			return result;
		}
		
		/// <summary>
		/// Adds one row per window that meets m_Duration, holding the date, the time range text,
		/// the availability label, the group ID, a row key and a sort string. The columns are
		/// created on the first call, when the table has none, so all rows share one layout.
		/// </summary>
		private Result AddTimeToGroupDataTable(DataTable dataTable, string GroupID, Hashtable htTimeBlock, string Availability, DateTime CheckDate)
		{
			Result result = Result.Success;

			// Drops the time of day so the date cell is midnight of the checked day.
			DateTime dtCheckDate = new DateTime(CheckDate.Year, CheckDate.Month, CheckDate.Day);

			if (dataTable.Columns.Count <= 0)
			{
				dataTable.Columns.Add("gcGDate", typeof(DateTime));
				dataTable.Columns.Add("gcGTimeRange", typeof(string));
				dataTable.Columns.Add("gcGAvailability", typeof(string));
				dataTable.Columns.Add("gcGGroupID", typeof(string));
				dataTable.Columns.Add("gcGKey", typeof(int));
				dataTable.Columns.Add("gcGSort", typeof(string));
			}

			System.Collections.IDictionaryEnumerator IDictEnum = htTimeBlock.GetEnumerator();
			
			while (IDictEnum.MoveNext())
			{
				// Filter out pool windows that don't fit the duration.
				DateTime TimeValue = (DateTime)IDictEnum.Value;
				// The length is end minus start as times of day. With m_Duration at 1:30, a window
				// from 08:00 to 09:00 is dropped and one from 08:00 to 09:30 is kept, since equal
				// lengths pass.
				if (TimeValue.TimeOfDay - ((DateTime)IDictEnum.Key).TimeOfDay >= m_Duration)
				{
					DataRowCollection rows = dataTable.Rows;
					// gcGSort is yyyyMMdd followed by the availability label and the start HHmm.
					// For example, a full window on Mar 5 2024 at 08:30 gives "20240305" + label +
					// "0830". gcGKey takes the next value of m_GridCount, so row keys stay unique
					// across every table built in the session.
					object[] values = { dtCheckDate, ((DateTime)IDictEnum.Key).TimeOfDay.ToString() + " - " + ((DateTime)IDictEnum.Value).TimeOfDay.ToString(),
										  Availability, GroupID, ++m_GridCount, dtCheckDate.Year.ToString() + dtCheckDate.Month.ToString().PadLeft(2, '0') + dtCheckDate.Day.ToString().PadLeft(2, '0') + Availability + ((DateTime)IDictEnum.Key).Hour.ToString().PadLeft(2, '0')	+ ((DateTime)IDictEnum.Key).Minute.ToString().PadLeft(2, '0') };
					// The time range cell is two TimeSpan texts joined by " - ", such as "08:30:00
					// - 12:00:00". OnTableNext copies it into m_Avail_TimePeriod, which later code
					// splits on '-' and ':'.
					rows.Add(values);
				}
			}

			return result;
		}

		/// <summary>
		/// Fills gPoolSchedules with free windows for each employee of each pool on each day of the
		/// range. It has the same shape as LoadResourceTableForGroup: a key above 1 loads one pool
		/// by key and checks its type code, and otherwise the pool collection loads with m_TypeCode
		/// as its filter. Exceptions go to an error box.
		/// </summary>
		public Result LoadResourceTableForEmployee()
		{
			Result result = Result.Success;

			try 
			{
				DataTable dtTable = new DataTable();

				DateTime dtStart = new DateTime(m_StartDate.Year, m_StartDate.Month, m_StartDate.Day);
				DateTime dtEnd = new DateTime(m_EndDate.Year, m_EndDate.Month, m_EndDate.Day);
				DateTime dtCheckDate =  new DateTime(m_StartDate.Year, m_StartDate.Month, m_StartDate.Day);
			
				if (m_ScheduleKey > 1)
				{
					IPoolEmployeeType EmployeeType = (IPoolEmployeeType)NewComponent("Welririx.ResourcesManager.Scheduling.PoolEmployeeType");
					if (EmployeeType != null)
					{
						EmployeeType.PoolTypeKey = m_ScheduleKey;
						result = EmployeeType.LoadByKey();
						if (result.IsSuccess && !result.IsNoDataFound)
						{
							while (dtCheckDate.Date <= dtEnd.Date)
							{
								if (m_TypeCode.Length == 0 || EmployeeType.PoolType.Code == m_TypeCode)
								{
									result += GetTimeForEmployeePool(EmployeeType, dtTable, dtCheckDate);
								}
								dtCheckDate = dtCheckDate.AddDays(1);
							}
						}
					}
				}
				else
				{
					IPoolEmployeeTypeCollection EmployeeTypeCollection = (IPoolEmployeeTypeCollection)NewComponent("Welririx.ResourcesManager.Scheduling.PoolEmployeeTypeCollection");
					if (EmployeeTypeCollection != null)
					{
						if (m_TypeCode.Length > 0)
						{
							EmployeeTypeCollection.PoolType = m_TypeCode;
						}

						result += EmployeeTypeCollection.Load();
						if (result.IsSuccess && !result.IsNoDataFound)
						{
							foreach (IPoolEmployeeType oOne in EmployeeTypeCollection)
							{
								dtCheckDate = dtStart; 
								while (dtCheckDate.Date <= dtEnd.Date)
								{
									result += GetTimeForEmployeePool(oOne, dtTable, dtCheckDate);
									dtCheckDate = dtCheckDate.AddDays(1);
								}						
							}
						}
					}
				}	

				Grid gridPool = FindControl("gPoolSchedules") as Grid;
				if (gridPool != null)
				{
					gridPool.AddData(dtTable, false);
				}
			}
			catch (Exception e) 
			{ 
				this.OpenErrorBox(e); 
			}

			return result;
		}

		/// <summary>
		/// Same steps as the employee loader, with fleet equipment pools and GetTimeForFleetPool.
		/// </summary>
		public Result LoadResourceTableForFleet()
		{
			Result result = Result.Success;

			try 
			{
				DataTable dtTable = new DataTable();

				DateTime dtStart = new DateTime(m_StartDate.Year, m_StartDate.Month, m_StartDate.Day);
				DateTime dtEnd = new DateTime(m_EndDate.Year, m_EndDate.Month, m_EndDate.Day);
				DateTime dtCheckDate =  new DateTime(m_StartDate.Year, m_StartDate.Month, m_StartDate.Day);
			
				if (m_ScheduleKey > 1)
				{
					IPoolFleetEquipmentType FleetType = (IPoolFleetEquipmentType)NewComponent("Welririx.ResourcesManager.Scheduling.PoolFleetEquipmentType");
					if (FleetType != null)
					{
						FleetType.PoolTypeKey = m_ScheduleKey;
						result = FleetType.LoadByKey();
						if (result.IsSuccess && !result.IsNoDataFound)
						{
							while (dtCheckDate.Date <= dtEnd.Date)
							{
								if (m_TypeCode.Length == 0 || FleetType.PoolType.Code == m_TypeCode)
								{
									result += GetTimeForFleetPool(FleetType, dtTable, dtCheckDate);
								}
								dtCheckDate = dtCheckDate.AddDays(1);
							}
						}
					}
				}
				else
				{
					IPoolFleetEquipmentTypeCollection FleetTypeCollection = (IPoolFleetEquipmentTypeCollection)NewComponent("Welririx.ResourcesManager.Scheduling.PoolFleetEquipmentTypeCollection");
					if (FleetTypeCollection != null)
					{
						if (m_TypeCode.Length > 0)
						{
							FleetTypeCollection.PoolType = m_TypeCode;
						}

						result += FleetTypeCollection.Load();
						if (result.IsSuccess && !result.IsNoDataFound)
						{
							foreach (IPoolFleetEquipmentType oOne in FleetTypeCollection)
							{
								dtCheckDate = dtStart; 
								while (dtCheckDate.Date <= dtEnd.Date)
								{
									result += GetTimeForFleetPool(oOne, dtTable, dtCheckDate);
									dtCheckDate = dtCheckDate.AddDays(1);
								}						
							}
						}
					}
				}	

				Grid gridPool = FindControl("gPoolSchedules") as Grid;
				if (gridPool != null)
				{
					gridPool.AddData(dtTable, false);
				}
			}
			catch (Exception e) 
			{ 
				this.OpenErrorBox(e); 
			}

			return result;
		}


		/// <summary>
		/// Same steps as the employee loader, with plant equipment pools and GetTimeForPlantPool.
		/// </summary>
		public Result LoadResourceTableForPlant()
		{
			Result result = Result.Success;

			try 
			{
				DataTable dtTable = new DataTable();

				DateTime dtStart = new DateTime(m_StartDate.Year, m_StartDate.Month, m_StartDate.Day);
				DateTime dtEnd = new DateTime(m_EndDate.Year, m_EndDate.Month, m_EndDate.Day);
				DateTime dtCheckDate =  new DateTime(m_StartDate.Year, m_StartDate.Month, m_StartDate.Day);
			
				if (m_ScheduleKey > 1)
				{
					IPoolPlantEquipmentType PlantType = (IPoolPlantEquipmentType)NewComponent("Welririx.ResourcesManager.Scheduling.PoolPlantEquipmentType");
					if (PlantType != null)
					{
						PlantType.PoolTypeKey = m_ScheduleKey;
						result = PlantType.LoadByKey();
						if (result.IsSuccess && !result.IsNoDataFound)
						{
							while (dtCheckDate.Date <= dtEnd.Date)
							{
								if (m_TypeCode.Length == 0 || PlantType.PoolType.Code == m_TypeCode)
								{
									result += GetTimeForPlantPool(PlantType, dtTable, dtCheckDate);
								}
								dtCheckDate = dtCheckDate.AddDays(1);
							}
						}
					}
				}
				else
				{
					IPoolPlantEquipmentTypeCollection PlantTypeCollection = (IPoolPlantEquipmentTypeCollection)NewComponent("Welririx.ResourcesManager.Scheduling.PoolPlantEquipmentTypeCollection");
					if (PlantTypeCollection != null)
					{
						if (m_TypeCode.Length > 0)
						{
							PlantTypeCollection.PoolType = m_TypeCode;
						}

						result += PlantTypeCollection.Load();
						if (result.IsSuccess && !result.IsNoDataFound)
						{
							foreach (IPoolPlantEquipmentType oOne in PlantTypeCollection)
							{
								dtCheckDate = dtStart; 
								while (dtCheckDate.Date <= dtEnd.Date)
								{
									result += GetTimeForPlantPool(oOne, dtTable, dtCheckDate);
									dtCheckDate = dtCheckDate.AddDays(1);
								}						
							}
						}
					}
				}	

				Grid gridPool = FindControl("gPoolSchedules") as Grid;
				if (gridPool != null)
				{
					gridPool.AddData(dtTable, false);
				}
			}
			catch (Exception e) 
			{ 
				this.OpenErrorBox(e); 
			}

			return result;
		}

		/// <summary>
		/// Same steps as the employee loader, with vehicle pools and GetTimeForVehiclePool.
		/// </summary>
		public Result LoadResourceTableForVehicle()
		{
			Result result = Result.Success;

			try 
			{
				DataTable dtTable = new DataTable();

				DateTime dtStart = new DateTime(m_StartDate.Year, m_StartDate.Month, m_StartDate.Day);
				DateTime dtEnd = new DateTime(m_EndDate.Year, m_EndDate.Month, m_EndDate.Day);
				DateTime dtCheckDate =  new DateTime(m_StartDate.Year, m_StartDate.Month, m_StartDate.Day);
			
				if (m_ScheduleKey > 1)
				{
					IPoolVehicleType VehicleType = (IPoolVehicleType)NewComponent("Welririx.ResourcesManager.Scheduling.PoolVehicleType");
					if (VehicleType != null)
					{
						VehicleType.PoolTypeKey = m_ScheduleKey;
						result = VehicleType.LoadByKey();
						if (result.IsSuccess && !result.IsNoDataFound)
						{
							while (dtCheckDate.Date <= dtEnd.Date)
							{
								if (m_TypeCode.Length == 0 || VehicleType.PoolType.Code == m_TypeCode)
								{
									result += GetTimeForVehiclePool(VehicleType, dtTable, dtCheckDate);
								}
								dtCheckDate = dtCheckDate.AddDays(1);
							}
						}
					}
				}
				else
				{
					IPoolVehicleTypeCollection VehicleTypeCollection = (IPoolVehicleTypeCollection)NewComponent("Welririx.ResourcesManager.Scheduling.PoolVehicleTypeCollection");
					if (VehicleTypeCollection != null)
					{
						if (m_TypeCode.Length > 0)
						{
							VehicleTypeCollection.PoolType = m_TypeCode;
						}

						result += VehicleTypeCollection.Load();
						if (result.IsSuccess && !result.IsNoDataFound)
						{
							foreach (IPoolVehicleType oOne in VehicleTypeCollection)
							{
								dtCheckDate = dtStart; 
								while (dtCheckDate.Date <= dtEnd.Date)
								{
									result += GetTimeForVehiclePool(oOne, dtTable, dtCheckDate);
									dtCheckDate = dtCheckDate.AddDays(1);
								}						
							}
						}
					}
				}	

				Grid gridPool = FindControl("gPoolSchedules") as Grid;
				if (gridPool != null)
				{
					gridPool.AddData(dtTable, false);
				}
			}
			catch (Exception e) 
			{ 
				this.OpenErrorBox(e); 
			}

			return result;
		}

		/// <summary>
		/// Adds rows for each employee of the pool on one day. The same hashtable goes to every
		/// employee's query, and result is replaced for each employee, so the returned value
		/// reflects the last one. The employee ID fills both the shown resource cell and the key
		/// cell.
		/// </summary>
		private Result GetTimeForEmployeePool(IPoolEmployeeType oPool, DataTable dataTable, DateTime CheckDate)
		{
			Result result = Result.Success;

			Hashtable htPartialTime = new Hashtable();

			foreach (IPoolEmployee emp in oPool.PoolEmployees)
			{
				result = emp.GetResourceAvailability(CheckDate, m_StartTime, m_EndTime, !m_UseNonWorkHours, ref htPartialTime);
				if (result.IsSuccess && htPartialTime.Count > 0)
				{
					result += AddTimeToPoolDataTable(dataTable, emp.Employee.EmployeeID, emp.Employee.EmployeeID, emp.OrderOfAssignment, htPartialTime, CheckDate);
				}
			}

			return result;
		}

		/// <summary>
		/// Same steps for fleet equipment. The asset ID is shown, and the asset key goes into the
		/// key cell as text; the booking code converts it back to int.
		/// </summary>
		private Result GetTimeForFleetPool(IPoolFleetEquipmentType oPool, DataTable dataTable, DateTime CheckDate)
		{
			Result result = Result.Success;

			Hashtable htFleetTime = new Hashtable();

			foreach (IPoolFleetEquipment Feq in oPool.PoolFleetEquipments)
			{
				result = Feq.GetResourceAvailability(CheckDate, m_StartTime, m_EndTime, ref htFleetTime);
				if (result.IsSuccess && htFleetTime.Count > 0)
				{
					result += AddTimeToPoolDataTable(dataTable, Feq.Asset.ID, Feq.Asset.AssetKey.ToString(), Feq.OrderOfAssignment, htFleetTime, CheckDate);
				}
			}

			return result;
		}

		/// <summary>
		/// Same steps for plant equipment, with the asset ID shown and the asset key as text in the
		/// key cell.
		/// </summary>
		private Result GetTimeForPlantPool(IPoolPlantEquipmentType oPool, DataTable dataTable, DateTime CheckDate)
		{
			Result result = Result.Success;

			Hashtable htPlantTime = new Hashtable();

			foreach (IPoolPlantEquipment Peq in oPool.PoolPlantEquipments)
			{
				result = Peq.GetResourceAvailability(CheckDate, m_StartTime, m_EndTime, ref htPlantTime);
				if (result.IsSuccess && htPlantTime.Count > 0)
				{
					result += AddTimeToPoolDataTable(dataTable, Peq.Asset.ID, Peq.Asset.AssetKey.ToString(), Peq.OrderOfAssignment, htPlantTime, CheckDate);
				}
			}

			return result;
		}

		/// <summary>
		/// Same steps for vehicles, with the asset ID shown and the asset key as text in the key
		/// cell.
		/// </summary>
		private Result GetTimeForVehiclePool(IPoolVehicleType oPool, DataTable dataTable, DateTime CheckDate)
		{
			Result result = Result.Success;

			Hashtable htVehTime = new Hashtable();

			foreach (IPoolVehicle Veh in oPool.PoolVehicles)
			{
				result = Veh.GetResourceAvailability(CheckDate, m_StartTime, m_EndTime, ref htVehTime);
				if (result.IsSuccess && htVehTime.Count > 0)
				{
					result += AddTimeToPoolDataTable(dataTable, Veh.Asset.ID, Veh.Asset.AssetKey.ToString(), Veh.OrderOfAssignment, htVehTime, CheckDate);
				}
			}

			return result;
		}

		/// <summary>
		/// Adds one pool row per window that meets m_Duration, holding the date, time range, shown
		/// resource, resource key, row key and sort string. OnSelectPoolTable reads the time range
		/// and date cells, and OnSchedulePoolRequest and OnAddNewResource read the resource key.
		/// </summary>
		private Result AddTimeToPoolDataTable(DataTable dataTable, string ResourceID, string ResourceKey, int Order, Hashtable htTimeBlock, DateTime CheckDate)
		{
			Result result = Result.Success;

			DateTime dtCheckDate = new DateTime(CheckDate.Year, CheckDate.Month, CheckDate.Day);

			if (dataTable.Columns.Count <= 0)
			{
				dataTable.Columns.Add("gcPDate", typeof(DateTime));
				dataTable.Columns.Add("gcPTimeRange", typeof(string));
				dataTable.Columns.Add("gcPResource", typeof(string));
				dataTable.Columns.Add("gcPResourceKey", typeof(string));
				dataTable.Columns.Add("gcPKey", typeof(int));
				dataTable.Columns.Add("gcPSort", typeof(string));
			}

			System.Collections.IDictionaryEnumerator IDictEnum = htTimeBlock.GetEnumerator();
			while (IDictEnum.MoveNext())
			{
				// Filter out pool windows that don't fit the duration.
				DateTime TimeValue = (DateTime)IDictEnum.Value;
				// As in the group rows, a window from 08:00 to 09:00 is dropped when m_Duration is
				// 1:30, and a window of exactly 1:30 is kept.
				if (TimeValue.TimeOfDay - ((DateTime)IDictEnum.Key).TimeOfDay >= m_Duration)
				{
					DataRowCollection rows = dataTable.Rows;
					// gcPSort is yyyyMMdd followed by the start HHmm and the order of assignment.
					// For example, Mar 5 2024 at 08:30 with order 2 gives "2024030508302". An
					// order of 10 or more adds more digits.
					object[] values = { dtCheckDate, ((DateTime)IDictEnum.Key).TimeOfDay.ToString() + " - " + ((DateTime)IDictEnum.Value).TimeOfDay.ToString(),
										ResourceID, ResourceKey, ++m_GridCount, dtCheckDate.Year.ToString() + dtCheckDate.Month.ToString().PadLeft(2, '0') + dtCheckDate.Day.ToString().PadLeft(2, '0') + ((DateTime)IDictEnum.Key).Hour.ToString().PadLeft(2, '0') + ((DateTime)IDictEnum.Key).Minute.ToString().PadLeft(2, '0') + Order.ToString() };
					rows.Add(values);
				}
			}

			return result;
		}

		/// <summary>
		/// Fills the add dialog's grid for one date only, m_Avail_Date. It uses the m_Add_ key and
		/// type code rather than the main search fields, and picks a single pool or the collection
		/// the same way the main loaders do.
		/// </summary>
		public Result LoadResourceTableForResEmployee()
		{
			Result result = Result.Success;

			try 
			{
				DataTable dtTable = new DataTable();

				if (m_Add_ScheduleKey > 1)
				{
					IPoolEmployeeType EmployeeType = (IPoolEmployeeType)NewComponent("Welririx.ResourcesManager.Scheduling.PoolEmployeeType");
					if (EmployeeType != null)
					{
						EmployeeType.PoolTypeKey = m_Add_ScheduleKey;
						result = EmployeeType.LoadByKey();
						if (result.IsSuccess && !result.IsNoDataFound)
						{
							if (m_Add_TypeCode.Length == 0 || EmployeeType.PoolType.Code == m_Add_TypeCode)
							{
								result += GetTimeForEmployeeResPool(EmployeeType, dtTable, m_Avail_Date);
							}
						}
					}
				}
				else
				{
					IPoolEmployeeTypeCollection EmployeeTypeCollection = (IPoolEmployeeTypeCollection)NewComponent("Welririx.ResourcesManager.Scheduling.PoolEmployeeTypeCollection");
					if (EmployeeTypeCollection != null)
					{
						if (m_Add_TypeCode.Length > 0)
						{
							EmployeeTypeCollection.PoolType = m_Add_TypeCode;
						}

						result += EmployeeTypeCollection.Load();
						if (result.IsSuccess && !result.IsNoDataFound)
						{
							foreach (IPoolEmployeeType oOne in EmployeeTypeCollection)
							{
								result += GetTimeForEmployeeResPool(oOne, dtTable, m_Avail_Date);
							}
						}
					}
				}	

				Grid gridPool = FindControl("gPoolSchedules") as Grid;
				if (gridPool != null)
				{
					gridPool.AddData(dtTable, false);
				}
			}
			catch (Exception e) 
			{ 
				this.OpenErrorBox(e); 
			}

			return result;
		}

		/// <summary>
		/// Add-dialog version for fleet equipment pools, limited to m_Avail_Date.
		/// </summary>
		public Result LoadResourceTableForResFleet()
		{
			Result result = Result.Success;

			try 
			{
				DataTable dtTable = new DataTable();

				if (m_Add_ScheduleKey > 1)
				{
					IPoolFleetEquipmentType FleetType = (IPoolFleetEquipmentType)NewComponent("Welririx.ResourcesManager.Scheduling.PoolFleetEquipmentType");
					if (FleetType != null)
					{
						FleetType.PoolTypeKey = m_Add_ScheduleKey;
						result = FleetType.LoadByKey();
						if (result.IsSuccess && !result.IsNoDataFound)
						{
							if (m_Add_TypeCode.Length == 0 || FleetType.PoolType.Code == m_Add_TypeCode)
							{
								result += GetTimeForFleetResPool(FleetType, dtTable, m_Avail_Date);
							}
						}
					}
				}
				else
				{
					IPoolFleetEquipmentTypeCollection FleetTypeCollection = (IPoolFleetEquipmentTypeCollection)NewComponent("Welririx.ResourcesManager.Scheduling.PoolFleetEquipmentTypeCollection");
					if (FleetTypeCollection != null)
					{
						if (m_Add_TypeCode.Length > 0)
						{
							FleetTypeCollection.PoolType = m_Add_TypeCode;
						}

						result += FleetTypeCollection.Load();
						if (result.IsSuccess && !result.IsNoDataFound)
						{
							foreach (IPoolFleetEquipmentType oOne in FleetTypeCollection)
							{
								result += GetTimeForFleetResPool(oOne, dtTable, m_Avail_Date);
							}
						}
					}
				}	

				Grid gridPool = FindControl("gPoolSchedules") as Grid;
				if (gridPool != null)
				{
					gridPool.AddData(dtTable, false);
				}
			}
			catch (Exception e) 
			{ 
				this.OpenErrorBox(e); 
			}

			return result;
		}


		/// <summary>
		/// Add-dialog version for plant equipment pools, limited to m_Avail_Date.
		/// </summary>
		public Result LoadResourceTableForResPlant()
		{
			Result result = Result.Success;

			try 
			{
				DataTable dtTable = new DataTable();

				if (m_Add_ScheduleKey > 1)
				{
					IPoolPlantEquipmentType PlantType = (IPoolPlantEquipmentType)NewComponent("Welririx.ResourcesManager.Scheduling.PoolPlantEquipmentType");
					if (PlantType != null)
					{
						PlantType.PoolTypeKey = m_Add_ScheduleKey;
						result = PlantType.LoadByKey();
						if (result.IsSuccess && !result.IsNoDataFound)
						{
							if (m_Add_TypeCode.Length == 0 || PlantType.PoolType.Code == m_Add_TypeCode)
							{
								result += GetTimeForPlantResPool(PlantType, dtTable, m_Avail_Date);
							}
						}
					}
				}
				else
				{
					IPoolPlantEquipmentTypeCollection PlantTypeCollection = (IPoolPlantEquipmentTypeCollection)NewComponent("Welririx.ResourcesManager.Scheduling.PoolPlantEquipmentTypeCollection");
					if (PlantTypeCollection != null)
					{
						if (m_Add_TypeCode.Length > 0)
						{
							PlantTypeCollection.PoolType = m_Add_TypeCode;
						}

						result += PlantTypeCollection.Load();
						if (result.IsSuccess && !result.IsNoDataFound)
						{
							foreach (IPoolPlantEquipmentType oOne in PlantTypeCollection)
							{
								result += GetTimeForPlantResPool(oOne, dtTable, m_Avail_Date);
							}
						}
					}
				}	

				Grid gridPool = FindControl("gPoolSchedules") as Grid;
				if (gridPool != null)
				{
					gridPool.AddData(dtTable, false);
				}
			}
			catch (Exception e) 
			{ 
				this.OpenErrorBox(e); 
			}

			return result;
		}

		/// <summary>
		/// Add-dialog version for vehicle pools, limited to m_Avail_Date.
		/// </summary>
		public Result LoadResourceTableForResVehicle()
		{
			Result result = Result.Success;

			try 
			{
				DataTable dtTable = new DataTable();

				if (m_Add_ScheduleKey > 1)
				{
					IPoolVehicleType VehicleType = (IPoolVehicleType)NewComponent("Welririx.ResourcesManager.Scheduling.PoolVehicleType");
					if (VehicleType != null)
					{
						VehicleType.PoolTypeKey = m_Add_ScheduleKey;
						result = VehicleType.LoadByKey();
						if (result.IsSuccess && !result.IsNoDataFound)
						{
							if (m_Add_TypeCode.Length == 0 || VehicleType.PoolType.Code == m_Add_TypeCode)
							{
								result += GetTimeForVehicleResPool(VehicleType, dtTable, m_Avail_Date);
							}
						}
					}
				}
				else
				{
					IPoolVehicleTypeCollection VehicleTypeCollection = (IPoolVehicleTypeCollection)NewComponent("Welririx.ResourcesManager.Scheduling.PoolVehicleTypeCollection");
					if (VehicleTypeCollection != null)
					{
						if (m_Add_TypeCode.Length > 0)
						{
							VehicleTypeCollection.PoolType = m_Add_TypeCode;
						}

						result += VehicleTypeCollection.Load();
						if (result.IsSuccess && !result.IsNoDataFound)
						{
							foreach (IPoolVehicleType oOne in VehicleTypeCollection)
							{
								result += GetTimeForVehicleResPool(oOne, dtTable, m_Avail_Date);
							}
						}
					}
				}	

				Grid gridPool = FindControl("gPoolSchedules") as Grid;
				if (gridPool != null)
				{
					gridPool.AddData(dtTable, false);
				}
			}
			catch (Exception e) 
			{ 
				this.OpenErrorBox(e); 
			}

			return result;
		}

		/// <summary>
		/// Adds one day's windows for the pool's employees within the chosen row's time period.
		/// When a job class is set, an employee is kept only if one of its job classifications has
		/// that code; a blank class keeps every employee.
		/// </summary>
		private Result GetTimeForEmployeeResPool(IPoolEmployeeType oPool, DataTable dataTable, DateTime CheckDate)
		{
			Result result = Result.Success;
			bool bKeep = false;

			Hashtable htPartialTime = new Hashtable();
			// Splitting on '-' leaves the two parts in hh:mm:ss form, with the spaces from around
			// the dash, and they are passed on as the start and end times.
			string[] arrTimePeriod = m_Avail_TimePeriod.Split('-');
			foreach (IPoolEmployee emp in oPool.PoolEmployees)
			{
				bKeep = true;
				if (m_Add_JobClass != null && m_Add_JobClass.Length > 0)
				{
					bKeep = false;
					foreach (IJobClassification oJobClass in emp.Employee.JobClassifications)
					{
						if (oJobClass.JobClassification.Code == m_Add_JobClass)
						{
							bKeep = true;
						}
					}
				}
				if (bKeep)
				{
					result = emp.GetResourceAvailability(CheckDate, arrTimePeriod[0], arrTimePeriod[1], !m_UseNonWorkHours, ref htPartialTime);
					if (result.IsSuccess && htPartialTime.Count > 0)
					{
						result += AddTimeToPoolResDataTable(dataTable, emp.Employee.EmployeeID, emp.Employee.EmployeeID, emp.OrderOfAssignment, htPartialTime, CheckDate);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Fleet version of the above, without the job class filter or the work-hours flag.
		/// </summary>
		private Result GetTimeForFleetResPool(IPoolFleetEquipmentType oPool, DataTable dataTable, DateTime CheckDate)
		{
			Result result = Result.Success;

			Hashtable htFleetTime = new Hashtable();
			string[] arrTimePeriod = m_Avail_TimePeriod.Split('-');

			foreach (IPoolFleetEquipment Feq in oPool.PoolFleetEquipments)
			{
				result = Feq.GetResourceAvailability(CheckDate, arrTimePeriod[0], arrTimePeriod[1], ref htFleetTime);
				if (result.IsSuccess && htFleetTime.Count > 0)
				{
					result += AddTimeToPoolResDataTable(dataTable, Feq.Asset.ID, Feq.Asset.AssetKey.ToString(), Feq.OrderOfAssignment, htFleetTime, CheckDate);
				}
			}

			return result;
		}

		/// <summary>
		/// Plant version of the above, without the job class filter or the work-hours flag.
		/// </summary>
		private Result GetTimeForPlantResPool(IPoolPlantEquipmentType oPool, DataTable dataTable, DateTime CheckDate)
		{
			Result result = Result.Success;

			Hashtable htPlantTime = new Hashtable();
			string[] arrTimePeriod = m_Avail_TimePeriod.Split('-');

			foreach (IPoolPlantEquipment Peq in oPool.PoolPlantEquipments)
			{
				result = Peq.GetResourceAvailability(CheckDate, arrTimePeriod[0], arrTimePeriod[1], ref htPlantTime);
				if (result.IsSuccess && htPlantTime.Count > 0)
				{
					result += AddTimeToPoolResDataTable(dataTable, Peq.Asset.ID, Peq.Asset.AssetKey.ToString(), Peq.OrderOfAssignment, htPlantTime, CheckDate);
				}
			}

			return result;
		}

		/// <summary>
		/// Vehicle version of the above, without the job class filter or the work-hours flag.
		/// </summary>
		private Result GetTimeForVehicleResPool(IPoolVehicleType oPool, DataTable dataTable, DateTime CheckDate)
		{
			Result result = Result.Success;

			Hashtable htVehTime = new Hashtable();
			string[] arrTimePeriod = m_Avail_TimePeriod.Split('-');

			foreach (IPoolVehicle Veh in oPool.PoolVehicles)
			{
				result = Veh.GetResourceAvailability(CheckDate, arrTimePeriod[0], arrTimePeriod[1], ref htVehTime);
				if (result.IsSuccess && htVehTime.Count > 0)
				{
					result += AddTimeToPoolResDataTable(dataTable, Veh.Asset.ID, Veh.Asset.AssetKey.ToString(), Veh.OrderOfAssignment, htVehTime, CheckDate);
				}
			}

			return result;
		}

		/// <summary>
		/// Builds the add dialog's rows with the same columns and sort text as
		/// AddTimeToPoolDataTable, so OnAddNewResource reads gcPResourceKey the same way the pool
		/// table handlers do.
		/// </summary>
		private Result AddTimeToPoolResDataTable(DataTable dataTable, string ResourceID, string ResourceKey, int Order, Hashtable htTimeBlock, DateTime CheckDate)
		{
			Result result = Result.Success;

			DateTime dtCheckDate = new DateTime(CheckDate.Year, CheckDate.Month, CheckDate.Day);

			if (dataTable.Columns.Count <= 0)
			{
				dataTable.Columns.Add("gcPDate", typeof(DateTime));
				dataTable.Columns.Add("gcPTimeRange", typeof(string));
				dataTable.Columns.Add("gcPResource", typeof(string));
				dataTable.Columns.Add("gcPResourceKey", typeof(string));
				dataTable.Columns.Add("gcPKey", typeof(int));
				dataTable.Columns.Add("gcPSort", typeof(string));
			}

			System.Collections.IDictionaryEnumerator IDictEnum = htTimeBlock.GetEnumerator();
			while (IDictEnum.MoveNext())
			{
				// Filter out pool windows that don't fit the duration.
				DateTime TimeValue = (DateTime)IDictEnum.Value;
				// A window shorter than m_Duration is dropped here too; with a duration of zero,
				// every window is kept.
				if (TimeValue.TimeOfDay - ((DateTime)IDictEnum.Key).TimeOfDay >= m_Duration)
				{
					DataRowCollection rows = dataTable.Rows;
					object[] values = { dtCheckDate, ((DateTime)IDictEnum.Key).TimeOfDay.ToString() + " - " + ((DateTime)IDictEnum.Value).TimeOfDay.ToString(),
										ResourceID, ResourceKey, ++m_GridCount, dtCheckDate.Year.ToString() + dtCheckDate.Month.ToString().PadLeft(2, '0') + dtCheckDate.Day.ToString().PadLeft(2, '0') + ((DateTime)IDictEnum.Key).Hour.ToString().PadLeft(2, '0') + ((DateTime)IDictEnum.Key).Minute.ToString().PadLeft(2, '0') + Order.ToString() };
					rows.Add(values);
				}
			}

			return result;
		}

		/// <summary>
		/// Swaps the viewer control into its container and fills it for the chosen date and time
		/// period. With ReloadFromDatabase, the four lists are cleared and refilled from the chosen
		/// group's members. Each listed resource that loads gets a row, keyed by a type prefix and
		/// its ID or key, plus a block for each existing schedule that overlaps the window. With
		/// bAddMenuCommands, every row also gets the add, replace and remove commands.
		/// </summary>
		private Result LoadScheduleViewer(bool bAddMenuCommands, bool ReloadFromDatabase)
		{
			Result result = Result.Success;
			DBOperativeCollection dbCollection;
			DBOperativeCollection subCollection;
			result = SwapView("SchedViewerContainer", this.PagePath + "/ScheduleViewer.ascx");
			ScheduleViewer scheduleViewer = FindControl("SchedViewer") as ScheduleViewer;  
			if (scheduleViewer != null)
			{
                string sBlockKey = "";
				string Note = "";
				string[] arrTimePeriod = m_Avail_TimePeriod.Split('-');
				string[] FromTime = arrTimePeriod[0].Split(':');
				string[] ToTime = arrTimePeriod[1].Split(':');
				// For a period of "08:30:00 - 12:00:00" on March 5, the window runs from 08:30 to
				// 12:00 that day; the seconds are dropped.
				DateTime dtFromTime = new DateTime(m_Avail_Date.Year, m_Avail_Date.Month, m_Avail_Date.Day, Converter.CastToInt(FromTime[0]), Converter.CastToInt(FromTime[1]), 0);
				DateTime dtToTime = new DateTime(m_Avail_Date.Year, m_Avail_Date.Month, m_Avail_Date.Day, Converter.CastToInt(ToTime[0]), Converter.CastToInt(ToTime[1]), 0);
				scheduleViewer.BeginTime = dtFromTime;
				scheduleViewer.EndTime = dtToTime;

				if (ReloadFromDatabase)
				{
					m_EmpList.Clear();
					m_FeqList.Clear();
					m_PeqList.Clear();
					m_VehList.Clear();

					IUsageGroupType GroupType = (IUsageGroupType)NewComponent("Welririx.ResourcesManager.Scheduling.UsageGroupType");
					if (GroupType != null)
					{
						GroupType.GroupID = m_Avail_GroupID;
						result += GroupType.LoadByID();
						// If the group does not load, the lists stay empty and the drawing below
						// is skipped.
						if (result.IsSuccess && !result.IsNoDataFound)
						{
							foreach (IUsageGroupEmployee Emp in GroupType.UsageGroupEmployees)
							{
								m_EmpList.Add(Emp.EmployeeID.EmployeeID);
							}

							foreach (IUsageGroupFleetEquipment Feq in GroupType.UsageGroupFleetEquipments)
							{
								m_FeqList.Add(Feq.Asset.AssetKey);
							}

							foreach (IUsageGroupPlantEquipment Peq in GroupType.UsageGroupPlantEquipments)
							{
								m_PeqList.Add(Peq.Asset.AssetKey);
							}

							foreach (IUsageGroupVehicle Veh in GroupType.UsageGroupVehicles)
							{
								m_VehList.Add(Veh.Asset.AssetKey);
							}
						}
					}
				}

				// Inside the loops, result is replaced by each resource's own load, so a resource
				// that fails to load is skipped and later ones are still drawn.
				if (result.IsSuccess)
				{
					System.Collections.IEnumerator ienEmp = m_EmpList.GetEnumerator();
					while (ienEmp.MoveNext())
					{
						string sResID = (string)ienEmp.Current;
						IEmployee Emp = (IEmployee)NewComponent("Welririx.Resources.Employee");
						Emp.EmployeeID = sResID;
						result = Emp.LoadByKey();
						if (result.IsSuccess && !result.IsNoDataFound)
						{
							// OnRemoveResource, OnReplaceResource and OnAddNewResource split this
							// "EMP_" row key on '_'.
							scheduleViewer.AddResource("EMP_" + Emp.EmployeeID, Emp.EmployeeID, FeatureRowType.EmpSchedule, 0);

							#region Employee Load Schedule.
							IEmployeeScheduleCollection EmpSchedule = (IEmployeeScheduleCollection)NewComponent("Welririx.ResourcesManager.Scheduling.EmployeeScheduleCollection");
							if (EmpSchedule != null)
							{
								dbCollection = new DBOperativeCollection();
								subCollection = new DBOperativeCollection();

								dbCollection.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling", "EmployeeSchedule.Employee", ComparisonOperator.Equal, Emp.EmployeeID));
								// A schedule overlaps the window when it ends after the window
								// start and starts before the window end. For a window of 08:30 to
								// 12:00, a block from 07:00 to 09:00 is shown, while one ending
								// exactly at 08:30 is not.
								subCollection.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling", "EmployeeSchedule.ScheduledCompletionDateTime", ComparisonOperator.GreaterThan, dtFromTime));
								subCollection.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling", "EmployeeSchedule.ScheduledStartDateTime", ComparisonOperator.LessThan, dtToTime));

								dbCollection.Add(new IDOpNestCollection(subCollection, Concatinator.And, Concatinator.And));

								result = EmpSchedule.Load(null, dbCollection);
								foreach (IEmployeeSchedule ies in EmpSchedule)
								{
									// Block keys are the source name, '_' and its number, and
									// inspections add the asset type; OnOpenScheduleBlock splits
									// them back apart. Leave and other-work blocks carry only the
									// source name.
									switch (ies.Source)
									{
										case ScheduleSource.GroupProject:
											sBlockKey = ies.Source.ToString() + "_" + ies.GroupProject.GroupProjectKey.ToString();
                                            Note = GetLocalString("GroupProjectAbbrev") + ies.GroupProject.GroupProjectKey.ToString();
											break;
										case ScheduleSource.EmployeeLeave:
											sBlockKey = ies.Source.ToString();
											Note = GetLocalString("EmployeeLeave");
											break;
										case ScheduleSource.OtherWork:
											sBlockKey = ies.Source.ToString();
											Note = GetLocalString("Other");
											break;
										case ScheduleSource.ServiceRequest:
											sBlockKey = ies.Source.ToString() + "_" + ies.ServiceRequestNumber.ServiceRequestNumber.ToString();
											Note = GetLocalString("ServiceRequestAbbrev") + ies.ServiceRequestNumber.ServiceRequestNumber;
											break;
										case ScheduleSource.WorkOrder:
											sBlockKey = ies.Source.ToString() + "_" + ies.WorkOrder.WorkOrderNumber.ToString();
											Note = GetLocalString("WorkOrderAbbrev") + ies.WorkOrder.WorkOrderNumber;
											break;
										case ScheduleSource.AssetInspection:
											sBlockKey = ies.Source.ToString() + "_" + ies.Inspection.ToString() + "_" + ies.AssetType.AssetType.ToString();
											Note = GetLocalString("InspectionAbbrev") + ies.Inspection.ToString();
											break; 
									}
                                    scheduleViewer.AddScheduleBlock("EMP_" + Emp.EmployeeID, sBlockKey, ies.ScheduledStartDateTime, ies.ScheduledCompletionDateTime, Note, ies.Source);
								}

								// Add Employee Leave Schedule
								if (!m_UseNonWorkHours)
								{
									// When limited to work hours, the employee's unavailable time
									// in the window is drawn as other-work blocks; the hashtable
									// maps each start to its end.
									Hashtable htUnavailableTime = new Hashtable();
									result = Emp.GetEmployeeUnavailableTime(dtFromTime, dtToTime, ref htUnavailableTime);
									if (result.IsSuccess)
									{
										System.Collections.IDictionaryEnumerator ienUnavailEnum = htUnavailableTime.GetEnumerator();
										while (ienUnavailEnum.MoveNext())
										{
											scheduleViewer.AddScheduleBlock("EMP_" + Emp.EmployeeID, ScheduleSource.OtherWork.ToString(), (DateTime)ienUnavailEnum.Key, (DateTime)ienUnavailEnum.Value, GetLocalString("Other"), ScheduleSource.OtherWork);
                                        }
									}
								}
							}
							#endregion
						}
					}
	
					// Fleet rows are keyed "FEQ_" plus the asset key and labelled with the asset
					// ID. Their schedules have no leave or other-work cases.
					foreach (int Key in m_FeqList)
					{
						IFleetEquipment FleetEquipment = (IFleetEquipment)NewComponent("Welririx.AssetManagement.Fleet.FleetEquipment");
						FleetEquipment.AssetKey = Key;
						result = FleetEquipment.LoadByKey();
						if (result.IsSuccess && !result.IsNoDataFound)
						{
							scheduleViewer.AddResource("FEQ_" + FleetEquipment.AssetKey.ToString(), FleetEquipment.ID, FeatureRowType.FleetSchedule, 0);
							#region Fleet Load Schedule.
							IFleetEquipmentScheduleCollection FeqSchedule = (IFleetEquipmentScheduleCollection)NewComponent("Welririx.ResourcesManager.Scheduling.FleetEquipmentScheduleCollection");
							if (FeqSchedule != null)
							{
								dbCollection = new DBOperativeCollection();
								subCollection = new DBOperativeCollection();

								dbCollection.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling", "FleetEquipmentSchedule.Asset", ComparisonOperator.Equal, FleetEquipment.AssetKey));
								subCollection.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling", "FleetEquipmentSchedule.ScheduledCompletionDateTime", ComparisonOperator.GreaterThan, dtFromTime));
								subCollection.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling", "FleetEquipmentSchedule.ScheduledStartDateTime", ComparisonOperator.LessThan, dtToTime));

								dbCollection.Add(new IDOpNestCollection(subCollection, Concatinator.And, Concatinator.And));

								result = FeqSchedule.Load(null, dbCollection);
								foreach (IFleetEquipmentSchedule ies in FeqSchedule)
								{
									switch (ies.Source)
									{
										case ScheduleSource.GroupProject:
											sBlockKey = ies.Source.ToString() + "_" + ies.GroupProject.GroupProjectKey.ToString();
                                            Note = GetLocalString("GroupProjectAbbrev") + ies.GroupProject.GroupProjectKey.ToString();
											break;
										case ScheduleSource.ServiceRequest:
											sBlockKey = ies.Source.ToString() + "_" + ies.ServiceRequestNumber.ServiceRequestNumber.ToString();
											Note = GetLocalString("ServiceRequestAbbrev") + ies.ServiceRequestNumber.ServiceRequestNumber;
											break;
										case ScheduleSource.WorkOrder:
											sBlockKey = ies.Source.ToString() + "_" + ies.WorkOrder.WorkOrderNumber.ToString();
											Note = GetLocalString("WorkOrderAbbrev") + ies.WorkOrder.WorkOrderNumber;
											break;
										case ScheduleSource.AssetInspection:
											sBlockKey = ies.Source.ToString() + "_" + ies.Inspection.ToString() + "_" + ies.AssetType.AssetType.ToString();
											Note = GetLocalString("InspectionAbbrev") + ies.Inspection.ToString();
											break; 
									}
									scheduleViewer.AddScheduleBlock("FEQ_" + FleetEquipment.AssetKey.ToString(), sBlockKey, ies.ScheduledStartDateTime, ies.ScheduledCompletionDateTime, Note, ies.Source);
								}
							}
							#endregion
						}
					}

					// Plant rows are keyed "PEQ_" plus the asset key and labelled with the asset
					// ID.
					foreach (int Key in m_PeqList)
					{
						IPlantEquipment PlantEquipment = (IPlantEquipment)NewComponent("Welririx.AssetManagement.Plant.PlantEquipment");
						PlantEquipment.AssetKey = Key;
						result = PlantEquipment.LoadByKey();
						if (result.IsSuccess && !result.IsNoDataFound)
						{
							scheduleViewer.AddResource("PEQ_" + PlantEquipment.AssetKey.ToString(), PlantEquipment.ID, FeatureRowType.PlantSchedule, 0);
							#region Plant Load Schedule.
							IPlantEquipmentScheduleCollection PlantSchedule = (IPlantEquipmentScheduleCollection)NewComponent("Welririx.ResourcesManager.Scheduling.PlantEquipmentScheduleCollection");
							if (PlantSchedule != null)
							{
								dbCollection = new DBOperativeCollection();
								subCollection = new DBOperativeCollection();

								dbCollection.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling", "PlantEquipmentSchedule.Asset", ComparisonOperator.Equal, PlantEquipment.AssetKey));
								subCollection.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling", "PlantEquipmentSchedule.ScheduledCompletionDateTime", ComparisonOperator.GreaterThan, dtFromTime));
								subCollection.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling", "PlantEquipmentSchedule.ScheduledStartDateTime", ComparisonOperator.LessThan, dtToTime));

								dbCollection.Add(new IDOpNestCollection(subCollection, Concatinator.And, Concatinator.And));

								result = PlantSchedule.Load(null, dbCollection);
								foreach (IPlantEquipmentSchedule ies in PlantSchedule)
								{
									switch (ies.Source)
									{
										case ScheduleSource.GroupProject:
											sBlockKey = ies.Source.ToString() + "_" + ies.GroupProject.GroupProjectKey.ToString();
                                            Note = GetLocalString("GroupProjectAbbrev") + ies.GroupProject.GroupProjectKey.ToString();
											break;
										case ScheduleSource.ServiceRequest:
											sBlockKey = ies.Source.ToString() + "_" + ies.ServiceRequestNumber.ServiceRequestNumber.ToString();
											Note = GetLocalString("ServiceRequestAbbrev") + ies.ServiceRequestNumber.ServiceRequestNumber;
											break;
										case ScheduleSource.WorkOrder:
											sBlockKey = ies.Source.ToString() + "_" + ies.WorkOrder.WorkOrderNumber.ToString();
											Note = GetLocalString("WorkOrderAbbrev") + ies.WorkOrder.WorkOrderNumber;
											break;
										case ScheduleSource.AssetInspection:
											sBlockKey = ies.Source.ToString() + "_" + ies.Inspection.ToString() + "_" + ies.AssetType.AssetType.ToString();
											Note = GetLocalString("InspectionAbbrev") + ies.Inspection.ToString();
											break; 
									}
									scheduleViewer.AddScheduleBlock("PEQ_" + PlantEquipment.AssetKey.ToString(), sBlockKey, ies.ScheduledStartDateTime, ies.ScheduledCompletionDateTime, Note, ies.Source);
								}
							}
							#endregion
						}
					}

					// Vehicle rows are keyed "VEH_" plus the asset key and labelled with the asset
					// ID.
					foreach (int Key in m_VehList)
					{
						IVehicle Vehicle = (IVehicle)NewComponent("Welririx.AssetManagement.Fleet.Vehicle");
						Vehicle.AssetKey = Key;
						result = Vehicle.LoadByKey();
						if (result.IsSuccess && !result.IsNoDataFound)
						{
							scheduleViewer.AddResource("VEH_" + Vehicle.AssetKey.ToString(), Vehicle.ID, FeatureRowType.VehicleSchedule, 0);
							#region Vehicle Load Schedule.
							IVehicleScheduleCollection VehSchedule = (IVehicleScheduleCollection)NewComponent("Welririx.ResourcesManager.Scheduling.VehicleScheduleCollection");
							if (VehSchedule != null)
							{
								dbCollection = new DBOperativeCollection();
								subCollection = new DBOperativeCollection();

								dbCollection.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling", "VehicleSchedule.Asset", ComparisonOperator.Equal, Vehicle.AssetKey));
								subCollection.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling", "VehicleSchedule.ScheduledCompletionDateTime", ComparisonOperator.GreaterThan, dtFromTime));
								subCollection.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling", "VehicleSchedule.ScheduledStartDateTime", ComparisonOperator.LessThan, dtToTime));

								dbCollection.Add(new IDOpNestCollection(subCollection, Concatinator.And, Concatinator.And));

								result = VehSchedule.Load(null, dbCollection);
								foreach (IVehicleSchedule ies in VehSchedule)
								{
									switch (ies.Source)
									{
										case ScheduleSource.GroupProject:
											sBlockKey = ies.Source.ToString() + "_" + ies.GroupProject.GroupProjectKey.ToString();
                                            Note = GetLocalString("GroupProjectAbbrev") + ies.GroupProject.GroupProjectKey.ToString();
											break;
										case ScheduleSource.ServiceRequest:
											sBlockKey = ies.Source.ToString() + "_" + ies.ServiceRequestNumber.ServiceRequestNumber.ToString();
											Note = GetLocalString("ServiceRequestAbbrev") + ies.ServiceRequestNumber.ServiceRequestNumber;
											break;
										case ScheduleSource.WorkOrder:
											sBlockKey = ies.Source.ToString() + "_" + ies.WorkOrder.WorkOrderNumber.ToString();
											Note = GetLocalString("WorkOrderAbbrev") + ies.WorkOrder.WorkOrderNumber;
											break;
										case ScheduleSource.AssetInspection:
											sBlockKey = ies.Source.ToString() + "_" + ies.Inspection.ToString() + "_" + ies.AssetType.AssetType.ToString();
											Note = GetLocalString("InspectionAbbrev") + ies.Inspection.ToString();
											break; 
									}
									scheduleViewer.AddScheduleBlock("VEH_" + Vehicle.AssetKey.ToString(), sBlockKey, ies.ScheduledStartDateTime, ies.ScheduledCompletionDateTime, Note, ies.Source);
								}
							}
							#endregion
						}
					}
				}

				if (bAddMenuCommands)
				{
					// Each of the three commands names a handler method as a string; each handler
					// takes the row's resource key and the block key.
					scheduleViewer.AddMenuCommandToAllResources(false, GetLocalString("AddResource"), "OnAddResource", 0, 1);
					scheduleViewer.AddMenuCommandToAllResources(false, GetLocalString("ReplaceResource"), "OnReplaceResource", 0, 2);
					scheduleViewer.AddMenuCommandToAllResources(false, GetLocalString("RemoveResource"), "OnRemoveResource", 0, 3);
				}
			}

			return result;
		}


	}
}
