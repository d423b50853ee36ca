/*
 * Runs a multi-page wizard that books an inspection onto employees, fleet equipment, plant
 * equipment and vehicles. OnInfoPageNext checks the chosen resource type, group or pool, date
 * range, daily time window and minimum duration, and stores them in fields. InitialLoad then picks
 * a loader by page name, and the loader fills a grid with free time blocks for each day. Picking a
 * group row leads to a schedule viewer that LoadScheduleViewer builds from four resource lists,
 * and the add, replace and remove handlers edit those lists. Picking a pool row books that one
 * resource through OnSchedulePoolInspection. Fields last between requests only through
 * SaveStateSettings and RetrieveStateSettings, so both must use the same keys.
 */
using System;
using System.Data;
using System.Collections;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Server;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Controls.LinearAsset;
using Welririx.UI.Web.Controls.TimeViewer;
using Welririx.Resources;


namespace Welririx.ResourcesManager.Scheduling
{
    /// <summary>
    /// One applet serves every page of the wizard and its modal windows. Handlers move between
    /// pages with SetViewPage or open modal windows, and all their shared data lives in the fields
    /// below.
    /// </summary>
    public class ScheduleInspectionApplet : ChildVisualApplet
    {
        /// <summary>
        /// Inspection number written onto every booking. InitView sets it by converting the object
        /// it receives to an int.
        /// </summary>
        private int m_InspectionNumber = 1;
        /// <summary>
        /// Key of the group or pool chosen on the info page. OnInfoPageNext resets it to 1. The
        /// loaders treat a value above 1 as one chosen record, and 1 or less as a request to load
        /// every record of that type.
        /// </summary>
        private int m_ScheduleKey = 1;
        /// <summary>
        /// Running row counter for the grids' key columns. It is pre-incremented for each row, so
        /// from a start of 1 the first row gets 2. Because it is saved in state, the keys keep
        /// rising across page loads instead of starting over.
        /// </summary>
        private int m_GridCount = 1;
        /// <summary>
        /// Asset type set by InitView. It is copied onto each booking and forms the third part of
        /// the Inspection block key that OnOpenScheduleBlock splits.
        /// </summary>
        private int m_AssetType = 1;
        /// <summary>
        /// Set by InitView and carried through state with the other fields.
        /// </summary>
        private string m_InspSource = "";

        // Schedule Inspection
        private string m_ScheduleType = "";
        /// <summary>
        /// Optional type code filter from the info page. An empty string means the loaders apply no
        /// type filter.
        /// </summary>
        private string m_TypeCode = "";
        /// <summary>
        /// When false, availability lookups receive true as their work-hours flag (the negation is
        /// passed), and employee bookings are fitted to shift rows. When true, the entered times
        /// are saved as they are.
        /// </summary>
        private bool m_UseNonWorkHours = false;
        /// <summary>
        /// First day of the search range. The loaders use only its date part.
        /// </summary>
        private DateTime m_StartDate = new DateTime();
        /// <summary>
        /// Last day of the search range, and it is inclusive: the loaders keep looping while the
        /// current day is not after it.
        /// </summary>
        private DateTime m_EndDate = new DateTime();
        /// <summary>
        /// Start of the daily time window as "HH:mm". OnInfoPageNext puts "00:00" here when the box
        /// is left empty.
        /// </summary>
        private string m_StartTime = "";
        /// <summary>
        /// End of the daily time window. OnInfoPageNext puts "23:59" here when the box is left
        /// empty.
        /// </summary>
        private string m_EndTime = "";
        /// <summary>
        /// Text of the chosen group row's time range cell, in the form "start - end" built from two
        /// TimeSpan strings, such as "08:00:00 - 10:00:00". Several methods split it on '-' and
        /// then on ':' to rebuild the times.
        /// </summary>
        private string m_Avail_TimePeriod = "";
        /// <summary>
        /// Group ID taken from the chosen group row. LoadScheduleViewer looks the group up by this
        /// ID to collect its member resources.
        /// </summary>
        private string m_Avail_GroupID = "";
        /// <summary>
        /// Shortest block the grids keep. MinValue lets every block through until OnInfoPageNext
        /// sets a real value. An empty duration entry sets Zero, which keeps any block whose end is
        /// not before its start.
        /// </summary>
        private TimeSpan m_Duration = TimeSpan.MinValue;
        /// <summary>
        /// Day chosen in a grid row. Bookings and the viewer window are built on this day.
        /// </summary>
        private DateTime m_Avail_Date = new DateTime();

        // Add Resource
        private int m_Add_ScheduleKey = 1;
        /// <summary>
        /// Resource type chosen in the add-resource modal. It picks the loader for the modal's
        /// table and the list that OnAddNewResource adds to.
        /// </summary>
        private string m_Add_ScheduleType = "";
        /// <summary>
        /// Optional type code filter for the pools listed in the add-resource modal.
        /// </summary>
        private string m_Add_TypeCode = "";
        /// <summary>
        /// Job class code, filled only for employees and only after it loads. When it is set,
        /// GetTimeForEmployeeResPool keeps only employees who hold that classification.
        /// </summary>
        private string m_Add_JobClass = "";
        /// <summary>
        /// Viewer row key of the resource being replaced, for example "EMP_" followed by an
        /// employee ID. OnAddResource clears it and OnReplaceResource sets it, so OnAddNewResource
        /// knows whether to remove a resource before adding one.
        /// </summary>
        private string m_RemoveResource = "";

        /// <summary>
        /// Employee IDs shown in the viewer and booked by OnScheduleInspection, stored as strings.
        /// ArrayList.Contains and Remove compare with Equals, so lookups in this list must pass
        /// strings.
        /// </summary>
        private ArrayList m_EmpList = new ArrayList();
        /// <summary>
        /// Fleet equipment asset keys, stored as boxed ints. Callers convert text with
        /// Converter.CastToInt first, because the string "5" never equals the int 5.
        /// </summary>
        private ArrayList m_FeqList = new ArrayList();
        /// <summary>
        /// Plant equipment asset keys, stored as ints in the same way as m_FeqList.
        /// </summary>
        private ArrayList m_PeqList = new ArrayList();
        /// <summary>
        /// Vehicle asset keys, stored as ints in the same way as m_FeqList.
        /// </summary>
        private ArrayList m_VehList = new ArrayList();

        #region Protected Methods

        /// <summary>
        /// Address of the wizard's first page. InitView opens it and OnTablePrev returns to it.
        /// </summary>
        protected override string PageUrl
        {
            get { return PagePath + "/ScheduleInspectionInfoPage.aspx"; }
        }		

		/// <summary>
		/// Adds nothing to the base defaults.
		/// </summary>
		protected override Result SetDefaultValues()
		{
			Result result = base.SetDefaultValues();
			return result;
		}
		
        /// <summary>
        /// Restores every field from request state, using the same keys that SaveStateSettings
        /// writes. A key added here must also be added there and in CleanUpStateSettings. The start
        /// and end dates are read back by parsing their string form, while m_Avail_Date and the
        /// other typed values are unboxed directly. The base restore runs last.
        /// </summary>
        protected override Result RetrieveStateSettings()
        {
            m_InspectionNumber = (int)GetStateValue("_InspectionNumber");
            m_ScheduleKey = (int)GetStateValue("_ScheduleKey");
            m_GridCount = (int)GetStateValue("_GridCount");

            m_ScheduleType = GetStateValue("_ScheduleType").ToString();
            m_TypeCode = GetStateValue("_TypeCode").ToString();
            m_UseNonWorkHours = (bool)GetStateValue("_UseNonWorkHours");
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
            m_AssetType = (int)GetStateValue("_AssetType");
            m_InspSource = GetStateValue("_InspSource").ToString();

            return base.RetrieveStateSettings();
        }

        /// <summary>
        /// Writes every field to request state so the next request can restore it. The final flag
        /// is only passed on to the base class.
        /// </summary>
        protected override void SaveStateSettings(bool final)
        {
            SaveStateValue("_InspectionNumber", m_InspectionNumber);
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
            SaveStateValue("_AssetType", m_AssetType);
            SaveStateValue("_InspSource", m_InspSource);

            base.SaveStateSettings(final);
        }

        /// <summary>
        /// Removes every key this applet stores, mirroring the two methods above, and then runs the
        /// base cleanup.
        /// </summary>
        protected override void CleanUpStateSettings()
        {
            ClearStateValue("_InspectionNumber");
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
            ClearStateValue("_AssetType");
            ClearStateValue("_InspSource");

            base.CleanUpStateSettings();
        }

        /// <summary>
        /// Entry point for callers. It opens the first wizard page, then records the inspection
        /// number, asset type and source that every later booking uses. The fields are set whatever
        /// OpenWindow returned, and its result is what the method returns.
        /// </summary>
        public Result InitView(object oInspection, int AssetType, string InspSource)
        {
            Result result = Result.Success;
            result = base.OpenWindow(PageUrl);

            m_InspectionNumber = Converter.CastToInt(oInspection);
            m_AssetType = AssetType;
            m_InspSource = InspSource;

            return result;
        }		

