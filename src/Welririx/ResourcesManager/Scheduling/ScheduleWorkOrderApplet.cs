/*
 * Drives a multi-page modal scheduling wizard that books employees, fleet equipment, plant
 * equipment and vehicles against one work order. InitView captures the work order and opens the
 * info page. On each later request InitialLoad branches on the view page name. The public On*
 * handlers, called from script, validate input, swap user controls and refill grids or the
 * schedule viewer. Wizard fields survive between requests only through SaveStateSettings and
 * RetrieveStateSettings, whose key lists must match. The four resource lists feed both the viewer
 * and OnScheduleWorkOrder, and ScheduledStart and ScheduledEnd widen with each booking and are
 * handed back by CloseRule.
 */
namespace Welririx.ResourcesManager.Scheduling
{
	#region using
	using System;
	using System.Collections;
	using System.Data;
	using System.Web;

	using Welririx.CRM;
	using Welririx.UI.Web.Controls;
	using Welririx.UI.Web.Controls.LinearAsset;
	using Welririx.UI.Web.Controls.TimeViewer;
	using Welririx.UI.Web.Features;
	using Welririx.Core;
	using Welririx.Core.Data;
	using Welririx.Core.Business;
	using Welririx.Resources;
	using Welririx.WorkManagement;
	using Welririx.AssetManagement;
	using Welririx.AssetManagement.Fleet;
	using Welririx.AssetManagement.Plant;
	#endregion //using

	public class ScheduleWorkOrderApplet : SchedulingBaseApplet
	{
		/// <summary>
		/// Pool key of the work order's assignee, which an Employee search with a blank ID uses.
		/// </summary>
		private int m_AssigneePoolKey = 1;

		#region Override methods

		/// <summary>
		/// Url of the current view page
		/// </summary>
		protected override string PageUrl
		{
			get
			{
				// Joins PagePath with m_CurrentUrl. InitView and OnTablePrev set m_CurrentUrl with
				// a leading slash, so the info page resolves to PagePath followed by
				// /ScheduleWorkOrderInfoPage.aspx. The other wizard pages are reached by joining
				// PagePath with their own path directly rather than through this property.
				return this.PagePath + m_CurrentUrl;
			}
		}

		/// <summary>
		/// invokes the base SetDefaultValues
		/// </summary>
		/// <returns>returns a result object</returns>
		protected override Result SetDefaultValues()
		{
			// Adds no defaults of its own; the result of the base call is returned unchanged.
			Result res = base.SetDefaultValues();
			return res;
		}

		/// <summary>
		/// Retrieves stateful objects / attributes from the state
		/// </summary>
		protected override Welririx.Core.Result RetrieveStateSettings()
		{
			// Reads back every key that SaveStateSettings writes, in the same groups. The casts
			// unbox directly, so each key must already hold a value of the cast type from a save
			// on an earlier request; a missing int or bool key cannot be unboxed.
			m_WorkOrderNumber = (int)GetStateValue("_WorkOrderNumber");
			m_ScheduleKey = (int)GetStateValue("_ScheduleKey");
			m_AssigneePoolKey = (int)GetStateValue("_AssigneePoolKey");
			m_GridCount = (int)GetStateValue("_GridCount");

			m_ScheduleType = GetStateValue("_ScheduleType").ToString();
			m_TypeCode = GetStateValue("_TypeCode").ToString();
			m_UseNonWorkHours = (bool)GetStateValue("_UseNonWorkHours");
			
			// Start and end dates go through their string form and DateTime.Parse, whereas
			// _Avail_Date is unboxed directly. Start and end times stay as strings that
			// OnInfoPageNext later splits on ':'.
			m_StartDate = DateTime.Parse(GetStateValue("_StartDate").ToString());
			m_EndDate = DateTime.Parse(GetStateValue("_EndDate").ToString());
			m_StartTime = GetStateValue("_StartTime").ToString();
			m_EndTime = GetStateValue("_EndTime").ToString();
			m_Duration = (TimeSpan)GetStateValue("_Duration");
			m_Avail_Date = (DateTime)GetStateValue("_Avail_Date");
			m_Avail_GroupID = GetStateValue("_Avail_GroupID").ToString();
			m_Avail_TimePeriod = GetStateValue("_Avail_TimePeriod").ToString();
			
			// The employee list holds employee ID strings, while the fleet, plant and vehicle
			// lists hold integer asset keys. Every reader casts elements to match, and Contains
			// and Remove only find an element when the element type agrees.
			m_EmpList = (System.Collections.ArrayList)GetStateValue("_EmpList");
			m_FeqList = (System.Collections.ArrayList)GetStateValue("_FeqList");
			m_PeqList = (System.Collections.ArrayList)GetStateValue("_PeqList");
			m_VehList = (System.Collections.ArrayList)GetStateValue("_VehList");

			// Criteria from the add-resource dialog, kept apart from the main criteria so adding a
			// resource leaves the original search untouched. _RemoveResource holds the viewer
			// resource key that OnAddNewResource drops before adding, or an empty string for a
			// plain add.
			m_Add_ScheduleKey = (int)GetStateValue("_Add_ScheduleKey");
			m_Add_ScheduleType = GetStateValue("_Add_ScheduleType").ToString();
			m_Add_TypeCode = GetStateValue("_Add_TypeCode").ToString();
			m_Add_JobClass = GetStateValue("_Add_JobClass").ToString();
			m_RemoveResource = GetStateValue("_RemoveResource").ToString();

			// The base class restores its own state after this applet's fields are in place.
			return base.RetrieveStateSettings();
		}

		/// <summary>
		/// Saves stateful objects in the state
		/// </summary>
		/// <param name="final">Indicates whether this method is called for the final time</param>
		protected override void SaveStateSettings(bool final)
		{
			// Writes the same keys that RetrieveStateSettings reads. A field added to the applet
			// must be added here, in the retrieve method and in CleanUpStateSettings, or it keeps
			// no value across requests.
			SaveStateValue("_WorkOrderNumber", m_WorkOrderNumber);
			SaveStateValue("_ScheduleKey", m_ScheduleKey);
			SaveStateValue("_AssigneePoolKey", m_AssigneePoolKey);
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

			// The final flag is only forwarded; this applet saves the same values on every call.
			base.SaveStateSettings(final);
		}

		/// <summary>
		/// Clears stateful objects from the state
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			// Removes every key written by SaveStateSettings so a later run of the applet does not
			// restore stale wizard values.
			ClearStateValue("_WorkOrderNumber");
			ClearStateValue("_ScheduleKey");
			ClearStateValue("_AssigneePoolKey");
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

			// ScheduledStart and ScheduledEnd are not part of save or retrieve. The scheduling
			// handlers write them straight into state and CloseRule reads them, so they are
			// cleared here separately.
			ClearStateValue("ScheduledStart");
			ClearStateValue("ScheduledEnd");

			base.CleanUpStateSettings();
		}

		#endregion

		#region public Methods exposed in Javascript

		/// <summary>
		/// Called with either a work order object or something convertible to a work order number.
		/// The type test compares the full runtime type name, so only an exact WorkOrder instance
		/// takes the first branch. Any other object, an int included, goes to Converter.CastToInt
		/// and leaves dates, times and schedule type at their current values.
		/// </summary>
		public override Result InitView(object oWorkOrder)
		{
			Result res = Result.Success;
            //if WorkOrder is passed
            string strDataType = oWorkOrder.GetType().ToString();

            // Every call restarts on the info page with a zero minimum duration, so the duration
            // filter in AddTimeToPoolResDataTable passes every block until the user enters one.
            m_CurrentUrl = "/ScheduleWorkOrderInfoPage.aspx";
            m_Duration = TimeSpan.Zero;

            if (strDataType == "Welririx.WorkManagement.WorkOrder")
            {
                IWorkOrder workOrder = (IWorkOrder)oWorkOrder;

                m_WorkOrderNumber = workOrder.WorkOrderNumber;

                // An assigned employee preselects the Employee schedule type and looks up that
                // employee's pool. The pool type key becomes both the current schedule key and the
                // assignee key that OnInfoPageNext falls back to for Employee searches.
                if (workOrder.AssignedTo.EmployeeID != String.Empty)
                {
                    m_ScheduleType = "Employee";
                    IPoolEmployee oPoolEmployee = (IPoolEmployee)NewComponent("Welririx.ResourcesManager.Scheduling.PoolEmployee");
                    oPoolEmployee.Employee.EmployeeID = workOrder.AssignedTo.EmployeeID;
                    // If the pool lookup fails, both keys keep their earlier values. The failed
                    // result stays in res and is combined with the result of opening the window.
                    res = oPoolEmployee.Load();
                    if (res.IsSuccess)
                    {
                        m_ScheduleKey = m_AssigneePoolKey = oPoolEmployee.PoolType.PoolTypeKey;
                        m_TypeCode = oPoolEmployee.PoolType.PoolType.Code;
                    }
                }

                // A work order without a scheduled start begins the search today at 00:00.
                // Otherwise the search starts on the scheduled day at its formatted short time.
                if (workOrder.ScheduledDateTime == NullDefault.DateTimeDefault)
                {
                    m_StartDate = ServerApplication.GetDateToday();
                    m_StartTime = "00:00";
                }
                else
                {
                    m_StartDate = workOrder.ScheduledDateTime;
                    m_StartTime = ServerApplication.SysConfig.FormatToShortTimeString(workOrder.ScheduledDateTime);
                }

                // The end comes from the work order only when both its scheduled start and finish
                // are set. In every other case the range runs 30 days from the start date and ends
                // at 23:59, so a start on day D gives an end on day D plus 30.
                if (workOrder.ScheduledDateTime != NullDefault.DateTimeDefault && workOrder.ScheduledFinish != NullDefault.DateTimeDefault)
                {
                    m_EndDate = workOrder.ScheduledFinish;
                    m_EndTime = ServerApplication.SysConfig.FormatToShortTimeString(workOrder.ScheduledFinish);
                }
                else
                {
                    m_EndDate = m_StartDate.AddDays(30);
                    m_EndTime = "23:59";
                }
            }
            else
            {
                m_WorkOrderNumber = Converter.CastToInt(oWorkOrder);
            }
			// Opens the wizard at 1000 by 686 through PageUrl, which was just pointed at the info
			// page above.
			res += OpenModalWindow(PageUrl, 1000, 686, "Schedule Resources");
			return res;
		}

        /// <summary>
        /// Runs on each page of the wizard. Script and style includes are added first. The branch
        /// chosen by the view page name then configures controls or fills a grid or viewer from the
        /// applet's fields, and the base class runs last.
        /// </summary>
        protected override Result InitialLoad()
        {
            Result res = Result.Success;

            bool IsDebug = Page.IsDebug();
            this.Page.ScriptMgr.Includes.Add(new ScriptFileReference(Welririx.UI.Web.ScriptSourceLocator.Path("SPECIALIZEDVIEWERSJS", IsDebug), "h"));
            this.Page.ScriptMgr.Includes.Add(new ScriptFileReference(Welririx.UI.Web.ScriptSourceLocator.Path("SPECIALIZEDVIEWERS_CSS", IsDebug), "h"));

            // The info page always opens with Group selected, so the ID and type code lookups are
            // bound to the usage group tables to match. OnTypeChanged rebinds them when the user
            // picks another type.
            if (Page.ViewPage == "ScheduleWorkOrderInfoPage.aspx")
            {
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

                // Dates are copied into the range boxes only when set; NullDefault.DateTimeDefault
                // marks an unset date and leaves the control as it is.
                if (m_StartDate != NullDefault.DateTimeDefault)
                {
                    object objStartDate = FindControl("srStartDate");
                    if (objStartDate != null && objStartDate is EditBox)
                    {
                        EditBox ebStart = (EditBox)objStartDate;
                        ebStart.Value = m_StartDate;
                    }
                }
                if (m_EndDate != NullDefault.DateTimeDefault)
                {
                    object objEndDate = FindControl("srEndDate");
                    if (objEndDate != null && objEndDate is EditBox)
                    {
                        EditBox ebEnd = (EditBox)objEndDate;
                        ebEnd.Value = m_EndDate;
                    }
                }
            }
            else if (Page.ViewPage == "ScheduleWorkOrderTable.aspx")
            {
                // Group results page, filled from the stored group criteria.
                res += LoadResourceTableForGroup();
            }
            else if (Page.ViewPage == "ScheduleWorkOrderPoolTable.aspx")
            {
                // The pool table page chooses its loader from m_ScheduleType. Only Employee swaps
                // in its own user control first, and a type outside the four cases loads nothing.
                switch (m_ScheduleType)
                {
                    case "Employee":
                        res += SwapView("uccScheduleInfo", this.PagePath + "/ScheduleEmpResourcePool.ascx");
                        if (res.IsSuccess)
                            res += LoadResourceTableForEmployee();
                        break;

                    case "Fleet":
                        res += LoadResourceTableForFleet();
                        break;

                    case "Plant":
                        res += LoadResourceTableForPlant();
                        break;

                    case "Vehicle":
                        res += LoadResourceTableForVehicle();
                        break;
                }

            }
            else if (Page.ViewPage == "ScheduleWorkOrderAvailCheck.aspx")
            {
                // The availability check shows the viewer without the add, replace and remove menu
                // commands. The schedule page shows the selected date and includes them.
                res += LoadScheduleViewer(false);
            }
            else if (Page.ViewPage == "ScheduleWorkOrderSchedPage.aspx")
            {
                Label lbDate = FindControl("lbDate") as Label;
                if (lbDate != null)
                {
                    lbDate.Text = m_Avail_Date.ToShortDateString();
                }
                res += LoadScheduleViewer(true);
            }
            else if (Page.ViewPage == "ScheduleWorkOrderAddResource.aspx")
            {
                // The add-resource dialog has no Group option and opens with Employee selected, so
                // its lookups start bound to the employee pool tables.
                DropDownBox ddbType = FindControl("ddbType") as DropDownBox;
                if (ddbType != null)
                {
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
            else if (Page.ViewPage == "ScheduleWorkOrderAddResourceTable.aspx")
            {
                // The loader is chosen from the add-dialog type, not m_ScheduleType, so the main
                // search is not disturbed; an unknown type leaves the grid unfilled.
                switch (m_Add_ScheduleType)
                {
                    case "Employee":
                        res += LoadResourceTableForResEmployee();
                        break;

                    case "Fleet":
                        res += LoadResourceTableForResFleet();
                        break;

                    case "Plant":
                        res += LoadResourceTableForResPlant();
                        break;

                    case "Vehicle":
                        res += LoadResourceTableForResVehicle();
                        break;
                }

            }

            // Base loading runs after every page-specific step, and its result is added to any
            // earlier failure.
            res += base.InitialLoad();
            return res;
        }

		/// <summary>
		/// Empties the four resource lists before closing the modal, so the next viewer starts from
		/// an empty set until the usage group is read again.
		/// </summary>
		public Welririx.Core.Result CloseScheduleViewer()
		{
			m_EmpList.Clear();
			m_FeqList.Clear();
			m_PeqList.Clear();
			m_VehList.Clear();
			return this.CloseModalView(false);
		}

		/// <summary>
		/// Closes the add-resource dialog and leaves the resource lists as they were.
		/// </summary>
		public Welririx.Core.Result CloseAddResource()
		{
			return this.CloseModalView(false);
		}

		/// <summary>
		/// Returns the widest booked span when both ScheduledStart and ScheduledEnd are in state.
		/// If either is missing, as when nothing was booked, the modal closes with no values.
		/// </summary>
		public Welririx.Core.Result CloseRule()
		{
			object oStart = GetStateValue("ScheduledStart");
			object oEnd = GetStateValue("ScheduledEnd");

			if (oStart != null && oEnd != null)
			{
				DateTime StartD = (DateTime)oStart;
				DateTime EndD = (DateTime)oEnd;
				return CloseModalView(StartD, EndD);
			}
			else
			{
				return CloseModalView();
			}
		}

		/// <summary>
		/// Handles Next on the info page in a fixed order. It reads the options and duration,
		/// checks that the start time is before the end time, reads the date range, validates the
		/// type-specific lookups, then swaps in the result control and loads its table. Each stage
		/// after the time check runs only while bOperate is still true. A failed page validation
		/// returns success without doing anything.
		/// </summary>
		public Welririx.Core.Result OnInfoPageNext()
		{
			Result res = Result.Success;

			bool bOperate = true;
			if (ValidatePageControls())
			{
				// The cast assumes the checkbox value arrives as a bool.
				m_UseNonWorkHours = (bool)GetControlValueContaining("cbNonWorkHour");

				// Duration is typed as hours and minutes separated by a colon, so 1:30 gives one
				// hour thirty. An empty box means zero, which lets every free block pass the later
				// length filter.
				string strDur = GetControlValueContaining("ebDuration").ToString();
				if (strDur == null || strDur.Length == 0)
				{
					m_Duration = TimeSpan.Zero;
				}
				else
				{
					string[] strDuration = strDur.Split(':');
					m_Duration = new TimeSpan(Converter.CastToInt(strDuration[0]), Converter.CastToInt(strDuration[1]), 0);
				}

				m_StartTime = GetControlValueContaining("ebStartTime").ToString();
				// Empty times widen the window to the whole day, 00:00 to 23:59.
				if (m_StartTime == "")
				{
					m_StartTime = "00:00";
				}

				m_EndTime = GetControlValueContaining("ebEndTime").ToString();
				if (m_EndTime == "")
				{
					m_EndTime = "23:59";
				}

				string[] strStartParts, strEndParts;
				strStartParts = m_StartTime.Split(':');
				strEndParts = m_EndTime.Split(':');
				// Compares hours first and then minutes, so the start must be strictly earlier.
				// For example 09:30 to 09:30 and 10:00 to 09:59 are both rejected, while 09:30 to
				// 09:31 passes.
				if (Converter.CastToInt(strStartParts[0]) > Converter.CastToInt(strEndParts[0]) ||
					(Converter.CastToInt(strStartParts[0]) == Converter.CastToInt(strEndParts[0]) &&
					Converter.CastToInt(strStartParts[1]) >= Converter.CastToInt(strEndParts[1])))
				{
					SetValidationMessage("ebStartTime", GetLocalString("StartTimeBeforeEndTime"));
					bOperate = false;
				}

				if (bOperate)
				{
					// Empty range ends fall back to today and to 30 days after the start, the same
					// defaults InitView uses. If the range control is missing, the dates keep
					// their earlier values.
					SearchRange sr = GetControlValueContaining("srDateRange") as SearchRange;
					if (sr != null)
					{
						if (sr[0].Text == "")
						{
							m_StartDate = ServerApplication.GetDateToday();
						}
						else
						{
							m_StartDate = DateTime.Parse(sr[0].Text.ToString());
						}
						if (sr[1].Text == "")
						{
							m_EndDate = m_StartDate.AddDays(30);
						}
						else
						{
							m_EndDate = DateTime.Parse(sr[1].Text.ToString());
						}
					}
				}

				if (bOperate)
				{
					// The key starts as the assignee pool for Employee and as 1 for any other
					// type. A valid pool or group ID typed by the user replaces it, and an empty
					// ID keeps this default.
					m_ScheduleType = GetControlValueContaining("ddbType").ToString();
					m_ScheduleKey = m_ScheduleType == "Employee" ? m_AssigneePoolKey : 1;
					switch (m_ScheduleType)
					{
						case "Group":
						{
							m_TypeCode = GetControlValueContaining("ebTypeCode").ToString();
							// Both lookups are optional. An empty type code or ID skips validation;
							// with an empty ID every group is searched.
							if (m_TypeCode != null && m_TypeCode.Trim().Length > 0)
							{
								IUsageGroupTypeCode oUsageGroupTypeCode = (IUsageGroupTypeCode)NewComponent("Welririx.ResourcesManager.Scheduling.UsageGroupTypeCode");
								oUsageGroupTypeCode.Code = m_TypeCode;
								res = oUsageGroupTypeCode.Load();
								if (res.IsNoDataFound)
								{
									SetValidationMessage("ebTypeCode", GetLocalString("InvalidTypeCode"));
									bOperate = false;
								}
							}
							string strGroup = GetControlValueContaining("ebID").ToString();
							if (strGroup != null && strGroup.Trim().Length > 0)
							{
								IUsageGroupType oGroupType = (IUsageGroupType)NewComponent("Welririx.ResourcesManager.Scheduling.UsageGroupType");
								if (oGroupType != null)
								{
									oGroupType.GroupID = strGroup;
									// Only a successful load that found a row sets the key; both a
									// failure and no data mark the ID invalid. Each lookup assigns
									// res rather than adding to it, so the returned result
									// reflects the last lookup made.
									res = oGroupType.LoadByID();
									if (res.IsSuccess && !res.IsNoDataFound)
									{
										m_ScheduleKey = oGroupType.UsageGroupKey;
									}
									else
									{
										SetValidationMessage("ebID", GetLocalString("InvalidGroupID"));
										bOperate = false;
									}
								}
							}
							break;
						}

						// Employee, Fleet, Plant and Vehicle all check the type code against the
						// shared pool type code table. They differ only in which pool type class
						// the ID is looked up in.
						case "Employee":
						{
							m_TypeCode = GetControlValueContaining("ebTypeCode").ToString();
							if (m_TypeCode != null && m_TypeCode.Trim().Length > 0)
							{
								IPoolTypeCode oPoolTypeCode = (IPoolTypeCode)NewComponent("Welririx.ResourcesManager.Scheduling.PoolTypeCode");
								oPoolTypeCode.Code = m_TypeCode;
								res = oPoolTypeCode.Load();
								if (res.IsNoDataFound)
								{
									SetValidationMessage("ebTypeCode", GetLocalString("InvalidTypeCode"));
									bOperate = false;
								}
							}
							string strPool = GetControlValueContaining("ebID").ToString();
							if (strPool != null && strPool.Trim().Length > 0)
							{
								IPoolEmployeeType oPoolType = (IPoolEmployeeType)NewComponent("Welririx.ResourcesManager.Scheduling.PoolEmployeeType");
								if (oPoolType != null)
								{
									oPoolType.PoolID = strPool;
									res = oPoolType.LoadByID();
									if (res.IsSuccess && !res.IsNoDataFound)
									{
										// The matched pool's key becomes the schedule key used by
										// the employee resource table.
										m_ScheduleKey = oPoolType.PoolTypeKey;
									}
									else
									{
										SetValidationMessage("ebID", GetLocalString("InvalidPoolID"));
										bOperate = false;
									}
								}
							}
							break;
						}

						case "Fleet":
						{
							m_TypeCode = GetControlValueContaining("ebTypeCode").ToString();
							if (m_TypeCode != null && m_TypeCode.Trim().Length > 0)
							{
								IPoolTypeCode oPoolTypeCode = (IPoolTypeCode)NewComponent("Welririx.ResourcesManager.Scheduling.PoolTypeCode");
								oPoolTypeCode.Code = m_TypeCode;
								res = oPoolTypeCode.Load();
								if (res.IsNoDataFound)
								{
									SetValidationMessage("ebTypeCode", GetLocalString("InvalidTypeCode"));
									bOperate = false;
								}
							}
							string strPool = GetControlValueContaining("ebID").ToString();
							if (strPool != null && strPool.Trim().Length > 0)
							{
								// Fleet IDs are looked up among fleet equipment pools.
								IPoolFleetEquipmentType oPoolType = (IPoolFleetEquipmentType)NewComponent("Welririx.ResourcesManager.Scheduling.PoolFleetEquipmentType");
								if (oPoolType != null)
								{
									oPoolType.PoolID = strPool;
									res = oPoolType.LoadByID();
									if (res.IsSuccess && !res.IsNoDataFound)
									{
										m_ScheduleKey = oPoolType.PoolTypeKey;
									}
									else
									{
										SetValidationMessage("ebID", GetLocalString("InvalidPoolID"));
										bOperate = false;
									}
								}
							}
							break;
						}

						case "Plant":
						{
							m_TypeCode = GetControlValueContaining("ebTypeCode").ToString();
							if (m_TypeCode != null && m_TypeCode.Trim().Length > 0)
							{
								IPoolTypeCode oPoolTypeCode = (IPoolTypeCode)NewComponent("Welririx.ResourcesManager.Scheduling.PoolTypeCode");
								oPoolTypeCode.Code = m_TypeCode;
								res = oPoolTypeCode.Load();
								if (res.IsNoDataFound)
								{
									SetValidationMessage("ebTypeCode", GetLocalString("InvalidTypeCode"));
									bOperate = false;
								}
							}
							string strPool = GetControlValueContaining("ebID").ToString();
							if (strPool != null && strPool.Trim().Length > 0)
							{
								// Plant IDs are looked up among plant equipment pools.
								IPoolPlantEquipmentType oPoolType = (IPoolPlantEquipmentType)NewComponent("Welririx.ResourcesManager.Scheduling.PoolPlantEquipmentType");
								if (oPoolType != null)
								{
									oPoolType.PoolID = strPool;
									res = oPoolType.LoadByID();
									if (res.IsSuccess && !res.IsNoDataFound)
									{
										m_ScheduleKey = oPoolType.PoolTypeKey;
									}
									else
									{
										SetValidationMessage("ebID", GetLocalString("InvalidPoolID"));
										bOperate = false;
									}
								}
							}
							break;
						}

						case "Vehicle":
						{
							m_TypeCode = GetControlValueContaining("ebTypeCode").ToString();
							if (m_TypeCode != null && m_TypeCode.Trim().Length > 0)
							{
								IPoolTypeCode oPoolTypeCode = (IPoolTypeCode)NewComponent("Welririx.ResourcesManager.Scheduling.PoolTypeCode");
								oPoolTypeCode.Code = m_TypeCode;
								res = oPoolTypeCode.Load();
								if (res.IsNoDataFound)
								{
									SetValidationMessage("ebTypeCode", GetLocalString("InvalidTypeCode"));
									bOperate = false;
								}
							}
							string strPool = GetControlValueContaining("ebID").ToString();
							if (strPool != null && strPool.Trim().Length > 0)
							{
								// Vehicle IDs are looked up among vehicle pools.
								IPoolVehicleType oPoolType = (IPoolVehicleType)NewComponent("Welririx.ResourcesManager.Scheduling.PoolVehicleType");
								if (oPoolType != null)
								{
									oPoolType.PoolID = strPool;
									res = oPoolType.LoadByID();
									if (res.IsSuccess && !res.IsNoDataFound)
									{
										m_ScheduleKey = oPoolType.PoolTypeKey;
									}
									else
									{
										SetValidationMessage("ebID", GetLocalString("InvalidPoolID"));
										bOperate = false;
									}
								}
							}
							break;
						}

						// An unrecognised type stops the wizard without a message.
						default:
							bOperate = false;
							break;
					}
				}

				// Group uses its own usage group control and Employee its pool control, while
				// Fleet, Plant and Vehicle share one control. Each table loads only after its
				// control was swapped in successfully.
				if (bOperate)
				{
					if (m_ScheduleType == "Group")
					{
						res += SwapView("uccScheduleInfo", this.PagePath + "/ScheduleUsageGroup.ascx");
						if (res.IsSuccess)
						{
							res += LoadResourceTableForGroup();
						}
					}
					else if (m_ScheduleType == "Employee")
					{
						res += SwapView("uccScheduleInfo", this.PagePath + "/ScheduleEmpResourcePool.ascx");
						if (res.IsSuccess)
						{
							res += LoadResourceTableForEmployee();
						}
					}
					else if (m_ScheduleType == "Fleet")
					{
						res += SwapView("uccScheduleInfo", this.PagePath + "/ScheduleFPVResourcePool.ascx");
						if (res.IsSuccess)
						{
							// For these three types the loader's result replaces res instead of
							// adding to it, so the returned result is the loader's alone.
							res = LoadResourceTableForFleet();
						}
					}
					else if (m_ScheduleType == "Plant")
					{
						res += SwapView("uccScheduleInfo", this.PagePath + "/ScheduleFPVResourcePool.ascx");
						if (res.IsSuccess)
						{
							res = LoadResourceTableForPlant();
						}
					}
					else if (m_ScheduleType == "Vehicle")
					{
						res += SwapView("uccScheduleInfo", this.PagePath + "/ScheduleFPVResourcePool.ascx");
						if (res.IsSuccess)
						{
							res = LoadResourceTableForVehicle();
						}
					}
				}
			}

			return res;
		}

		/// <summary>
		/// Runs when the type dropdown changes. Both lookup boxes are cleared, then client commands
		/// repoint each box's search table, and the ID box's bind path, to the tables for the
		/// chosen type. An unknown type only clears the boxes.
		/// </summary>
		public Welririx.Core.Result OnTypeChanged()
		{
			Result res = Result.Success;

			SetControlValue("ebID", "");
			SetControlValue("ebTypeCode", "");

			string strType = GetControlValue("ddbType").ToString();
			if (strType == "Group")
			{
				// Group is the only type whose type code box searches the usage group code table;
				// all pool types share PoolTypeCode.
				res += Page.AddCommand(new CmdSetControlAttribute("ebID", "searchProdFam", "ResourcesManager.Scheduling"));
				res += Page.AddCommand(new CmdSetControlAttribute("ebID", "searchTable", "UsageGroupType"));
				res += Page.AddCommand(new CmdSetControlAttribute("ebID", "bind", "UsageGroupType.GroupID"));

				res += Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchProdFam", "ResourcesManager.Scheduling"));
				res += Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchTable", "UsageGroupTypeCode"));
			}
			else if (strType == "Employee")
			{
				res += Page.AddCommand(new CmdSetControlAttribute("ebID", "searchProdFam", "ResourcesManager.Scheduling"));
				res += Page.AddCommand(new CmdSetControlAttribute("ebID", "searchTable", "PoolEmployeeType"));
				res += Page.AddCommand(new CmdSetControlAttribute("ebID", "bind", "PoolEmployeeType.PoolID"));

				res += Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchProdFam", "ResourcesManager.Scheduling"));
				res += Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchTable", "PoolTypeCode"));
			}
			else if (strType == "Fleet")
			{
				res += Page.AddCommand(new CmdSetControlAttribute("ebID", "searchProdFam", "ResourcesManager.Scheduling"));
				res += Page.AddCommand(new CmdSetControlAttribute("ebID", "searchTable", "PoolFleetEquipmentType"));
				res += Page.AddCommand(new CmdSetControlAttribute("ebID", "bind", "PoolFleetEquipmentType.PoolID"));

				res += Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchProdFam", "ResourcesManager.Scheduling"));
				res += Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchTable", "PoolTypeCode"));
			}
			else if (strType == "Plant")
			{
				res += Page.AddCommand(new CmdSetControlAttribute("ebID", "searchProdFam", "ResourcesManager.Scheduling"));
				res += Page.AddCommand(new CmdSetControlAttribute("ebID", "searchTable", "PoolPlantEquipmentType"));
				res += Page.AddCommand(new CmdSetControlAttribute("ebID", "bind", "PoolPlantEquipmentType.PoolID"));

				res += Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchProdFam", "ResourcesManager.Scheduling"));
				res += Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchTable", "PoolTypeCode"));
			}
			else if (strType == "Vehicle")
			{
				res += Page.AddCommand(new CmdSetControlAttribute("ebID", "searchProdFam", "ResourcesManager.Scheduling"));
				res += Page.AddCommand(new CmdSetControlAttribute("ebID", "searchTable", "PoolVehicleType"));
				res += Page.AddCommand(new CmdSetControlAttribute("ebID", "bind", "PoolVehicleType.PoolID"));

				res += Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchProdFam", "ResourcesManager.Scheduling"));
				res += Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchTable", "PoolTypeCode"));
			}

			return res;
		}

		/// <summary>
		/// Returns to the info page; m_CurrentUrl is reset so PageUrl points there again.
		/// </summary>
		public Welririx.Core.Result OnTablePrev()
		{
			Result res = Result.Success;
            m_CurrentUrl = "/ScheduleWorkOrderInfoPage.aspx";
            res = SetViewPage(this.PageUrl);
			return res;
		}

		/// <summary>
		/// Moves from the group results grid to the schedule viewer. The selected row is read cell
		/// by cell, by column ID, into date, time period and group ID. The final control is then
		/// swapped in and the viewer is loaded with menu commands, which rebuilds the resource
		/// lists from that group.
		/// </summary>
		public Welririx.Core.Result OnTableNext()
		{
			Result res = Result.Success;

			GridState gsGroupSchedules = GetControlValueContaining("gGroupSchedules") as GridState;
			if (gsGroupSchedules != null)
			{
				if (gsGroupSchedules.SelectedKey != null)
				{
					// Set to DateTime's default first, so a row without a date column leaves
					// DateTime.MinValue rather than the previous selection.
					m_Avail_Date = new DateTime();
					foreach (GridState.GridCell oCell in gsGroupSchedules.SelectedRows[0].Cells)
					{
						if (oCell.Column.ID == "gcGDate")
						{
							m_Avail_Date = (DateTime)oCell.Value;
						}
						else if (oCell.Column.ID == "gcGTimeRange")
						{
							// The period text is later split on '-' and each half on ':', so it is
							// expected in a form such as 08:00-17:00.
							m_Avail_TimePeriod = oCell.Value.ToString();
						}
						else if (oCell.Column.ID == "gcGGroupID")
						{
							m_Avail_GroupID = oCell.Value.ToString();
						}
					}
					res += SwapView("uccScheduleInfo", this.PagePath + "/ScheduleUsageGroupFinal.ascx");
					if (res.IsSuccess)
					{
						res += LoadScheduleViewer(true);
					}
				}
				else
				{
					// With nothing selected, a validation message is shown on the grid and the
					// view does not change.
					SetValidationMessage("gGroupSchedules", GetLocalString("SelectItemFromGrid"));
				}
			}

			return res;
		}

		/// <summary>
		/// Reads the selected row the same way as OnTableNext. Instead of swapping views, it opens
		/// the availability check page in a 720 by 536 modal, whose InitialLoad draws the viewer
		/// without menu commands.
		/// </summary>
		public Welririx.Core.Result OnCheckScheduleGroup(int iKey)
		{
			Result res = Result.Success;

			m_Avail_Date = new DateTime();
			GridState gsGroupSchedules = GetControlValueContaining("gGroupSchedules") as GridState;
			if (gsGroupSchedules != null && gsGroupSchedules.SelectedKey == null)
			{
				SetValidationMessage("gGroupSchedules", GetLocalString("SelectItemFromGrid"));
			}
			else if (gsGroupSchedules != null)
			{
				foreach (GridState.GridCell oCell in gsGroupSchedules.SelectedRows[0].Cells)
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
				if (res.IsSuccess)
				{
					res += OpenModalWindow(this.PagePath + "/ScheduleWorkOrderAvailCheck.aspx", 720, 536, GetLocalString("ResourceAvail"));
				}
			}

			return res;
		}

		/// <summary>
		/// Goes back from the viewer to the group results. The lists are emptied, and the usage
		/// group control is restored unless the page is the standalone schedule page. The group
		/// table is then reloaded.
		/// </summary>
		public Welririx.Core.Result OnSchedPrev()
		{
			Result res = Result.Success;

			m_EmpList.Clear();
			m_FeqList.Clear();
			m_PeqList.Clear();
			m_VehList.Clear();

			if (Page.ViewPage != "ScheduleWorkOrderSchedPage.aspx")
			{
				res += SwapView("uccScheduleInfo", this.PagePath + "/ScheduleUsageGroup.ascx");
			}

			if (res.IsSuccess)
			{
				res += LoadResourceTableForGroup();
			}

			return res;
		}

		/// <summary>
		/// Books every resource in the four lists for the selected availability day and the entered
		/// from and to times, then records the overall span in state. Both times must be filled. An
		/// end earlier than the start is rejected, but equal times pass, unlike the strict check on
		/// the info page.
		/// </summary>
		public Welririx.Core.Result OnScheduleWorkOrder()
		{
		    Result res = Result.Success;
			string strFromTime = GetControlValueContaining("ebFromTime").ToString();
			string strToTime = GetControlValueContaining("ebToTime").ToString();
			if (strFromTime == "" || strToTime == "")
			{
				OpenMessageBox("Enter a valid start and end time");
				return res;
			}

			string[] strFromParts, strToParts;
			strFromParts = strFromTime.Split(':');
			strToParts = strToTime.Split(':');
			// Both ends are built on m_Avail_Date from their hh:mm parts, so 09:00 and 12:30
			// become those times on the selected day. An hour outside 0 to 23 or a minute outside
			// 0 to 59 makes the DateTime constructor throw.
			DateTime dt1 = new DateTime(m_Avail_Date.Year, m_Avail_Date.Month, m_Avail_Date.Day, Converter.CastToInt(strFromParts[0]), Converter.CastToInt(strFromParts[1]), 0);
			DateTime dt2 = new DateTime(m_Avail_Date.Year, m_Avail_Date.Month, m_Avail_Date.Day, Converter.CastToInt(strToParts[0]), Converter.CastToInt(strToParts[1]), 0);
			if (dt2 < dt1)
			{
				string strFromTimeName = GetDecoratedName("ebFromTime");
				res += SetValidationMessage(strFromTimeName, GetLocalString("StartTimeBeforeEndTime"));
				return res;
			}

			// Each employee gets a new schedule record. Once res has failed, later records are
			// still created but are no longer filled or added.
			foreach (string strE in m_EmpList)
			{
				IEmployeeSchedule oEmployeeScheduled = (IEmployeeSchedule)NewComponent("Welririx.ResourcesManager.Scheduling.EmployeeSchedule");
				if (res.IsSuccess && oEmployeeScheduled != null)
				{
					oEmployeeScheduled.Employee.EmployeeID = strE;
					oEmployeeScheduled.WorkOrder.WorkOrderNumber = m_WorkOrderNumber;
					oEmployeeScheduled.Source = ScheduleSource.WorkOrder;
					oEmployeeScheduled.ScheduledStartDateTime = dt1;
					oEmployeeScheduled.ScheduledCompletionDateTime = dt2;
					oEmployeeScheduled.WorkDescription = GetControlValueContaining("htmlWorkDesc").ToString();
					// With non-work hours excluded, the booking is fitted to each matching shift.
					// With a shift of 08:00 to 16:00, a request of 09:00 to 12:00 is booked as is,
					// 07:00 to 18:00 becomes 08:00 to 16:00, 07:00 to 10:00 starts at 08:00, and
					// 14:00 to 18:00 ends at 16:00. A request wholly outside the shift, such as
					// 17:00 to 18:00, matches no case and is not booked. An employee with no row
					// for that weekday gets nothing.
					if (!m_UseNonWorkHours && oEmployeeScheduled.Employee.Availabilities.Count > 0)
					{
						foreach (IAvailability oAv in oEmployeeScheduled.Employee.Availabilities)
						{
							// An availability row counts only when its weekday matches the booking
							// day and it is in effect that day. A null or earlier effective date and
							// a null or later expire date both pass; both bounds are strict.
							if (oAv.DayOfWeekString == dt1.DayOfWeek.ToString())
							{
								if (oAv.EffectiveDate == NullDefault.DateTimeDefault ||
									oAv.EffectiveDate < dt1.Date)
								{
									if (oAv.ExpireDate == NullDefault.DateTimeDefault ||
										oAv.ExpireDate > dt1.Date)
									{
										// Start and end are reset before each row because an
										// earlier matching row may have clipped them. Each
										// matching row can add its own record.
										oEmployeeScheduled.ScheduledStartDateTime =
											new DateTime(m_Avail_Date.Year, m_Avail_Date.Month, m_Avail_Date.Day,
											Converter.CastToInt(strFromParts[0]), Converter.CastToInt(strFromParts[1]), 0);
										oEmployeeScheduled.ScheduledCompletionDateTime =
											new DateTime(m_Avail_Date.Year, m_Avail_Date.Month, m_Avail_Date.Day,
											Converter.CastToInt(strToParts[0]), Converter.CastToInt(strToParts[1]), 0);
										if (oAv.ShiftBeginTime.TimeOfDay <= oEmployeeScheduled.ScheduledStartDateTime.TimeOfDay &&
											oAv.ShiftEndTime.TimeOfDay >= oEmployeeScheduled.ScheduledCompletionDateTime.TimeOfDay)
										{
											res += oEmployeeScheduled.AddEmployeeSchedule();
										}
										else if (oAv.ShiftBeginTime.TimeOfDay >= oEmployeeScheduled.ScheduledStartDateTime.TimeOfDay &&
											oAv.ShiftEndTime.TimeOfDay <= oEmployeeScheduled.ScheduledCompletionDateTime.TimeOfDay)
										{
											oEmployeeScheduled.ScheduledStartDateTime =
												new DateTime(m_Avail_Date.Year, m_Avail_Date.Month, m_Avail_Date.Day,
												oAv.ShiftBeginTime.Hour, oAv.ShiftBeginTime.Minute, 0);
											oEmployeeScheduled.ScheduledCompletionDateTime =
												new DateTime(m_Avail_Date.Year, m_Avail_Date.Month, m_Avail_Date.Day,
												oAv.ShiftEndTime.Hour, oAv.ShiftEndTime.Minute, 0);
											res += oEmployeeScheduled.AddEmployeeSchedule();
										}
										else if (oAv.ShiftBeginTime.TimeOfDay <= oEmployeeScheduled.ScheduledCompletionDateTime.TimeOfDay &&
											oEmployeeScheduled.ScheduledStartDateTime.TimeOfDay <= oAv.ShiftEndTime.TimeOfDay &&
											oEmployeeScheduled.ScheduledStartDateTime.TimeOfDay < oAv.ShiftBeginTime.TimeOfDay)
										{
											oEmployeeScheduled.ScheduledStartDateTime =
												new DateTime(m_Avail_Date.Year, m_Avail_Date.Month, m_Avail_Date.Day,
												oAv.ShiftBeginTime.Hour, oAv.ShiftBeginTime.Minute, 0);
											res += oEmployeeScheduled.AddEmployeeSchedule();
										}
										else if (oAv.ShiftBeginTime.TimeOfDay <= oEmployeeScheduled.ScheduledCompletionDateTime.TimeOfDay &&
											oEmployeeScheduled.ScheduledStartDateTime.TimeOfDay <= oAv.ShiftEndTime.TimeOfDay &&
											oEmployeeScheduled.ScheduledStartDateTime.TimeOfDay > oAv.ShiftBeginTime.TimeOfDay)
										{
											oEmployeeScheduled.ScheduledCompletionDateTime =
												new DateTime(m_Avail_Date.Year, m_Avail_Date.Month, m_Avail_Date.Day,
												oAv.ShiftEndTime.Hour, oAv.ShiftEndTime.Minute, 0);
											res += oEmployeeScheduled.AddEmployeeSchedule();
										}
										// A failed add stops scanning this employee's rows. The
										// outer loop then skips the remaining employees because
										// res is no longer a success.
										if (!res.IsSuccess)
										{
											break;
										}
									}
								}
							}	// if (oAv.DayOfWeekString..
						}	// foreach ..
					}
					else
					{
						// With no availability rows, or with non-work hours allowed, the requested
						// times are booked unchanged.
						res += oEmployeeScheduled.AddEmployeeSchedule();
					}
				}
			}

			// Fleet, plant and vehicle bookings use the requested times with no shift fitting.
			foreach (int ikey in m_FeqList)
			{
				IFleetEquipmentSchedule oFleetEquipmentScheduled =
					(IFleetEquipmentSchedule)NewComponent("Welririx.ResourcesManager.Scheduling.FleetEquipmentSchedule");
				if (res.IsSuccess && oFleetEquipmentScheduled != null)
				{
					oFleetEquipmentScheduled.Asset.AssetKey = ikey;
					oFleetEquipmentScheduled.WorkOrder.WorkOrderNumber = m_WorkOrderNumber;
					oFleetEquipmentScheduled.Source = ScheduleSource.WorkOrder;
					oFleetEquipmentScheduled.ScheduledStartDateTime = dt1;
					oFleetEquipmentScheduled.ScheduledCompletionDateTime = dt2;
					oFleetEquipmentScheduled.WorkDescription = GetControlValueContaining("htmlWorkDesc").ToString();
					res += oFleetEquipmentScheduled.AddFleetEquipmentSchedule();
				}
			}


			foreach (int ikey in m_PeqList)
			{
				IPlantEquipmentSchedule oPlantEquipmentScheduled =
					(IPlantEquipmentSchedule)NewComponent("Welririx.ResourcesManager.Scheduling.PlantEquipmentSchedule");
				if (res.IsSuccess && oPlantEquipmentScheduled != null)
				{
					oPlantEquipmentScheduled.Asset.AssetKey = ikey;
					oPlantEquipmentScheduled.WorkOrder.WorkOrderNumber = m_WorkOrderNumber;
					oPlantEquipmentScheduled.Source = ScheduleSource.WorkOrder;
					oPlantEquipmentScheduled.ScheduledStartDateTime = dt1;
					oPlantEquipmentScheduled.ScheduledCompletionDateTime = dt2;
					oPlantEquipmentScheduled.WorkDescription = GetControlValueContaining("htmlWorkDesc").ToString();
					res += oPlantEquipmentScheduled.AddPlantEquipmentSchedule();
				}
			}

			foreach (int ikey in m_VehList)
			{
				IVehicleSchedule oVehicleScheduled = (IVehicleSchedule)NewComponent("Welririx.ResourcesManager.Scheduling.VehicleSchedule");
				if (res.IsSuccess && oVehicleScheduled != null)
				{
					oVehicleScheduled.Asset.AssetKey = ikey;
					oVehicleScheduled.WorkOrder.WorkOrderNumber = m_WorkOrderNumber;
					oVehicleScheduled.Source = ScheduleSource.WorkOrder;
					oVehicleScheduled.ScheduledStartDateTime = dt1;
					oVehicleScheduled.ScheduledCompletionDateTime = dt2;
					oVehicleScheduled.WorkDescription = GetControlValueContaining("htmlWorkDesc").ToString();
					res += oVehicleScheduled.AddVehicleSchedule();
				}
			}

            // Widens the span kept in state, so an earlier stored start or a later stored end
            // wins. A stored 08:00 to 10:00 and a new 09:00 to 12:00 on the same day leave 08:00
            // to 12:00. A failure anywhere skips this step and the success message.
            if (res.IsSuccess)
            {
                object obj;
                obj = GetStateValue("ScheduledStart");
                if (obj != null && obj is DateTime && (DateTime)obj < dt1)
                    dt1 = (DateTime)obj;
                obj = GetStateValue("ScheduledEnd");
                if (obj != null && obj is DateTime && (DateTime)obj > dt2)
                    dt2 = (DateTime)obj;
                SaveStateValue("ScheduledStart", dt1);
                SaveStateValue("ScheduledEnd", dt2);
                OpenMessageBox("Resource scheduled successfully");
            }
            return res;
		}
		
		/// <summary>
		/// Books the rows selected in the pool results grid. Each row is booked on its own date
		/// with the shared from and to times. The earliest start and latest end across the booked
		/// rows are merged into ScheduledStart and ScheduledEnd.
		/// </summary>
		public Welririx.Core.Result OnSchedulePoolWorkOrder()
		{
		    Result res = Result.Success;
		    DateTime dt = new DateTime();
		    String AssetKey = "";
		    String sEmployeeID = "";
		    String strGridID = "";
		    GridState gsPoolSchedules = null;

		    // Employee results come from the employee pool grid, and Fleet, Plant and Vehicle
		    // share the FPV grid, matching the controls swapped in by OnInfoPageNext.
		    if (m_ScheduleType == "Employee")
		    {
		        strGridID = "gEmpPoolSchedules";
		    }
		    else
		    {

		        strGridID = "gFPVPoolSchedules";
		    }
		    gsPoolSchedules = GetControlValueContaining(strGridID) as GridState;
		    string strFromTime = GetControlValueContaining("ebFromTime").ToString();
		    string strToTime = GetControlValueContaining("ebToTime").ToString();
		    string[] strFromParts, strToParts;
		    // Splitting happens before the emptiness check; the parts are not indexed until after
		    // that check has passed.
		    strFromParts = strFromTime.Split(':');
		    strToParts = strToTime.Split(':');
		    if (strFromTime == "" || strToTime == "")
		    {
		        OpenMessageBox("Enter a valid start and end time");
		        return res;
		    }

		    if (gsPoolSchedules != null)
		    {
		        if (gsPoolSchedules.SelectedRows.Count > 0)
		        {
		            // get the resource min and max time
		            DateTime minDateTime = NullDefault.DateTimeDefault;
		            DateTime maxDateTime = NullDefault.DateTimeDefault;

		            switch (m_ScheduleType)
		            {
		                case "Employee":
		                    foreach (GridState.GridRow oRow in gsPoolSchedules.SelectedRows)
		                    {
		                        foreach (GridState.GridCell oCell in oRow.Cells)
		                        {
		                            // The row's date and resource key are read by column ID; a row
		                            // missing either column reuses the value from the previous
		                            // row.
		                            if (oCell.Column.ID == "gcPDate")
		                            {
		                                dt = (DateTime)oCell.Value;
		                            }
		                            else if (oCell.Column.ID == "gcPResourceKey")
		                            {
		                                sEmployeeID = oCell.Value.ToString();
		                            }
		                        }

		                        // Each row's own date is combined with the shared times, so rows
		                        // on different days each book on their own day.
		                        DateTime dt1 = new DateTime(dt.Year, dt.Month, dt.Day, Converter.CastToInt(strFromParts[0]), Converter.CastToInt(strFromParts[1]), 0);
		                        DateTime dt2 = new DateTime(dt.Year, dt.Month, dt.Day, Converter.CastToInt(strToParts[0]), Converter.CastToInt(strToParts[1]), 0);

		                        // An end before the start adds result code 1111 and stops
		                        // processing further rows; below, that code is turned into a
		                        // validation message on ebFromTime. Rows already booked stay
		                        // booked.
		                        if (dt2 < dt1)
		                        {
		                            res += new Result(1111, ResultSeverity.Error, "Error");
		                            break;
		                        }
		                        else
		                        {
		                            IEmployeeSchedule oEmployeeScheduled = (IEmployeeSchedule)NewComponent("Welririx.ResourcesManager.Scheduling.EmployeeSchedule");
		                            if (res.IsSuccess && oEmployeeScheduled != null)
		                            {
		                                oEmployeeScheduled.Employee.EmployeeID = sEmployeeID;
		                                oEmployeeScheduled.WorkOrder.WorkOrderNumber = m_WorkOrderNumber;
		                                oEmployeeScheduled.Source = ScheduleSource.WorkOrder;
		                                oEmployeeScheduled.ScheduledStartDateTime = dt1;
		                                oEmployeeScheduled.ScheduledCompletionDateTime = dt2;
		                                oEmployeeScheduled.WorkDescription = GetControlValueContaining("htmlWorkDesc").ToString();
		                                // For employees the span is widened only once the record
		                                // is filled, and before shift fitting, so the stored span
		                                // reflects the requested times rather than the clipped
		                                // ones.
		                                if (minDateTime == NullDefault.DateTimeDefault || dt1 < minDateTime)
		                                    minDateTime = dt1;
		                                if (maxDateTime == NullDefault.DateTimeDefault || maxDateTime < dt2)
		                                    maxDateTime = dt2;

		                                // Shift fitting follows the same four cases as in
		                                // OnScheduleWorkOrder, applied to the row's date.
		                                if (!m_UseNonWorkHours && oEmployeeScheduled.Employee.Availabilities.Count > 0)
		                                {
		                                    foreach (IAvailability oAv in oEmployeeScheduled.Employee.Availabilities)
		                                    {
		                                        if (oAv.DayOfWeekString == dt1.DayOfWeek.ToString())
		                                        {
		                                            if (oAv.EffectiveDate == NullDefault.DateTimeDefault ||
		                                                oAv.EffectiveDate < dt1.Date)
		                                            {
		                                                if (oAv.ExpireDate == NullDefault.DateTimeDefault ||
		                                                    oAv.ExpireDate > dt1.Date)
		                                                {
		                                                    oEmployeeScheduled.ScheduledStartDateTime = new DateTime(dt.Year, dt.Month, dt.Day, Converter.CastToInt(strFromParts[0]), Converter.CastToInt(strFromParts[1]), 0);
		                                                    oEmployeeScheduled.ScheduledCompletionDateTime = new DateTime(dt.Year, dt.Month, dt.Day, Converter.CastToInt(strToParts[0]), Converter.CastToInt(strToParts[1]), 0);
		                                                    if (oAv.ShiftBeginTime.TimeOfDay <= oEmployeeScheduled.ScheduledStartDateTime.TimeOfDay && oAv.ShiftEndTime.TimeOfDay >= oEmployeeScheduled.ScheduledCompletionDateTime.TimeOfDay)
		                                                    {
		                                                        res += oEmployeeScheduled.AddEmployeeSchedule();
		                                                    }
		                                                    else if (oAv.ShiftBeginTime.TimeOfDay >= oEmployeeScheduled.ScheduledStartDateTime.TimeOfDay && oAv.ShiftEndTime.TimeOfDay <= oEmployeeScheduled.ScheduledCompletionDateTime.TimeOfDay)
		                                                    {
		                                                        oEmployeeScheduled.ScheduledStartDateTime = new DateTime(dt.Year, dt.Month, dt.Day, oAv.ShiftBeginTime.Hour, oAv.ShiftBeginTime.Minute, 0);
		                                                        oEmployeeScheduled.ScheduledCompletionDateTime = new DateTime(dt.Year, dt.Month, dt.Day, oAv.ShiftEndTime.Hour, oAv.ShiftEndTime.Minute, 0);
		                                                        res += oEmployeeScheduled.AddEmployeeSchedule();
		                                                    }
		                                                    else if (oAv.ShiftBeginTime.TimeOfDay <= oEmployeeScheduled.ScheduledCompletionDateTime.TimeOfDay && oEmployeeScheduled.ScheduledStartDateTime.TimeOfDay <= oAv.ShiftEndTime.TimeOfDay && oEmployeeScheduled.ScheduledStartDateTime.TimeOfDay < oAv.ShiftBeginTime.TimeOfDay)
		                                                    {
		                                                        oEmployeeScheduled.ScheduledStartDateTime = new DateTime(dt.Year, dt.Month, dt.Day, oAv.ShiftBeginTime.Hour, oAv.ShiftBeginTime.Minute, 0);
		                                                        res += oEmployeeScheduled.AddEmployeeSchedule();
		                                                    }
		                                                    else if (oAv.ShiftBeginTime.TimeOfDay <= oEmployeeScheduled.ScheduledCompletionDateTime.TimeOfDay && oEmployeeScheduled.ScheduledStartDateTime.TimeOfDay <= oAv.ShiftEndTime.TimeOfDay && oEmployeeScheduled.ScheduledStartDateTime.TimeOfDay > oAv.ShiftBeginTime.TimeOfDay)
		                                                    {
		                                                        oEmployeeScheduled.ScheduledCompletionDateTime = new DateTime(dt.Year, dt.Month, dt.Day, oAv.ShiftEndTime.Hour, oAv.ShiftEndTime.Minute, 0);
		                                                        res += oEmployeeScheduled.AddEmployeeSchedule();
		                                                    }
		                                                    if (!res.IsSuccess)
		                                                    {
		                                                        break;
		                                                    }
		                                                }
		                                            }
		                                        }	// if (oAv.DayOfWeekString..
		                                    }	// foreach ..
		                                }
		                                else
		                                {
		                                    res += oEmployeeScheduled.AddEmployeeSchedule();
		                                }
		                            }
		                        }
		                    }
		                    break;

		                // Fleet, Plant and Vehicle differ only in the schedule class created.
		                case "Fleet":
		                    foreach (GridState.GridRow oRow in gsPoolSchedules.SelectedRows)
		                    {
		                        foreach (GridState.GridCell oCell in oRow.Cells)
		                        {
		                            if (oCell.Column.ID == "gcPDate")
		                            {
		                                dt = (DateTime)oCell.Value;
		                            }
		                            else if (oCell.Column.ID == "gcPResourceKey")
		                            {
		                                AssetKey = oCell.Value.ToString();
		                            }
		                        }

		                        DateTime dt1 = new DateTime(dt.Year, dt.Month, dt.Day, Converter.CastToInt(strFromParts[0]), Converter.CastToInt(strFromParts[1]), 0);
		                        DateTime dt2 = new DateTime(dt.Year, dt.Month, dt.Day, Converter.CastToInt(strToParts[0]), Converter.CastToInt(strToParts[1]), 0);
		                        if (dt2 < dt1)
		                        {
		                            res += new Result(1111, ResultSeverity.Error, "Error");
		                            break;
		                        }
		                        else
		                        {
		                            // For equipment the span is widened before the record is
		                            // created, even if res has already failed.
		                            if (minDateTime == NullDefault.DateTimeDefault || dt1 < minDateTime)
		                                minDateTime = dt1;
		                            if (maxDateTime == NullDefault.DateTimeDefault || maxDateTime < dt2)
		                                maxDateTime = dt2;

		                            IFleetEquipmentSchedule oFleetEquipmentScheduled =
		                                    (IFleetEquipmentSchedule)NewComponent("Welririx.ResourcesManager.Scheduling.FleetEquipmentSchedule");
		                            if (res.IsSuccess && oFleetEquipmentScheduled != null)
		                            {
		                                // The resource key cell holds the asset key as text and is
		                                // converted back to an int.
		                                oFleetEquipmentScheduled.Asset.AssetKey = Converter.CastToInt(AssetKey);
		                                oFleetEquipmentScheduled.WorkOrder.WorkOrderNumber = m_WorkOrderNumber;
		                                oFleetEquipmentScheduled.Source = ScheduleSource.WorkOrder;
		                                oFleetEquipmentScheduled.ScheduledStartDateTime = dt1;
		                                oFleetEquipmentScheduled.ScheduledCompletionDateTime = dt2;
		                                oFleetEquipmentScheduled.WorkDescription = GetControlValueContaining("htmlWorkDesc").ToString();
		                                res += oFleetEquipmentScheduled.AddFleetEquipmentSchedule();
		                            }
		                        }
		                    }
		                    break;

		                case "Plant":
		                    foreach (GridState.GridRow oRow in gsPoolSchedules.SelectedRows)
		                    {
		                        foreach (GridState.GridCell oCell in oRow.Cells)
		                        {
		                            if (oCell.Column.ID == "gcPDate")
		                            {
		                                dt = (DateTime)oCell.Value;
		                            }
		                            else if (oCell.Column.ID == "gcPResourceKey")
		                            {
		                                AssetKey = oCell.Value.ToString();
		                            }
		                        }

		                        DateTime dt1 = new DateTime(dt.Year, dt.Month, dt.Day, Converter.CastToInt(strFromParts[0]), Converter.CastToInt(strFromParts[1]), 0);
		                        DateTime dt2 = new DateTime(dt.Year, dt.Month, dt.Day, Converter.CastToInt(strToParts[0]), Converter.CastToInt(strToParts[1]), 0);
		                        if (dt2 < dt1)
		                        {
		                            res += new Result(1111, ResultSeverity.Error, "Error");
		                            break;
		                        }
		                        else
		                        {
		                            if (minDateTime == NullDefault.DateTimeDefault || dt1 < minDateTime)
		                                minDateTime = dt1;
		                            if (maxDateTime == NullDefault.DateTimeDefault || maxDateTime < dt2)
		                                maxDateTime = dt2;
		                            IPlantEquipmentSchedule oPlantEquipmentScheduled =
		                                    (IPlantEquipmentSchedule)NewComponent("Welririx.ResourcesManager.Scheduling.PlantEquipmentSchedule");
		                            if (res.IsSuccess && oPlantEquipmentScheduled != null)
		                            {
		                                oPlantEquipmentScheduled.Asset.AssetKey = Converter.CastToInt(AssetKey);
		                                oPlantEquipmentScheduled.WorkOrder.WorkOrderNumber = m_WorkOrderNumber;
		                                oPlantEquipmentScheduled.Source = ScheduleSource.WorkOrder;
		                                oPlantEquipmentScheduled.ScheduledStartDateTime = dt1;
		                                oPlantEquipmentScheduled.ScheduledCompletionDateTime = dt2;
		                                oPlantEquipmentScheduled.WorkDescription = GetControlValueContaining("htmlWorkDesc").ToString();
		                                res += oPlantEquipmentScheduled.AddPlantEquipmentSchedule();
		                            }
		                        }

		                    }
		                    break;

		                case "Vehicle":
		                    foreach (GridState.GridRow oRow in gsPoolSchedules.SelectedRows)
		                    {
		                        foreach (GridState.GridCell oCell in oRow.Cells)
		                        {
		                            if (oCell.Column.ID == "gcPDate")
		                            {
		                                dt = (DateTime)oCell.Value;
		                            }
		                            else if (oCell.Column.ID == "gcPResourceKey")
		                            {
		                                AssetKey = oCell.Value.ToString();
		                            }
		                        }

		                        DateTime dt1 = new DateTime(dt.Year, dt.Month, dt.Day, Converter.CastToInt(strFromParts[0]), Converter.CastToInt(strFromParts[1]), 0);
		                        DateTime dt2 = new DateTime(dt.Year, dt.Month, dt.Day, Converter.CastToInt(strToParts[0]), Converter.CastToInt(strToParts[1]), 0);
		                        if (dt2 < dt1)
		                        {
		                            res += new Result(1111, ResultSeverity.Error, "Error");
		                            break;
		                        }
		                        else
		                        {
		                            if (minDateTime == NullDefault.DateTimeDefault || dt1 < minDateTime)
		                                minDateTime = dt1;
		                            if (maxDateTime == NullDefault.DateTimeDefault || maxDateTime < dt2)
		                                maxDateTime = dt2;
		                            IVehicleSchedule oVehicleScheduled = (IVehicleSchedule)NewComponent("Welririx.ResourcesManager.Scheduling.VehicleSchedule");
		                            if (res.IsSuccess && oVehicleScheduled != null)
		                            {
		                                oVehicleScheduled.Asset.AssetKey = Converter.CastToInt(AssetKey);
		                                oVehicleScheduled.WorkOrder.WorkOrderNumber = m_WorkOrderNumber;
		                                oVehicleScheduled.Source = ScheduleSource.WorkOrder;
		                                oVehicleScheduled.ScheduledStartDateTime = dt1;
		                                oVehicleScheduled.ScheduledCompletionDateTime = dt2;
		                                oVehicleScheduled.WorkDescription = GetControlValueContaining("htmlWorkDesc").ToString();
		                                res += oVehicleScheduled.AddVehicleSchedule();
		                            }
		                        }
		                    }
		                    break;
		                default:
		                    break;
		            }

		            // Stores the earliest start when state has none or a later one, and the latest
		            // end when state has none or an earlier one. If the type matched no case,
		            // nothing is booked; with no stored value, the null default dates are saved.
		            if (res.IsSuccess)
		            {
		                object obj;
		                obj = GetStateValue("ScheduledStart");
		                if (obj == null || (obj is DateTime && (DateTime)obj > minDateTime))
		                    SaveStateValue("ScheduledStart", minDateTime);
		                obj = GetStateValue("ScheduledEnd");
		                if (obj == null || (obj is DateTime && (DateTime)obj < maxDateTime))
		                    SaveStateValue("ScheduledEnd", maxDateTime);
                        OpenMessageBox("Resource scheduled successfully");
		            }
		            else
		            {
		                // Only the time-order failure is turned into a field message; any other
		                // failure is returned as is.
		                if (res.Code == 1111)
		                {
		                    string strFromTimeName = GetDecoratedName("ebFromTime");
		                    res = SetValidationMessage(strFromTimeName, GetLocalString("StartTimeBeforeEndTime"));
		                }
		            }
		        }
		        else
		        {
		            // With no rows selected, a message box asks for a selection and nothing is
		            // booked.
		            OpenMessageBox(GetLocalString("SelectItemFromGrid"));
		        }
		    }

		    return res;
		}

		/// <summary>
		/// Rebuilds the viewer from the usage group, discarding add, remove and replace edits. On
		/// the standalone schedule page the final control goes into the viewer container instead of
		/// the info container.
		/// </summary>
		public Welririx.Core.Result OnRefreshSchedule()
		{
			Result res = Result.Success;

			m_EmpList.Clear();
			m_FeqList.Clear();
			m_PeqList.Clear();
			m_VehList.Clear();

			string strCur = "uccScheduleInfo";
			if (Page.ViewPage == "ScheduleWorkOrderSchedPage.aspx")
			{
				strCur = "SchedViewerContainer";
			}
			res += SwapView(strCur, this.PagePath + "/ScheduleUsageGroupFinal.ascx");
			if (res.IsSuccess)
			{
				res += LoadScheduleViewer(true);
			}

			return res;
		}

        /// <summary>
        /// Opens the item behind a clicked block. sBlockKey is the description built in
        /// LoadScheduleViewer, so WorkOrder_1234 opens the work order viewer for 1234. Leave and
        /// Other blocks carry no key, match no branch and open nothing.
        /// </summary>
        public Welririx.Core.Result OnOpenScheduleBlock(string sResourceKey, string sBlockKey)
        {
            Result res = Result.Success;

            string[] sKey = sBlockKey.Split('_');
            if (sKey[0] == ScheduleSource.WorkOrder.ToString())
            {
                object[] args;
                args = new object[] { Converter.CastToInt(sKey[1]) };
                res += CallChildApplet("Welririx.WorkManagement.WorkOrderViewerApplet", 
                    this.BackFromSourceViewer, args);
            }
            else if (sKey[0] == ScheduleSource.ServiceRequest.ToString())
            {
                object[] args;
                args = new object[] { Converter.CastToInt(sKey[1]) };
                res += CallChildApplet("Welririx.CRM.SRInfoViewerChildApplet", 
                    this.BackFromSourceViewer, args);
            }
            else if (sKey[0] == ScheduleSource.GroupProject.ToString())
            {
                object[] args;
                args = new object[] { Converter.CastToInt(sKey[1]) };
                res += CallChildApplet("Welririx.WorkManagement.GroupProjectViewerApplet", 
                    this.BackFromSourceViewer, args);
            }
            else if (sKey[0] == ScheduleSource.InspectionInstance.ToString())
            {

                // Inspection keys carry a third part, the asset type, which picks the applet
                // moniker. The inspection part is passed to that applet as a string, and an empty
                // moniker opens nothing.
                string strAssetInspectionMoniker = Welririx.AssetManagement.BaseClassUtil.GetAssetInspectionAppletMoniker(Converter.CastToInt(sKey[2]),
                    sKey[0]);
                if (strAssetInspectionMoniker != null && strAssetInspectionMoniker.Length > 0)
                {
                    res += OpenApplet(strAssetInspectionMoniker, new object[] { sKey[1] });
                }
            }
            return res;
        }

        /// <summary>
        /// Callback for the child viewers. It does nothing and reports success, so returning from a
        /// viewer leaves the schedule as it was.
        /// </summary>
        public Welririx.Core.Result BackFromSourceViewer(params object[] keys)
        {
            Result res = Result.Success;

            return res;
        }

		/// <summary>
		/// sResourceKey is the viewer row ID, built as a prefix and a key, such as EMP_ plus an
		/// employee ID or FEQ_ plus an asset key. Employee IDs are matched as strings and asset
		/// keys as ints, because ArrayList matching uses Equals and a string never equals a boxed
		/// int. The viewer is then redrawn without rereading the usage group, so the removal stays.
		/// </summary>
		public Welririx.Core.Result OnRemoveResource(string sResourceKey, string sBlockKey)
		{
			Result res = Result.Success;

			string[] sKey = sResourceKey.Split('_');
			if (sKey[0] == "EMP")
			{
				if (m_EmpList.Contains(sKey[1]))
				{
					m_EmpList.Remove(sKey[1]);
				}
			}
			else if (sKey[0] == "FEQ")
			{
				if (m_FeqList.Contains(Converter.CastToInt(sKey[1])))
				{
					m_FeqList.Remove(Converter.CastToInt(sKey[1]));
				}
			}
			else if (sKey[0] == "PEQ")
			{
				if (m_PeqList.Contains(Converter.CastToInt(sKey[1])))
				{
					m_PeqList.Remove(Converter.CastToInt(sKey[1]));
				}
			}
			else if (sKey[0] == "VEH")
			{
				if (m_VehList.Contains(Converter.CastToInt(sKey[1])))
				{
					m_VehList.Remove(Converter.CastToInt(sKey[1]));
				}
			}
			res += LoadScheduleViewer(true, false);
			return res;
		}

		/// <summary>
		/// Clears m_RemoveResource so OnAddNewResource only adds, then opens the add dialog at 650
		/// by 606.
		/// </summary>
		public Welririx.Core.Result OnAddResource(string sResourceKey, string sBlockKey)
		{
			Result res = Result.Success;

			m_RemoveResource = "";
			res = OpenModalWindow(this.PagePath + "/ScheduleWorkOrderAddResource.aspx", 650, 606, GetLocalString("AddResource"));

			return res;
		}

		/// <summary>
		/// Stores the clicked resource's key so OnAddNewResource removes it before adding the
		/// chosen one.
		/// </summary>
		public Welririx.Core.Result OnReplaceResource(string sResourceKey, string sBlockKey)
		{
			Result res = Result.Success;

			m_RemoveResource = sResourceKey;
			res = OpenModalWindow(this.PagePath + "/ScheduleWorkOrderAddResource.aspx", 650, 606, GetLocalString("AddResource"));

			return res;
		}

		/// <summary>
		/// Works like OnTypeChanged but for the add dialog. There is no Group type, and the job
		/// class box is shown only for Employee, the only type whose pool search filters by job
		/// class.
		/// </summary>
		public Welririx.Core.Result OnResTypeChanged()
		{
			Result res = Result.Success;

			SetControlValue("ebID", "");
			SetControlValue("ebTypeCode", "");
			SetControlValue("ebJobClass", "");

			string strType = GetControlValue("ddbType").ToString();
			if (strType == "Employee")
			{
				res += Page.AddCommand(new CmdSetControlAttribute("ebID", "searchProdFam", "ResourcesManager.Scheduling"));
				res += Page.AddCommand(new CmdSetControlAttribute("ebID", "searchTable", "PoolEmployeeType"));
				res += Page.AddCommand(new CmdSetControlAttribute("ebID", "bind", "PoolEmployeeType.PoolID"));

				res += Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchProdFam", "ResourcesManager.Scheduling"));
				res += Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchTable", "PoolTypeCode"));

				res += Page.AddCommand(new CmdSetControlAttribute("ebJobClass", "Visible", true));
			}
			else if (strType == "Fleet")
			{
				res += Page.AddCommand(new CmdSetControlAttribute("ebID", "searchProdFam", "ResourcesManager.Scheduling"));
				res += Page.AddCommand(new CmdSetControlAttribute("ebID", "searchTable", "PoolFleetEquipmentType"));
				res += Page.AddCommand(new CmdSetControlAttribute("ebID", "bind", "PoolFleetEquipmentType.PoolID"));

				res += Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchProdFam", "ResourcesManager.Scheduling"));
				res += Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchTable", "PoolTypeCode"));

				res += Page.AddCommand(new CmdSetControlAttribute("ebJobClass", "Visible", false));
			}
			else if (strType == "Plant")
			{
				res += Page.AddCommand(new CmdSetControlAttribute("ebID", "searchProdFam", "ResourcesManager.Scheduling"));
				res += Page.AddCommand(new CmdSetControlAttribute("ebID", "searchTable", "PoolPlantEquipmentType"));
				res += Page.AddCommand(new CmdSetControlAttribute("ebID", "bind", "PoolPlantEquipmentType.PoolID"));

				res += Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchProdFam", "ResourcesManager.Scheduling"));
				res += Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchTable", "PoolTypeCode"));

				res += Page.AddCommand(new CmdSetControlAttribute("ebJobClass", "Visible", false));
			}
			else if (strType == "Vehicle")
			{
				res += Page.AddCommand(new CmdSetControlAttribute("ebID", "searchProdFam", "ResourcesManager.Scheduling"));
				res += Page.AddCommand(new CmdSetControlAttribute("ebID", "searchTable", "PoolVehicleType"));
				res += Page.AddCommand(new CmdSetControlAttribute("ebID", "bind", "PoolVehicleType.PoolID"));

				res += Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchProdFam", "ResourcesManager.Scheduling"));
				res += Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchTable", "PoolTypeCode"));

				res += Page.AddCommand(new CmdSetControlAttribute("ebJobClass", "Visible", false));
			}

			return res;
		}

		/// <summary>
		/// Validates the add dialog and moves to its results table. The pool key defaults to 1,
		/// meaning no single pool, and the job class to empty, meaning no filter; a valid pool ID
		/// or job class replaces them. Any invalid lookup keeps the dialog on this page.
		/// </summary>
		public Welririx.Core.Result OnResInfoPageNext()
		{
			Result res = Result.Success;
			bool bOperate = true;

			if (ValidatePageControls())
			{
				if (bOperate)
				{
					m_Add_ScheduleType = GetControlValue("ddbType").ToString();
					m_Add_ScheduleKey = 1;
					m_Add_JobClass = "";
					switch (m_Add_ScheduleType)
					{
						case "Employee":
						{
							m_Add_TypeCode = GetControlValue("ebTypeCode").ToString();
							if (m_Add_TypeCode != null && m_Add_TypeCode.Trim().Length > 0)
							{
								IPoolTypeCode oPoolTypeCode = (IPoolTypeCode)NewComponent("Welririx.ResourcesManager.Scheduling.PoolTypeCode");
								oPoolTypeCode.Code = m_Add_TypeCode;
								res = oPoolTypeCode.Load();
								if (res.IsNoDataFound)
								{
									SetValidationMessage("ebTypeCode", GetLocalString("InvalidTypeCode"));
									bOperate = false;
								}
							}

							string strPool = GetControlValue("ebID").ToString();
							if (strPool != null && strPool.Trim().Length > 0)
							{
								IPoolEmployeeType oPoolType = (IPoolEmployeeType)NewComponent("Welririx.ResourcesManager.Scheduling.PoolEmployeeType");
								if (oPoolType != null)
								{
									oPoolType.PoolID = strPool;
									res = oPoolType.LoadByID();
									if (res.IsSuccess && !res.IsNoDataFound)
									{
										m_Add_ScheduleKey = oPoolType.PoolTypeKey;
									}
									else
									{
										SetValidationMessage("ebID", GetLocalString("InvalidPoolID"));
										bOperate = false;
									}
								}
							}

							// Job class applies to Employee only; the stored code is later
							// compared with each pool employee's job classifications.
							string strJobClass = GetControlValue("ebJobClass").ToString();
							if (strJobClass != null && strJobClass.Trim().Length > 0)
							{
								IJobClass oJobClass = (IJobClass)NewComponent("Welririx.Resources.JobClass");
								if (oJobClass != null)
								{
									oJobClass.Code = strJobClass;
									res = oJobClass.Load();
									if (res.IsSuccess && !res.IsNoDataFound)
									{
										m_Add_JobClass = oJobClass.Code;
									}
									else
									{
										SetValidationMessage("ebJobClass", GetLocalString("InvalidJobClass"));
										bOperate = false;
									}
								}
							}
							break;
						}

						case "Fleet":
						{
							m_Add_TypeCode = GetControlValue("ebTypeCode").ToString();
							if (m_Add_TypeCode != null && m_Add_TypeCode.Trim().Length > 0)
							{
								IPoolTypeCode oPoolTypeCode = (IPoolTypeCode)NewComponent("Welririx.ResourcesManager.Scheduling.PoolTypeCode");
								oPoolTypeCode.Code = m_Add_TypeCode;
								res = oPoolTypeCode.Load();
								if (res.IsNoDataFound)
								{
									SetValidationMessage("ebTypeCode", GetLocalString("InvalidTypeCode"));
									bOperate = false;
								}
							}
							string strFEquipPool = GetControlValue("ebID").ToString();
							if (strFEquipPool != null && strFEquipPool.Trim().Length > 0)
							{
								IPoolFleetEquipmentType oPoolType = (IPoolFleetEquipmentType)NewComponent("Welririx.ResourcesManager.Scheduling.PoolFleetEquipmentType");
								if (oPoolType != null)
								{
									oPoolType.PoolID = strFEquipPool;
									res = oPoolType.LoadByID();
									if (res.IsSuccess && !res.IsNoDataFound)
									{
										m_Add_ScheduleKey = oPoolType.PoolTypeKey;
									}
									else
									{
										SetValidationMessage("ebID", GetLocalString("InvalidPoolID"));
										bOperate = false;
									}
								}
							}
							break;
						}

						case "Plant":
						{
							m_Add_TypeCode = GetControlValue("ebTypeCode").ToString();
							if (m_Add_TypeCode != null && m_Add_TypeCode.Trim().Length > 0)
							{
								IPoolTypeCode oPoolTypeCode = (IPoolTypeCode)NewComponent("Welririx.ResourcesManager.Scheduling.PoolTypeCode");
								oPoolTypeCode.Code = m_Add_TypeCode;
								res = oPoolTypeCode.Load();
								if (res.IsNoDataFound)
								{
									SetValidationMessage("ebTypeCode", GetLocalString("InvalidTypeCode"));
									bOperate = false;
								}
							}
							string strPEquipPool = GetControlValue("ebID").ToString();
							if (strPEquipPool != null && strPEquipPool.Trim().Length > 0)
							{
								IPoolPlantEquipmentType oPoolType = (IPoolPlantEquipmentType)NewComponent("Welririx.ResourcesManager.Scheduling.PoolPlantEquipmentType");
								if (oPoolType != null)
								{
									oPoolType.PoolID = strPEquipPool;
									res = oPoolType.LoadByID();
									if (res.IsSuccess && !res.IsNoDataFound)
									{
										m_Add_ScheduleKey = oPoolType.PoolTypeKey;
									}
									else
									{
										SetValidationMessage("ebID", GetLocalString("InvalidPoolID"));
										bOperate = false;
									}
								}
							}
							break;
						}

						case "Vehicle":
						{
							 m_Add_TypeCode = GetControlValue("ebTypeCode").ToString();
							if ( m_Add_TypeCode != null &&  m_Add_TypeCode.Trim().Length > 0)
							{
								IPoolTypeCode oPoolTypeCode = (IPoolTypeCode)NewComponent("Welririx.ResourcesManager.Scheduling.PoolTypeCode");
								oPoolTypeCode.Code = m_Add_TypeCode;
								res = oPoolTypeCode.Load();
								if (res.IsNoDataFound)
								{
									SetValidationMessage("ebTypeCode", GetLocalString("InvalidTypeCode"));
									bOperate = false;
								}
							}
							string strVehiclePool = GetControlValue("ebID").ToString();
							if (strVehiclePool != null && strVehiclePool.Trim().Length > 0)
							{
								IPoolVehicleType oPoolType = (IPoolVehicleType)NewComponent("Welririx.ResourcesManager.Scheduling.PoolVehicleType");
								if (oPoolType != null)
								{
									oPoolType.PoolID = strVehiclePool;
									res = oPoolType.LoadByID();
									if (res.IsSuccess && !res.IsNoDataFound)
									{
										m_Add_ScheduleKey = oPoolType.PoolTypeKey;
									}
									else
									{
										SetValidationMessage("ebID", GetLocalString("InvalidPoolID"));
										bOperate = false;
									}
								}
							}
							break;
						}

						default:
							bOperate = false;
							break;
					}
				}

				if (bOperate)
				{
					// The results page reads the m_Add_ fields from state to choose and fill its
					// grid.
					res += SetViewPage(this.PagePath + "/ScheduleWorkOrderAddResourceTable.aspx");
				}
			}

			return res;
		}

		/// <summary>
		/// Goes back to the add dialog's first page; the m_Add_ fields keep their values.
		/// </summary>
		public Welririx.Core.Result OnResTablePrev()
		{
			Result res = Result.Success;
			res = SetViewPage(this.PagePath + "/ScheduleWorkOrderAddResource.aspx");
			return res;
		}

		/// <summary>
		/// Takes the resource key from the first selected pool row, removes the resource being
		/// replaced if there is one, and adds the new one to the list for the add-dialog type
		/// unless it is already there. Removal happens before the key check, so an empty key still
		/// drops the replaced resource but leaves the dialog open.
		/// </summary>
		public Welririx.Core.Result OnAddNewResource()
		{
			Result res = Result.Success;
			String sKey = "";

			GridState gsPoolSchedules = GetControlValue("gPoolSchedules") as GridState;
			if (gsPoolSchedules != null)
			{
				if (gsPoolSchedules.SelectedKey != null)
				{
					foreach (GridState.GridCell oCell in gsPoolSchedules.SelectedRows[0].Cells)
					{
						if (oCell.Column.ID == "gcPResourceKey")
						{
							sKey = oCell.Value.ToString();
							break;
						}
					}
					if (m_RemoveResource.Length > 0)
					{
						string[] sTmp = m_RemoveResource.Split('_');
						if (sTmp[0] == "EMP")
						{
							if (m_EmpList.Contains(sTmp[1]))
							{
								m_EmpList.Remove(sTmp[1]);
							}
						}
						else if (sTmp[0] == "FEQ")
						{
							if (m_FeqList.Contains(Converter.CastToInt(sTmp[1])))
							{
								m_FeqList.Remove(Converter.CastToInt(sTmp[1]));
							}
						}
						else if (sTmp[0] == "PEQ")
						{
							if (m_PeqList.Contains(Converter.CastToInt(sTmp[1])))
							{
								m_PeqList.Remove(Converter.CastToInt(sTmp[1]));
							}
						}
						else if (sTmp[0] == "VEH")
						{
							if (m_VehList.Contains(Converter.CastToInt(sTmp[1])))
							{
								m_VehList.Remove(Converter.CastToInt(sTmp[1]));
							}
						}
					}
					// Fleet, plant and vehicle keys are converted to int before Contains and Add
					// so they match the ints already stored.
					if (sKey != null && sKey.Trim().Length > 0)
					{
						if (m_Add_ScheduleType == "Employee")
						{
							if (!m_EmpList.Contains(sKey))
							{
								m_EmpList.Add(sKey);
							}
						}
						else if (m_Add_ScheduleType == "Fleet")
						{
							if (!m_FeqList.Contains(Converter.CastToInt(sKey)))
							{
								m_FeqList.Add(Converter.CastToInt(sKey));
							}
						}
						else if (m_Add_ScheduleType == "Plant")
						{
							if (!m_PeqList.Contains(Converter.CastToInt(sKey)))
							{
								m_PeqList.Add(Converter.CastToInt(sKey));
							}
						}
						else if (m_Add_ScheduleType == "Vehicle")
						{
							if (!m_VehList.Contains(Converter.CastToInt(sKey)))
							{
								m_VehList.Add(Converter.CastToInt(sKey));
							}
						}
						// Closing names OnRefreshFromAddRes, which redraws the viewer and keeps
						// these edits.
						res += CloseModalView("OnRefreshFromAddRes");
					}


				}
				else
				{
					SetValidationMessage("gPoolSchedules", GetLocalString("SelectItemFromGrid"));
				}
			}

			return res;
		}

		public Welririx.Core.Result OnRefreshFromAddRes()
		{
			// Passes false for the usage group refresh so the lists edited by OnAddNewResource are
			// drawn as they are; menu commands are kept.
			return LoadScheduleViewer(true, false);
		}
		#endregion //Public Methods

		#region Private Methods

		/// <summary>
		/// To pass the ResourceID
		/// </summary>
		private string GetLocalString(string ResourceId)
		{
			// Starts from the resource ID itself and lets LoadLocalString replace it, by
			// reference, with the local text for that ID.
			string LocalString = ResourceId;
			this.LoadLocalString(ref LocalString, LocalString);
			return LocalString;
		}

		/// <summary>
		/// Fills the add dialog's pool grid with free employee time on the availability day. A key
		/// above 1 means a pool ID was entered, so only that pool is read; it is skipped if a type
		/// code was also given and differs. Key 1 reads all pools, narrowed by type code when one
		/// is set. Exceptions are shown in an error box and res is returned as it stood.
		/// </summary>
		public Result LoadResourceTableForResEmployee()
		{
			Result res = Result.Success;
			try
			{
				// Create temporary data table with all the necessary columns
				DataTable dataTable = new DataTable();

				if (m_Add_ScheduleKey > 1)
				{
					IPoolEmployeeType oPool = (IPoolEmployeeType)this.NewComponent("Welririx.ResourcesManager.Scheduling.PoolEmployeeType");
					if (oPool != null)
					{
						oPool.PoolTypeKey = m_Add_ScheduleKey;
						res = oPool.LoadByKey();
						if (res.IsSuccess && !res.IsNoDataFound && (m_Add_TypeCode.Length == 0 ||
							oPool.PoolType.Code == m_Add_TypeCode))
						{
							res += GetTimeForEmployeeResPool(oPool, dataTable, m_Avail_Date);
						}
					}
				}
				else
				{
					// Get all schedule employee type
					IPoolEmployeeTypeCollection oPools = (IPoolEmployeeTypeCollection)this.NewComponent("Welririx.ResourcesManager.Scheduling.PoolEmployeeTypeCollection");
					if (oPools != null)
					{
						if (m_Add_TypeCode.Length > 0)
						{
							oPools.PoolType = m_Add_TypeCode;
						}
						res += oPools.Load();
						if (res.IsSuccess && !res.IsNoDataFound)
						{
							foreach (IPoolEmployeeType oPool in oPools)
							{
								res += GetTimeForEmployeeResPool(oPool, dataTable, m_Avail_Date);
							}
						}
					}
				}


				Grid oGrid = this.FindControl("gPoolSchedules") as Grid;
				if (oGrid != null)
				{
					// AddData receives the table even when nothing was found; if
					// AddTimeToPoolResDataTable was never called, the table has no columns either.
					oGrid.AddData(dataTable, false);
				}
			}
			catch (Exception exp)
			{
				this.OpenErrorBox(exp);
			}

			return res;
		}

		/// <summary>
		/// Same selection rules as the employee version, over fleet equipment pools.
		/// </summary>
		public Result LoadResourceTableForResFleet()
		{
			Result res = Result.Success;
			try
			{
				// Create temporary data table with all the necessary columns
				DataTable dataTable = new DataTable();

				if (m_Add_ScheduleKey > 1)
				{
					IPoolFleetEquipmentType oPool = (IPoolFleetEquipmentType)this.NewComponent("Welririx.ResourcesManager.Scheduling.PoolFleetEquipmentType");
					if (oPool != null)
					{
						oPool.PoolTypeKey = m_Add_ScheduleKey;
						res = oPool.LoadByKey();
						if (res.IsSuccess && !res.IsNoDataFound && (m_Add_TypeCode.Length == 0 ||
							oPool.PoolType.Code == m_Add_TypeCode))
						{
							res += GetTimeForFleetResPool(oPool, dataTable, m_Avail_Date);
						}
					}
				}
				else
				{
					IPoolFleetEquipmentTypeCollection oPools = (IPoolFleetEquipmentTypeCollection)
						this.NewComponent("Welririx.ResourcesManager.Scheduling.PoolFleetEquipmentTypeCollection");
					if (oPools != null)
					{
						if (m_Add_TypeCode.Length > 0)
						{
							oPools.PoolType = m_Add_TypeCode;
						}
						res += oPools.Load();
						if (res.IsSuccess && !res.IsNoDataFound)
						{
							foreach (IPoolFleetEquipmentType oPool in oPools)
							{
								res += GetTimeForFleetResPool(oPool, dataTable, m_Avail_Date);
							}
						}
					}
				}


				Grid oGrid = this.FindControl("gPoolSchedules") as Grid;
				if (oGrid != null)
				{
					oGrid.AddData(dataTable, false);
				}
			}
			catch (Exception exp)
			{
				this.OpenErrorBox(exp);
			}

			return res;
		}

		/// <summary>
		/// Same selection rules, over plant equipment pools.
		/// </summary>
		public Result LoadResourceTableForResPlant()
		{
			Result res = Result.Success;
			try
			{
				DataTable dataTable = new DataTable();

				if (m_Add_ScheduleKey > 1)
				{
					IPoolPlantEquipmentType oPool = (IPoolPlantEquipmentType)this.NewComponent("Welririx.ResourcesManager.Scheduling.PoolPlantEquipmentType");
					if (oPool != null)
					{
						oPool.PoolTypeKey = m_Add_ScheduleKey;
						res = oPool.LoadByKey();
						if (res.IsSuccess && !res.IsNoDataFound && (m_Add_TypeCode.Length == 0 ||
							oPool.PoolType.Code == m_Add_TypeCode))
						{
							res += GetTimeForPlantResPool(oPool, dataTable, m_Avail_Date);
						}
					}
				}
				else
				{
					IPoolPlantEquipmentTypeCollection oPools = (IPoolPlantEquipmentTypeCollection)
						this.NewComponent("Welririx.ResourcesManager.Scheduling.PoolPlantEquipmentTypeCollection");
					if (oPools != null)
					{
						if (m_Add_TypeCode.Length > 0)
						{
							oPools.PoolType = m_Add_TypeCode;
						}
						res += oPools.Load();
						if (res.IsSuccess && !res.IsNoDataFound)
						{
							foreach (IPoolPlantEquipmentType oPool in oPools)
							{
								res += GetTimeForPlantResPool(oPool, dataTable, m_Avail_Date);
							}
						}
					}
				}


				Grid oGrid = this.FindControl("gPoolSchedules") as Grid;
				if (oGrid != null)
				{
					oGrid.AddData(dataTable, false);
				}
			}
			catch (Exception exp)
			{
				this.OpenErrorBox(exp);
			}

			return res;
		}

		/// <summary>
		/// Same selection rules, over vehicle pools.
		/// </summary>
		public Result LoadResourceTableForResVehicle()
		{
			Result res = Result.Success;
			try
			{
				DataTable dataTable = new DataTable();

				if (m_Add_ScheduleKey > 1)
				{
					IPoolVehicleType oPool = (IPoolVehicleType)this.NewComponent("Welririx.ResourcesManager.Scheduling.PoolVehicleType");
					if (oPool != null)
					{
						oPool.PoolTypeKey = m_Add_ScheduleKey;
						res = oPool.LoadByKey();
						if (res.IsSuccess && !res.IsNoDataFound && (m_Add_TypeCode.Length == 0 ||
							oPool.PoolType.Code == m_Add_TypeCode))
						{
							res += GetTimeForVehicleResPool(oPool, dataTable, m_Avail_Date);
						}
					}
				}
				else
				{
					IPoolVehicleTypeCollection oPools = (IPoolVehicleTypeCollection)this.NewComponent("Welririx.ResourcesManager.Scheduling.PoolVehicleTypeCollection");
					if (oPools != null)
					{
						if (m_Add_TypeCode.Length > 0)
						{
							oPools.PoolType = m_Add_TypeCode;
						}
						res += oPools.Load();
						if (res.IsSuccess && !res.IsNoDataFound)
						{
							foreach (IPoolVehicleType oPool in oPools)
							{
								res += GetTimeForVehicleResPool(oPool, dataTable, m_Avail_Date);
							}
						}
					}
				}


				Grid oGrid = this.FindControl("gPoolSchedules") as Grid;
				if (oGrid != null)
				{
					oGrid.AddData(dataTable, false);
				}
			}
			catch (Exception exp)
			{
				this.OpenErrorBox(exp);
			}

			return res;
		}

		/// <summary>
		/// Collects free blocks for each pool employee within the stored time period on CheckDate.
		/// When a job class is set, an employee is kept only if one of its classifications has that
		/// code. One Hashtable is passed by reference to every availability call. res is reassigned
		/// per employee, so the returned result reflects the last employee checked.
		/// </summary>
		private Result GetTimeForEmployeeResPool(IPoolEmployeeType oPool, DataTable dataTable, DateTime CheckDate)
		{
			Result res = Result.Success;
			Hashtable htTimeCollection;
			bool bAdd = false;

			htTimeCollection = new Hashtable();
			// The period is split on '-' into from and to strings, so 08:00-17:00 gives 08:00 and
			// 17:00.
			string[] strTemp = m_Avail_TimePeriod.Split(new char[] { '-' });
			foreach (IPoolEmployee oPoolEmp in oPool.PoolEmployees)
			{
				bAdd = true;

				//Make sure the qualification match
				if (m_Add_JobClass != null && m_Add_JobClass.Length > 0)
				{
					bAdd = false;
					foreach (Welririx.Resources.IJobClassification oJC in oPoolEmp.Employee.JobClassifications)
					{
						if (oJC.JobClassification.Code == m_Add_JobClass)
						{
							bAdd = true;
						}
					}
				}
				if (bAdd)
				{
					// The last flag asks for working hours only, unless non-work hours were
					// allowed on the info page.
					res = oPoolEmp.GetResourceAvailability(CheckDate, strTemp[0], strTemp[1],
						!m_UseNonWorkHours, ref htTimeCollection);
					if (res.IsSuccess && htTimeCollection.Count > 0)
					{
						// Employees use their ID for both the shown resource and the key column.
						res += this.AddTimeToPoolResDataTable(dataTable, oPoolEmp.Employee.EmployeeID,
							oPoolEmp.Employee.EmployeeID, oPoolEmp.OrderOfAssignment, htTimeCollection, CheckDate);
					}
				}
			}
			return res;
		}

		/// <summary>
		/// Equipment has no job class filter and no work-hours flag. The asset ID is shown, and the
		/// asset key is stored as text in the key column, which OnAddNewResource converts back to
		/// int.
		/// </summary>
		private Result GetTimeForFleetResPool(IPoolFleetEquipmentType oPool, DataTable dataTable, DateTime CheckDate)
		{
			Result res = Result.Success;
			Hashtable htTimeCollection;

			htTimeCollection = new Hashtable();
			string[] strTemp = m_Avail_TimePeriod.Split(new char[] { '-' });
			foreach (IPoolFleetEquipment oPoolFeq in oPool.PoolFleetEquipments)
			{
				res = oPoolFeq.GetResourceAvailability(CheckDate, strTemp[0], strTemp[1], ref htTimeCollection);
				if (res.IsSuccess && htTimeCollection.Count > 0)
				{
					res += this.AddTimeToPoolResDataTable(dataTable, oPoolFeq.Asset.ID, oPoolFeq.Asset.AssetKey.ToString(),
						oPoolFeq.OrderOfAssignment, htTimeCollection, CheckDate);
				}
			}
			return res;
		}

		/// <summary>
		/// Plant version of the same collection, over the pool's plant equipment.
		/// </summary>
		private Result GetTimeForPlantResPool(IPoolPlantEquipmentType oPool, DataTable dataTable, DateTime CheckDate)
		{
			Result res = Result.Success;
			Hashtable htTimeCollection;
			htTimeCollection = new Hashtable();
			string[] strTemp = m_Avail_TimePeriod.Split(new char[] { '-' });
			foreach (IPoolPlantEquipment oPoolPeq in oPool.PoolPlantEquipments)
			{
				res = oPoolPeq.GetResourceAvailability(CheckDate, strTemp[0], strTemp[1],
					ref htTimeCollection);
				if (res.IsSuccess && htTimeCollection.Count > 0)
				{
					res += this.AddTimeToPoolResDataTable(dataTable, oPoolPeq.Asset.ID, oPoolPeq.Asset.AssetKey.ToString(),
						oPoolPeq.OrderOfAssignment, htTimeCollection, CheckDate);
				}
			}
			return res;
		}

		/// <summary>
		/// Vehicle version of the same collection, over the pool's vehicles.
		/// </summary>
		private Result GetTimeForVehicleResPool(IPoolVehicleType oPool, DataTable dataTable, DateTime CheckDate)
		{
			Result res = Result.Success;
			Hashtable htTimeCollection;
			htTimeCollection = new Hashtable();
			string[] strTemp = m_Avail_TimePeriod.Split(new char[] { '-' });
			foreach (IPoolVehicle oPoolVeh in oPool.PoolVehicles)
			{
				res = oPoolVeh.GetResourceAvailability(CheckDate, strTemp[0], strTemp[1], ref htTimeCollection);
				if (res.IsSuccess && htTimeCollection.Count > 0)
				{
					res += this.AddTimeToPoolResDataTable(dataTable, oPoolVeh.Asset.ID, oPoolVeh.Asset.AssetKey.ToString(),
						oPoolVeh.OrderOfAssignment, htTimeCollection, CheckDate);
				}
			}
			return res;
		}

		/// <summary>
		/// Turns a table of time blocks, each keyed by its start with its end as the value, into
		/// grid rows. Columns are created on the first call only, so later calls append rows of the
		/// same shape. Only blocks at least m_Duration long are added: with a duration of 1:30, a
		/// block from 08:05 to 10:00 lasts 1:55 and is added, shown as 08:05:00 - 10:00:00.
		/// </summary>
		private Result AddTimeToPoolResDataTable(DataTable dataTable, String ResourceID,
			String ResourceKey, int Order, Hashtable htTimeBlock, DateTime CheckDate)
		{
			Result res = Result.Success;

			DateTime dtCheckDay = new DateTime(CheckDate.Year, CheckDate.Month, CheckDate.Day);
			if (dataTable.Columns.Count <= 0)
			{
				dataTable.Columns.Add("gcPDate", typeof(System.DateTime));
				dataTable.Columns.Add("gcPTimeRange", typeof(string));
				dataTable.Columns.Add("gcPResource", typeof(string));
				dataTable.Columns.Add("gcPResourceKey", typeof(string));
				dataTable.Columns.Add("gcPKey", typeof(int));
				dataTable.Columns.Add("gcPSort", typeof(string));
			}
			IDictionaryEnumerator ie = htTimeBlock.GetEnumerator();
			while (ie.MoveNext())
			{
				// Length uses time of day only, so start and end are treated as the same day.
				TimeSpan tsTemp = ((DateTime)ie.Value).TimeOfDay - ((DateTime)ie.Key).TimeOfDay;
				// gcPKey takes the next value of m_GridCount, which persists in state, so keys
				// keep rising across reloads. gcPSort joins the year, two-digit month, day, hour
				// and minute of the start with the pool order, so rows sort by day, then start
				// time, then order. A block at 08:05 with order 2 ends its sort text in 08052.
				if (tsTemp >= m_Duration)
				{
					// gcPDate, gcPTimeRange, gcPResource, gcPResourceKey,
					//		gcPKey, gcPSort
					dataTable.Rows.Add(new Object[] { dtCheckDay, ((DateTime)ie.Key).TimeOfDay.ToString() +
							" - " + ((DateTime)ie.Value).TimeOfDay.ToString(),
							ResourceID, ResourceKey, m_GridCount = m_GridCount + 1,
							dtCheckDay.Year.ToString() +  dtCheckDay.Month.ToString().PadLeft(2, '0') +
							dtCheckDay.Day.ToString().PadLeft(2, '0') + ((DateTime)ie.Key).Hour.ToString().PadLeft(2, '0') +
							((DateTime)ie.Key).Minute.ToString().PadLeft(2, '0') + Order.ToString() }
					);
				}
			}
			return res;
		}

		/// <summary>
		/// The default overload rebuilds the resource lists from the usage group before drawing.
		/// </summary>
		private Result LoadScheduleViewer(bool bAddMenuCommands)
		{
			return LoadScheduleViewer(bAddMenuCommands, true);
		}

		/// <summary>
		/// Swaps a fresh viewer control into its container. It then draws one row per listed
		/// resource, with that resource's booked blocks inside the window set by the stored period
		/// on m_Avail_Date; a period of 08:00-17:00 sets the viewer from 08:00 to 17:00 on that
		/// day. res is reassigned by each load, so the returned result reflects the last lookup.
		/// </summary>
		private Result LoadScheduleViewer(bool bAddMenuCommands, bool refreshUsageGroup)
		{
			Result res = Result.Success;
			Welririx.Core.Data.DBOperativeCollection collMatchAny;
			Welririx.Core.Data.DBOperativeCollection collMatchAll;

			res = SwapView("SchedViewerContainer", this.PagePath + "/ScheduleViewer.ascx");
			ScheduleViewer sv = this.FindControl("SchedViewer") as ScheduleViewer;
			if (sv != null)
			{
				Hashtable htBlockTime;
				string sDesc = "";
				string sBlockId = "";
				string[] strTime = m_Avail_TimePeriod.Split(new char[] { '-' });
				string[] strLow = strTime[0].Split(new char[] { ':' });
				string[] strHigh = strTime[1].Split(new char[] { ':' });
				DateTime dtLow = new DateTime(m_Avail_Date.Year, m_Avail_Date.Month, m_Avail_Date.Day,
					Converter.CastToInt(strLow[0]), Converter.CastToInt(strLow[1]), 0);
				DateTime dtHigh = new DateTime(m_Avail_Date.Year, m_Avail_Date.Month, m_Avail_Date.Day,
					Converter.CastToInt(strHigh[0]), Converter.CastToInt(strHigh[1]), 0);
				sv.BeginTime = dtLow;
				sv.EndTime = dtHigh;

				// When refreshUsageGroup is true, the four resource lists are rebuilt from the
				// usage group and any add, remove or replace changes are discarded. Callers after
				// those edits pass false.
				if (refreshUsageGroup)
					res += RefreshUsageGroup();
				if (res.IsSuccess)
				{
					// Employees not found by ID are left out of the viewer without a message.
					foreach (string strE in m_EmpList)
					{
						IEmployee oEmployee = (IEmployee)NewComponent("Welririx.Resources.Employee");
						oEmployee.EmployeeID = strE;
						res = oEmployee.LoadByKey();
						if (res.IsSuccess && !res.IsNoDataFound)
						{
							// Row IDs use the EMP_, FEQ_, PEQ_ and VEH_ prefixes, which
							// OnRemoveResource and OnAddNewResource split on '_' to find the list
							// entry.
							sv.AddResource("EMP_" + oEmployee.EmployeeID, oEmployee.EmployeeID, FeatureRowType.Employee, 0);
							IEmployeeScheduleCollection oEmployeeScheduleList = (IEmployeeScheduleCollection)
								NewComponent("Welririx.ResourcesManager.Scheduling.EmployeeScheduleCollection");
							if (oEmployeeScheduleList != null)
							{
                                // A new pair of filter collections is made for each resource, so
                                // criteria from the previous resource are not carried over. The
                                // overlap test includes blocks that only touch the window, such as
                                // one ending at exactly 08:00 when the window starts at 08:00.
                                collMatchAny = new DBOperativeCollection();
                                collMatchAll = new DBOperativeCollection();
								// Filter is resource equal to X AND a nested group on time
								// overlap with [dtLow, dtHigh].
								collMatchAny.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling",
									"EmployeeSchedule.Employee", ComparisonOperator.Equal, oEmployee.EmployeeID));
								collMatchAll.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling",
									"EmployeeSchedule.ScheduledCompletionDateTime", ComparisonOperator.GreaterThanEqual, dtLow));
								collMatchAll.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling",
									"EmployeeSchedule.ScheduledStartDateTime", ComparisonOperator.LessThanEqual, dtHigh));
								collMatchAny.Add(new IDOpNestCollection(collMatchAll));
								res = oEmployeeScheduleList.Load(null, collMatchAny);
								foreach (IEmployeeSchedule oSchedule in oEmployeeScheduleList)
								{
									// sDesc is the block key that OnOpenScheduleBlock splits on
									// '_', such as WorkOrder_1234, and sBlockId is the label drawn
									// on the block. Both are declared outside the loop, so a
									// source with no case here keeps the previous block's text.
									switch (oSchedule.Source)
									{
										case ScheduleSource.GroupProject:
											sDesc = ScheduleSource.GroupProject.ToString() + "_" + oSchedule.GroupProject.GroupProjectKey.ToString();
											sBlockId = GetLocalString("GroupProjectAbbrev") + oSchedule.GroupProject.GroupProjectKey.ToString();
											break;

										case ScheduleSource.Leave:
											sDesc = ScheduleSource.Leave.ToString();
											sBlockId = GetLocalString("EmployeeLeave");
											break;

										case ScheduleSource.Other:
											sDesc = ScheduleSource.Other.ToString();
											sBlockId = GetLocalString("Other");
											break;

										case ScheduleSource.ServiceRequest:
											sDesc = ScheduleSource.ServiceRequest.ToString() + "_" + oSchedule.ServiceRequestNumber.ServiceRequestNumber;
											sBlockId = GetLocalString("ServiceRequestAbbrev") + oSchedule.ServiceRequestNumber.ServiceRequestNumber;
											break;

										case ScheduleSource.WorkOrder:
											sDesc = ScheduleSource.WorkOrder.ToString() + "_" + oSchedule.WorkOrder.WorkOrderNumber;
											sBlockId = GetLocalString("WorkOrderAbbrev") + oSchedule.WorkOrder.WorkOrderNumber;
											break;

										case ScheduleSource.InspectionInstance:
											sDesc = ScheduleSource.InspectionInstance.ToString() + "_" + oSchedule.Inspection
												+ "_" + oSchedule.AssetType.AssetType;
											sBlockId = GetLocalString("InspectionAbbrev") + oSchedule.Inspection;
											break;
									}
									sv.AddScheduleBlock("EMP_" + oEmployee.EmployeeID, sDesc,
										oSchedule.ScheduledStartDateTime, oSchedule.ScheduledCompletionDateTime,
										sBlockId, oSchedule.Source);
								}
								// Unavailable time is drawn only for employees and only when
								// non-work hours are excluded.
								if (!m_UseNonWorkHours)
								{
									htBlockTime = new Hashtable();
									// Each unavailable interval comes back keyed by its start with
									// its end as the value, and is drawn as an Other block.
									res = oEmployee.GetEmployeeUnavailableTime(dtLow, dtHigh, ref htBlockTime);
									if (res.IsSuccess)
									{
										IDictionaryEnumerator ie = htBlockTime.GetEnumerator();
										while (ie.MoveNext())
										{
											sv.AddScheduleBlock("EMP_" + oEmployee.EmployeeID, ScheduleSource.Other.ToString(), (DateTime)ie.Key,
												(DateTime)ie.Value, GetLocalString("Other"), ScheduleSource.Other);
										}
									}
								}
							}
						}
					}

					// Equipment rows mirror the employee rows, but their switch has no Leave or
					// Other case and no unavailable time is drawn.
					foreach (int ikey in m_FeqList)
					{
						Welririx.AssetManagement.Fleet.IFleetEquipment oFleetEquipment =
							(Welririx.AssetManagement.Fleet.IFleetEquipment)
							NewComponent("Welririx.AssetManagement.Fleet.FleetEquipment");
						oFleetEquipment.AssetKey = ikey;
						res = oFleetEquipment.LoadByKey();
						if (res.IsSuccess && !res.IsNoDataFound)
						{
							// The fleet row shows the asset ID while its row ID carries the asset
							// key.
							sv.AddResource("FEQ_" + oFleetEquipment.AssetKey.ToString(), oFleetEquipment.ID,
								FeatureRowType.FleetEquipment, 0);
							IFleetEquipmentScheduleCollection oFleetEquipmentScheduleList =
								(IFleetEquipmentScheduleCollection)
								NewComponent("Welririx.ResourcesManager.Scheduling.FleetEquipmentScheduleCollection");
							if (oFleetEquipmentScheduleList != null)
							{
                                collMatchAny = new DBOperativeCollection();
                                collMatchAll = new DBOperativeCollection();
								collMatchAny.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling",
									"FleetEquipmentSchedule.Asset", ComparisonOperator.Equal, oFleetEquipment.AssetKey));
								collMatchAll.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling",
									"FleetEquipmentSchedule.ScheduledCompletionDateTime", ComparisonOperator.GreaterThanEqual,
									dtLow));
								collMatchAll.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling",
									"FleetEquipmentSchedule.ScheduledStartDateTime", ComparisonOperator.LessThanEqual,
									dtHigh));
								collMatchAny.Add(new IDOpNestCollection(collMatchAll));
								res = oFleetEquipmentScheduleList.Load(null, collMatchAny);
								foreach (IFleetEquipmentSchedule oSchedule in oFleetEquipmentScheduleList)
								{
									switch (oSchedule.Source)
									{
										case ScheduleSource.GroupProject:
											sDesc = oSchedule.Source.ToString() + "_" + oSchedule.GroupProject.GroupProjectKey.ToString();
											sBlockId = GetLocalString("GroupProjectAbbrev") + oSchedule.GroupProject.GroupProjectKey.ToString();
											break;

										case ScheduleSource.ServiceRequest:
											sDesc = oSchedule.Source.ToString() + "_" + oSchedule.ServiceRequestNumber.ServiceRequestNumber.ToString();
											sBlockId = GetLocalString("ServiceRequestAbbrev") + oSchedule.ServiceRequestNumber.ServiceRequestNumber;
											break;

										case ScheduleSource.WorkOrder:
											sDesc = oSchedule.Source.ToString() + "_" + oSchedule.WorkOrder.WorkOrderNumber.ToString();
											sBlockId = GetLocalString("WorkOrderAbbrev") + oSchedule.WorkOrder.WorkOrderNumber;
											break;

										case ScheduleSource.InspectionInstance:
											sDesc = oSchedule.Source.ToString() + "_" +
												oSchedule.Inspection + "_" + oSchedule.AssetType.AssetType;
											sBlockId = GetLocalString("InspectionAbbrev") + oSchedule.Inspection.ToString();
											break;
									}
									sv.AddScheduleBlock("FEQ_" + oFleetEquipment.AssetKey.ToString(), sDesc, oSchedule.ScheduledStartDateTime,
										oSchedule.ScheduledCompletionDateTime, sBlockId, oSchedule.Source);
								}
							}
						}
					}

					// Plant equipment rows, built the same way from PlantEquipmentSchedule.
					foreach (int ikey in m_PeqList)
					{
						Welririx.AssetManagement.Plant.IPlantEquipment oPlantEquipment =
							(Welririx.AssetManagement.Plant.IPlantEquipment)
							NewComponent("Welririx.AssetManagement.Plant.PlantEquipment");
						oPlantEquipment.AssetKey = ikey;
						res = oPlantEquipment.LoadByKey();
						if (res.IsSuccess && !res.IsNoDataFound)
						{
							sv.AddResource("PEQ_" + oPlantEquipment.AssetKey, oPlantEquipment.ID, FeatureRowType.PlantEquipment, 0);
							IPlantEquipmentScheduleCollection oPlantEquipmentScheduleList =
								(IPlantEquipmentScheduleCollection)
								NewComponent("Welririx.ResourcesManager.Scheduling.PlantEquipmentScheduleCollection");
							if (oPlantEquipmentScheduleList != null)
							{
                                collMatchAny = new DBOperativeCollection();
                                collMatchAll = new DBOperativeCollection();
								collMatchAny.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling",
									"PlantEquipmentSchedule.Asset", ComparisonOperator.Equal,
									oPlantEquipment.AssetKey));
								collMatchAll.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling",
									"PlantEquipmentSchedule.ScheduledCompletionDateTime",
									ComparisonOperator.GreaterThanEqual, dtLow));
								collMatchAll.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling",
									"PlantEquipmentSchedule.ScheduledStartDateTime",
									ComparisonOperator.LessThanEqual, dtHigh));
								collMatchAny.Add(new IDOpNestCollection(collMatchAll));
								res = oPlantEquipmentScheduleList.Load(null, collMatchAny);
								foreach (IPlantEquipmentSchedule oSchedule in oPlantEquipmentScheduleList)
								{
									switch (oSchedule.Source)
									{
										case ScheduleSource.GroupProject:
											sDesc = oSchedule.Source.ToString() + "_" + oSchedule.GroupProject.GroupProjectKey.ToString();
											sBlockId = GetLocalString("GroupProjectAbbrev") + oSchedule.GroupProject.GroupProjectKey.ToString();
											break;

										case ScheduleSource.ServiceRequest:
											sDesc = oSchedule.Source.ToString() + "_" + oSchedule.ServiceRequestNumber.ServiceRequestNumber.ToString();
											sBlockId = GetLocalString("ServiceRequestAbbrev") + oSchedule.ServiceRequestNumber.ServiceRequestNumber;
											break;

										case ScheduleSource.WorkOrder:
											sDesc = oSchedule.Source.ToString() + "_" + oSchedule.WorkOrder.WorkOrderNumber.ToString();
											sBlockId = GetLocalString("WorkOrderAbbrev") + oSchedule.WorkOrder.WorkOrderNumber;
											break;

										case ScheduleSource.InspectionInstance:
											sDesc = oSchedule.Source.ToString() + "_" + oSchedule.Inspection + "_" +
												oSchedule.AssetType.AssetType;
											sBlockId = GetLocalString("InspectionAbbrev") + oSchedule.Inspection.ToString();
											break;
									}
									sv.AddScheduleBlock("PEQ_" + oPlantEquipment.AssetKey, sDesc,
										oSchedule.ScheduledStartDateTime,
										oSchedule.ScheduledCompletionDateTime, sBlockId, oSchedule.Source);

								}
							}
						}
					}

					// Vehicle rows, built the same way from VehicleSchedule.
					foreach (int ikey in m_VehList)
					{
						Welririx.AssetManagement.Fleet.IVehicle oVehicle =
							(Welririx.AssetManagement.Fleet.IVehicle)NewComponent("Welririx.AssetManagement.Fleet.Vehicle");
						oVehicle.AssetKey = ikey;
						res = oVehicle.LoadByKey();
						if (res.IsSuccess && !res.IsNoDataFound)
						{
							sv.AddResource("VEH_" + oVehicle.AssetKey, oVehicle.ID, FeatureRowType.Vehicle, 0);
							IVehicleScheduleCollection oVehicleScheduleList = (IVehicleScheduleCollection)
								this.NewComponent("Welririx.ResourcesManager.Scheduling.VehicleScheduleCollection");
							if (oVehicleScheduleList != null)
							{
                                collMatchAny = new DBOperativeCollection();
                                collMatchAll = new DBOperativeCollection();
								collMatchAny.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling",
									"VehicleSchedule.Asset", ComparisonOperator.Equal, oVehicle.AssetKey));
								collMatchAll.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling",
									"VehicleSchedule.ScheduledCompletionDateTime", ComparisonOperator.GreaterThanEqual,
									dtLow));
								collMatchAll.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling",
									"VehicleSchedule.ScheduledStartDateTime", ComparisonOperator.LessThanEqual, dtHigh));
								collMatchAny.Add(new IDOpNestCollection(collMatchAll));
								res = oVehicleScheduleList.Load(null, collMatchAny);
								foreach (IVehicleSchedule oSchedule in oVehicleScheduleList)
								{
									switch (oSchedule.Source)
									{
										case ScheduleSource.GroupProject:
											sDesc = oSchedule.Source.ToString() + "_" + oSchedule.GroupProject.GroupProjectKey.ToString();
											sBlockId = GetLocalString("GroupProjectAbbrev") + oSchedule.GroupProject.GroupProjectKey.ToString();
											break;

										case ScheduleSource.ServiceRequest:
											sDesc = oSchedule.Source.ToString() + "_" + oSchedule.ServiceRequestNumber.ServiceRequestNumber.ToString();
											sBlockId = GetLocalString("ServiceRequestAbbrev") + oSchedule.ServiceRequestNumber.ServiceRequestNumber;
											break;

										case ScheduleSource.WorkOrder:
											sDesc = oSchedule.Source.ToString() + "_" + oSchedule.WorkOrder.WorkOrderNumber.ToString();
											sBlockId = GetLocalString("WorkOrderAbbrev") + oSchedule.WorkOrder.WorkOrderNumber;
											break;

										case ScheduleSource.InspectionInstance:
											sDesc = oSchedule.Source.ToString() + "_" + oSchedule.Inspection +
												"_" + oSchedule.AssetType.AssetType;
											sBlockId = GetLocalString("InspectionAbbrev") + oSchedule.Inspection.ToString();
											break;
									}
									sv.AddScheduleBlock("VEH_" + oVehicle.AssetKey, sDesc,
										oSchedule.ScheduledStartDateTime, oSchedule.ScheduledCompletionDateTime, sBlockId,
										oSchedule.Source);
								}
							}
						}
					}
				}
				// Adds the Add, Replace and Remove commands to every resource row. They name the
				// handlers OnAddResource, OnReplaceResource and OnRemoveResource, each of which
				// takes the row key and the block key as strings.
				if (bAddMenuCommands)
				{
					sv.AddMenuCommandToAllResources(false, GetLocalString("AddResource"), "OnAddResource", 0, 1);
					sv.AddMenuCommandToAllResources(false, GetLocalString("ReplaceResource"), "OnReplaceResource", 0, 2);
					sv.AddMenuCommandToAllResources(false, GetLocalString("RemoveResource"), "OnRemoveResource", 0, 3);
				}
			}

			return res;
		}

		/// <summary>
		/// Replaces the four lists with the members of the usage group named by m_Avail_GroupID:
		/// employee IDs as strings and asset keys as ints. If the group cannot be loaded or is not
		/// found, the lists stay empty.
		/// </summary>
		private Result RefreshUsageGroup()
		{
			Result res = Result.Success;

			m_EmpList.Clear();
			m_FeqList.Clear();
			m_PeqList.Clear();
			m_VehList.Clear();

			IUsageGroupType oType = (IUsageGroupType)this.NewComponent("Welririx.ResourcesManager.Scheduling.UsageGroupType");
			if (oType != null)
			{
				oType.GroupID = m_Avail_GroupID;
				res += oType.LoadByID();
				if (res.IsSuccess && !res.IsNoDataFound)
				{
					foreach (IUsageGroupEmployee oEmp in oType.UsageGroupEmployees)
					{
						m_EmpList.Add(oEmp.EmployeeID.EmployeeID);
					}
					foreach (IUsageGroupFleetEquipment oFeq in oType.UsageGroupFleetEquipments)
					{
						m_FeqList.Add(oFeq.Asset.AssetKey);
					}
					foreach (IUsageGroupPlantEquipment oPeq in oType.UsageGroupPlantEquipments)
					{
						m_PeqList.Add(oPeq.Asset.AssetKey);
					}
					foreach (IUsageGroupVehicle oVeh in oType.UsageGroupVehicles)
					{
						m_VehList.Add(oVeh.Asset.AssetKey);
					}
				}
			}

			return res;
		}

		#endregion //Private Methods

	}
	// End of Class ScheduleWorkOrderApplet
}
// End of Namespace