        /// <summary>
        /// Fills whichever wizard page is being loaded, chosen by page name. The two info pages
        /// point their ID and type code boxes at the lookups for the preselected type. The table
        /// pages run the loader for the stored schedule type, and the viewer pages build the
        /// schedule viewer. A page name not listed here gets only the base load, which always runs
        /// last.
        /// </summary>
        protected override Result InitialLoad()
        {
            Result result = Result.Success;
            if (Page.ViewPage == "ScheduleInspectionInfoPage.aspx")
            {// set default scheduling group
                DropDownBox ddbType = this.FindControl("ddbType") as DropDownBox;
                // Group is the preselected type, so the ID box starts bound to usage groups.
                // OnTypeChanged rebinds it when the user picks another type.
                if (ddbType != null)
                    ddbType.SelectedValue = "Group";
                EditBox ebID = this.FindControl("ebID") as EditBox;
                if (ebID != null)
                {
                    ebID.Moniker = "Welririx.ResourcesManager.Scheduling.UsageGroupType";
                    ebID.Bind = "UsageGroupType.GroupID";
                }
                EditBox ebTypeCode = this.FindControl("ebTypeCode") as EditBox;
                if (ebTypeCode != null)
                {
                    ebTypeCode.Moniker = "Welririx.ResourcesManager.Scheduling.UsageGroupTypeCode";
                    ebTypeCode.Bind = "UsageGroupTypeCode.Code";
                }
            }
            else if (Page.ViewPage == "ScheduleInspectionTable.aspx")
            {// load schedule table
                // Built from the range, window, key and filter that OnInfoPageNext stored.
                result += LoadResourceTableForGroup();
            }

                // load schedule table for resource pool
            else if (Page.ViewPage == "ScheduleInspectionPoolTable.aspx")
            {
                // Picks the pool loader from the type that OnInfoPageNext saved. Any other value
                // loads nothing, and the grid stays empty.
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
            else if (Page.ViewPage == "ScheduleInspectionAvailCheck.aspx")
            {
                // The availability check reloads the group's members from the database and adds no
                // add, replace or remove commands to its rows.
                result += LoadScheduleViewer(false, true);
            }

            else if (Page.ViewPage == "ScheduleInspectionSchedPage.aspx")
            {
                Label lbDate = this.FindControl("lbDate") as Label;
                // Shows the day taken from the chosen group row.
                if (lbDate != null)
                    lbDate.Text= m_Avail_Date.ToShortDateString();
                // The booking page also reloads members from the group, which discards earlier
                // list edits, and adds the row commands.
                result += LoadScheduleViewer(true, true);
            }
            else if (Page.ViewPage == "ScheduleInspectionAddResource.aspx")
            {
                DropDownBox ddbType = this.FindControl("ddbType") as DropDownBox;
                // Employee is the preselected type here, which matches the job class box that
                // OnResTypeChanged shows only for employees.
                if (ddbType != null)
                    ddbType.SelectedValue = "Employee";
                EditBox ebID = this.FindControl("ebID") as EditBox;
                if (ebID != null)
                {
                    ebID.Moniker = "Welririx.ResourcesManager.Scheduling.PoolEmployeeType";
                    ebID.Bind = "PoolEmployeeType.PoolID";
                }
                EditBox ebTypeCode = this.FindControl("ebTypeCode") as EditBox;
                if (ebTypeCode != null)
                {
                    ebTypeCode.Moniker = "Welririx.ResourcesManager.Scheduling.PoolTypeCode";
                    ebTypeCode.Bind = "PoolTypeCode.Code";
                }
            }
            else if (Page.ViewPage == "ScheduleInspectionAddResourceTable.aspx")
            {
                // Uses the modal's own type rather than m_ScheduleType, so a replacement can be a
                // different kind of resource from the row it replaces.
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

        /// <summary>
        /// Empties all four resource lists before closing, so the next viewer starts again from the
        /// group's members.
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
        /// Closes the add-resource modal and leaves the lists as they are.
        /// </summary>
        public Result CloseAddResource()
        {
            return CloseModalView(false);
        }
        #endregion

        #region Events

        /// <summary>
        /// Checks the info page, stores its entries in fields, and then moves to the group table or
        /// the pool table. A failed check sets a message and keeps the user on the page. The
        /// returned result is reassigned by each record lookup, so it reflects the last lookup plus
        /// the page change.
        /// </summary>
        public Result OnInfoPageNext()
        {
            Result result = Result.Success;
            bool bValidated = true;

            if (ValidatePageControls())
            {
                m_UseNonWorkHours = (bool)GetControlValue("cbNonWorkHour");
                string sDuration = GetControlValue("ebDuration").ToString(); // get duration time ( type=TimeSpan )
                // An empty duration means no minimum length, so any block fits.
                if (sDuration == null || sDuration.Length == 0)
                    m_Duration = TimeSpan.Zero;
                else
                {
                    // The duration box is read as hours and minutes: "1:30" splits into 1 and 30,
                    // giving a span of 1 hour 30 minutes.
                    string[] arrDuration = sDuration.Split(new char[] { ':' });
                    m_Duration = new TimeSpan(Converter.CastToInt(arrDuration[0]), Converter.CastToInt(arrDuration[1]), 0);
                }

                // get start and end time (entry filter)
                m_StartTime = GetControlValue("ebStartTime").ToString();
                if (m_StartTime == "")
                    m_StartTime = "00:00";
                m_EndTime = GetControlValue("ebEndTime").ToString();
                if (m_EndTime == "")
                    m_EndTime = "23:59";
                // Compares the hours first and then the minutes, and equal times also fail. For
                // example, 09:30 to 09:30 has equal hours and 30 >= 30, so it is rejected; 09:30
                // to 10:00 passes.
                string[] arrTimeFrom = m_StartTime.Split(new char[] { ':' });
                string[] arrTimeTo = m_EndTime.Split(new char[] { ':' });
                if (Converter.CastToInt(arrTimeFrom[0]) > Converter.CastToInt(arrTimeTo[0]) ||
                        ((Converter.CastToInt(arrTimeFrom[0]) == Converter.CastToInt(arrTimeTo[0])) &&  Converter.CastToInt(arrTimeFrom[1]) >= Converter.CastToInt(arrTimeTo[1])))
                {
                    SetValidationMessage("ebStartTime", GetLocalString("StartTimeBeforeEndTime"));
                    bValidated = false;
                }

                // get start date & end date 
                if (bValidated)
                {
                    // If the range control is missing, both dates keep their earlier values.
                    SearchRange searchRange = GetControlValue("srDateRange") as SearchRange;
                    if (searchRange != null)
                    {
                        if (searchRange[0].Text == "")
                        {   // if no date start date, get system date
                            m_StartDate = ServerApplication.GetDateToday();
                        }
                        else
                            m_StartDate = DateTime.Parse(searchRange[0].Text.ToString());

                        if (searchRange[1].Text == "")
                        {   // if no date end date, default to 30 days from the start
                            m_EndDate = m_StartDate.AddDays(30);
                        }
                        else
                            m_EndDate = DateTime.Parse(searchRange[1].Text.ToString());		
                    }
                }

                if (bValidated)
                {// get resource type
                    // The key is reset to 1 before the lookups, so an empty ID means every group
                    // or pool of the type. A valid ID replaces it with that record's key.
                    m_ScheduleType = GetControlValue("ddbType").ToString();
                    m_ScheduleKey = 1;
                    switch (m_ScheduleType)
                    {
                        case "Group":
                            // Only a no-data result marks the type code as invalid. Another
                            // failure leaves bValidated true, although it still becomes the
                            // current result.
                            m_TypeCode = GetControlValue("ebTypeCode").ToString();
                            if (m_TypeCode != null && m_TypeCode.Trim().Length > 0)
                            {   // verify type code
                                IUsageGroupTypeCode oUsageGrpTypeCode = (IUsageGroupTypeCode)NewComponent("Welririx.ResourcesManager.Scheduling.UsageGroupTypeCode");
                                oUsageGrpTypeCode.Code = m_TypeCode;
                                result = oUsageGrpTypeCode.Load();
                                if (result.IsNoDataFound)
                                {
                                    SetValidationMessage("ebTypeCode", GetLocalString("InvalidTypeCode"));
                                    bValidated = false;
                                }
                            }
                            string sGroup = GetControlValue("ebID").ToString();
                            if (sGroup != null && sGroup.Trim().Length > 0)
                            {// verify group ID
                                IUsageGroupType oUsageGrp = (IUsageGroupType)NewComponent("Welririx.ResourcesManager.Scheduling.UsageGroupType");
                                if (oUsageGrp != null)
                                {
                                    oUsageGrp.GroupID = sGroup;
                                    result = oUsageGrp.LoadByID();
                                    // A good lookup stores the group key for
                                    // LoadResourceTableForGroup. A failed or empty lookup blocks
                                    // the page change.
                                    if (result.IsSuccess && !result.IsNoDataFound)
                                        m_ScheduleKey = oUsageGrp.UsageGroupKey;
                                    else
                                    {
                                        SetValidationMessage("ebID", GetLocalString("InvalidGroupID"));
                                        bValidated = false;
                                    }		
                                }
                            }
                            break;
                        // The four pool types repeat the group checks with pool components. Each
                        // one stores its record's PoolTypeKey in m_ScheduleKey.
                        case "Employee":
                            m_TypeCode = GetControlValue("ebTypeCode").ToString();
                            if (m_TypeCode != null && m_TypeCode.Trim().Length > 0)
                            {// Validate pool type code
                                IPoolTypeCode oPoolTypeCode = (IPoolTypeCode)NewComponent("Welririx.ResourcesManager.Scheduling.PoolTypeCode");
                                oPoolTypeCode.Code = m_TypeCode;
                                result = oPoolTypeCode.Load();
                                if (result.IsNoDataFound)
                                {
                                    SetValidationMessage("ebTypeCode", GetLocalString("InvalidTypeCode"));
                                    bValidated = false;
                                }
                            }
                            string sEmpPool = GetControlValue("ebID").ToString();
                            if (sEmpPool != null && sEmpPool.Trim().Length > 0)
                            {   // verify pool ID
                                IPoolEmployeeType oEmpPool = (IPoolEmployeeType)NewComponent("Welririx.ResourcesManager.Scheduling.PoolEmployeeType");
                                if (oEmpPool != null)
                                {
                                    oEmpPool.PoolID = sEmpPool;
                                    result = oEmpPool.LoadByID();
                                    if (result.IsSuccess && !result.IsNoDataFound)
                                        m_ScheduleKey = oEmpPool.PoolTypeKey;
                                    else
                                    {
                                        SetValidationMessage("ebID", GetLocalString("InvalidPoolID"));
                                        bValidated = false;
                                    }		
                                }
                            }
                            break;
                        case "Fleet":
                            m_TypeCode = GetControlValue("ebTypeCode").ToString();
                            if (m_TypeCode != null && m_TypeCode.Trim().Length > 0)
                            {// check type code for fleet pool
                                IPoolTypeCode oPoolTypeCode = (IPoolTypeCode)NewComponent("Welririx.ResourcesManager.Scheduling.PoolTypeCode");
                                oPoolTypeCode.Code = m_TypeCode;
                                result = oPoolTypeCode.Load();
                                if (result.IsNoDataFound)
                                {
                                    SetValidationMessage("ebTypeCode", GetLocalString("InvalidTypeCode"));
                                    bValidated = false;
                                }
                            }
                            string sFeqPool = GetControlValue("ebID").ToString();
                            if (sFeqPool != null && sFeqPool.Trim().Length > 0)
                            {// check type ID for fleet pool
                                IPoolFleetEquipmentType oFeqPool = (IPoolFleetEquipmentType)NewComponent("Welririx.ResourcesManager.Scheduling.PoolFleetEquipmentType");
                                if (oFeqPool != null)
                                {
                                    oFeqPool.PoolID = sFeqPool;
                                    result = oFeqPool.LoadByID();
                                    if (result.IsSuccess && !result.IsNoDataFound)
                                        m_ScheduleKey = oFeqPool.PoolTypeKey;
                                    else
                                    {
                                        SetValidationMessage("ebID", GetLocalString("InvalidPoolID"));
                                        bValidated = false;
                                    }		
                                }
                            }
                            break;
                        case "Plant":
                            m_TypeCode = GetControlValue("ebTypeCode").ToString();
                            if (m_TypeCode != null && m_TypeCode.Trim().Length > 0)
                            {// check type code for plant pool
                                IPoolTypeCode oPoolTypeCode = (IPoolTypeCode)NewComponent("Welririx.ResourcesManager.Scheduling.PoolTypeCode");
                                oPoolTypeCode.Code = m_TypeCode;
                                result = oPoolTypeCode.Load();
                                if (result.IsNoDataFound)
                                {
                                    SetValidationMessage("ebTypeCode", GetLocalString("InvalidTypeCode"));
                                    bValidated = false;
                                }
                            }
                            string sPeqPool = GetControlValue("ebID").ToString();
                            if (sPeqPool != null && sPeqPool.Trim().Length > 0)
                            {// check type ID for plant pool
                                IPoolPlantEquipmentType oPeqPool = (IPoolPlantEquipmentType)NewComponent("Welririx.ResourcesManager.Scheduling.PoolPlantEquipmentType");
                                if (oPeqPool != null)
                                {
                                    oPeqPool.PoolID = sPeqPool;
                                    result = oPeqPool.LoadByID();
                                    if (result.IsSuccess && !result.IsNoDataFound)
                                        m_ScheduleKey = oPeqPool.PoolTypeKey;
                                    else
                                    {
                                        SetValidationMessage("ebID", GetLocalString("InvalidPoolID"));
                                        bValidated = false;
                                    }		
                                }
                            }
                            break;
                        case "Vehicle":
                            m_TypeCode = GetControlValue("ebTypeCode").ToString();
                            if (m_TypeCode != null && m_TypeCode.Trim().Length > 0)
                            {// check type code for vehicle pool
                                IPoolTypeCode oPoolTypeCode = (IPoolTypeCode)NewComponent("Welririx.ResourcesManager.Scheduling.PoolTypeCode");
                                oPoolTypeCode.Code = m_TypeCode;
                                result = oPoolTypeCode.Load();
                                if (result.IsNoDataFound)
                                {
                                    SetValidationMessage("ebTypeCode", GetLocalString("InvalidTypeCode"));
                                    bValidated = false;
                                }
                            }
                            string sVehPool = GetControlValue("ebID").ToString();
                            if (sVehPool != null && sVehPool.Trim().Length > 0)
                            {// check type ID for vehicle pool
                                IPoolVehicleType oVehPool = (IPoolVehicleType)NewComponent("Welririx.ResourcesManager.Scheduling.PoolVehicleType");
                                if (oVehPool != null)
                                {
                                    oVehPool.PoolID = sVehPool;
                                    result = oVehPool.LoadByID();
                                    if (result.IsSuccess && !result.IsNoDataFound)
                                        m_ScheduleKey = oVehPool.PoolTypeKey;
                                    else
                                    {
                                        SetValidationMessage("ebID", GetLocalString("InvalidPoolID"));
                                        bValidated = false;
                                    }		
                                }
                            }
                            break;
                        // An unknown type blocks the page change without showing any message.
                        default:
                            bValidated = false;
                            break;
                    }
                }

                if (bValidated)
                {// if no validation error, open resource schedule table
                    // Groups go to the table that leads to the viewer, where several resources are
                    // booked together. Pools go to a table where one row books one resource.
                    if (m_ScheduleType == "Group")            
                        result += SetViewPage(PagePath + "/ScheduleInspectionTable.aspx");			
                    else
                        result += SetViewPage(PagePath + "/ScheduleInspectionPoolTable.aspx");		
                }
            }

            return result;			
        }

        /// <summary>
        /// Clears the ID and type code entries, which belong to the old type, and sends client
        /// commands that point both lookup boxes at the new type's tables. Only the ID box gets a
        /// new bind; the type code box gets a new search table but keeps its bind. A type other
        /// than the five listed only clears the boxes.
        /// </summary>
        public Result OnTypeChanged() // type changed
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

        #region table view events
        /// <summary>
        /// Goes back to the info page with the fields unchanged, so Next runs the same checks
        /// again.
        /// </summary>
        public Result OnTablePrev()
        {
            Result result = Result.Success;
            result = SetViewPage(PageUrl);
            return result;
        }

        /// <summary>
        /// Reads the first selected group row into the date, time range and group ID that
        /// LoadScheduleViewer needs, then opens the booking page. Without a selection it shows a
        /// message and stays on the page.
        /// </summary>
        public Result OnTableNext()
        {
            Result result = Result.Success;

            GridState gsGroupSchedules = GetControlValue("gGroupSchedules") as GridState;
            if (gsGroupSchedules != null)
            {
                if (gsGroupSchedules.SelectedKey != null)
                {   // get the selected grid cell
                    // Reset first, so a row without a date cell leaves the default date rather
                    // than one from an earlier pick.
                    m_Avail_Date = new DateTime();
                    foreach (GridState.GridCell cell in gsGroupSchedules.SelectedRows[0].Cells)
                    {
                        if (cell.Column.ID == "gcGDate")
                            m_Avail_Date = (DateTime)cell.Value;
                        else if (cell.Column.ID == "gcGTimeRange")
                            m_Avail_TimePeriod = cell.Value.ToString();
                        else if (cell.Column.ID == "gcGGroupID")
                            m_Avail_GroupID = cell.Value.ToString();
                    }
                    result += SetViewPage(PagePath + "/ScheduleInspectionSchedPage.aspx", false);
                }
                else
                {
                    SetValidationMessage("gGroupSchedules", this.GetLocalString("SelectItemFromGrid"));
                }
            }
            return result;
        }

        /// <summary>
        /// Reads the row the same way as OnTableNext, but opens the availability check in a modal
        /// window 720 wide and 536 high instead of moving on. Nothing happens if the grid control
        /// is missing.
        /// </summary>
        public Result OnCheckScheduleGroup(int iKey)
        {
            Result result = Result.Success;
            m_Avail_Date = new DateTime();
            GridState gsGroupSchedules = GetControlValue("gGroupSchedules") as GridState;
            if (gsGroupSchedules != null && gsGroupSchedules.SelectedKey == null)
                SetValidationMessage("gGroupSchedules", this.GetLocalString("SelectItemFromGrid"));
            else if (gsGroupSchedules != null)
            {
                foreach (GridState.GridCell cell in gsGroupSchedules.SelectedRows[0].Cells)
                {
                    if (cell.Column.ID == "gcGDate")
                        m_Avail_Date = (DateTime)cell.Value;
                    else if (cell.Column.ID == "gcGTimeRange")
                        m_Avail_TimePeriod = cell.Value.ToString();
                    else if (cell.Column.ID == "gcGGroupID")
                        m_Avail_GroupID = cell.Value.ToString();
                }

                // result is still Success at this point, so the window opens once a row has been
                // read.
                if (result.IsSuccess)
                    result += OpenModalWindow(PagePath + "/ScheduleInspectionAvailCheck.aspx", 720, 520 + 16, GetLocalString("ResourceAvail"));

            }
            return result;
        }
        /// <summary>
        /// Copies the chosen pool row's time range into the from and to boxes and records the row's
        /// date. The loop stops at the time range cell, so the date is picked up only if its cell
        /// comes earlier in the row, which is the column order the pool tables define.
        /// </summary>
        public Result OnSelectPoolTable()
        {
            Result result = Result.Success;
            string sTime = "";
            GridState gsPoolSchedules = GetControlValue("gPoolSchedules") as GridState;
            if (gsPoolSchedules != null && gsPoolSchedules.SelectedKey != null)
            {   // get the selected grid cell

                foreach (GridState.GridCell cell in gsPoolSchedules.SelectedRows[0].Cells)
                {
                    if (cell.Column.ID == "gcPTimeRange")
                    {
                        sTime = cell.Value.ToString();
                        break;
                    }
                    else if (cell.Column.ID == "gcPDate")
                    {
                        m_Avail_Date = (DateTime)cell.Value;
                    }
                }

                // fill filter start/end time with the selected pool table key time
                if (sTime.Length > 0)
                {
                    // The range text "08:00:00 - 10:00:00" splits on '-' into its two times. Each
                    // time is cut to hours and minutes, so the from box gets "08:00".
                    string[] arrTime = sTime.Split(new char[] { '-' });
                    string sTimeFrom = GetControlValue("ebFromTime").ToString();
                    string[] arrTimeFrom = arrTime[0].Split(new char[] { ':' });
                    SetControlValue("ebFromTime", arrTimeFrom[0] + ":" + arrTimeFrom[1]);
                    // With no duration, the to box takes the row's own end time. Otherwise the end
                    // is the start plus the duration.
                    if (m_Duration == TimeSpan.Zero)
                    {
                        string sTimeTo = GetControlValue("ebToTime").ToString();
                        string[] arrTimeTo = arrTime[1].Split(new char[] { ':' });
                        SetControlValue("ebToTime", arrTimeTo[0] + ":" + arrTimeTo[1]);
                    }
                    else // calculate end  = duration + start
                    {
                        // Minutes carry into the hour. For example, start 09:45 plus 1 hour 30
                        // gives 75 minutes, so the hour becomes 11 and the minutes 15. Only the
                        // Hours and Minutes parts of the duration are added.
                        int iMinute = Converter.CastToInt(arrTimeFrom[1]) + m_Duration.Minutes;
                        int iHour = Converter.CastToInt(arrTimeFrom[0]) + m_Duration.Hours;
                        if (iMinute >= 60)
                        {
                            iHour += 1;
                            iMinute -= 60;
                        }
                        SetControlValue("ebToTime", iHour + ":" + iMinute);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Drops any list edits and returns to the group table. The viewer page rebuilds the lists
        /// from the group when it is opened again.
        /// </summary>
        public Result OnSchedPrev()
        {
            Result result = Result.Success;
            m_EmpList.Clear();
            m_FeqList.Clear();
            m_PeqList.Clear();
            m_VehList.Clear();

            result += SetViewPage(PagePath + "/ScheduleInspectionTable.aspx");
            return result;
        }

        /// <summary>
        /// Books every resource in the four lists on the chosen day, between the from and to times.
        /// Each booking is added on its own. After one save fails, the remaining resources are
        /// skipped, because each save first checks result. The view closes only when every save
        /// succeeded.
        /// </summary>
        public Result OnScheduleInspection()
        {
            Result result = Result.Success;
            // get entry time filter
            // get start  time
            string sTimeFrom = GetControlValue("ebFromTime").ToString();
            //     &  end  time
            string sTimeTo = GetControlValue("ebToTime").ToString();

            // Both times are read as hours and minutes. dtStart and dtEnd both fall on
            // m_Avail_Date.
            string[] arrTimeFrom = sTimeFrom.Split(new char[] { ':' });
            string[] arrTimeTo = sTimeTo.Split(new char[] { ':' });
            DateTime dtStart = new DateTime(m_Avail_Date.Year, m_Avail_Date.Month, m_Avail_Date.Day, Converter.CastToInt(arrTimeFrom[0]), Converter.CastToInt(arrTimeFrom[1]), 0);
            DateTime dtEnd = new DateTime(m_Avail_Date.Year, m_Avail_Date.Month, m_Avail_Date.Day, Converter.CastToInt(arrTimeTo[0]), Converter.CastToInt(arrTimeTo[1]), 0);
            // Equal times pass, which gives a booking of zero length.
            if (dtEnd < dtStart)
            {
                // The message goes on the decorated name of the start box.
                string sFldStartTime = GetDecoratedName("ebFromTime");
                result += SetValidationMessage(sFldStartTime, GetLocalString("StartTimeBeforeEndTime"));
            }
            else
            {
                // save schedule for every employee
                foreach (string sEmpID in m_EmpList)
                {
                    // A new schedule component is made for each employee. After an earlier failed
                    // save it is still created, but it is not used.
                    IEmployeeSchedule oEmpSchedule = (IEmployeeSchedule)NewComponent("Welririx.ResourcesManager.Scheduling.EmployeeSchedule");
                    if (result.IsSuccess && oEmpSchedule != null)
                    {
                        oEmpSchedule.Employee.EmployeeID = sEmpID;
                        oEmpSchedule.Inspection = m_InspectionNumber;
                        oEmpSchedule.Source = this.GetInspectionSource();
                        oEmpSchedule.AssetType.AssetType = m_AssetType;
                        oEmpSchedule.ScheduledStartDateTime = dtStart;
                        oEmpSchedule.ScheduledCompletionDateTime = dtEnd;
                        oEmpSchedule.WorkDescription = GetControlValue("htmlWorkDesc").ToString();

                            // Shift fitting applies only when work hours are enforced and the
                            // employee has availability rows. Otherwise the booking is saved as
                            // entered.
                            if (!m_UseNonWorkHours && oEmpSchedule.Employee.Availabilities.Count > 0)
                        {
                            // check employee availability
                            foreach (IAvailability availability in oEmpSchedule.Employee.Availabilities)
                            {
                                // Only availability rows for the booking's weekday count. The
                                // default date on either bound means the row has no limit on that
                                // side. Effective dates must fall before the booking day and expiry
                                // dates after it; a row effective or expiring that day is skipped.
                                if (availability.DayOfWeekString == dtStart.DayOfWeek.ToString())
                                {
                                    if (availability.EffectiveDate == NullDefault.DateTimeDefault || availability.EffectiveDate < dtStart.Date)
                                    {
                                        if (availability.ExpireDate == NullDefault.DateTimeDefault || availability.ExpireDate > dtStart.Date)
                                        {
                                            // The times are reset for each matching row, because
                                            // an earlier row's adjustment changed them on the same
                                            // object.
                                            oEmpSchedule.ScheduledStartDateTime = new DateTime(m_Avail_Date.Year, m_Avail_Date.Month, m_Avail_Date.Day, Converter.CastToInt(arrTimeFrom[0]), Converter.CastToInt(arrTimeFrom[1]), 0);
                                            oEmpSchedule.ScheduledCompletionDateTime = new DateTime(m_Avail_Date.Year, m_Avail_Date.Month, m_Avail_Date.Day, Converter.CastToInt(arrTimeTo[0]), Converter.CastToInt(arrTimeTo[1]), 0);

                                                #region schedule deployment adjustment
                                            // First case: the shift covers the booking. For
                                            // example, shift 08:00-16:00 and booking 09:00-11:00
                                            // are saved unchanged.
                                            if (availability.ShiftBeginTime.TimeOfDay <= oEmpSchedule.ScheduledStartDateTime.TimeOfDay &&
                                                availability.ShiftEndTime.TimeOfDay >= oEmpSchedule.ScheduledCompletionDateTime.TimeOfDay)
                                            {
                                                result += oEmpSchedule.AddEmployeeSchedule();
                                            }
                                            else if (availability.ShiftBeginTime.TimeOfDay >= oEmpSchedule.ScheduledStartDateTime.TimeOfDay &&
                                                availability.ShiftEndTime.TimeOfDay <= oEmpSchedule.ScheduledCompletionDateTime.TimeOfDay)
                                            {
                                                // Second case: the booking covers the whole shift,
                                                // so it is cut to the shift. A booking of
                                                // 06:00-18:00 against shift 08:00-16:00 is saved as
                                                // 08:00-16:00.
                                                oEmpSchedule.ScheduledStartDateTime = new DateTime(m_Avail_Date.Year, m_Avail_Date.Month, m_Avail_Date.Day, availability.ShiftBeginTime.Hour, availability.ShiftBeginTime.Minute, 0);
                                                oEmpSchedule.ScheduledCompletionDateTime = new DateTime(m_Avail_Date.Year, m_Avail_Date.Month, m_Avail_Date.Day, availability.ShiftEndTime.Hour, availability.ShiftEndTime.Minute, 0);
                                                result += oEmpSchedule.AddEmployeeSchedule();	
                                            }
                                            else if (availability.ShiftBeginTime.TimeOfDay <  oEmpSchedule.ScheduledCompletionDateTime.TimeOfDay &&
                                                        oEmpSchedule.ScheduledStartDateTime.TimeOfDay < availability.ShiftEndTime.TimeOfDay)
                                            {
                                                // Third case, partial overlap. A booking that starts
                                                // before the shift has its start moved to the shift
                                                // begin, so 07:00-10:00 becomes 08:00-10:00. A
                                                // booking that starts inside the shift has its end
                                                // moved to the shift end, so 14:00-18:00 becomes
                                                // 14:00-16:00. A booking with no overlap, such as
                                                // 17:00-18:00, is not saved for this row.
                                                if (oEmpSchedule.ScheduledStartDateTime.TimeOfDay < availability.ShiftBeginTime.TimeOfDay)
                                                {
                                                    oEmpSchedule.ScheduledStartDateTime = new DateTime(m_Avail_Date.Year, m_Avail_Date.Month, m_Avail_Date.Day, availability.ShiftBeginTime.Hour, availability.ShiftBeginTime.Minute, 0);
                                                    result += oEmpSchedule.AddEmployeeSchedule();	
                                                }
                                                else if (oEmpSchedule.ScheduledStartDateTime.TimeOfDay > availability.ShiftBeginTime.TimeOfDay)
                                                {
                                                    oEmpSchedule.ScheduledCompletionDateTime = new DateTime(m_Avail_Date.Year, m_Avail_Date.Month, m_Avail_Date.Day, availability.ShiftEndTime.Hour, availability.ShiftEndTime.Minute, 0);
                                                    result += oEmpSchedule.AddEmployeeSchedule();	
                                                }
                                            }
                                            #endregion

                                            // Stops checking further rows after a failed save.
                                            // Each matching row can save its own booking, so two
                                            // rows for the same weekday give two bookings.
                                            if (!result.IsSuccess)
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Reached when non-work hours are allowed or the employee has no
                            // availability rows.
                            result += oEmpSchedule.AddEmployeeSchedule();
                        }
                    }
                }

                // save schedule for every fleet equipment
                foreach (int iFeqKey in m_FeqList)
                {
                    // Equipment and vehicles are saved with the entered times, and no shift check
                    // applies to them.
                    IFleetEquipmentSchedule oFEqSchedule = (IFleetEquipmentSchedule)NewComponent("Welririx.ResourcesManager.Scheduling.FleetEquipmentSchedule");
                    if (result.IsSuccess && oFEqSchedule != null)
                    {
                        oFEqSchedule.Asset.AssetKey = iFeqKey;
                        oFEqSchedule.Inspection = m_InspectionNumber;
                        oFEqSchedule.Source = this.GetInspectionSource();
                        oFEqSchedule.AssetType.AssetType = m_AssetType;
                        oFEqSchedule.ScheduledStartDateTime = dtStart;
                        oFEqSchedule.ScheduledCompletionDateTime = dtEnd;
                        oFEqSchedule.WorkDescription = GetControlValue("htmlWorkDesc").ToString();
                        result += oFEqSchedule.AddFleetEquipmentSchedule();
                    }
                }

                // save schedule for every plant equipment
                foreach (int iPeqKey in m_PeqList)
                {
                    IPlantEquipmentSchedule oPEqSchedule = (IPlantEquipmentSchedule)NewComponent("Welririx.ResourcesManager.Scheduling.PlantEquipmentSchedule");
                    if (result.IsSuccess && oPEqSchedule != null)
                    {
                        oPEqSchedule.Asset.AssetKey = iPeqKey;
                        oPEqSchedule.Inspection = m_InspectionNumber;
                        oPEqSchedule.Source = this.GetInspectionSource();
                        oPEqSchedule.AssetType.AssetType = m_AssetType;
                        oPEqSchedule.ScheduledStartDateTime = dtStart;
                        oPEqSchedule.ScheduledCompletionDateTime = dtEnd;
                        oPEqSchedule.WorkDescription = GetControlValue("htmlWorkDesc").ToString();
                        result += oPEqSchedule.AddPlantEquipmentSchedule();
                    }
                }

                // save schedule for every vehicle
                foreach (int iVehKey in m_VehList)
                {
                    IVehicleSchedule oVehSchedule = (IVehicleSchedule)NewComponent("Welririx.ResourcesManager.Scheduling.VehicleSchedule");
                    if (result.IsSuccess && oVehSchedule != null)
                    {
                        oVehSchedule.Asset.AssetKey = iVehKey;
                        oVehSchedule.Inspection = m_InspectionNumber;
                        oVehSchedule.Source = this.GetInspectionSource();
                        oVehSchedule.AssetType.AssetType = m_AssetType;
                        oVehSchedule.ScheduledStartDateTime = dtStart;
                        oVehSchedule.ScheduledCompletionDateTime = dtEnd;
                        oVehSchedule.WorkDescription = GetControlValue("htmlWorkDesc").ToString();
                        result += oVehSchedule.AddVehicleSchedule();
                    }
                }

                // After a failure the page stays open and returns the failed result.
                if (result.IsSuccess)
                    result += CloseView();
            }
            return result;
        }

        /// <summary>
        /// Books the single resource in the chosen pool row. The end-before-start case is marked
        /// with the internal code 1111. After the switch, that code is turned into a validation
        /// message on the start box instead of being returned as an error. bSaved decides which
        /// form of CloseView is called.
        /// </summary>
        public Result OnSchedulePoolInspection()
        {
            Result result = Result.Success;
            DateTime date = new DateTime();
            string sResourceKey = "";
            bool bSaved = false;

            GridState gsPoolSchedules = GetControlValue("gPoolSchedules") as GridState;
            if (gsPoolSchedules != null)
            {
                // get entry time filter
                if (gsPoolSchedules.SelectedKey != null)
                {
                    // get start  time
                    string sTimeFrom = GetControlValue("ebFromTime").ToString();
                    //     &  end  time
                    string sTimeTo = GetControlValue("ebToTime").ToString();

                    string[] arrTimeFrom = sTimeFrom.Split(new char[] { ':' });
                    string[] arrTimeTo = sTimeTo.Split(new char[] { ':' });

                    // get selected res pool date & row key
                    foreach (GridState.GridCell cell in gsPoolSchedules.SelectedRows[0].Cells)
                    {
                        if (cell.Column.ID == "gcPDate")
                            date = (DateTime)cell.Value;
                        else if (cell.Column.ID == "gcPResourceKey")
                            sResourceKey = cell.Value.ToString();
                    }
                    // The booking day comes from the grid row, and so do the shift-adjusted
                    // employee times further down.
                    DateTime dtStart = new DateTime(date.Year, date.Month, date.Day, Converter.CastToInt(arrTimeFrom[0]), Converter.CastToInt(arrTimeFrom[1]), 0);
                    DateTime dtEnd = new DateTime(date.Year, date.Month, date.Day, Converter.CastToInt(arrTimeTo[0]), Converter.CastToInt(arrTimeTo[1]), 0);

                    if (dtEnd < dtStart)
                    {
                        // 1111 is only a marker that is checked below, where the validation
                        // message's result replaces it.
                        result += new Result(1111, ResultSeverity.Error, "Error");
                    }
                    else
                    {
                        switch (m_ScheduleType)
                        {
                            // Uses the same shift fitting as OnScheduleInspection, but on the
                            // row's date. bSaved is set whenever a save is attempted.
                            case "Employee":
                                IEmployeeSchedule oEmpSchedule = (IEmployeeSchedule)NewComponent("Welririx.ResourcesManager.Scheduling.EmployeeSchedule");
                                if (result.IsSuccess && oEmpSchedule != null)
                                {
                                    oEmpSchedule.Employee.EmployeeID = sResourceKey;
                                    oEmpSchedule.Inspection = m_InspectionNumber;
                                    oEmpSchedule.Source = this.GetInspectionSource();
                                    oEmpSchedule.AssetType.AssetType = m_AssetType;
                                    oEmpSchedule.ScheduledStartDateTime = dtStart;
                                    oEmpSchedule.ScheduledCompletionDateTime = dtEnd;
                                    oEmpSchedule.WorkDescription = GetControlValue("htmlWorkDesc").ToString();

                                    if (!m_UseNonWorkHours && oEmpSchedule.Employee.Availabilities.Count > 0)
                                    {
                                        // check employee availability
                                        foreach (IAvailability availability in oEmpSchedule.Employee.Availabilities)
                                        {
                                            if (availability.DayOfWeekString == dtStart.DayOfWeek.ToString())
                                            {
                                                if (availability.EffectiveDate == NullDefault.DateTimeDefault || availability.EffectiveDate < dtStart.Date)
                                                {
                                                    if (availability.ExpireDate == NullDefault.DateTimeDefault || availability.ExpireDate > dtStart.Date)
                                                    {
                                                        oEmpSchedule.ScheduledStartDateTime = new DateTime(date.Year, date.Month, date.Day, Converter.CastToInt(arrTimeFrom[0]), Converter.CastToInt(arrTimeFrom[1]), 0);
                                                        oEmpSchedule.ScheduledCompletionDateTime = new DateTime(date.Year, date.Month, date.Day, Converter.CastToInt(arrTimeTo[0]), Converter.CastToInt(arrTimeTo[1]), 0);

                                                        #region schedule deployment adjustment
                                                        if (availability.ShiftBeginTime.TimeOfDay <= oEmpSchedule.ScheduledStartDateTime.TimeOfDay &&
                                                            availability.ShiftEndTime.TimeOfDay >= oEmpSchedule.ScheduledCompletionDateTime.TimeOfDay)
                                                        {
                                                            result += oEmpSchedule.AddEmployeeSchedule();
                                                            bSaved = true;
                                                        }
                                                        else if (availability.ShiftBeginTime.TimeOfDay >= oEmpSchedule.ScheduledStartDateTime.TimeOfDay &&
                                                            availability.ShiftEndTime.TimeOfDay <= oEmpSchedule.ScheduledCompletionDateTime.TimeOfDay)
                                                        {
                                                            oEmpSchedule.ScheduledStartDateTime = new DateTime(date.Year, date.Month, date.Day, availability.ShiftBeginTime.Hour, availability.ShiftBeginTime.Minute, 0);
                                                            oEmpSchedule.ScheduledCompletionDateTime = new DateTime(date.Year, date.Month, date.Day, availability.ShiftEndTime.Hour, availability.ShiftEndTime.Minute, 0);
                                                            result += oEmpSchedule.AddEmployeeSchedule();
                                                            bSaved = true;
                                                        }
                                                        else if (availability.ShiftBeginTime.TimeOfDay < oEmpSchedule.ScheduledCompletionDateTime.TimeOfDay &&
                                                                    oEmpSchedule.ScheduledStartDateTime.TimeOfDay < availability.ShiftEndTime.TimeOfDay)
                                                        {
                                                            if (oEmpSchedule.ScheduledStartDateTime.TimeOfDay < availability.ShiftBeginTime.TimeOfDay)
                                                            {
                                                                oEmpSchedule.ScheduledStartDateTime = new DateTime(date.Year, date.Month, date.Day, availability.ShiftBeginTime.Hour, availability.ShiftBeginTime.Minute, 0);
                                                                result += oEmpSchedule.AddEmployeeSchedule();
                                                                bSaved = true;
                                                            }
                                                            else if (oEmpSchedule.ScheduledStartDateTime.TimeOfDay > availability.ShiftBeginTime.TimeOfDay)
                                                            {
                                                                oEmpSchedule.ScheduledCompletionDateTime = new DateTime(date.Year, date.Month, date.Day, availability.ShiftEndTime.Hour, availability.ShiftEndTime.Minute, 0);
                                                                result += oEmpSchedule.AddEmployeeSchedule();
                                                                bSaved = true;
                                                            }
                                                        }
                                                        #endregion
                                                        if (!result.IsSuccess)
                                                            break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Set before the save, so it is true even if the save
                                        // fails. A failed save still keeps the view open, because
                                        // result is checked first.
                                        bSaved = true;
                                        result += oEmpSchedule.AddEmployeeSchedule();
                                    }
                                }
                                break;
                            // For equipment, the resource key cell holds an asset key, which is
                            // converted to int here. bSaved is never set for these types, so the
                            // plain form of CloseView is used.
                            case "Fleet":
                                IFleetEquipmentSchedule oFEqSchedule = (IFleetEquipmentSchedule)NewComponent("Welririx.ResourcesManager.Scheduling.FleetEquipmentSchedule");
                                if (result.IsSuccess && oFEqSchedule != null)
                                {
                                    oFEqSchedule.Asset.AssetKey = Converter.CastToInt(sResourceKey);
                                    oFEqSchedule.Inspection = m_InspectionNumber;
                                    oFEqSchedule.Source = this.GetInspectionSource();
                                    oFEqSchedule.AssetType.AssetType = m_AssetType;
                                    oFEqSchedule.ScheduledStartDateTime = dtStart;
                                    oFEqSchedule.ScheduledCompletionDateTime = dtEnd;
                                    oFEqSchedule.WorkDescription = GetControlValue("htmlWorkDesc").ToString();
                                    result += oFEqSchedule.AddFleetEquipmentSchedule();
                                }
                                break;
                            case "Plant":
                                IPlantEquipmentSchedule oPEqSchedule = (IPlantEquipmentSchedule)NewComponent("Welririx.ResourcesManager.Scheduling.PlantEquipmentSchedule");
                                if (result.IsSuccess && oPEqSchedule != null)
                                {
                                    oPEqSchedule.Asset.AssetKey = Converter.CastToInt(sResourceKey);
                                    oPEqSchedule.Inspection = m_InspectionNumber;
                                    oPEqSchedule.Source = this.GetInspectionSource();
                                    oPEqSchedule.AssetType.AssetType = m_AssetType;
                                    oPEqSchedule.ScheduledStartDateTime = dtStart;
                                    oPEqSchedule.ScheduledCompletionDateTime = dtEnd;
                                    oPEqSchedule.WorkDescription = GetControlValue("htmlWorkDesc").ToString();
                                    result += oPEqSchedule.AddPlantEquipmentSchedule();
                                }
                                break;
                            case "Vehicle":
                                IVehicleSchedule oVehSchedule = (IVehicleSchedule)NewComponent("Welririx.ResourcesManager.Scheduling.VehicleSchedule");
                                if (result.IsSuccess && oVehSchedule != null)
                                {
                                    oVehSchedule.Asset.AssetKey = Converter.CastToInt(sResourceKey);
                                    oVehSchedule.Inspection = m_InspectionNumber;
                                    oVehSchedule.Source = this.GetInspectionSource();
                                    oVehSchedule.AssetType.AssetType = m_AssetType;
                                    oVehSchedule.ScheduledStartDateTime = dtStart;
                                    oVehSchedule.ScheduledCompletionDateTime = dtEnd;
                                    oVehSchedule.WorkDescription = GetControlValue("htmlWorkDesc").ToString();
                                    result += oVehSchedule.AddVehicleSchedule();
                                }
                                break;
                        }
                    }
                    if (result.IsSuccess)
                    {
                        // A saved employee booking closes with the chosen date and resource key.
                        // Any other success, including an employee with no matching availability
                        // row, closes with no arguments.
                        if (bSaved)
                        {
                            result += CloseView(m_Avail_Date, sResourceKey);
                        }
                        else
                            result += CloseView();
                    }
                    else if (result.Code == 1111)
                    {
                        // Replaces the marker error with a validation message, so the handler
                        // returns that message's result.
                        string sFldStartTime = GetDecoratedName("ebFromTime");
                        result = SetValidationMessage(sFldStartTime, GetLocalString("StartTimeBeforeEndTime"));
                    }
                }
                else
                {
                    SetValidationMessage("gPoolSchedules", this.GetLocalString("SelectItemFromGrid"));
                }
            }
            return result;
        }

        /// <summary>
        /// Discards list edits and reloads the booking page. InitialLoad then rebuilds the lists
        /// from the group.
        /// </summary>
        public Result OnRefreshSchedule()
        {
            Result result = Result.Success;
            m_EmpList.Clear();
            m_FeqList.Clear();
            m_PeqList.Clear();
            m_VehList.Clear();
            result += SetViewPage(PagePath + "/ScheduleInspectionSchedPage.aspx", false);
            return result;
        }

        /// <summary>
        /// Opens the record behind a clicked schedule block, using the key built in
        /// LoadScheduleViewer. "WorkOrder_123" opens the work order viewer with 123.
        /// "Inspection_&lt;number&gt;_&lt;asset type&gt;" looks up the inspection applet for that
        /// asset type and opens it with the number as text. Keys for leave and other time have no
        /// number part and match none of these branches, so nothing opens.
        /// </summary>
        public Result OnOpenScheduleBlock(string sResourceKey, string sBlockKey)
        {
            Result result = Result.Success;
            string[] arrKey = sBlockKey.Split(new char[] { '_' });

            if (arrKey[0] == ScheduleSource.WorkOrder.ToString())
            {
                result += OpenApplet("Welririx.WorkManagement.WorkOrderViewerApplet", Converter.CastToInt(arrKey[1]));
            }
            else if (arrKey[0] == ScheduleSource.ServiceRequest.ToString())
            {
                result += OpenApplet("Welririx.CRM.SRInfoViewerChildApplet", Converter.CastToInt(arrKey[1]));
            }
            else if (arrKey[0] == ScheduleSource.GroupProject.ToString())
            {
                result += OpenApplet("Welririx.WorkManagement.GroupProjectViewerApplet", Converter.CastToInt(arrKey[1]));
            }
            else if (arrKey[0] == ScheduleSource.Inspection.ToString())
            {
                // An empty moniker means there is no applet for this asset type, so nothing is
                // opened.
                string sMoniker = Welririx.AssetManagement.BaseClassUtil.GetAssetInspectionAppletMoniker(Converter.CastToInt(arrKey[2]), "S");
                if (sMoniker != null && sMoniker.Length > 0)
                    result += OpenApplet(sMoniker, arrKey[1]);
            }

            return result;
        }
		
        /// <summary>
        /// Takes a resource row key such as "FEQ_42" and removes that resource from its list.
        /// Equipment keys are converted to int so Contains finds the boxed value. The viewer is
        /// then redrawn from the lists without reloading the group, so the removal shows and the
        /// row menu comes back.
        /// </summary>
        public Result OnRemoveResource(string sResourceKey, string sBlockKey)
        {
            Result result = Result.Success;
            string[] arrKey = sResourceKey.Split(new char[] { '_' });

            if (arrKey[0] == "EMP")
            {
                if (m_EmpList.Contains(arrKey[1]))
                    m_EmpList.Remove(arrKey[1]);
            }
            else if (arrKey[0] == "FEQ")
            {
                if (m_FeqList.Contains(Converter.CastToInt(arrKey[1])))
                    m_FeqList.Remove(Converter.CastToInt(arrKey[1]));
            }
            else if (arrKey[0] == "PEQ")
            {
                if (m_PeqList.Contains(Converter.CastToInt(arrKey[1])))
                    m_PeqList.Remove(Converter.CastToInt(arrKey[1]));
            }
            else if (arrKey[0] == "VEH")
            {
                if (m_VehList.Contains(Converter.CastToInt(arrKey[1])))
                    m_VehList.Remove(Converter.CastToInt(arrKey[1]));
            }

            result += LoadScheduleViewer(true, false);

            return result;
        }

        /// <summary>
        /// Opens the add-resource modal, 650 wide and 606 high, in add mode. Clearing
        /// m_RemoveResource means OnAddNewResource removes nothing.
        /// </summary>
        public Result OnAddResource(string sResourceKey, string sBlockKey)
        {
            // show resource pool page
            Result result = Result.Success;
            m_RemoveResource = "";

            result = OpenModalWindow(PagePath + "/ScheduleInspectionAddResource.aspx", 650, 520 + 70 + 16, GetLocalString("AddResource"));
            return result;
        }

        /// <summary>
        /// Opens the same modal in replace mode. The clicked row's key is kept so OnAddNewResource
        /// removes that resource before adding the new one.
        /// </summary>
        public Result OnReplaceResource(string sResourceKey, string sBlockKey)
        {
            // show resource pool page
            Result result = Result.Success;
            m_RemoveResource = sResourceKey;

            result = OpenModalWindow(PagePath + "/ScheduleInspectionAddResource.aspx", 650, 520 + 70 + 16, GetLocalString("AddResource"));
            return result;
        }

        #endregion 

        #region Add Resource Events

        /// <summary>
        /// Works like OnTypeChanged for the modal, but without the Group type. It also clears the
        /// job class box and shows that box only for employees.
        /// </summary>
        public Result OnResTypeChanged() // type changed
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
        /// Checks the modal's first page, stores it in the m_Add_ fields, and moves to the modal's
        /// pool table. The job class is reset each time, so a class chosen for an employee search
        /// does not filter a later search of another type.
        /// </summary>
        public Result OnResInfoPageNext()
        {
            Result result = Result.Success;
            bool bValidated = true;

            if (ValidatePageControls())
            {
                if (bValidated)
                {
                    // get resource type
                    m_Add_ScheduleType = GetControlValue("ddbType").ToString();
                    // Reset to 1 so an empty pool ID lists every pool of the type.
                    m_Add_ScheduleKey = 1;
                    m_Add_JobClass = "";
                    switch (m_Add_ScheduleType)
                    {
                        case "Employee":
                            m_Add_TypeCode = GetControlValue("ebTypeCode").ToString();
                            if (m_Add_TypeCode != null && m_Add_TypeCode.Trim().Length > 0)
                            {
                                // Validate pool type code
                                IPoolTypeCode oPoolTypeCode = (IPoolTypeCode)NewComponent("Welririx.ResourcesManager.Scheduling.PoolTypeCode");
                                oPoolTypeCode.Code = m_Add_TypeCode;
                                result = oPoolTypeCode.Load();
                                if (result.IsNoDataFound)
                                {
                                    SetValidationMessage("ebTypeCode", GetLocalString("InvalidTypeCode"));
                                    bValidated = false;
                                }

                            }
                            string sEmpPool = GetControlValue("ebID").ToString();
                            if (sEmpPool != null && sEmpPool.Trim().Length > 0)
                            {
                                // verify pool ID
                                IPoolEmployeeType oEmpPool = (IPoolEmployeeType)NewComponent("Welririx.ResourcesManager.Scheduling.PoolEmployeeType");
                                if (oEmpPool != null)
                                {
                                    oEmpPool.PoolID = sEmpPool;
                                    result = oEmpPool.LoadByID();
                                    if (result.IsSuccess && !result.IsNoDataFound)
                                        m_Add_ScheduleKey = oEmpPool.PoolTypeKey;
                                    else
                                    {
                                        SetValidationMessage("ebID", GetLocalString("InvalidPoolID"));
                                        bValidated = false;
                                    }		
                                }
                            }
                            // validate job class code
                            string sJobClass = GetControlValue("ebJobClass").ToString();
                            // An empty job class entry skips this check, which leaves
                            // m_Add_JobClass empty and applies no class filter in the pool table.
                            if (sJobClass != null && sJobClass.Trim().Length > 0)
                            {
                                IJobClass oClass = (IJobClass)NewComponent("Welririx.Resources.JobClass");
                                if (oClass != null)
                                {
                                    oClass.Code = sJobClass;
                                    result = oClass.Load();
                                    // Stores the code only after it loads.
                                    if (result.IsSuccess && !result.IsNoDataFound)
                                        m_Add_JobClass = oClass.Code;
                                    else
                                    {
                                        SetValidationMessage("ebJobClass", GetLocalString("InvalidJobClass"));
                                        bValidated = false;
                                    }		
                                }
                            }
                            break;
                        // Equipment and vehicle types have no job class. Their checks match the
                        // info page pool checks but write to the m_Add_ fields.
                        case "Fleet":
                            m_Add_TypeCode = GetControlValue("ebTypeCode").ToString();
                            if (m_Add_TypeCode != null && m_Add_TypeCode.Trim().Length > 0)
                            {
                                // check type code for fleet pool
                                IPoolTypeCode oPoolTypeCode = (IPoolTypeCode)NewComponent("Welririx.ResourcesManager.Scheduling.PoolTypeCode");
                                oPoolTypeCode.Code = m_Add_TypeCode;
                                result = oPoolTypeCode.Load();
                                if (result.IsNoDataFound)
                                {
                                    SetValidationMessage("ebTypeCode", GetLocalString("InvalidTypeCode"));
                                    bValidated = false;
                                }
                            }

                            string sFeqPool = GetControlValue("ebID").ToString();
                            if (sFeqPool != null && sFeqPool.Trim().Length > 0)
                            {
                                // check type ID for fleet pool
                                IPoolFleetEquipmentType oFeqPool = (IPoolFleetEquipmentType)NewComponent("Welririx.ResourcesManager.Scheduling.PoolFleetEquipmentType");
                                if (oFeqPool != null)
                                {
                                    oFeqPool.PoolID = sFeqPool;
                                    result = oFeqPool.LoadByID();
                                    if (result.IsSuccess && !result.IsNoDataFound)
                                        m_Add_ScheduleKey = oFeqPool.PoolTypeKey;
                                    else
                                    {
                                        SetValidationMessage("ebID", GetLocalString("InvalidPoolID"));
                                        bValidated = false;
                                    }		
                                }
                            }
                            break;
                        case "Plant":
                            m_Add_TypeCode = GetControlValue("ebTypeCode").ToString();
                            if (m_Add_TypeCode != null && m_Add_TypeCode.Trim().Length > 0)
                            {
                                // check type code for plant pool
                                IPoolTypeCode oPoolTypeCode = (IPoolTypeCode)NewComponent("Welririx.ResourcesManager.Scheduling.PoolTypeCode");
                                oPoolTypeCode.Code = m_Add_TypeCode;
                                result = oPoolTypeCode.Load();
                                if (result.IsNoDataFound)
                                {
                                    SetValidationMessage("ebTypeCode", GetLocalString("InvalidTypeCode"));
                                    bValidated = false;
                                }
                            }
                            string sPeqPool = GetControlValue("ebID").ToString();
                            if (sPeqPool != null && sPeqPool.Trim().Length > 0)
                            {
                                // check type ID for plant pool
                                IPoolPlantEquipmentType oPeqPool = (IPoolPlantEquipmentType)NewComponent("Welririx.ResourcesManager.Scheduling.PoolPlantEquipmentType");
                                if (oPeqPool != null)
                                {
                                    oPeqPool.PoolID = sPeqPool;
                                    result = oPeqPool.LoadByID();
                                    if (result.IsSuccess && !result.IsNoDataFound)
                                        m_Add_ScheduleKey = oPeqPool.PoolTypeKey;
                                    else
                                    {
                                        SetValidationMessage("ebID", GetLocalString("InvalidPoolID"));
                                        bValidated = false;
                                    }		
                                }
                            }
                            break;
                        case "Vehicle":
                            m_Add_TypeCode = GetControlValue("ebTypeCode").ToString();
                            if (m_Add_TypeCode != null && m_Add_TypeCode.Trim().Length > 0)
                            {
                                // check type code for vehicle pool
                                IPoolTypeCode oPoolTypeCode = (IPoolTypeCode)NewComponent("Welririx.ResourcesManager.Scheduling.PoolTypeCode");
                                oPoolTypeCode.Code = m_Add_TypeCode;
                                result = oPoolTypeCode.Load();
                                if (result.IsNoDataFound)
                                {
                                    SetValidationMessage("ebTypeCode", GetLocalString("InvalidTypeCode"));
                                    bValidated = false;
                                }
                            }
                            string sVehPool = GetControlValue("ebID").ToString();
                            if (sVehPool != null && sVehPool.Trim().Length > 0)
                            {
                                // check type ID for vehicle pool
                                IPoolVehicleType oVehPool = (IPoolVehicleType)NewComponent("Welririx.ResourcesManager.Scheduling.PoolVehicleType");
                                if (oVehPool != null)
                                {
                                    oVehPool.PoolID = sVehPool;
                                    result = oVehPool.LoadByID();
                                    if (result.IsSuccess && !result.IsNoDataFound)
                                        m_Add_ScheduleKey = oVehPool.PoolTypeKey;
                                    else
                                    {
                                        SetValidationMessage("ebID", GetLocalString("InvalidPoolID"));
                                        bValidated = false;
                                    }		
                                }
                            }
                            break;
                        default:
                            bValidated = false;
                            break;
                    }
                }
                if (bValidated)
                {
                    // if no validation error, open schedule resource table

                    result += SetViewPage(PagePath + "/ScheduleInspectionAddResourceTable.aspx");
                }
            }

            return result;			
        }

        /// <summary>
        /// Returns to the modal's first page. The m_Add_ fields stay as they are until Next runs
        /// again.
        /// </summary>
        public Result OnResTablePrev()
        {
            Result result = Result.Success;

            result = SetViewPage(PagePath + "/ScheduleInspectionAddResource.aspx");

            return result;
        }

        /// <summary>
        /// Takes the resource key from the chosen row and removes the resource being replaced, if
        /// there is one. It then adds the new key to the list for the modal's type and closes the
        /// modal, so the viewer runs OnRefreshFromAddRes. A resource already in the list is not
        /// added twice.
        /// </summary>
        public Result OnAddNewResource()
        {
            Result result = Result.Success;
            string sKey = "";
            GridState gsPoolSchedules = GetControlValue("gPoolSchedules") as GridState;
            if (gsPoolSchedules != null)
            {
                if (gsPoolSchedules.SelectedKey != null)
                {
                    // get selected cell key value
                    foreach (GridState.GridCell cell in gsPoolSchedules.SelectedRows[0].Cells)
                    {
                        if (cell.Column.ID == "gcPResourceKey")
                        {
                            sKey = cell.Value.ToString();
                            break;
                        }
                    }
                    // The replaced resource is removed before the new key is checked. It is
                    // therefore gone even when the row had no key, and in that case the modal
                    // stays open.
                    if (m_RemoveResource.Length > 0)
                    {
                        string[] arrResource = m_RemoveResource.Split(new char[] { '_' });
                        if (arrResource[0] == "EMP")
                        {
                            if (m_EmpList.Contains(arrResource[1]))
                                m_EmpList.Remove(arrResource[1]);
                        }
                        else if (arrResource[0] == "FEQ")
                        {
                            if (m_FeqList.Contains(Converter.CastToInt(arrResource[1])))
                                m_FeqList.Remove(Converter.CastToInt(arrResource[1]));
                        }
                        else if (arrResource[0] == "PEQ")
                        {
                            if (m_PeqList.Contains(Converter.CastToInt(arrResource[1])))
                                m_PeqList.Remove(Converter.CastToInt(arrResource[1]));
                        }
                        else if (arrResource[0] == "VEH")
                        {
                            if (m_VehList.Contains(Converter.CastToInt(arrResource[1])))
                                m_VehList.Remove(Converter.CastToInt(arrResource[1]));
                        }
                    }

                    // add resource to list
                    if (sKey != null && sKey.Trim().Length > 0)
                    {
                        // Employees are compared as strings, and the other types as converted
                        // ints, to match how each list stores its values.
                        if (m_Add_ScheduleType == "Employee")
                        {
                            if (!m_EmpList.Contains(sKey))
                                m_EmpList.Add(sKey);
                        }
                        else if (m_Add_ScheduleType == "Fleet")
                        {
                            if (!m_FeqList.Contains(Converter.CastToInt(sKey)))
                                m_FeqList.Add(Converter.CastToInt(sKey));
                        }
                        else if (m_Add_ScheduleType == "Plant")
                        {
                            if (!m_PeqList.Contains(Converter.CastToInt(sKey)))
                                m_PeqList.Add(Converter.CastToInt(sKey));
                        }
                        else if (m_Add_ScheduleType == "Vehicle")
                        {
                            if (!m_VehList.Contains(Converter.CastToInt(sKey)))
                                m_VehList.Add(Converter.CastToInt(sKey));
                        }

                        // Closing names OnRefreshFromAddRes as the handler to run next, which
                        // redraws the viewer from the edited lists.
                        result += base.CloseModalView("OnRefreshFromAddRes");
                    }
                }
                else
                {
                    SetValidationMessage("gPoolSchedules", this.GetLocalString("SelectItemFromGrid"));
                }
            }
            return result;
        }

        /// <summary>
        /// Redraws the viewer with row menus and without reloading the group, so added or replaced
        /// resources stay in it.
        /// </summary>
        public Result OnRefreshFromAddRes()
        {
            return LoadScheduleViewer(true, false);
        }
        #endregion

        #endregion

        #region Private Methods
        /// <summary>
        /// Looks up localized text by resource ID. The same variable is passed as both the ID and
        /// the output, so if the lookup leaves it unchanged, the ID itself is returned.
        /// </summary>
        private string GetLocalString(string ResourceId)
        {
            string sResource = ResourceId;
            LoadLocalString(ref sResource, sResource);
            return sResource;
        }

        /// <summary>
        /// Fills the group grid with free blocks for each day in the range. With a chosen group
        /// key, it loads that group and uses it only if it passes the type code filter. Otherwise
        /// it loads every group, narrowed by the type code when one is given. Each group is checked
        /// for every day from start to end inclusive, so an empty end date (30 days after the
        /// start) gives 31 days per group. Exceptions are shown in an error box, and the result
        /// gathered so far is returned.
        /// </summary>
        private Result LoadResourceTableForGroup()
		{
			Result result = Result.Success;
            try
            {
                DataTable dtGrp = new DataTable();

                // The dates are rebuilt without their time parts, so the day loop compares whole
                // days.
                DateTime dtStart = new DateTime(m_StartDate.Year, m_StartDate.Month, m_StartDate.Day);
                DateTime dtEnd = new DateTime(m_EndDate.Year, m_EndDate.Month, m_EndDate.Day);
                DateTime dtTemp = new DateTime(m_StartDate.Year, m_StartDate.Month, m_StartDate.Day);
                if (m_ScheduleKey > 1)
                {
                    IUsageGroupType oUsageGroupType = (IUsageGroupType)NewComponent("Welririx.ResourcesManager.Scheduling.UsageGroupType");
                    if (oUsageGroupType != null)
                    {
                        oUsageGroupType.UsageGroupKey = m_ScheduleKey;
                        result = oUsageGroupType.LoadByKey();
                        if (result.IsSuccess && !result.IsNoDataFound)
                        {
                            // An empty type code accepts the group. Otherwise the group's type
                            // code must match exactly.
                            if (m_TypeCode.Length == 0 || oUsageGroupType.GroupType.Code == m_TypeCode)
                            {
                                while (dtTemp.Date <= dtEnd.Date)
                                {
                                    result += GetTimeForGroup(oUsageGroupType, dtGrp, dtTemp);
                                    dtTemp = dtTemp.AddDays(1);
                                }
                            }
                        }			
                    }
                }
                else
                {
                    IUsageGroupTypeCollection oUsageGroupColl = (IUsageGroupTypeCollection)NewComponent("Welririx.ResourcesManager.Scheduling.UsageGroupTypeCollection");
                    if (oUsageGroupColl != null)
                    {
                        // A type code narrows the collection load. Without one, every group is
                        // loaded.
                        if (m_TypeCode.Length > 0)
                            oUsageGroupColl.GroupType = m_TypeCode;
                        result += oUsageGroupColl.Load();
                        if (result.IsSuccess && !result.IsNoDataFound)
                        {
                            foreach (IUsageGroupType oUsageGroupType in oUsageGroupColl)
                            {
                                // The day cursor restarts at the first day for each group.
                                dtTemp = dtStart;
                                while (dtTemp.Date <= dtEnd.Date)
                                {
                                    result += GetTimeForGroup(oUsageGroupType, dtGrp, dtTemp);
                                    dtTemp = dtTemp.AddDays(1);
                                }
                            }
                        }
                    }
                }

                // If no block was added, the table has no columns, because AddTimeToGroupDataTable
                // creates them on its first call.
                Grid gGroupSchedules = this.FindControl("gGroupSchedules") as Grid;
                if (gGroupSchedules != null)
                    gGroupSchedules.AddData(dtGrp);
            }
            catch (Exception err)
            {
                OpenErrorBox(err);
            }

			return result;
		}
		
		/// <summary>
		/// Adds one day's blocks for one group: full-availability blocks first, then partial blocks
		/// that are not already listed as full. Both lookups receive the daily window and the
		/// work-hours flag. Each result table maps a block's start to its end.
		/// </summary>
		private Result GetTimeForGroup(IUsageGroupType oGroup, DataTable dataTable, DateTime CheckDate)
		{
			Result result = Result.Success;
			Hashtable htFullAvailability = new Hashtable();
			Hashtable htPartialAvailability = new Hashtable();
			result = oGroup.GetFullAvailability(CheckDate, this.m_StartTime, this.m_EndTime, !m_UseNonWorkHours, ref htFullAvailability);
			
			// Full blocks are added only when the lookup succeeded and returned at least one
			// block.
			if (result.IsSuccess && htFullAvailability.Count > 0)
			{
				result += AddTimeToGroupDataTable(dataTable, oGroup.GroupID, htFullAvailability, GetLocalString("FullAvailability"), CheckDate);
			}
			
			// Adds to result, so a failure of the full lookup is kept after this call.
			result += oGroup.GetPartialAvailability(CheckDate, m_StartTime, m_EndTime, !m_UseNonWorkHours, ref htPartialAvailability);
			// Partial blocks are added whenever any were returned, whatever the two lookups'
			// results were.
			if (htPartialAvailability.Count > 0)
			{
                // remove the items from the partial availibility List that exist in the Full Availability List
                Hashtable oClone = (Hashtable)htPartialAvailability.Clone();
                // Enumerates a copy, because removing entries from a Hashtable while enumerating
                // it makes the enumerator fail. The removals are made on the original.
                IDictionaryEnumerator oEnumerator = oClone.GetEnumerator();
                while (oEnumerator.MoveNext()) 
                {
                    // A partial block is dropped only when the full table has the same start and
                    // the same end. A block with the same start but a different end stays as
                    // partial.
                    if (htFullAvailability.Contains(oEnumerator.Key) && (DateTime)htFullAvailability[oEnumerator.Key] == (DateTime)oEnumerator.Value)
                        htPartialAvailability.Remove(oEnumerator.Key);
                }
				result += AddTimeToGroupDataTable(dataTable, oGroup.GroupID, htPartialAvailability, GetLocalString("PartialAvailability"), CheckDate);
			}

			return result;
		}

		/// <summary>
		/// Adds one row for each block at least as long as m_Duration, and creates the six columns
		/// on first use. For example, with a duration of 1 hour 30, a block from 08:00 to 10:00 (2
		/// hours) is kept and one from 09:00 to 10:00 is dropped. The sort text joins the year,
		/// two-digit month and day, the availability label, and the two-digit start hour and
		/// minute. Rows therefore sort by day, then label, then start time.
		/// </summary>
		private Result AddTimeToGroupDataTable(DataTable dataTable, string GroupID, Hashtable htTimeBlock, string Availability, DateTime CheckDate)
		{
			Result result = Result.Success;
            DateTime Date = new DateTime(CheckDate.Year, CheckDate.Month, CheckDate.Day);
			if (dataTable.Columns.Count <= 0)
			{	// table haven't been created
                dataTable.Columns.Add("gcGDate", typeof(System.DateTime));
                dataTable.Columns.Add("gcGTimeRange", typeof(string));   //		column key
				dataTable.Columns.Add("gcGAvailability", typeof(string));
				dataTable.Columns.Add("gcGGroupID", typeof(string));
				dataTable.Columns.Add("gcGKey", typeof(int));
				dataTable.Columns.Add("gcGSort", typeof(string));
			}
			IDictionaryEnumerator Enumerator = htTimeBlock.GetEnumerator();
			while (Enumerator.MoveNext())
			{
				TimeSpan tsDiff;
				DateTime dtEnd = (DateTime)Enumerator.Value;
				// Only times of day are compared, so the difference assumes both ends fall on the
				// same day.
				tsDiff = dtEnd.TimeOfDay - ((DateTime)Enumerator.Key).TimeOfDay;
				if (tsDiff >= m_Duration)
				dataTable.Rows.Add(new object[] {
									Date,
					(((DateTime)Enumerator.Key).TimeOfDay).ToString() + " - " + 
					(((DateTime)Enumerator.Value).TimeOfDay).ToString(),
					Availability,
					GroupID,
					++m_GridCount,
					Date.Year.ToString() +
					Date.Month.ToString().PadLeft(2, '0') +
					Date.Day.ToString().PadLeft(2, '0') +
					Availability
										   +
					((DateTime)Enumerator.Key).Hour.ToString().PadLeft(2, '0') +
					((DateTime)Enumerator.Key).Minute.ToString().PadLeft(2, '0')
									});
			}
			return result;			
		}

        /// <summary>
        /// Follows the same flow as LoadResourceTableForGroup, for employee pools. A chosen pool
        /// key loads one pool if it passes the type code filter; otherwise every pool for the type
        /// code is loaded. Each pool is then checked day by day into the pool grid.
        /// </summary>
        public Result LoadResourceTableForEmployee()
        {
            Result result = Result.Success;
            try
            {
                DataTable dtEmpTable = new DataTable();

                DateTime dtStart = new DateTime(m_StartDate.Year, m_StartDate.Month, m_StartDate.Day);
                DateTime dtEnd = new DateTime(m_EndDate.Year, m_EndDate.Month, m_EndDate.Day);
                DateTime dtTemp = new DateTime(m_StartDate.Year, m_StartDate.Month, m_StartDate.Day);
                if (m_ScheduleKey > 1)
                {
                    IPoolEmployeeType oPoolType = (IPoolEmployeeType)NewComponent("Welririx.ResourcesManager.Scheduling.PoolEmployeeType");
                    if (oPoolType != null)
                    {
                        oPoolType.PoolTypeKey = m_ScheduleKey;
                        result = oPoolType.LoadByKey();
                        if (result.IsSuccess && !result.IsNoDataFound)
                        {
                            if (m_TypeCode.Length == 0 || oPoolType.PoolType.Code == m_TypeCode)
                            {
                                while (dtTemp.Date <= dtEnd.Date)
                                {
                                    result += GetTimeForEmployeePool(oPoolType, dtEmpTable, dtTemp);
                                    dtTemp = dtTemp.AddDays(1);
                                }
                            }
                        }
                    }
                }
                else
                {
                    IPoolEmployeeTypeCollection oPoolColl = (IPoolEmployeeTypeCollection)NewComponent("Welririx.ResourcesManager.Scheduling.PoolEmployeeTypeCollection");
                    if (oPoolColl != null)
                    {
                        if (m_TypeCode.Length > 0)
                            oPoolColl.PoolType = m_TypeCode;
                        result += oPoolColl.Load();
                        if (result.IsSuccess && !result.IsNoDataFound)
                        {
                            foreach (IPoolEmployeeType oPoolType in oPoolColl)
                            {
                                dtTemp = dtStart;
                                while (dtTemp.Date <= dtEnd.Date)
                                {
                                    result += GetTimeForEmployeePool(oPoolType, dtEmpTable, dtTemp);
                                    dtTemp = dtTemp.AddDays(1);
                                }
                            }
                        }
                    }
                }

                Grid gTab = this.FindControl("gPoolSchedules") as Grid;
                if (gTab != null)
                    gTab.AddData(dtEmpTable);
            }
            catch (Exception err)
            {
                OpenErrorBox(err);
            }

            return result;
        }

        /// <summary>
        /// Follows the same flow as LoadResourceTableForEmployee, using fleet equipment pools and
        /// GetTimeForFleetPool.
        /// </summary>
        public Result LoadResourceTableForFleet()
        {
            Result result = Result.Success;
            try
            {
                DataTable dtFleetTable = new DataTable();

                DateTime dtStart = new DateTime(m_StartDate.Year, m_StartDate.Month, m_StartDate.Day);
                DateTime dtEnd = new DateTime(m_EndDate.Year, m_EndDate.Month, m_EndDate.Day);
                DateTime dtTemp = new DateTime(m_StartDate.Year, m_StartDate.Month, m_StartDate.Day);
                if (m_ScheduleKey > 1)
                {
                    IPoolFleetEquipmentType oPoolType = (IPoolFleetEquipmentType)NewComponent("Welririx.ResourcesManager.Scheduling.PoolFleetEquipmentType");
                    if (oPoolType != null)
                    {
                        oPoolType.PoolTypeKey = m_ScheduleKey;
                        result = oPoolType.LoadByKey();
                        if (result.IsSuccess && !result.IsNoDataFound)
                        {
                            if (m_TypeCode.Length == 0 || oPoolType.PoolType.Code == m_TypeCode)
                            {
                                while (dtTemp.Date <= dtEnd.Date)
                                {
                                    result += GetTimeForFleetPool(oPoolType, dtFleetTable, dtTemp);
                                    dtTemp = dtTemp.AddDays(1);
                                }
                            }
                        }
                    }
                }
                else
                {
                    IPoolFleetEquipmentTypeCollection oPoolColl = (IPoolFleetEquipmentTypeCollection)NewComponent("Welririx.ResourcesManager.Scheduling.PoolFleetEquipmentTypeCollection");
                    if (oPoolColl != null)
                    {
                        if (m_TypeCode.Length > 0)
                            oPoolColl.PoolType = m_TypeCode;
                        result += oPoolColl.Load();
                        if (result.IsSuccess && !result.IsNoDataFound)
                        {
                            foreach (IPoolFleetEquipmentType oPoolType in oPoolColl)
                            {
                                dtTemp = dtStart;
                                while (dtTemp.Date <= dtEnd.Date)
                                {
                                    result += GetTimeForFleetPool(oPoolType, dtFleetTable, dtTemp);
                                    dtTemp = dtTemp.AddDays(1);
                                }
                            }
                        }
                    }
                }

                Grid gTab = this.FindControl("gPoolSchedules") as Grid;
                if (gTab != null)
                    gTab.AddData(dtFleetTable);
            }
            catch (Exception err)
            {
                OpenErrorBox(err);
            }

            return result;
        }

        /// <summary>
        /// Follows the same flow as LoadResourceTableForEmployee, using plant equipment pools and
        /// GetTimeForPlantPool.
        /// </summary>
        public Result LoadResourceTableForPlant()
        {
            Result result = Result.Success;
            try
            {
                DataTable dtPlantTable = new DataTable();

                DateTime dtStart = new DateTime(m_StartDate.Year, m_StartDate.Month, m_StartDate.Day);
                DateTime dtEnd = new DateTime(m_EndDate.Year, m_EndDate.Month, m_EndDate.Day);
                DateTime dtTemp = new DateTime(m_StartDate.Year, m_StartDate.Month, m_StartDate.Day);
                if (m_ScheduleKey > 1)
                {
                    IPoolPlantEquipmentType oPoolType = (IPoolPlantEquipmentType)NewComponent("Welririx.ResourcesManager.Scheduling.PoolPlantEquipmentType");
                    if (oPoolType != null)
                    {
                        oPoolType.PoolTypeKey = m_ScheduleKey;
                        result = oPoolType.LoadByKey();
                        if (result.IsSuccess && !result.IsNoDataFound)
                        {
                            if (m_TypeCode.Length == 0 || oPoolType.PoolType.Code == m_TypeCode)
                            {
                                while (dtTemp.Date <= dtEnd.Date)
                                {
                                    result += GetTimeForPlantPool(oPoolType, dtPlantTable, dtTemp);
                                    dtTemp = dtTemp.AddDays(1);
                                }
                            }
                        }
                    }
                }
                else
                {
                    IPoolPlantEquipmentTypeCollection oPoolColl = (IPoolPlantEquipmentTypeCollection)NewComponent("Welririx.ResourcesManager.Scheduling.PoolPlantEquipmentTypeCollection");
                    if (oPoolColl != null)
                    {
                        if (m_TypeCode.Length > 0)
                            oPoolColl.PoolType = m_TypeCode;
                        result += oPoolColl.Load();
                        if (result.IsSuccess && !result.IsNoDataFound)
                        {
                            foreach (IPoolPlantEquipmentType oPoolType in oPoolColl)
                            {
                                dtTemp = dtStart;
                                while (dtTemp.Date <= dtEnd.Date)
                                {
                                    result += GetTimeForPlantPool(oPoolType, dtPlantTable, dtTemp);
                                    dtTemp = dtTemp.AddDays(1);
                                }
                            }
                        }
                    }
                }

                Grid gTab = this.FindControl("gPoolSchedules") as Grid;
                if (gTab != null)
                    gTab.AddData(dtPlantTable);
            }
            catch (Exception err)
            {
                OpenErrorBox(err);
            }

            return result;
        }

        /// <summary>
        /// Follows the same flow as LoadResourceTableForEmployee, using vehicle pools and
        /// GetTimeForVehiclePool.
        /// </summary>
        public Result LoadResourceTableForVehicle()
        {
            Result result = Result.Success;
            try
            {
                DataTable dtVehTable = new DataTable();

                DateTime dtStart = new DateTime(m_StartDate.Year, m_StartDate.Month, m_StartDate.Day);
                DateTime dtEnd = new DateTime(m_EndDate.Year, m_EndDate.Month, m_EndDate.Day);
                DateTime dtTemp = new DateTime(m_StartDate.Year, m_StartDate.Month, m_StartDate.Day);
                if (m_ScheduleKey > 1)
                {
                    IPoolVehicleType oPoolType = (IPoolVehicleType)NewComponent("Welririx.ResourcesManager.Scheduling.PoolVehicleType");
                    if (oPoolType != null)
                    {
                        oPoolType.PoolTypeKey = m_ScheduleKey;
                        result = oPoolType.LoadByKey();
                        if (result.IsSuccess && !result.IsNoDataFound)
                        {
                            if (m_TypeCode.Length == 0 || oPoolType.PoolType.Code == m_TypeCode)
                            {
                                while (dtTemp.Date <= dtEnd.Date)
                                {
                                    result += GetTimeForVehiclePool(oPoolType, dtVehTable, dtTemp);
                                    dtTemp = dtTemp.AddDays(1);
                                }
                            }
                        }
                    }
                }
                else
                {
                    IPoolVehicleTypeCollection oPoolColl = (IPoolVehicleTypeCollection)NewComponent("Welririx.ResourcesManager.Scheduling.PoolVehicleTypeCollection");
                    if (oPoolColl != null)
                    {
                        if (m_TypeCode.Length > 0)
                            oPoolColl.PoolType = m_TypeCode;
                        result += oPoolColl.Load();
                        if (result.IsSuccess && !result.IsNoDataFound)
                        {
                            foreach (IPoolVehicleType oPoolType in oPoolColl)
                            {
                                dtTemp = dtStart;
                                while (dtTemp.Date <= dtEnd.Date)
                                {
                                    result += GetTimeForVehiclePool(oPoolType, dtVehTable, dtTemp);
                                    dtTemp = dtTemp.AddDays(1);
                                }
                            }
                        }
                    }
                }

                Grid gTab = this.FindControl("gPoolSchedules") as Grid;
                if (gTab != null)
                    gTab.AddData(dtVehTable);
            }
            catch (Exception err)
            {
                OpenErrorBox(err);
            }

            return result;
        }

        /// <summary>
        /// Adds one day's free blocks for each employee in the pool, with the employee ID as both
        /// label and key. The same table object is passed by reference for every member. result is
        /// reassigned for each member, so the returned value reflects the last member's lookup and
        /// row adds.
        /// </summary>
        private Result GetTimeForEmployeePool(IPoolEmployeeType oPool, DataTable dataTable, DateTime CheckDate)
        {
            Result result = Result.Success;
            Hashtable htTimeBlock = new Hashtable();

            foreach (IPoolEmployee oPoolEmp in oPool.PoolEmployees)
            {
                result = oPoolEmp.GetResourceAvailability(CheckDate, m_StartTime, m_EndTime, !m_UseNonWorkHours, ref htTimeBlock);
                if (result.IsSuccess && htTimeBlock.Count > 0)
                {
                    result += AddTimeToPoolDataTable(dataTable, oPoolEmp.Employee.EmployeeID, oPoolEmp.Employee.EmployeeID, oPoolEmp.OrderOfAssignment, htTimeBlock, CheckDate);
                }
            }

            return result;
        }

        /// <summary>
        /// Equipment members show their asset ID as the label and use the asset key as the row key,
        /// which OnSchedulePoolInspection converts back to int. Their lookup takes no work-hours
        /// flag.
        /// </summary>
        private Result GetTimeForFleetPool(IPoolFleetEquipmentType oPool, DataTable dataTable, DateTime CheckDate)
        {
            Result result = Result.Success;
            Hashtable htTimeBlock = new Hashtable();

            foreach (IPoolFleetEquipment oPoolFeq in oPool.PoolFleetEquipments)
            {
                result = oPoolFeq.GetResourceAvailability(CheckDate, m_StartTime, m_EndTime, ref htTimeBlock);
                if (result.IsSuccess && htTimeBlock.Count > 0)
                {
                    result += AddTimeToPoolDataTable(dataTable, oPoolFeq.Asset.ID, oPoolFeq.Asset.AssetKey.ToString(), oPoolFeq.OrderOfAssignment, htTimeBlock, CheckDate);
                }
            }

            return result;
        }

        /// <summary>
        /// Same as GetTimeForFleetPool, for the plant equipment members of the pool.
        /// </summary>
        private Result GetTimeForPlantPool(IPoolPlantEquipmentType oPool, DataTable dataTable, DateTime CheckDate)
        {
            Result result = Result.Success;
            Hashtable htTimeBlock = new Hashtable();

            foreach (IPoolPlantEquipment oPoolPeq in oPool.PoolPlantEquipments)
            {
                result = oPoolPeq.GetResourceAvailability(CheckDate, m_StartTime, m_EndTime, ref htTimeBlock);
                if (result.IsSuccess && htTimeBlock.Count > 0)
                {
                    result += AddTimeToPoolDataTable(dataTable, oPoolPeq.Asset.ID, oPoolPeq.Asset.AssetKey.ToString(), oPoolPeq.OrderOfAssignment, htTimeBlock, CheckDate);
                }
            }

            return result;
        }

        /// <summary>
        /// Same as GetTimeForFleetPool, for the vehicle members of the pool.
        /// </summary>
        private Result GetTimeForVehiclePool(IPoolVehicleType oPool, DataTable dataTable, DateTime CheckDate)
        {
            Result result = Result.Success;
            Hashtable htTimeBlock = new Hashtable();

            foreach (IPoolVehicle oPoolVeh in oPool.PoolVehicles)
            {
                result = oPoolVeh.GetResourceAvailability(CheckDate, m_StartTime, m_EndTime, ref htTimeBlock);
                if (result.IsSuccess && htTimeBlock.Count > 0)
                {
                    result += AddTimeToPoolDataTable(dataTable, oPoolVeh.Asset.ID, oPoolVeh.Asset.AssetKey.ToString(), oPoolVeh.OrderOfAssignment, htTimeBlock, CheckDate);
                }
            }

            return result;
        }

        /// <summary>
        /// Builds rows for the pool grids the same way AddTimeToGroupDataTable does, but with
        /// resource label and key columns. The sort text is the day, the start hour and minute, and
        /// then the assignment order. Resources free at the same start therefore sort by order:
        /// order 1 at 08:00 gives text ending "08001".
        /// </summary>
        private Result AddTimeToPoolDataTable(DataTable dataTable, string ResourceID, string ResourceKey, int Order, Hashtable htTimeBlock, DateTime CheckDate)
        {
            Result result = Result.Success;
            DateTime Date = new DateTime(CheckDate.Year, CheckDate.Month, CheckDate.Day);
            if (dataTable.Columns.Count <= 0)
            {	// table haven't been created
                dataTable.Columns.Add("gcPDate", typeof(System.DateTime));
                dataTable.Columns.Add("gcPTimeRange", typeof(string));
                dataTable.Columns.Add("gcPResource", typeof(string));
                dataTable.Columns.Add("gcPResourceKey", typeof(string));
                dataTable.Columns.Add("gcPKey", typeof(int));
                dataTable.Columns.Add("gcPSort", typeof(string));
            }
            IDictionaryEnumerator Enumerator = htTimeBlock.GetEnumerator();
            while (Enumerator.MoveNext())
            {
                TimeSpan tsDiff;
                DateTime dtEnd = (DateTime)Enumerator.Value;
                tsDiff = dtEnd.TimeOfDay - ((DateTime)Enumerator.Key).TimeOfDay;
                if (tsDiff >= m_Duration)
                    dataTable.Rows.Add(new object[] {
												Date,
						(((DateTime)Enumerator.Key).TimeOfDay).ToString() + " - " + 
						(((DateTime)Enumerator.Value).TimeOfDay).ToString(),
						ResourceID,
						ResourceKey,
						++m_GridCount,
						Date.Year.ToString() +
						Date.Month.ToString().PadLeft(2, '0') +
						Date.Day.ToString().PadLeft(2, '0') +
						((DateTime)Enumerator.Key).Hour.ToString().PadLeft(2, '0') +
						((DateTime)Enumerator.Key).Minute.ToString().PadLeft(2, '0') +
						Order.ToString()
					});
            }
            return result;

        }

        /// <summary>
        /// Fills the modal's pool grid for the one chosen day, using the time range of the chosen
        /// group row rather than the info page window. A chosen pool key loads one pool if it
        /// passes the type code filter; otherwise every pool is loaded, narrowed by type code if
        /// one is given.
        /// </summary>
        public Result LoadResourceTableForResEmployee()
        {
            Result result = Result.Success;
            try
            {
                DataTable dtEmpTable = new DataTable();

                if (m_Add_ScheduleKey > 1)
                {
                    IPoolEmployeeType oEmpPoolType = (IPoolEmployeeType)NewComponent("Welririx.ResourcesManager.Scheduling.PoolEmployeeType");
                    if (oEmpPoolType != null)
                    {
                        oEmpPoolType.PoolTypeKey = m_Add_ScheduleKey;
                        result = oEmpPoolType.LoadByKey();
                        // The day is m_Avail_Date, which was set from the group row picked before
                        // the viewer opened.
                        if (result.IsSuccess && !result.IsNoDataFound && (m_Add_TypeCode.Length == 0 || oEmpPoolType.PoolType.Code == m_Add_TypeCode))
                            result += GetTimeForEmployeeResPool(oEmpPoolType, dtEmpTable, m_Avail_Date);
                    }
                }
                else
                {
                    IPoolEmployeeTypeCollection oEmpPoolColl = (IPoolEmployeeTypeCollection)NewComponent("Welririx.ResourcesManager.Scheduling.PoolEmployeeTypeCollection");
                    if (oEmpPoolColl != null)
                    {
                        if (m_Add_TypeCode.Length > 0)
                            oEmpPoolColl.PoolType = m_Add_TypeCode;
                        result += oEmpPoolColl.Load();
                        if (result.IsSuccess && !result.IsNoDataFound)
                        {
                            foreach (IPoolEmployeeType oEmpPoolType in oEmpPoolColl)
                            {
                                result += GetTimeForEmployeeResPool(oEmpPoolType, dtEmpTable, m_Avail_Date);
                            }
                        }
                    }
                }

                Grid gTab = this.FindControl("gPoolSchedules") as Grid;
                if (gTab != null)
                    gTab.AddData(dtEmpTable);
            }
            catch (Exception err)
            {
                OpenErrorBox(err);
            }

            return result;
        }

        /// <summary>
        /// Same as LoadResourceTableForResEmployee, for fleet equipment pools.
        /// </summary>
        public Result LoadResourceTableForResFleet()
        {
            Result result = Result.Success;
            try
            {
                DataTable dtFleetTable = new DataTable();

                if (m_Add_ScheduleKey > 1)
                {
                    IPoolFleetEquipmentType oPoolType = (IPoolFleetEquipmentType)NewComponent("Welririx.ResourcesManager.Scheduling.PoolFleetEquipmentType");
                    if (oPoolType != null)
                    {
                        oPoolType.PoolTypeKey = m_Add_ScheduleKey;
                        result = oPoolType.LoadByKey();
                        if (result.IsSuccess && !result.IsNoDataFound && (m_Add_TypeCode.Length == 0 || oPoolType.PoolType.Code == m_Add_TypeCode))
                            result += GetTimeForFleetResPool(oPoolType, dtFleetTable, m_Avail_Date);
                    }
                }
                else
                {
                    IPoolFleetEquipmentTypeCollection oPoolColl = (IPoolFleetEquipmentTypeCollection)NewComponent("Welririx.ResourcesManager.Scheduling.PoolFleetEquipmentTypeCollection");
                    if (oPoolColl != null)
                    {
                        if (m_Add_TypeCode.Length > 0)
                            oPoolColl.PoolType = m_Add_TypeCode;
                        result += oPoolColl.Load();
                        if (result.IsSuccess && !result.IsNoDataFound)
                        {
                            foreach (IPoolFleetEquipmentType oPoolType in oPoolColl)
                            {
                                result += GetTimeForFleetResPool(oPoolType, dtFleetTable, m_Avail_Date);
                            }
                        }
                    }
                }

                Grid gTab = this.FindControl("gPoolSchedules") as Grid;
                if (gTab != null)
                    gTab.AddData(dtFleetTable);
            }
            catch (Exception err)
            {
                OpenErrorBox(err);
            }

            return result;
        }

        /// <summary>
        /// Same as LoadResourceTableForResEmployee, for plant equipment pools.
        /// </summary>
        public Result LoadResourceTableForResPlant()
        {
            Result result = Result.Success;
            try
            {
                DataTable dtPlantTable = new DataTable();

                if (m_Add_ScheduleKey > 1)
                {
                    IPoolPlantEquipmentType oPoolType = (IPoolPlantEquipmentType)NewComponent("Welririx.ResourcesManager.Scheduling.PoolPlantEquipmentType");
                    if (oPoolType != null)
                    {
                        oPoolType.PoolTypeKey = m_Add_ScheduleKey;
                        result = oPoolType.LoadByKey();
                        if (result.IsSuccess && !result.IsNoDataFound && (m_Add_TypeCode.Length == 0 || oPoolType.PoolType.Code == m_Add_TypeCode))
                            result += GetTimeForPlantResPool(oPoolType, dtPlantTable, m_Avail_Date);
                    }
                }
                else
                {
                    IPoolPlantEquipmentTypeCollection oPoolColl = (IPoolPlantEquipmentTypeCollection)NewComponent("Welririx.ResourcesManager.Scheduling.PoolPlantEquipmentTypeCollection");
                    if (oPoolColl != null)
                    {
                        if (m_Add_TypeCode.Length > 0)
                            oPoolColl.PoolType = m_Add_TypeCode;
                        result += oPoolColl.Load();
                        if (result.IsSuccess && !result.IsNoDataFound)
                        {
                            foreach (IPoolPlantEquipmentType oPoolType in oPoolColl)
                            {
                                result += GetTimeForPlantResPool(oPoolType, dtPlantTable, m_Avail_Date);
                            }
                        }
                    }
                }

                Grid gTab = this.FindControl("gPoolSchedules") as Grid;
                if (gTab != null)
                    gTab.AddData(dtPlantTable);
            }
            catch (Exception err)
            {
                OpenErrorBox(err);
            }

            return result;
        }

        /// <summary>
        /// Same as LoadResourceTableForResEmployee, for vehicle pools.
        /// </summary>
        public Result LoadResourceTableForResVehicle()
        {
            Result result = Result.Success;
            try
            {
                DataTable dtVehTable = new DataTable();

                if (m_Add_ScheduleKey > 1)
                {
                    IPoolVehicleType oPoolType = (IPoolVehicleType)NewComponent("Welririx.ResourcesManager.Scheduling.PoolVehicleType");
                    if (oPoolType != null)
                    {
                        oPoolType.PoolTypeKey = m_Add_ScheduleKey;
                        result = oPoolType.LoadByKey();
                        if (result.IsSuccess && !result.IsNoDataFound && (m_Add_TypeCode.Length == 0 || oPoolType.PoolType.Code == m_Add_TypeCode))
                            result += GetTimeForVehicleResPool(oPoolType, dtVehTable, m_Avail_Date);
                    }
                }
                else
                {
                    IPoolVehicleTypeCollection oPoolColl = (IPoolVehicleTypeCollection)NewComponent("Welririx.ResourcesManager.Scheduling.PoolVehicleTypeCollection");
                    if (oPoolColl != null)
                    {
                        if (m_Add_TypeCode.Length > 0)
                            oPoolColl.PoolType = m_Add_TypeCode;
                        result += oPoolColl.Load();
                        if (result.IsSuccess && !result.IsNoDataFound)
                        {
                            foreach (IPoolVehicleType oPoolType in oPoolColl)
                            {
                                result += GetTimeForVehicleResPool(oPoolType, dtVehTable, m_Avail_Date);
                            }
                        }
                    }
                }

                Grid gTab = this.FindControl("gPoolSchedules") as Grid;
                if (gTab != null)
                    gTab.AddData(dtVehTable);
            }
            catch (Exception err)
            {
                OpenErrorBox(err);
            }

            return result;
        }

        /// <summary>
        /// Lists employees who are free during the chosen row's time range. With a job class set,
        /// an employee is kept only if one of their classifications has that code. bValidated is
        /// reset for each employee, so one failure does not carry over to the next.
        /// </summary>
        private Result GetTimeForEmployeeResPool(IPoolEmployeeType oPool, DataTable dataTable, DateTime CheckDate)
        {
            Result result = Result.Success;
            bool bValidated = false;

            Hashtable htTimeBlock = new Hashtable();
            // The start and end text of the stored range become the lookup window, in place of
            // m_StartTime and m_EndTime.
            string[] arrTimePeriod = m_Avail_TimePeriod.Split(new char[] { '-' });

            foreach (IPoolEmployee oPoolEmp in oPool.PoolEmployees)
            {
                bValidated = true;

                // check resource job class
                if (m_Add_JobClass != null && m_Add_JobClass.Length > 0)
                {
                    bValidated = false;
                    foreach (IJobClassification oJobClass in oPoolEmp.Employee.JobClassifications)
                    {
                        if (oJobClass.JobClassification.Code == m_Add_JobClass)
                        {
                            bValidated = true;
                        }
                    }
                }

                if (bValidated)
                {
                    result = oPoolEmp.GetResourceAvailability(CheckDate, arrTimePeriod[0], arrTimePeriod[1], !m_UseNonWorkHours, ref htTimeBlock);
                    if (result.IsSuccess && htTimeBlock.Count > 0)
                    {
                        result += AddTimeToPoolResDataTable(dataTable, oPoolEmp.Employee.EmployeeID, oPoolEmp.Employee.EmployeeID, oPoolEmp.OrderOfAssignment, htTimeBlock, CheckDate);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Same as the employee version, without job class filtering. The asset ID is shown and the
        /// asset key is kept.
        /// </summary>
        private Result GetTimeForFleetResPool(IPoolFleetEquipmentType oPool, DataTable dataTable, DateTime CheckDate)
        {
            Result result = Result.Success;
            Hashtable htTimeBlock = new Hashtable();
            string[] arrTimePeriod = m_Avail_TimePeriod.Split(new char[] { '-' });

            foreach (IPoolFleetEquipment oPoolFeq in oPool.PoolFleetEquipments)
            {
                result = oPoolFeq.GetResourceAvailability(CheckDate, arrTimePeriod[0], arrTimePeriod[1], ref htTimeBlock);
                if (result.IsSuccess && htTimeBlock.Count > 0)
                {
                    result += AddTimeToPoolResDataTable(dataTable, oPoolFeq.Asset.ID, oPoolFeq.Asset.AssetKey.ToString(), oPoolFeq.OrderOfAssignment, htTimeBlock, CheckDate);
                }
            }

            return result;
        }

        private Result GetTimeForPlantResPool(IPoolPlantEquipmentType oPool, DataTable dataTable, DateTime CheckDate)
        {
            Result result = Result.Success;
            Hashtable htTimeBlock = new Hashtable();
            string[] arrTimePeriod = m_Avail_TimePeriod.Split(new char[] { '-' });

            foreach (IPoolPlantEquipment oPoolPeq in oPool.PoolPlantEquipments)
            {
                result = oPoolPeq.GetResourceAvailability(CheckDate, arrTimePeriod[0], arrTimePeriod[1], ref htTimeBlock);
                if (result.IsSuccess && htTimeBlock.Count > 0)
                {
                    result += AddTimeToPoolResDataTable(dataTable, oPoolPeq.Asset.ID, oPoolPeq.Asset.AssetKey.ToString(), oPoolPeq.OrderOfAssignment, htTimeBlock, CheckDate);
                }
            }

            return result;
        }

        private Result GetTimeForVehicleResPool(IPoolVehicleType oPool, DataTable dataTable, DateTime CheckDate)
        {
            Result result = Result.Success;
            Hashtable htTimeBlock = new Hashtable();
            string[] arrTimePeriod = m_Avail_TimePeriod.Split(new char[] { '-' });

            foreach (IPoolVehicle oPoolVeh in oPool.PoolVehicles)
            {
                result = oPoolVeh.GetResourceAvailability(CheckDate, arrTimePeriod[0], arrTimePeriod[1], ref htTimeBlock);
                if (result.IsSuccess && htTimeBlock.Count > 0)
                {
                    result += AddTimeToPoolResDataTable(dataTable, oPoolVeh.Asset.ID, oPoolVeh.Asset.AssetKey.ToString(), oPoolVeh.OrderOfAssignment, htTimeBlock, CheckDate);
                }
            }

            return result;
        }

        /// <summary>
        /// Builds the same columns and sort text as AddTimeToPoolDataTable, because
        /// OnAddNewResource reads gcPResourceKey from the grid with the same name.
        /// </summary>
        private Result AddTimeToPoolResDataTable(DataTable dataTable, string ResourceID, string ResourceKey, int Order, Hashtable htTimeBlock, DateTime CheckDate)
        {
            Result result = Result.Success;
            DateTime Date = new DateTime(CheckDate.Year, CheckDate.Month, CheckDate.Day);
            if (dataTable.Columns.Count <= 0)
            {	// table haven't been created
                dataTable.Columns.Add("gcPDate", typeof(System.DateTime));
                dataTable.Columns.Add("gcPTimeRange", typeof(string));
                dataTable.Columns.Add("gcPResource", typeof(string));
                dataTable.Columns.Add("gcPResourceKey", typeof(string));
                dataTable.Columns.Add("gcPKey", typeof(int));
                dataTable.Columns.Add("gcPSort", typeof(string));
            }
            IDictionaryEnumerator Enumerator = htTimeBlock.GetEnumerator();
            while (Enumerator.MoveNext())
            {
                TimeSpan tsDiff;
                DateTime dtEnd = (DateTime)Enumerator.Value;
                tsDiff = dtEnd.TimeOfDay - ((DateTime)Enumerator.Key).TimeOfDay;
                if (tsDiff >= m_Duration)
                    dataTable.Rows.Add(new object[] {
												Date,
						(((DateTime)Enumerator.Key).TimeOfDay).ToString() + " - " + 
						(((DateTime)Enumerator.Value).TimeOfDay).ToString(),
						ResourceID,
						ResourceKey,
						++m_GridCount,
						Date.Year.ToString() +
						Date.Month.ToString().PadLeft(2, '0') +
						Date.Day.ToString().PadLeft(2, '0') +
						((DateTime)Enumerator.Key).Hour.ToString().PadLeft(2, '0') +
						((DateTime)Enumerator.Key).Minute.ToString().PadLeft(2, '0')	+
						Order.ToString()
					});
            }
            return result;

        }

        /// <summary>
        /// Builds the schedule viewer for the chosen day and time range. When ReloadFromDatabase is
        /// true, the four lists are replaced by the chosen group's members. Otherwise the current
        /// lists are shown, as edited by add, replace or remove. Each listed resource that loads
        /// gets a row keyed by a type prefix plus its ID or key, filled with the bookings that
        /// overlap the window. bAddMenuCommands adds the add, replace and remove commands, which
        /// call back into this applet.
        /// </summary>
        private Result LoadScheduleViewer(bool bAddMenuCommands, bool ReloadFromDatabase)
        {
            Result result = Result.Success;
            DBOperativeCollection pColl;
            DBOperativeCollection oDateRange;
            // The viewer control is swapped in before it is looked up. If it is not found, nothing
            // else happens and result is returned.
            result = this.SwapView("SchedViewerContainer", PagePath + "/ScheduleViewer.ascx");

            ScheduleViewer schedView = this.FindControl("SchedViewer") as ScheduleViewer;
            if (schedView != null)
            {
                Hashtable htUnavailableTime;
                string sTooltip = "";
                string strKey = "";
                // Rebuilds the window's start and end on m_Avail_Date from the stored range text,
                // so "08:00:00 - 10:00:00" gives 8:00 and 10:00.
                string[] arrTimePeriod = m_Avail_TimePeriod.Split(new char[] { '-' });
                string[] arrTimeStart = arrTimePeriod[0].Split(new char[] { ':' });
                string[] arrTimeEnd = arrTimePeriod[1].Split(new char[] { ':' });
                DateTime dtStart = new DateTime(m_Avail_Date.Year, m_Avail_Date.Month, m_Avail_Date.Day, Converter.CastToInt(arrTimeStart[0]), Converter.CastToInt(arrTimeStart[1]), 0);
                DateTime dtEnd = new DateTime(m_Avail_Date.Year, m_Avail_Date.Month, m_Avail_Date.Day, Converter.CastToInt(arrTimeEnd[0]), Converter.CastToInt(arrTimeEnd[1]), 0);

                schedView.BeginTime = dtStart;
                schedView.EndTime = dtEnd;
                if (ReloadFromDatabase)
                {
                    // The lists are emptied before refilling, so members are not doubled when the
                    // page loads again.
                    m_EmpList.Clear();
                    m_FeqList.Clear();
                    m_PeqList.Clear();
                    m_VehList.Clear();
                    IUsageGroupType oGroupType = (IUsageGroupType)NewComponent("Welririx.ResourcesManager.Scheduling.UsageGroupType");
                    if (oGroupType != null)
                    {
                        oGroupType.GroupID = m_Avail_GroupID;
                        result += oGroupType.LoadByID();
                        // If the group lookup fails, result is not success and no rows are drawn.
                        if (result.IsSuccess && !result.IsNoDataFound)
                        {
                            foreach (IUsageGroupEmployee oGrpEmp in oGroupType.UsageGroupEmployees)
                            {
                                // member employees
                                m_EmpList.Add(oGrpEmp.EmployeeID.EmployeeID);
                            }
                            foreach (IUsageGroupFleetEquipment oGrpFeq in oGroupType.UsageGroupFleetEquipments)
                            {
                                // member fleet equipment
                                m_FeqList.Add(oGrpFeq.Asset.AssetKey);
                            }
                            foreach (IUsageGroupPlantEquipment oGrpPeq in oGroupType.UsageGroupPlantEquipments)
                            {
                                // member plant equipment
                                m_PeqList.Add(oGrpPeq.Asset.AssetKey);
                            }
                            foreach (IUsageGroupVehicle oGrpVeh in oGroupType.UsageGroupVehicles)
                            {
                                // member vehicles
                                m_VehList.Add(oGrpVeh.Asset.AssetKey);
                            }
                        }
                    }
                }

                // Inside the loops, each resource's load result replaces result, so one missing
                // record skips only its own row.
                if (result.IsSuccess)
                {
                    // get schedule for every employee
                    foreach (string sEmpID in m_EmpList)
                    {
                        IEmployee oEmployee = (IEmployee)NewComponent("Welririx.Resources.Employee");
                        oEmployee.EmployeeID = sEmpID;
                        result = oEmployee.LoadByKey();
                        if (result.IsSuccess && !result.IsNoDataFound)
                        {
                            // The row key, "EMP_" plus the ID, is what the menu handlers receive
                            // and split on '_'.
                            schedView.AddResource("EMP_" + oEmployee.EmployeeID, oEmployee.EmployeeID, FeatureRowType.Employee, 0);
                            IEmployeeScheduleCollection col = (IEmployeeScheduleCollection)NewComponent("Welririx.ResourcesManager.Scheduling.EmployeeScheduleCollection");
                            if (col != null)
                            {
                                pColl = new DBOperativeCollection();
                                oDateRange = new DBOperativeCollection();
                                // The filter keeps bookings that overlap the window: those that
                                // end at or after its start and start at or before its end. With a
                                // window from 08:00 to 12:00, a booking from 11:00 to 13:00 is
                                // kept and one from 12:30 to 14:00 is not.
                                pColl.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling", "EmployeeSchedule.Employee", ComparisonOperator.Equal, oEmployee.EmployeeID));
                                oDateRange.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling", "EmployeeSchedule.ScheduledCompletionDateTime", ComparisonOperator.GreaterThanEqual, dtStart));
                                oDateRange.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling", "EmployeeSchedule.ScheduledStartDateTime", ComparisonOperator.LessThanEqual, dtEnd));
                                pColl.Add(new IDOpNestCollection(oDateRange, Concatinator.And, Concatinator.And));
                                result = col.Load(null, pColl);
                                foreach (IEmployeeSchedule employeeSchedule in col)
                                {
                                    // Block keys carry the source and the record number for
                                    // OnOpenScheduleBlock. Leave and other time get only the
                                    // source name, so clicking them opens nothing.
                                    switch (employeeSchedule.Source)
                                    {
                                        case ScheduleSource.GroupProject:
                                            strKey = ScheduleSource.GroupProject.ToString() + "_" + employeeSchedule.GroupProject.GroupProjectKey;
                                            sTooltip = GetLocalString("GroupProjectAbbrev") + employeeSchedule.GroupProject.GroupProjectKey;
                                            break;
                                        case ScheduleSource.EmployeeLeave:
                                            strKey = employeeSchedule.Source.ToString();
                                            sTooltip = GetLocalString("EmployeeLeave");
                                            break;
                                        case ScheduleSource.Other:
                                            strKey = employeeSchedule.Source.ToString();
                                            sTooltip = GetLocalString("Other");
                                            break;
                                        case ScheduleSource.ServiceRequest:
                                            strKey = ScheduleSource.ServiceRequest.ToString() + "_" + employeeSchedule.ServiceRequestNumber.ServiceRequestNumber;
                                            sTooltip = GetLocalString("ServiceRequestAbbrev") +employeeSchedule.ServiceRequestNumber.ServiceRequestNumber;
                                            break;
                                        case ScheduleSource.WorkOrder:
                                            strKey = ScheduleSource.WorkOrder.ToString() + "_" + employeeSchedule.WorkOrder.WorkOrderNumber;
                                            sTooltip = GetLocalString("WorkOrderAbbrev") + employeeSchedule.WorkOrder.WorkOrderNumber;

                                            break;
                                        // Inspection keys add the asset type as a third part, so
                                        // OnOpenScheduleBlock can pick the applet moniker.
                                        case ScheduleSource.Inspection:
                                            // get string moniker from asset type
                                            strKey = ScheduleSource.Inspection.ToString() + "_" +employeeSchedule.Inspection.ToString() + "_" + employeeSchedule.AssetType.AssetType.ToString();
                                            sTooltip = GetLocalString("InspectionAbbrev") + employeeSchedule.Inspection.ToString();
                                            break;
                                    }
                                    schedView.AddScheduleBlock("EMP_" + oEmployee.EmployeeID, strKey, employeeSchedule.ScheduledStartDateTime, employeeSchedule.ScheduledCompletionDateTime, sTooltip, employeeSchedule.Source);
                                }
                                // With work hours enforced, the employee's unavailable periods
                                // inside the window are drawn as Other blocks. The table maps each
                                // period's start to its end.
                                if (!m_UseNonWorkHours)
                                {
                                    htUnavailableTime = new Hashtable();
                                    result = oEmployee.GetEmployeeUnavailableTime(dtStart, dtEnd, ref htUnavailableTime);
                                    if (result.IsSuccess)
                                    {
                                        IDictionaryEnumerator Enumerator = htUnavailableTime.GetEnumerator();
                                        while (Enumerator.MoveNext())
                                        {
                                            schedView.AddScheduleBlock("EMP_" + oEmployee.EmployeeID, ScheduleSource.Other.ToString(), (DateTime)Enumerator.Key, (DateTime)Enumerator.Value, GetLocalString("Other"), ScheduleSource.Other);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // get schedule for every fleet equipment
                    foreach (int iFeqKey in m_FeqList)
                    {
                        Welririx.AssetManagement.Fleet.IFleetEquipment oFleet = (Welririx.AssetManagement.Fleet.IFleetEquipment)NewComponent("Welririx.AssetManagement.Fleet.FleetEquipment");
                        oFleet.AssetKey = iFeqKey;
                        result = oFleet.LoadByKey();
                        if (result.IsSuccess && !result.IsNoDataFound)
                        {
                            // Equipment rows show the asset ID but are keyed by asset key, which
                            // is the value the lists hold.
                            schedView.AddResource("FEQ_" + oFleet.AssetKey.ToString(), oFleet.ID, FeatureRowType.Equipment, 0);
                            IFleetEquipmentScheduleCollection col = (IFleetEquipmentScheduleCollection)NewComponent("Welririx.ResourcesManager.Scheduling.FleetEquipmentScheduleCollection");
                            if (col != null)
                            {
                                pColl = new DBOperativeCollection();
                                oDateRange = new DBOperativeCollection();
                                pColl.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling", "FleetEquipmentSchedule.Asset", ComparisonOperator.Equal, oFleet.AssetKey));
                                oDateRange.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling", "FleetEquipmentSchedule.ScheduledCompletionDateTime", ComparisonOperator.GreaterThanEqual, dtStart));
                                oDateRange.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling", "FleetEquipmentSchedule.ScheduledStartDateTime", ComparisonOperator.LessThanEqual, dtEnd));
                                pColl.Add(new IDOpNestCollection(oDateRange, Concatinator.And, Concatinator.And));
                                result = col.Load(null, pColl);
                                foreach (IFleetEquipmentSchedule fleetSchedule in col)
                                {
                                    switch (fleetSchedule.Source)
                                    {
                                        case ScheduleSource.GroupProject:
                                            strKey = ScheduleSource.GroupProject.ToString() + "_" +fleetSchedule.GroupProject.GroupProjectKey;
                                            sTooltip = GetLocalString("GroupProjectAbbrev")+fleetSchedule.GroupProject.GroupProjectKey;
                                            break;
                                        case ScheduleSource.ServiceRequest:
                                            strKey = ScheduleSource.ServiceRequest.ToString() + "_" + fleetSchedule.ServiceRequestNumber.ServiceRequestNumber;
                                            sTooltip = GetLocalString("ServiceRequestAbbrev") + fleetSchedule.ServiceRequestNumber.ServiceRequestNumber;
                                            break;
                                        case ScheduleSource.WorkOrder:
                                            strKey = ScheduleSource.WorkOrder.ToString() + "_" + fleetSchedule.WorkOrder.WorkOrderNumber;
                                            sTooltip = GetLocalString("WorkOrderAbbrev") + fleetSchedule.WorkOrder.WorkOrderNumber;

                                            break;
                                        case ScheduleSource.Inspection:
                                            // get string moniker from asset type
                                            strKey = ScheduleSource.Inspection.ToString() + "_" + fleetSchedule.Inspection.ToString() + "_" +fleetSchedule.AssetType.AssetType.ToString();
                                            sTooltip = GetLocalString("InspectionAbbrev") +	fleetSchedule.Inspection.ToString();
                                            break;
                                    }
                                    schedView.AddScheduleBlock("FEQ_" + oFleet.AssetKey.ToString(), strKey, fleetSchedule.ScheduledStartDateTime, fleetSchedule.ScheduledCompletionDateTime, sTooltip, fleetSchedule.Source);
                                }
                            }
                        }
                    }

                    // get schedule for every plant equipment
                    foreach (int iPeqKey in m_PeqList)
                    {
                        Welririx.AssetManagement.Plant.IPlantEquipment oPlant = (Welririx.AssetManagement.Plant.IPlantEquipment)NewComponent("Welririx.AssetManagement.Plant.PlantEquipment");
                        oPlant.AssetKey = iPeqKey;
                        result = oPlant.LoadByKey();
                        if (result.IsSuccess && !result.IsNoDataFound)
                        {
                            // Plant rows follow the fleet pattern, with the "PEQ_" prefix that
                            // OnRemoveResource and OnAddNewResource recognize.
                            schedView.AddResource("PEQ_" + oPlant.AssetKey.ToString(), oPlant.ID, FeatureRowType.Plant, 0);
                            IPlantEquipmentScheduleCollection col = (IPlantEquipmentScheduleCollection)NewComponent("Welririx.ResourcesManager.Scheduling.PlantEquipmentScheduleCollection");
                            if (col != null)
                            {
                                pColl = new DBOperativeCollection();
                                oDateRange = new DBOperativeCollection();
                                pColl.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling", "PlantEquipmentSchedule.Asset", ComparisonOperator.Equal, oPlant.AssetKey));
                                oDateRange.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling", "PlantEquipmentSchedule.ScheduledCompletionDateTime", ComparisonOperator.GreaterThanEqual, dtStart));
                                oDateRange.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling", "PlantEquipmentSchedule.ScheduledStartDateTime", ComparisonOperator.LessThanEqual, dtEnd));
                                pColl.Add(new IDOpNestCollection(oDateRange, Concatinator.And, Concatinator.And));
                                result = col.Load(null, pColl);
                                foreach (IPlantEquipmentSchedule plantSchedule in col)
                                {
                                    switch (plantSchedule.Source)
                                    {
                                        case ScheduleSource.GroupProject:
                                            strKey = ScheduleSource.GroupProject.ToString() + "_" + plantSchedule.GroupProject.GroupProjectKey;
                                            sTooltip = GetLocalString("GroupProjectAbbrev") + plantSchedule.GroupProject.GroupProjectKey;
                                            break;
                                        case ScheduleSource.ServiceRequest:
                                            strKey = ScheduleSource.ServiceRequest.ToString() + "_" + plantSchedule.ServiceRequestNumber.ServiceRequestNumber;
                                            sTooltip = GetLocalString("ServiceRequestAbbrev") +plantSchedule.ServiceRequestNumber.ServiceRequestNumber;
                                            break;
                                        case ScheduleSource.WorkOrder:
                                            strKey = ScheduleSource.WorkOrder.ToString() + "_" + plantSchedule.WorkOrder.WorkOrderNumber;
                                            sTooltip = GetLocalString("WorkOrderAbbrev") + plantSchedule.WorkOrder.WorkOrderNumber;
                                            break;
                                        case ScheduleSource.Inspection:
                                            // get string moniker from asset type
                                            strKey = ScheduleSource.Inspection.ToString() + "_" + plantSchedule.Inspection.ToString() + "_" +
                                                plantSchedule.AssetType.AssetType.ToString();
                                            sTooltip = GetLocalString("InspectionAbbrev") +	plantSchedule.Inspection.ToString();
                                            break;
                                    }
                                    schedView.AddScheduleBlock("PEQ_" + oPlant.AssetKey.ToString(), strKey, plantSchedule.ScheduledStartDateTime, plantSchedule.ScheduledCompletionDateTime, sTooltip, plantSchedule.Source);
                                }
                            }
                        }
                    }

                    // get schedule for every vehicle
                    foreach (int iVehKey in m_VehList)
                    {
						Welririx.AssetManagement.Fleet.IVehicle oVehicle = (Welririx.AssetManagement.Fleet.IVehicle)NewComponent("Welririx.AssetManagement.Fleet.Vehicle" );
                        oVehicle.AssetKey = iVehKey;
                        result = oVehicle.LoadByKey();
                        if (result.IsSuccess && !result.IsNoDataFound)
                        {
                            // Vehicle rows use the "VEH_" prefix, which matches the branches in
                            // the remove and replace handlers.
                            schedView.AddResource("VEH_" + oVehicle.AssetKey.ToString(), oVehicle.ID, FeatureRowType.VehicleTruck, 0);
                            IVehicleScheduleCollection col = (IVehicleScheduleCollection)NewComponent("Welririx.ResourcesManager.Scheduling.VehicleScheduleCollection");
                            if (col != null)
                            {
                                pColl = new DBOperativeCollection();
                                oDateRange = new DBOperativeCollection();
                                pColl.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling", "VehicleSchedule.Asset", ComparisonOperator.Equal, oVehicle.AssetKey));
                                oDateRange.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling", "VehicleSchedule.ScheduledCompletionDateTime", ComparisonOperator.GreaterThanEqual, dtStart));
                                oDateRange.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling", "VehicleSchedule.ScheduledStartDateTime", ComparisonOperator.LessThanEqual, dtEnd));

                                pColl.Add(new IDOpNestCollection(oDateRange, Concatinator.And, Concatinator.And));
                                result = col.Load(null, pColl);
                                foreach (IVehicleSchedule vehSchedule in col)
                                {
                                    switch (vehSchedule.Source)
                                    {
                                        case ScheduleSource.GroupProject:
                                            strKey = ScheduleSource.GroupProject.ToString() + "_" + vehSchedule.GroupProject.GroupProjectKey;
                                            sTooltip = GetLocalString("GroupProjectAbbrev") + vehSchedule.GroupProject.GroupProjectKey;
                                            break;
                                        case ScheduleSource.ServiceRequest:
                                            strKey = ScheduleSource.ServiceRequest.ToString() + "_" + vehSchedule.ServiceRequestNumber.ServiceRequestNumber;
                                            sTooltip = GetLocalString("ServiceRequestAbbrev") + vehSchedule.ServiceRequestNumber.ServiceRequestNumber;
                                            break;
                                        case ScheduleSource.WorkOrder:
                                            strKey = ScheduleSource.WorkOrder.ToString() + "_" + vehSchedule.WorkOrder.WorkOrderNumber;
                                            sTooltip = GetLocalString("WorkOrderAbbrev") + vehSchedule.WorkOrder.WorkOrderNumber;

                                            break;
                                        case ScheduleSource.Inspection:
                                            // get string moniker from asset type
                                            strKey = ScheduleSource.Inspection.ToString() + "_" + vehSchedule.Inspection.ToString() + "_" +vehSchedule.AssetType.AssetType.ToString();
                                            sTooltip = GetLocalString("InspectionAbbrev") + vehSchedule.Inspection.ToString();
                                            break;
                                    }
                                    schedView.AddScheduleBlock("VEH_" + oVehicle.AssetKey.ToString(), strKey, vehSchedule.ScheduledStartDateTime, vehSchedule.ScheduledCompletionDateTime, sTooltip, vehSchedule.Source);
                                }
                            }
                        }
                    }

                    // add command to resource row
                    if (bAddMenuCommands)
                    {
                        // Each command names a public handler of this applet, which receives the
                        // clicked row's resource key and block key. The availability check omits
                        // these commands.
                        schedView.AddMenuCommandToAllResources(false, GetLocalString("AddResource"),"OnAddResource", 0, 1);
                        schedView.AddMenuCommandToAllResources(false, GetLocalString("ReplaceResource"), "OnReplaceResource", 0, 2);
                        schedView.AddMenuCommandToAllResources(false, GetLocalString("RemoveResource"),"OnRemoveResource", 0, 3);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Every booking made here is tagged with the Inspection source, which the viewer turns
        /// into an Inspection block key.
        /// </summary>
        private ScheduleSource GetInspectionSource()
        {
            return ScheduleSource.Inspection;
        }
        #endregion 

    }
}
