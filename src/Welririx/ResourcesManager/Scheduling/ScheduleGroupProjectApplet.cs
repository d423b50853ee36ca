/*
 * Drives a modal, multi-page wizard that books employees, fleet equipment, plant equipment and
 * vehicles onto one group project. The first page picks a usage group or a resource pool and a
 * date and time window. A grid then lists free time blocks, and a schedule viewer shows what each
 * resource already has booked. Four resource lists are held in applet state between postbacks:
 * employee IDs as strings, and fleet, plant and vehicle asset keys as ints. Menu commands in the
 * viewer open a second dialog that adds or replaces entries in those lists. The final handlers
 * create one schedule record per listed or selected resource, all tied to the project number
 * stored by InitView.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

using System.IO;
using System.Net.Mail;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Caching;
using System.Xml.Serialization;

using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Core.Workflow;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Controls.TimeViewer;
using Welririx.UI.Web.Controls.LinearAsset;
using Welririx.UI.Web.Events;

using Welririx.AssetManagement.Fleet;
using Welririx.AssetManagement.Plant;
using Welririx.CRM;
using Welririx.WorkManagement;
using Welririx.Spatial;
using Welririx.Resources;
using Welririx.ResourcesManager;


namespace Welririx.ResourcesManager.Scheduling
{
	/// <summary>
	/// Applet whose public On* handlers are reached by name from the pages, menus and dialogs it
	/// opens. Its fields live in applet state, so every handler starts from the values restored by
	/// RetrieveStateSettings rather than from fresh defaults.
	/// </summary>
	public class ScheduleGroupProjectApplet : SchedulingBaseApplet
	{
		/// <summary>
		/// Resolved against the base page path; both InitView and OnTablePrev navigate here, so
		/// this is the wizard's first page.
		/// </summary>
		protected override string PageUrl
		{
			get { return base.PagePath + "/ScheduleGroupProjectInfoPage.aspx"; }
		}

		/// <summary>
		/// Adds no defaults of its own. The fields read later (lists, keys, time strings) get their
		/// values from state or from the handlers that set them.
		/// </summary>
		protected override Result SetDefaultValues()
		{
			Result res = base.SetDefaultValues();
			return res;
		}

		/// <summary>
		/// Restores every wizard field from applet state under the same keys SaveStateSettings
		/// writes. A key renamed in one of the three state methods and not the others breaks the
		/// round trip between postbacks.
		/// </summary>
		protected override Result RetrieveStateSettings()
		{

			// These are unboxing casts, so each state entry must hold exactly the type written by
			// SaveStateSettings (int, bool, TimeSpan, DateTime or ArrayList), or the cast throws.
			m_ProjectNumber = (int)GetStateValue("_ProjectNumber");
			m_ScheduleKey = (int)GetStateValue("_ScheduleKey");
			m_GridCount = (int)GetStateValue("_GridCount");
			m_ScheduleType = GetStateValue("_ScheduleType").ToString();
			m_TypeCode = GetStateValue("_TypeCode").ToString();
			m_UseNonWorkHours = (bool)GetStateValue("_UseNonWorkHours");
			// Start and end dates are saved as DateTime but read back through their string form
			// and DateTime.Parse, so they round-trip through the server's current culture format.
			m_StartDate = DateTime.Parse(GetStateValue("_StartDate").ToString());
			m_EndDate = DateTime.Parse(GetStateValue("_EndDate").ToString());
			m_StartTime = GetStateValue("_StartTime").ToString();
			m_EndTime = GetStateValue("_EndTime").ToString();
			// m_Duration is the minimum length a free time block must reach before
			// AddTimeToPoolResDataTable lists it; TimeSpan.Zero lets every block through.
			m_Duration = (TimeSpan)GetStateValue("_Duration");
			// The three Avail fields describe the row picked from the group schedule grid: the
			// day, the usage group, and a time period string in "HH:mm-HH:mm" form that later code
			// splits on '-' and ':'.
			m_Avail_Date = (DateTime)GetStateValue("_Avail_Date");
			m_Avail_GroupID = GetStateValue("_Avail_GroupID").ToString();
			m_Avail_TimePeriod = GetStateValue("_Avail_TimePeriod").ToString();

			// The employee list holds employee ID strings; the fleet, plant and vehicle lists hold
			// int asset keys. Code that searches or removes entries must use those same types,
			// because ArrayList compares boxed values with Equals.
			m_EmpList = (ArrayList)GetStateValue("_EmpList");
			m_FeqList = (ArrayList)GetStateValue("_FeqList");
			m_PeqList = (ArrayList)GetStateValue("_PeqList");
			m_VehList = (ArrayList)GetStateValue("_VehList");

			// The Add fields belong to the add-resource dialog and are kept apart from the first
			// page's schedule type, key and type code so that opening the dialog does not
			// overwrite the main wizard's choices.
			m_Add_ScheduleKey = (int)GetStateValue("_Add_ScheduleKey");
			m_Add_ScheduleType = GetStateValue("_Add_ScheduleType").ToString();
			m_Add_TypeCode = GetStateValue("_Add_TypeCode").ToString();
			m_Add_JobClass = GetStateValue("_Add_JobClass").ToString();
			// Holds the viewer resource key (for example "FEQ_" plus an asset key) of the resource
			// being replaced; an empty string means the dialog adds without removing anything.
			m_RemoveResource = GetStateValue("_RemoveResource").ToString();

			// The base class restores its own state after this class has read its fields.
			return base.RetrieveStateSettings();
		}

		/// <summary>
		/// Writes every wizard field to applet state so the next postback's RetrieveStateSettings
		/// can read it back; the ArrayLists are stored as objects, so later changes to the lists go
		/// through the same keys on the next save.
		/// </summary>
		protected override void SaveStateSettings(bool final)
		{

			SaveStateValue("_ProjectNumber", m_ProjectNumber);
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

			// Called after this class's values are stored, passing the final flag through
			// unchanged.
			base.SaveStateSettings(final);
		}

		/// <summary>
		/// Removes every state key this class writes, then lets the base class clear its own; the
		/// key list must stay in step with SaveStateSettings and RetrieveStateSettings.
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			ClearStateValue("_ProjectNumber");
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


		#region Command Event Handlers

		/// <summary>
		/// Entry point for the applet: opens the first wizard page in a 1000 by 686 modal window
		/// titled "Schedule Resources" and stores the group project key passed in.
		/// </summary>
		public override Result InitView(object oGroupProject)
		{
			Result result = Result.Success;
			// Result uses an overloaded += to merge outcomes, so a failure from opening the window
			// is carried into the returned result.
			result += base.OpenModalWindow(PageUrl, 1000, 686, "Schedule Resources");

			// m_ProjectNumber becomes the GroupProjectKey on every schedule record that
			// OnScheduleGroupProject and OnSchedulePoolGroupProject create.
			this.m_ProjectNumber = Converter.CastToInt(oGroupProject);
			return result;
		}

		/// <summary>
		/// Runs once per wizard page load and branches on the page file name in base.Page.ViewPage,
		/// so each page needs its own branch here to get its controls prepared. A name that matches
		/// none of the branches only gets the script includes and the base load.
		/// </summary>
		protected override Result InitialLoad()
		{
			Result result = Result.Success;

			// The specialized-viewer script and stylesheet are added to every page, debug or
			// release copies chosen by Page.IsDebug(), because the schedule viewer used on several
			// pages depends on them.
			this.Page.ScriptMgr.Includes.Add(new ScriptFileReference(Welririx.UI.Web.ScriptSourceLocator.Path("SPECIALIZEDVIEWERSJS", this.Page.IsDebug()), "h"));
			this.Page.ScriptMgr.Includes.Add(new ScriptFileReference(Welririx.UI.Web.ScriptSourceLocator.Path("SPECIALIZEDVIEWERS_CSS", this.Page.IsDebug()), "h"));

			//Initialize for First View :ScheduleGroupProjectInfoPage			
			if (base.Page.ViewPage == "ScheduleGroupProjectInfoPage.aspx")
			{
				// On the info page the type list starts at "Group", so the ID and type code
				// lookups are pointed at usage group tables to match. OnTypeChanged sends
				// equivalent retargeting commands to the client when the user picks another type.
				DropDownBox ddbType = this.FindControl("ddbType") as DropDownBox;
				if (ddbType != null)
				{
					ddbType.SelectedValue = "Group";
				}
				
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
					ebTypeCode.Bind="UsageGroupTypeCode.Code";
				}
			}
			//Initialize for First View :ScheduleGroupProjectTable
			else if (base.Page.ViewPage == "ScheduleGroupProjectTable.aspx")
			{
				// A usage group was chosen on the info page, so the table lists that group's
				// schedules.
				result += LoadResourceTableForGroup();
			}
			//Initialize for First View :ScheduleGroupProjectPoolTable
			else if (base.Page.ViewPage == "ScheduleGroupProjectPoolTable.aspx")
			{
				// m_ScheduleType was stored by OnInfoPageNext. Only the four pool types have
				// loaders here; any other value leaves the pool table empty.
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
			//Initialize for First View :ScheduleGroupProjectAvailCheck
			else if (base.Page.ViewPage == "ScheduleGroupProjectAvailCheck.aspx")
			{
				// load schedule viewer
				result += LoadScheduleViewer(false,true);
			}
			//Initialize for First View :ScheduleGroupProjectSchedPage
			else if (base.Page.ViewPage == "ScheduleGroupProjectSchedPage.aspx")
			{
				// The scheduling page shows the day taken from the selected grid row, then loads
				// the viewer with menu commands and a fresh read of the group's members from the
				// database.
				Label lbDate = this.FindControl("lbDate") as Label;
				if (lbDate != null)
				{
					lbDate.Text = m_Avail_Date.ToShortDateString();
				}
				// load schedule viewer
				result += LoadScheduleViewer(true,true);
			}
			//Initialize for First View :ScheduleGroupProjectAddResource
			else if (base.Page.ViewPage == "ScheduleGroupProjectAddResource.aspx")
			{
				// The add-resource dialog has no "Group" choice, so it starts at "Employee" and
				// binds the lookups to the employee pool and pool type code tables.
				// OnResTypeChanged retargets them on the client.
				DropDownBox ddbType = this.FindControl("ddbType") as DropDownBox;
				if (ddbType != null)
				{
					ddbType.SelectedValue = "Employee";
				}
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

			//Initialize for First View :ScheduleGroupProjectAddResourceTable
			else if (base.Page.ViewPage == "ScheduleGroupProjectAddResourceTable.aspx")
			{
				// m_Add_ScheduleType was stored by OnResInfoPageNext; each loader fills the
				// gPoolSchedules grid with free blocks on m_Avail_Date for the chosen pool type.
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
			
			// The base initial load runs last, after this applet has set control values and
			// bindings for the page.
			result += base.InitialLoad();
			return result;
		}

		/// <summary>
		/// Closing the wizard by default closes the modal view with false passed and does nothing
		/// else.
		/// </summary>
		public override Result DefaultCloseRule()
		{
			return CloseModalView(false);
		}

		/// <summary>
		/// Empties all four resource lists before closing, so the next viewer load that does not
		/// reload from the database starts with no resources.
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
		/// Closes the add-resource dialog without touching the resource lists, so nothing chosen in
		/// the dialog is applied.
		/// </summary>
		public Result CloseAddResource()
		{
			return CloseModalView(false);
		}

		/// <summary>
		/// Validates the first page and stores its values, then swaps the schedule container to the
		/// view for the chosen type. Continue is cleared by each failed check, and later checks
		/// still run so several validation messages can show at once.
		/// </summary>
		public Result OnInfoPageNext()
		{
			Result result = Result.Success;
			bool Continue = true;

			// Nothing is read or stored when the page's own control validation fails; the method
			// then returns Success with no view change.
			if (base.ValidatePageControls())
			{
				// The checkbox value is unboxed straight to bool, so the control must return a
				// boolean.
				m_UseNonWorkHours = (bool)GetControlValueContaining("cbNonWorkHour");

				// The duration box holds "hours:minutes". For example, "02:30" splits into
				// ["02","30"] and becomes a TimeSpan of 2 hours 30 minutes with zero seconds. An
				// empty box gives TimeSpan.Zero, which lets any free block through.
				string sDuration = GetControlValueContaining("ebDuration").ToString();
				if (sDuration == null || sDuration.Length == 0)
				{
					m_Duration = TimeSpan.Zero;
				}
				else
				{
					string[] arrTime = sDuration.Split(':');
					m_Duration = new TimeSpan(Converter.CastToInt(arrTime[0]), Converter.CastToInt(arrTime[1]), 0);
				}

				// An empty start time means the start of the day and an empty end time means
				// 23:59, so a blank window covers the whole day.
				m_StartTime = GetControlValueContaining("ebStartTime").ToString();
				if (m_StartTime == "")
				{
					m_StartTime = "00:00";
				}
				m_EndTime = GetControlValueContaining("ebEndTime").ToString();
				if (m_EndTime == "")
				{
					m_EndTime = "23:59";
				}
				//Validate Start & EndTime
				string[] arrStartTime = m_StartTime.Split(':');
				string[] arrEndTime = m_EndTime.Split(':');
				// Hours are compared first and minutes only on a tie. For "09:30" to "09:15" the
				// hours tie at 9 and 30 >= 15, so the start-before-end message is set. Equal times
				// also fail, so the window must be at least one minute long.
				if (Converter.CastToInt(arrStartTime[0]) > Converter.CastToInt(arrEndTime[0])
					|| (Converter.CastToInt(arrStartTime[0]) == Converter.CastToInt(arrEndTime[0])
						&& Converter.CastToInt(arrStartTime[1]) >= Converter.CastToInt(arrEndTime[1])))
				{
					base.SetValidationMessage("ebStartTime", GetLocalString("StartTimeBeforeEndTime"));
					Continue = false;
				}

				if (Continue)
				{
					// The date range is only read when the times are valid, and a missing control
					// leaves the previous start and end dates in place.
					SearchRange srDateRange = GetControlValueContaining("srDateRange") as SearchRange;
					if (srDateRange != null)
					{
						if (srDateRange[0].Text == "")
						{
							// A blank start date becomes today's date as returned by
							// ServerApplication.GetDateToday.
							m_StartDate = Welririx.Core.ServerApplication.GetDateToday();
						}
						else
						{
							m_StartDate = DateTime.Parse(srDateRange[0].Text.ToString());
						}
						if (srDateRange[1].Text == "")
						{
							// A blank end date becomes the start date plus 30 days, so for example
							// a range starting on the 1st ends on the 31st of a 31-day month.
							m_EndDate = m_StartDate.AddDays(30);
						}
						else
						{
							m_EndDate = DateTime.Parse(srDateRange[1].Text.ToString());
						}

					}
				}

				if (Continue)
				{
					// The selected type decides both the lookups below and which view is shown
					// next.
					this.m_ScheduleType = GetControlValueContaining("ddbType").ToString();
					// A key of 1 stays when no ID is entered. The Res table loaders treat a key of
					// 1 or less as "no single pool chosen" and list every pool instead.
					m_ScheduleKey = 1;

					switch (m_ScheduleType)
					{
						case "Group":
							m_TypeCode = GetControlValueContaining("ebTypeCode").ToString();
							// A type code is optional; when given it must exist. Only
							// IsNoDataFound is treated as invalid, and result is overwritten by
							// the load rather than merged into it.
							if (m_TypeCode != null && m_TypeCode.Trim().Length > 0)
							{
								//Get Usage Group Type Code Key in Database
								IUsageGroupTypeCode oGroupTypeCode = (IUsageGroupTypeCode)base.NewComponent("Welririx.ResourcesManager.Scheduling.UsageGroupTypeCode");
								oGroupTypeCode.Code = m_TypeCode;
								result = oGroupTypeCode.Load();
								if (result.IsNoDataFound)
								{
									base.SetValidationMessage("ebTypeCode", GetLocalString("InvalidTypeCode"));
									Continue = false;
								}
							}
							//Get Usage Group Key in Database
							String sUsageGroupID = GetControlValueContaining("ebID").ToString();
							// The usage group ID is turned into its key with LoadByID. A missing
							// record or a failed load both count as an invalid group ID.
							if (sUsageGroupID != null && sUsageGroupID.Trim().Length > 0)
							{
								IUsageGroupType oGroup = (IUsageGroupType)base.NewComponent("Welririx.ResourcesManager.Scheduling.UsageGroupType");
								if (oGroup != null)
								{
									oGroup.GroupID = sUsageGroupID;
									result = oGroup.LoadByID();
									if (result.IsSuccess && !result.IsNoDataFound)
									{
										// m_ScheduleKey now holds the group key instead of the
										// default 1.
										m_ScheduleKey = oGroup.UsageGroupKey;
									}
									else
									{
										base.SetValidationMessage("ebID", GetLocalString("InvalidGroupID"));
										Continue = false;
									}
								}
							}
							break;
						// Each pool type checks its type code against the same PoolTypeCode table
						// and then resolves the pool ID through its own pool component into
						// m_ScheduleKey.
						case "Employee":
							m_TypeCode = GetControlValueContaining("ebTypeCode").ToString();
							if (m_TypeCode != null && m_TypeCode.Trim().Length > 0)
							{
								//Get Emp Sch Pool Type Code Key in Database
								IPoolTypeCode oPoolTypeCode = (IPoolTypeCode)base.NewComponent("Welririx.ResourcesManager.Scheduling.PoolTypeCode");
								oPoolTypeCode.Code = m_TypeCode;
								result = oPoolTypeCode.Load();
								if (result.IsNoDataFound)
								{
									base.SetValidationMessage("ebTypeCode", GetLocalString("InvalidTypeCode"));
									Continue = false;
								}
							}
							//Get Employee Schedule Key in Database
							String sEmployeePoolID = GetControlValueContaining("ebID").ToString();
							if (sEmployeePoolID != null && sEmployeePoolID.Trim().Length > 0)
							{
								IPoolEmployeeType emp = (IPoolEmployeeType)base.NewComponent("Welririx.ResourcesManager.Scheduling.PoolEmployeeType");
								if (emp != null)
								{
									emp.PoolID = sEmployeePoolID;
									result = emp.LoadByID();
									if (result.IsSuccess && !result.IsNoDataFound)
									{
										m_ScheduleKey = emp.PoolTypeKey;
									}
									else
									{
										base.SetValidationMessage("ebID", GetLocalString("InvalidPoolID"));
										Continue = false;
									}
								}
							}
							break;
						// Fleet, plant and vehicle pools follow the same steps as the employee
						// pool, each through its own pool component.
						case "Fleet":
							m_TypeCode = GetControlValueContaining("ebTypeCode").ToString();
							if (m_TypeCode != null && m_TypeCode.Trim().Length > 0)
							{
								//Get Emp Sch Pool Type Code Key in Database
								IPoolTypeCode oPoolTypeCode = (IPoolTypeCode)base.NewComponent("Welririx.ResourcesManager.Scheduling.PoolTypeCode");
								oPoolTypeCode.Code = m_TypeCode;
								result = oPoolTypeCode.Load();
								if (result.IsNoDataFound)
								{
									base.SetValidationMessage("ebTypeCode", GetLocalString("InvalidTypeCode"));
									Continue = false;
								}
							}
							//Get Fleet Equipment Schedule Key in Database
							String sFleetPoolID = GetControlValueContaining("ebID").ToString();
							if (sFleetPoolID != null && sFleetPoolID.Trim().Length > 0)
							{
								IPoolFleetEquipmentType feq = (IPoolFleetEquipmentType)base.NewComponent("Welririx.ResourcesManager.Scheduling.PoolFleetEquipmentType");
								if (feq != null)
								{
									feq.PoolID = sFleetPoolID;
									result = feq.LoadByID();
									if (result.IsSuccess && !result.IsNoDataFound)
									{
										m_ScheduleKey = feq.PoolTypeKey;
									}
									else
									{
										base.SetValidationMessage("ebID", GetLocalString("InvalidPoolID"));
										Continue = false;
									}
								}
							}
							break;
						case "Plant":
							m_TypeCode = GetControlValueContaining("ebTypeCode").ToString();
							if (m_TypeCode != null && m_TypeCode.Trim().Length > 0)
							{
								//Get Emp Sch Pool Type Code Key in Database
								IPoolTypeCode oPoolTypeCode = (IPoolTypeCode)base.NewComponent("Welririx.ResourcesManager.Scheduling.PoolTypeCode");
								oPoolTypeCode.Code = m_TypeCode;
								result = oPoolTypeCode.Load();
								if (result.IsNoDataFound)
								{
									base.SetValidationMessage("ebTypeCode", GetLocalString("InvalidTypeCode"));
									Continue = false;
								}
							}
							//Get Plant Equipment Schedule Key in Database
							String sPlantPoolID = GetControlValueContaining("ebID").ToString();
							if (sPlantPoolID != null && sPlantPoolID.Trim().Length > 0)
							{
								IPoolPlantEquipmentType peq = (IPoolPlantEquipmentType)base.NewComponent("Welririx.ResourcesManager.Scheduling.PoolPlantEquipmentType");
								if (peq != null)
								{
									peq.PoolID = sPlantPoolID;
									result = peq.LoadByID();
									if (result.IsSuccess && !result.IsNoDataFound)
									{
										m_ScheduleKey = peq.PoolTypeKey;
									}
									else
									{
										base.SetValidationMessage("ebID", GetLocalString("InvalidPoolID"));
										Continue = false;
									}
								}
							}
							break;
						case "Vehicle":
							m_TypeCode = GetControlValueContaining("ebTypeCode").ToString();
							if (m_TypeCode != null && m_TypeCode.Trim().Length > 0)
							{
								//Get Emp Sch Pool Type Code Key in Database
								IPoolTypeCode oPoolTypeCode = (IPoolTypeCode)base.NewComponent("Welririx.ResourcesManager.Scheduling.PoolTypeCode");
								oPoolTypeCode.Code = m_TypeCode;
								result = oPoolTypeCode.Load();
								if (result.IsNoDataFound)
								{
									base.SetValidationMessage("ebTypeCode", GetLocalString("InvalidTypeCode"));
									Continue = false;
								}
							}
							//Get Vehicle Schedule Key in Database
							String sVehiclePoolID = GetControlValueContaining("ebID").ToString();
							if (sVehiclePoolID != null && sVehiclePoolID.Trim().Length > 0)
							{
								IPoolVehicleType veh = (IPoolVehicleType)base.NewComponent("Welririx.ResourcesManager.Scheduling.PoolVehicleType");
								if (veh != null)
								{
									veh.PoolID = sVehiclePoolID;
									result = veh.LoadByID();
									if (result.IsSuccess && !result.IsNoDataFound)
									{
										m_ScheduleKey = veh.PoolTypeKey;
									}
									else
									{
										base.SetValidationMessage("ebID", GetLocalString("InvalidPoolID"));
										Continue = false;
									}
								}
							}
							break;
						default:
							// An unknown type blocks the move to the next view without setting a
							// validation message.
							Continue = false; break;

					}
				}

				//Go to DataGrid Page
				if (Continue)
				{

					// Group selections swap in the usage group view and fill its grid. The grid is
					// loaded only after a successful swap, because the loaders look up controls
					// that the new view provides.
					if (m_ScheduleType == "Group")
					{
						result += base.SwapView("uccScheduleInfo", base.PagePath + "/ScheduleGroupProjectUsageGroup.ascx");
						if (result.IsSuccess)
						{
							result += LoadResourceTableForGroup();
						}
					}
					else if (m_ScheduleType == "Employee")
					{
						// Employee pools get their own view, because OnSchedulePoolGroupProject
						// reads employee pool selections from the gEmpPoolSchedules grid.
						result += base.SwapView("uccScheduleInfo", base.PagePath + "/ScheduleGroupProjectEmpPool.ascx");
						if (result.IsSuccess)
						{
							result += LoadResourceTableForEmployee();
						}
					}
					else if (m_ScheduleType == "Fleet")
					{
						// Fleet, plant and vehicle share one view, whose grid
						// OnSchedulePoolGroupProject reads as gFPVPoolSchedules. Here the loader's
						// result replaces the merged result rather than being added to it.
						result += base.SwapView("uccScheduleInfo", base.PagePath + "/ScheduleGroupProjectFPVPool.ascx");
						if (result.IsSuccess)
						{
							result = LoadResourceTableForFleet();
						}
					}
					else if (m_ScheduleType == "Plant")
					{
						result += base.SwapView("uccScheduleInfo", base.PagePath + "/ScheduleGroupProjectFPVPool.ascx");
						if (result.IsSuccess)
						{
							result = LoadResourceTableForPlant();
						}
					}
					else if (m_ScheduleType == "Vehicle")
					{
						result += base.SwapView("uccScheduleInfo", base.PagePath + "/ScheduleGroupProjectFPVPool.ascx");
						if (result.IsSuccess)
						{
							result = LoadResourceTableForVehicle();
						}
					}
				}

			}


			// Validation failures are shown as messages on the page rather than as a failed
			// Result, so the caller may get Success while the page stays put.
			return result;
		}

		/// <summary>
		/// Runs when the type list changes on the info page. It clears the ID and type code, then
		/// queues client commands that point both lookups at the search tables for the new type.
		/// </summary>
		public Result OnTypeChanged()
		{
			Result result = Result.Success;
			// The boxes are cleared first so an ID or code chosen for the previous type cannot be
			// submitted against the new type's tables.
			base.SetControlValue("ebID", "");
			base.SetControlValue("ebTypeCode", "");

			string typeValue = GetControlValue("ddbType").ToString();

			if (typeValue == "Group")
			{
				// Each CmdSetControlAttribute changes a lookup attribute on the client:
				// searchProdFam and searchTable pick the table searched, and bind picks the field
				// copied back. No bind command is sent for the type code box.
				result += base.Page.AddCommand(new CmdSetControlAttribute("ebID", "searchProdFam", "ResourcesManager.Scheduling"));
				result += base.Page.AddCommand(new CmdSetControlAttribute("ebID", "searchTable", "UsageGroupType"));
				result += base.Page.AddCommand(new CmdSetControlAttribute("ebID", "bind", "UsageGroupType.GroupID"));
				result += base.Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchProdFam", "ResourcesManager.Scheduling"));
				result += base.Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchTable", "UsageGroupTypeCode"));
			}
			else if (typeValue == "Employee")
			{
				result += base.Page.AddCommand(new CmdSetControlAttribute("ebID", "searchProdFam", "ResourcesManager.Scheduling"));
				result += base.Page.AddCommand(new CmdSetControlAttribute("ebID", "searchTable", "PoolEmployeeType"));
				result += base.Page.AddCommand(new CmdSetControlAttribute("ebID", "bind", "PoolEmployeeType.PoolID"));
				result += base.Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchProdFam", "ResourcesManager.Scheduling"));
				result += base.Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchTable", "PoolTypeCode"));				
			}
			else if (typeValue == "Fleet")
			{
				result += base.Page.AddCommand(new CmdSetControlAttribute("ebID", "searchProdFam", "ResourcesManager.Scheduling"));
				result += base.Page.AddCommand(new CmdSetControlAttribute("ebID", "searchTable", "PoolFleetEquipmentType"));
				result += base.Page.AddCommand(new CmdSetControlAttribute("ebID", "bind", "PoolFleetEquipmentType.PoolID"));
				result += base.Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchProdFam", "ResourcesManager.Scheduling"));
				result += base.Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchTable", "PoolTypeCode"));
			}
			else if (typeValue == "Plant")
			{
				result += base.Page.AddCommand(new CmdSetControlAttribute("ebID", "searchProdFam", "ResourcesManager.Scheduling"));
				result += base.Page.AddCommand(new CmdSetControlAttribute("ebID", "searchTable", "PoolPlantEquipmentType"));
				result += base.Page.AddCommand(new CmdSetControlAttribute("ebID", "bind", "PoolPlantEquipmentType.PoolID"));
				result += base.Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchProdFam", "ResourcesManager.Scheduling"));
				result += base.Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchTable", "PoolTypeCode"));
			}
			else if (typeValue == "Vehicle")
			{
				result += base.Page.AddCommand(new CmdSetControlAttribute("ebID", "searchProdFam", "ResourcesManager.Scheduling"));
				result += base.Page.AddCommand(new CmdSetControlAttribute("ebID", "searchTable", "PoolVehicleType"));
				result += base.Page.AddCommand(new CmdSetControlAttribute("ebID", "bind", "PoolVehicleType.PoolID"));
				result += base.Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchProdFam", "ResourcesManager.Scheduling"));
				result += base.Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchTable", "PoolTypeCode"));
			}

			return result;
		}

		/// <summary>
		/// Returns from the grid step to the first page. The values stored in state are kept.
		/// </summary>
		public Result OnTablePrev()
		{
			Result result = Result.Success;
			// Records the info page as the applet's current URL before switching the view page to
			// it.
			this.m_CurrentUrl = "/ScheduleGroupProjectInfoPage.aspx";
			result = base.SetViewPage(PageUrl);
			return result;
		}

		/// <summary>
		/// Reads the day, time period and usage group ID from the selected group schedule row, then
		/// swaps to the final view and loads the schedule viewer for that slot.
		/// </summary>
		public Result OnTableNext()
		{
			Result result = Result.Success;
			GridState theGrid = this.GetControlValueContaining("gGroupSchedules") as GridState;
			if (theGrid != null)
			{
				if (theGrid.SelectedKey != null)
				{
					// The date is reset first so a row without a gcGDate cell leaves the default
					// DateTime instead of the previous selection's date.
					m_Avail_Date = new DateTime();
					// Only the first selected row is read; cells are matched by column ID.
					foreach (GridState.GridCell aCell in theGrid.SelectedRows[0].Cells)
					{
						if (aCell.Column.ID == "gcGDate")
						{
							this.m_Avail_Date = (DateTime)aCell.Value;
						}
						else if (aCell.Column.ID == "gcGTimeRange")
						{
							this.m_Avail_TimePeriod = aCell.Value.ToString();
						}
						else if (aCell.Column.ID == "gcGGroupID")
						{
							this.m_Avail_GroupID = aCell.Value.ToString();
						}
					}

					// The viewer is loaded only after the swap succeeds, because it looks for the
					// SchedViewerContainer control that this view provides.
					result += base.SwapView("uccScheduleInfo", base.PagePath + "/ScheduleGroupProjUsageGroupFinal.ascx");
					if (result.IsSuccess)
					{
						// Menu commands on, reload from database on: the resource lists are
						// rebuilt from the selected usage group's members.
						result += LoadScheduleViewer(true,true);
					}
				}
				else
				{
					base.SetValidationMessage("gGroupSchedules", GetLocalString("SelectItemFromGrid"));
				}
			}

			return result;
		}


		/// <summary>
		/// Reads the selected group row like OnTableNext, but opens the availability-check page in
		/// a separate 720 by 536 modal window instead of moving the wizard on.
		/// </summary>
		public Result OnCheckScheduleGroup(int iKey)
		{
			Result result = Result.Success;

			m_Avail_Date = new DateTime();
			GridState theGrid = this.GetControlValueContaining("gGroupSchedules") as GridState;
			// No selection sets a validation message on the grid and opens nothing. A missing grid
			// does neither.
			if (theGrid != null && theGrid.SelectedKey == null)
			{
				base.SetValidationMessage("gGroupSchedules", GetLocalString("SelectItemFromGrid"));
			}
			else if (theGrid != null)
			{
				foreach (GridState.GridCell aCell in theGrid.SelectedRows[0].Cells)
				{
					if (aCell.Column.ID == "gcGDate")
					{
						this.m_Avail_Date = (DateTime)aCell.Value;
					}
					else if (aCell.Column.ID == "gcGTimeRange")
					{
						this.m_Avail_TimePeriod = aCell.Value.ToString();
					}
					else if (aCell.Column.ID == "gcGGroupID")
					{
						this.m_Avail_GroupID = aCell.Value.ToString();
					}
				}

				if (result.IsSuccess)
				{
					// That page's InitialLoad calls LoadScheduleViewer(false, true): the members
					// are reloaded from the group and no add, replace or remove menu is attached.
					result += base.OpenModalWindow(base.PagePath + "/ScheduleGroupProjectAvailCheck.aspx", 720, 536, GetLocalString("ResourceAvail"));
				}
			}

			return result;
		}

		/// <summary>
		/// Goes back from the final view to the group table. The lists are emptied so resources
		/// added or removed in the viewer do not carry into the next selection.
		/// </summary>
		public Result OnSchedPrev()
		{
			Result result = Result.Success;

			m_EmpList.Clear();
			m_FeqList.Clear();
			m_PeqList.Clear();
			m_VehList.Clear();

			result += base.SwapView("uccScheduleInfo", base.PagePath + "/ScheduleGroupProjectUsageGroup.ascx");
			if (result.IsSuccess)
			{
				result += LoadResourceTableForGroup();
			}

			return result;
		}

		/// <summary>
		/// Books every resource in the four lists onto the group project for the chosen time on
		/// m_Avail_Date, then reports success in a message box.
		/// </summary>
		public Result OnScheduleGroupProject()
		{
			Result result = Result.Success;

			string sFromTime = GetControlValueContaining("ebFromTime").ToString();
			string sToTime = GetControlValueContaining("ebToTime").ToString();

			// Both times are required; the method stops with a message box and returns Success
			// without booking anything.
			if (sFromTime == "" || sToTime == "")
			{
				OpenMessageBox("Enter a valid start and end time");
				return result;
			}

			string[] arrFromTime = sFromTime.Split(':');
			string[] arrToTime = sToTime.Split(':');

			// Both times are placed on the selected day. For example, "08:00" and "12:30" become
			// 08:00 and 12:30 on m_Avail_Date.
			DateTime dtFromTime = new DateTime(m_Avail_Date.Year, m_Avail_Date.Month, m_Avail_Date.Day, Converter.CastToInt(arrFromTime[0]), Converter.CastToInt(arrFromTime[1]), 0);
			DateTime dtToTime = new DateTime(m_Avail_Date.Year, m_Avail_Date.Month, m_Avail_Date.Day, Converter.CastToInt(arrToTime[0]), Converter.CastToInt(arrToTime[1]), 0);

			// Only an end before the start is rejected, so equal times pass and book a zero-length
			// schedule.
			if (dtToTime < dtFromTime)
			{
				string name = GetDecoratedName("ebFromTime");
				result += base.SetValidationMessage(name, GetLocalString("StartTimeBeforeEndTime"));
			}
			else
			{
				//Add New Employee Schedule Component
				foreach (string sEmpId in m_EmpList)
				{
					// A new component is created for every employee, but it is only filled and
					// saved while result is still successful, so after the first failure no
					// further schedules are added.
					IEmployeeSchedule job = (IEmployeeSchedule)base.NewComponent("Welririx.ResourcesManager.Scheduling.EmployeeSchedule");
					if (result.IsSuccess && job != null)
					{
						job.Employee.EmployeeID = sEmpId;
						// The group project key and source tag the record so the viewer later
						// shows it as a group project block that OnOpenScheduleBlock can open.
						job.GroupProject.GroupProjectKey = m_ProjectNumber;
						job.Source = ScheduleSource.GroupProject;
						job.ScheduledStartDateTime = dtFromTime;
						job.ScheduledCompletionDateTime = dtToTime;
						// The same work description text is read from the htmlWorkDesc control for
						// every resource booked.
						job.WorkDescription = GetControlValueContaining("htmlWorkDesc").ToString();
						//Validate work hour available
						if (!m_UseNonWorkHours && job.Employee.Availabilities.Count > 0)
						{
							// Employees with availability records are checked against them unless
							// non-work hours are allowed. If no record matches the booking's
							// weekday and dates, nothing is saved for that employee.
							foreach (IAvailability anAvail in job.Employee.Availabilities)
							{
								// The weekday match compares strings, DayOfWeekString against
								// DayOfWeek.ToString(), such as "Monday", so the stored text must
								// use the same English names.
								if (anAvail.DayOfWeekString == dtFromTime.DayOfWeek.ToString())
								{
									// An availability counts only if its effective date is before
									// the booked date and its expiry date is after it. A
									// DateTimeDefault value means the date is open-ended.
									if ((anAvail.EffectiveDate == NullDefault.DateTimeDefault || anAvail.EffectiveDate < dtFromTime.Date)
										&& (anAvail.ExpireDate == NullDefault.DateTimeDefault || anAvail.ExpireDate > dtFromTime.Date))
									{

										// The times are rebuilt from the inputs on each matching
										// availability because an earlier match may have clamped
										// them. Each matching availability can save its own
										// schedule.
										job.ScheduledStartDateTime = new DateTime(m_Avail_Date.Year, m_Avail_Date.Month, m_Avail_Date.Day, Converter.CastToInt(arrFromTime[0]), Converter.CastToInt(arrFromTime[1]), 0);
										job.ScheduledCompletionDateTime = new DateTime(m_Avail_Date.Year, m_Avail_Date.Month, m_Avail_Date.Day, Converter.CastToInt(arrToTime[0]), Converter.CastToInt(arrToTime[1]), 0);


										// Booking within the shift is saved as entered. For
										// example, a shift of 08:00–16:00 and a request of
										// 09:00–12:00 are saved unchanged.
										if (anAvail.ShiftBeginTime.TimeOfDay <= job.ScheduledStartDateTime.TimeOfDay
											&& anAvail.ShiftEndTime.TimeOfDay >= job.ScheduledCompletionDateTime.TimeOfDay)
										{
											//Begin Work
											result += job.AddEmployeeSchedule();
										}
										else if (anAvail.ShiftBeginTime.TimeOfDay >= job.ScheduledStartDateTime.TimeOfDay
											&& anAvail.ShiftEndTime.TimeOfDay <= job.ScheduledCompletionDateTime.TimeOfDay)
										{
											//Work in the same time range of shift time
											job.ScheduledStartDateTime = new DateTime(m_Avail_Date.Year, m_Avail_Date.Month, m_Avail_Date.Day, anAvail.ShiftBeginTime.Hour, anAvail.ShiftBeginTime.Minute, 0);
											// A request that covers the whole shift is cut down to
											// the shift. For example, a request of 07:00–18:00
											// against a shift of 08:00–16:00 is saved as
											// 08:00–16:00.
											job.ScheduledCompletionDateTime = new DateTime(m_Avail_Date.Year, m_Avail_Date.Month, m_Avail_Date.Day, anAvail.ShiftEndTime.Hour, anAvail.ShiftEndTime.Minute, 0);
											result += job.AddEmployeeSchedule();
										}
										else if (anAvail.ShiftBeginTime.TimeOfDay <= job.ScheduledCompletionDateTime.TimeOfDay
											&& job.ScheduledStartDateTime.TimeOfDay <= anAvail.ShiftEndTime.TimeOfDay)
										{
											//Work in the Time Range of shift time
											if (job.ScheduledStartDateTime.TimeOfDay < anAvail.ShiftBeginTime.TimeOfDay)
											{
												//work after shift begin

												job.ScheduledStartDateTime = new DateTime(m_Avail_Date.Year, m_Avail_Date.Month, m_Avail_Date.Day, anAvail.ShiftBeginTime.Hour, anAvail.ShiftBeginTime.Minute, 0);
												// A request that starts before the shift and ends
												// inside it starts at the shift begin instead. For
												// example, a request of 07:00–12:00 against a shift
												// of 08:00–16:00 is saved as 08:00–12:00.
												result += job.AddEmployeeSchedule();

											}
											else if (job.ScheduledStartDateTime.TimeOfDay > anAvail.ShiftBeginTime.TimeOfDay)
											{
												//work before shift end
												job.ScheduledCompletionDateTime = new DateTime(m_Avail_Date.Year, m_Avail_Date.Month, m_Avail_Date.Day, anAvail.ShiftEndTime.Hour, anAvail.ShiftEndTime.Minute, 0);
												// A request that starts inside the shift and ends
												// after it ends at the shift end instead. For
												// example, a request of 14:00–18:00 against a shift
												// of 08:00–16:00 is saved as 14:00–16:00. A request
												// wholly outside the shift matches no branch and is
												// not saved.
												result += job.AddEmployeeSchedule();
											}
										}

										// This break leaves only the availability loop; the
										// employee loop goes on, but its result check stops
										// further saves.
										if (!result.IsSuccess)
											break;
									}

								}
							}
						}
						else
						{
							// With non-work hours allowed, or no availability records, the
							// requested times are saved unchanged.
							result += job.AddEmployeeSchedule();
						}
					}

				}


				//Add New Frn Equipment Schedule Component
				foreach (int iFeqKey in m_FeqList)
				{
					// Fleet, plant and vehicle bookings get no shift check and are saved with the
					// requested times as entered.
					IFleetEquipmentSchedule job = (IFleetEquipmentSchedule)base.NewComponent("Welririx.ResourcesManager.Scheduling.FleetEquipmentSchedule");
					if (result.IsSuccess && job != null)
					{
						job.Asset.AssetKey = iFeqKey;
						job.GroupProject.GroupProjectKey = m_ProjectNumber;
						job.Source = ScheduleSource.GroupProject;
						job.ScheduledStartDateTime = dtFromTime;
						job.ScheduledCompletionDateTime = dtToTime;
						job.WorkDescription = GetControlValueContaining("htmlWorkDesc").ToString();
						result += job.AddFleetEquipmentSchedule();
					}

				}

				//Add New Plant Equipment Schedule Component
				foreach (int iPeqKey in m_PeqList)
				{
					IPlantEquipmentSchedule job = (IPlantEquipmentSchedule)base.NewComponent("Welririx.ResourcesManager.Scheduling.PlantEquipmentSchedule");
					if (result.IsSuccess && job != null)
					{
						job.Asset.AssetKey = iPeqKey;
						job.GroupProject.GroupProjectKey = m_ProjectNumber;
						job.Source = ScheduleSource.GroupProject;
						job.ScheduledStartDateTime = dtFromTime;
						job.ScheduledCompletionDateTime = dtToTime;
						job.WorkDescription = GetControlValueContaining("htmlWorkDesc").ToString();
						result += job.AddPlantEquipmentSchedule();
					}

				}
				//Add New Vehicle Schedule Component
				foreach (int iVehKey in m_VehList)
				{
					IVehicleSchedule job = (IVehicleSchedule)base.NewComponent("Welririx.ResourcesManager.Scheduling.VehicleSchedule");
					if (result.IsSuccess && job != null)
					{
						job.Asset.AssetKey = iVehKey;
						job.GroupProject.GroupProjectKey = m_ProjectNumber;
						job.Source = ScheduleSource.GroupProject;
						job.ScheduledStartDateTime = dtFromTime;
						job.ScheduledCompletionDateTime = dtToTime;
						job.WorkDescription = GetControlValueContaining("htmlWorkDesc").ToString();
						result += job.AddVehicleSchedule();
					}

				}
				// The success message appears only when every save succeeded. On failure the
				// merged Result goes back to the caller.
				if (result.IsSuccess)
				{
					OpenMessageBox("Resource scheduled successfully");
				}
			}

			return result;
		}

		/// <summary>
		/// Books the rows selected in the pool grid. Each row supplies its own day and resource
		/// key, and the from and to times entered apply to every row.
		/// </summary>
		public Result OnSchedulePoolGroupProject()
		{
			Result result = Result.Success;

			DateTime dtWorkDate = new DateTime();
			string sResKey = "";

			string sGridName = "";
			// Employee pools use gEmpPoolSchedules and every other type uses the shared
			// gFPVPoolSchedules grid, matching the views swapped in by OnInfoPageNext.
			if (m_ScheduleType == "Employee")
			{
				sGridName = "gEmpPoolSchedules";
			}
			else
			{
				sGridName = "gFPVPoolSchedules";
			}

			GridState theGrid = this.GetControlValueContaining(sGridName) as GridState;

			string sFromTime = GetControlValueContaining("ebFromTime").ToString();
			string sToTime = GetControlValueContaining("ebToTime").ToString();

			// The times are split before the empty check, but the pieces are only used after that
			// check passes.
			string[] arrFromTime = sFromTime.Split(':');
			string[] arrToTime = sToTime.Split(':');

			if (sFromTime == "" || sToTime == "")
			{
				OpenMessageBox("Enter a valid start and end time");
				return result;
			}


			if (theGrid != null)
			{
				// With nothing selected, a localized message box asks for a selection and no
				// booking is made.
				if (theGrid.SelectedRows.Count > 0)
				{

					DateTime dtStartTime;
					DateTime dtEndTime;
					switch (m_ScheduleType)
					{
						case "Employee":

							// Every selected row is booked, not only the first; the date and key
							// cells are matched by column ID.
							foreach (GridState.GridRow aRow in theGrid.SelectedRows)
							{
								foreach (GridState.GridCell aCell in aRow.Cells)
								{
									if (aCell.Column.ID == "gcPDate")
									{
										dtWorkDate = (DateTime)aCell.Value;
									}
									else if (aCell.Column.ID == "gcPResourceKey")
									{
										sResKey = aCell.Value.ToString();
									}
								}

								//get start and end time
								dtStartTime = new DateTime(dtWorkDate.Year, dtWorkDate.Month, dtWorkDate.Day, Converter.CastToInt(arrFromTime[0]), Converter.CastToInt(arrFromTime[1]), 0);
								dtEndTime = new DateTime(dtWorkDate.Year, dtWorkDate.Month, dtWorkDate.Day, Converter.CastToInt(arrToTime[0]), Converter.CastToInt(arrToTime[1]), 0);

								// An end before the start adds a Result with code 1111 and stops
								// the row loop. After the switch that code is turned into a
								// validation message on ebFromTime.
								if (dtEndTime < dtStartTime)
								{
									result += new Result(1111, ResultSeverity.Error, "Error");
									break;
								}

								// Employee pool rows get the same shift check as
								// OnScheduleGroupProject, using the row's date rather than
								// m_Avail_Date.
								IEmployeeSchedule job = (IEmployeeSchedule)base.NewComponent("Welririx.ResourcesManager.Scheduling.EmployeeSchedule");
								if (result.IsSuccess && job != null)
								{
									job.Employee.EmployeeID = sResKey;
									job.GroupProject.GroupProjectKey = m_ProjectNumber;
									job.Source = ScheduleSource.GroupProject;
									job.ScheduledStartDateTime = dtStartTime;
									job.ScheduledCompletionDateTime = dtEndTime;
									job.WorkDescription = GetControlValueContaining("htmlWorkDesc").ToString();

									//Validate work hour available
									if (!m_UseNonWorkHours && job.Employee.Availabilities.Count > 0)
									{
										// Only availabilities for the booking's weekday whose
										// effective and expiry dates allow the day are applied.
										// Each one may clamp the times to its shift and save its
										// own schedule.
										foreach (IAvailability anAvail in job.Employee.Availabilities)
										{
											if (anAvail.DayOfWeekString == dtStartTime.DayOfWeek.ToString())
											{
												if ((anAvail.EffectiveDate == NullDefault.DateTimeDefault || anAvail.EffectiveDate < dtStartTime.Date)
													&& (anAvail.ExpireDate == NullDefault.DateTimeDefault || anAvail.ExpireDate > dtStartTime.Date))
												{

													// The row's requested times are restored for each
													// availability before the shift comparison, so an
													// earlier clamp does not carry over.
													job.ScheduledStartDateTime = new DateTime(dtWorkDate.Year, dtWorkDate.Month, dtWorkDate.Day, Converter.CastToInt(arrFromTime[0]), Converter.CastToInt(arrFromTime[1]), 0);
													job.ScheduledCompletionDateTime = new DateTime(dtWorkDate.Year, dtWorkDate.Month, dtWorkDate.Day, Converter.CastToInt(arrToTime[0]), Converter.CastToInt(arrToTime[1]), 0);

													if (anAvail.ShiftBeginTime.TimeOfDay <= job.ScheduledStartDateTime.TimeOfDay
														&& anAvail.ShiftEndTime.TimeOfDay >=job.ScheduledCompletionDateTime.TimeOfDay)
													{
														//Within shift time, do nothing
														result += job.AddEmployeeSchedule();
													}
													else if (anAvail.ShiftBeginTime.TimeOfDay >= job.ScheduledStartDateTime.TimeOfDay
														&& anAvail.ShiftEndTime.TimeOfDay <= job.ScheduledCompletionDateTime.TimeOfDay)
													{
														//cover the shift time range
														job.ScheduledStartDateTime = new DateTime(dtWorkDate.Year, dtWorkDate.Month, dtWorkDate.Day, anAvail.ShiftBeginTime.Hour, anAvail.ShiftBeginTime.Minute, 0);
														job.ScheduledCompletionDateTime = new DateTime(dtWorkDate.Year, dtWorkDate.Month, dtWorkDate.Day, anAvail.ShiftEndTime.Hour, anAvail.ShiftEndTime.Minute, 0);
														result += job.AddEmployeeSchedule();

													}
													else if (anAvail.ShiftBeginTime.TimeOfDay <= job.ScheduledCompletionDateTime.TimeOfDay
														&& job.ScheduledStartDateTime.TimeOfDay <= anAvail.ShiftEndTime.TimeOfDay)
													{
														//Overlap the Shift Time
														if (job.ScheduledStartDateTime.TimeOfDay < anAvail.ShiftBeginTime.TimeOfDay)
														{
															//overlap beginning of the shift
															job.ScheduledStartDateTime = new DateTime(dtWorkDate.Year, dtWorkDate.Month, dtWorkDate.Day, anAvail.ShiftBeginTime.Hour, anAvail.ShiftBeginTime.Minute, 0);
															result += job.AddEmployeeSchedule();
														}
														else if(job.ScheduledStartDateTime.TimeOfDay > anAvail.ShiftBeginTime.TimeOfDay)
														{
															//overlap ending of the shift
															job.ScheduledCompletionDateTime = new DateTime(dtWorkDate.Year, dtWorkDate.Month, dtWorkDate.Day, anAvail.ShiftEndTime.Hour, anAvail.ShiftEndTime.Minute, 0);
															result += job.AddEmployeeSchedule();
														}
													}

													// A failed save leaves the availability loop. The
													// next row still builds a component but skips the
													// save because result is no longer successful.
													if (!result.IsSuccess)
														break;
												}

											}
										}
									}
									else
									{
										// No shift restriction applies here, so the row's times
										// are saved as entered.
										result += job.AddEmployeeSchedule();
									}
								}
							}
							break;
						case "Fleet":
							foreach (GridState.GridRow aRow in theGrid.SelectedRows)
							{
								foreach (GridState.GridCell aCell in aRow.Cells)
								{
									if (aCell.Column.ID == "gcPDate")
									{
										dtWorkDate = (DateTime)aCell.Value;
									}
									else if (aCell.Column.ID == "gcPResourceKey")
									{
										sResKey = aCell.Value.ToString();
									}
								}
								//get start and end time
								dtStartTime = new DateTime(dtWorkDate.Year, dtWorkDate.Month, dtWorkDate.Day, Converter.CastToInt(arrFromTime[0]), Converter.CastToInt(arrFromTime[1]), 0);
								dtEndTime = new DateTime(dtWorkDate.Year, dtWorkDate.Month, dtWorkDate.Day, Converter.CastToInt(arrToTime[0]), Converter.CastToInt(arrToTime[1]), 0);

								if (dtEndTime < dtStartTime)
								{
									result += new Result(1111, ResultSeverity.Error, "Error");
									break;
								}

								IFleetEquipmentSchedule job = (IFleetEquipmentSchedule)base.NewComponent("Welririx.ResourcesManager.Scheduling.FleetEquipmentSchedule");
								if (result.IsSuccess && job != null)
								{
									// For asset pools the resource key cell holds the asset key as
									// text, written there by AddTimeToPoolResDataTable, and is
									// converted back to int.
									job.Asset.AssetKey = Converter.CastToInt(sResKey);
									job.GroupProject.GroupProjectKey = m_ProjectNumber;
									job.Source = ScheduleSource.GroupProject;
									job.ScheduledStartDateTime = dtStartTime;
									job.ScheduledCompletionDateTime = dtEndTime;
									job.WorkDescription = GetControlValueContaining("htmlWorkDesc").ToString();
									result += job.AddFleetEquipmentSchedule();
								}
							}
							break;

						case "Plant":

							foreach (GridState.GridRow aRow in theGrid.SelectedRows)
							{
								foreach (GridState.GridCell aCell in aRow.Cells)
								{
									if (aCell.Column.ID == "gcPDate")
									{
										dtWorkDate = (DateTime)aCell.Value;
									}
									else if (aCell.Column.ID == "gcPResourceKey")
									{
										sResKey = aCell.Value.ToString();
									}
								}
								//get start and end time
								dtStartTime = new DateTime(dtWorkDate.Year, dtWorkDate.Month, dtWorkDate.Day, Converter.CastToInt(arrFromTime[0]), Converter.CastToInt(arrFromTime[1]), 0);
								dtEndTime = new DateTime(dtWorkDate.Year, dtWorkDate.Month, dtWorkDate.Day, Converter.CastToInt(arrToTime[0]), Converter.CastToInt(arrToTime[1]), 0);

								if (dtEndTime < dtStartTime)
								{
									result += new Result(1111, ResultSeverity.Error, "Error");
									break;
								}

								IPlantEquipmentSchedule job = (IPlantEquipmentSchedule)base.NewComponent("Welririx.ResourcesManager.Scheduling.PlantEquipmentSchedule");
								if (result.IsSuccess && job != null)
								{
									job.Asset.AssetKey = Converter.CastToInt(sResKey);
									job.GroupProject.GroupProjectKey = m_ProjectNumber;
									job.Source = ScheduleSource.GroupProject;
									job.ScheduledStartDateTime = dtStartTime;
									job.ScheduledCompletionDateTime = dtEndTime;
									job.WorkDescription = GetControlValueContaining("htmlWorkDesc").ToString();
									result += job.AddPlantEquipmentSchedule();
								}
							}
							break;

						case "Vehicle":
							foreach (GridState.GridRow aRow in theGrid.SelectedRows)
							{
								foreach (GridState.GridCell aCell in aRow.Cells)
								{
									if (aCell.Column.ID == "gcPDate")
									{
										dtWorkDate = (DateTime)aCell.Value;
									}
									else if (aCell.Column.ID == "gcPResourceKey")
									{
										sResKey = aCell.Value.ToString();
									}
								}
								//get start and end time
								dtStartTime = new DateTime(dtWorkDate.Year, dtWorkDate.Month, dtWorkDate.Day, Converter.CastToInt(arrFromTime[0]), Converter.CastToInt(arrFromTime[1]), 0);
								dtEndTime = new DateTime(dtWorkDate.Year, dtWorkDate.Month, dtWorkDate.Day, Converter.CastToInt(arrToTime[0]), Converter.CastToInt(arrToTime[1]), 0);

								if (dtEndTime < dtStartTime)
								{
									result += new Result(1111, ResultSeverity.Error, "Error");
									break;
								}

								IVehicleSchedule job = (IVehicleSchedule)base.NewComponent("Welririx.ResourcesManager.Scheduling.VehicleSchedule");
								if (result.IsSuccess && job != null)
								{
									job.Asset.AssetKey = Converter.CastToInt(sResKey);
									job.GroupProject.GroupProjectKey = m_ProjectNumber;
									job.Source = ScheduleSource.GroupProject;
									job.ScheduledStartDateTime = dtStartTime;
									job.ScheduledCompletionDateTime = dtEndTime;
									job.WorkDescription = GetControlValueContaining("htmlWorkDesc").ToString();
									result += job.AddVehicleSchedule();
								}
							}
							break;
					}

					if (result.IsSuccess)
					{
						OpenMessageBox("Resource scheduled successfully");
					}
					else if (result.Code == 1111)
					{
						// The 1111 result is replaced by the validation message's result, so the
						// caller sees the message outcome rather than the error itself.
						string name = GetDecoratedName("ebFromTime");
						result = base.SetValidationMessage(name, GetLocalString("StartTimeBeforeEndTime"));
					}


				}
				else
				{
					OpenMessageBox(GetLocalString("SelectItemFromGrid"));
				}
			}

			return result;
		}


		/// <summary>
		/// Empties the lists, swaps the final view in again and reloads the viewer from the usage
		/// group, undoing any add, replace or remove done in the viewer.
		/// </summary>
		public Result OnRefreshSchedule()
		{
			Result result = Result.Success;

			m_EmpList.Clear();
			m_FeqList.Clear();
			m_PeqList.Clear();
			m_VehList.Clear();

			result += base.SwapView("uccScheduleInfo", base.PagePath + "/ScheduleGroupProjUsageGroupFinal.ascx");
			if (result.IsSuccess)
			{
				result += LoadScheduleViewer(true,true);
			}

			return result;
		}

		/// <summary>
		/// Opens the record behind a clicked viewer block. The block key was built in
		/// LoadScheduleViewer as the source's enum number, then '_' and the record key, and for
		/// inspections a third part with the asset type.
		/// </summary>
		public Result OnOpenScheduleBlock(string sResourceKey, string sBlockKey)
		{
			Result r = Result.Success;

			string[] arrKeys = sBlockKey.Split('_');
			// The first part is compared with the ScheduleSource value as a string. A key for a
			// source not listed here opens nothing.
			if (arrKeys[0] == ((int)ScheduleSource.WorkOrder).ToString())
			{
				//Open Work Order
				r += base.CallChildApplet("Welririx.WorkManagement.WorkOrderViewerApplet", new EventDelegate(BackFromSourceViewer), Converter.CastToInt(arrKeys[1]));
			}
			else if (arrKeys[0] == ((int)ScheduleSource.ServiceRequest).ToString())
			{
				//Open Service Request
				r += base.CallChildApplet("Welririx.CRM.SRInfoViewerChildApplet", new EventDelegate(BackFromSourceViewer), Converter.CastToInt(arrKeys[1]));
			}
			else if (arrKeys[0] == ((int)ScheduleSource.GroupProject).ToString())
			{
				//Open Operation
				r += base.CallChildApplet("Welririx.WorkManagement.GroupProjectViewerApplet", new EventDelegate(BackFromSourceViewer), Converter.CastToInt(arrKeys[1]));
			}
			else if (arrKeys[0] == ((int)ScheduleSource.Inspection).ToString())
			{
				//Open Inspection              
				string sMoniker = Welririx.AssetManagement.BaseClassUtil.GetAssetInspectionAppletMoniker(Convert.ToInt32(arrKeys[2]), arrKeys[0]);
				// The inspection applet moniker comes from the asset type and source number. When
				// none is returned, no applet opens.
				if (sMoniker != null && sMoniker.Length > 0)
				{
					r += base.OpenApplet(sMoniker, new object[] { arrKeys[1] });
				}
			}

			return r;
		}
		/// <summary>
		/// Callback passed to the child applets opened above. It takes no action on return and
		/// reports Success.
		/// </summary>
		public Result BackFromSourceViewer(params object[] keys)
		{
			Result result = Result.Success;

			return result;
		}

		/// <summary>
		/// Removes a resource from the viewer's working list. The key is the viewer row key such as
		/// "EMP_" plus an employee ID or "VEH_" plus an asset key.
		/// </summary>
		public Result OnRemoveResource(string sResourceKey, string sBlockKey)
		{
			Result result = Result.Success;

			// The prefix before '_' picks the list and the part after it is the ID or key.
			string[] arrResKeys = sResourceKey.Split('_');
			if (arrResKeys[0] == "EMP")
			{
				if (m_EmpList.Contains(arrResKeys[1]))
				{
					m_EmpList.Remove(arrResKeys[1]);
				}
			}
			else if (arrResKeys[0] == "FEQ")
			{
				// Asset keys are converted to int before the search, because the asset lists hold
				// boxed ints and the string "42" would not equal the int 42.
				if (m_FeqList.Contains(Converter.CastToInt(arrResKeys[1])))
				{
					m_FeqList.Remove(Converter.CastToInt(arrResKeys[1]));
				}
			}
			else if (arrResKeys[0] == "PEQ")
			{
				if (m_PeqList.Contains(Converter.CastToInt(arrResKeys[1])))
				{
					m_PeqList.Remove(Converter.CastToInt(arrResKeys[1]));
				}
			}
			else if (arrResKeys[0] == "VEH")
			{
				if (m_VehList.Contains(Converter.CastToInt(arrResKeys[1])))
				{
					m_VehList.Remove(Converter.CastToInt(arrResKeys[1]));
				}
			}

			// The viewer is redrawn from the edited lists without reloading the group, so the
			// removal shows at once; menu commands are attached again.
			result += LoadScheduleViewer(true,false);

			return result;
		}


		/// <summary>
		/// Clears m_RemoveResource so OnAddNewResource adds without removing anything, then opens
		/// the add-resource dialog in a 650 by 606 window.
		/// </summary>
		public Result OnAddResource(string sResourceKey, string sBlockKey)
		{
			Result result = Result.Success;
			m_RemoveResource = "";
			result = base.OpenModalWindow(base.PagePath + "/ScheduleGroupProjectAddResource.aspx", 650, 606, GetLocalString("AddResource"));
			return result;
		}

		/// <summary>
		/// Stores the clicked viewer resource key so OnAddNewResource removes it from its list when
		/// the new resource is added.
		/// </summary>
		public Result OnReplaceResource(string sResourceKey, string sBlockKey)
		{
			Result result = Result.Success;
			m_RemoveResource = sResourceKey;
			result = base.OpenModalWindow(base.PagePath + "/ScheduleGroupProjectAddResource.aspx", 650, 606, GetLocalString("AddResource"));
			return result;
		}

		/// <summary>
		/// Type change handler for the add-resource dialog. Like OnTypeChanged it clears the
		/// lookups and retargets them, and it also clears the job class box.
		/// </summary>
		public Result OnResTypeChanged()
		{
			Result result = Result.Success;
			base.SetControlValue("ebID", "");
			base.SetControlValue("ebTypeCode", "");
			base.SetControlValue("ebJobClass", "");

			string typeValue = GetControlValue("ddbType").ToString();

			if (typeValue == "Employee")
			{
				result += base.Page.AddCommand(new CmdSetControlAttribute("ebID", "searchProdFam", "ResourcesManager.Scheduling"));
				result += base.Page.AddCommand(new CmdSetControlAttribute("ebID", "searchTable", "PoolEmployeeType"));
				result += base.Page.AddCommand(new CmdSetControlAttribute("ebID", "bind", "PoolEmployeeType.PoolID"));
				result += base.Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchProdFam", "ResourcesManager.Scheduling"));
				result += base.Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchTable", "PoolTypeCode"));
				// The job class box is shown only for employees, because only the employee branch
				// of OnResInfoPageNext and GetTimeForEmployeeResPool read it.
				result += base.Page.AddCommand(new CmdSetControlAttribute("ebJobClass", "Visible", true));
			}
			else if (typeValue == "Fleet")
			{
				result += base.Page.AddCommand(new CmdSetControlAttribute("ebID", "searchProdFam", "ResourcesManager.Scheduling"));
				result += base.Page.AddCommand(new CmdSetControlAttribute("ebID", "searchTable", "PoolFleetEquipmentType"));
				result += base.Page.AddCommand(new CmdSetControlAttribute("ebID", "bind", "PoolFleetEquipmentType.PoolID"));
				result += base.Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchProdFam", "ResourcesManager.Scheduling"));
				result += base.Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchTable", "PoolTypeCode"));
				result += base.Page.AddCommand(new CmdSetControlAttribute("ebJobClass", "Visible", false));
			}
			else if (typeValue == "Plant")
			{
				result += base.Page.AddCommand(new CmdSetControlAttribute("ebID", "searchProdFam", "ResourcesManager.Scheduling"));
				result += base.Page.AddCommand(new CmdSetControlAttribute("ebID", "searchTable", "PoolPlantEquipmentType"));
				result += base.Page.AddCommand(new CmdSetControlAttribute("ebID", "bind", "PoolPlantEquipmentType.PoolID"));
				result += base.Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchProdFam", "ResourcesManager.Scheduling"));
				result += base.Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchTable", "PoolTypeCode"));
				result += base.Page.AddCommand(new CmdSetControlAttribute("ebJobClass", "Visible", false));
			}
			else if (typeValue == "Vehicle")
			{
				result += base.Page.AddCommand(new CmdSetControlAttribute("ebID", "searchProdFam", "ResourcesManager.Scheduling"));
				result += base.Page.AddCommand(new CmdSetControlAttribute("ebID", "searchTable", "PoolVehicleType"));
				result += base.Page.AddCommand(new CmdSetControlAttribute("ebID", "bind", "PoolVehicleType.PoolID"));
				result += base.Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchProdFam", "ResourcesManager.Scheduling"));
				result += base.Page.AddCommand(new CmdSetControlAttribute("ebTypeCode", "searchTable", "PoolTypeCode"));
				result += base.Page.AddCommand(new CmdSetControlAttribute("ebJobClass", "Visible", false));
			}

			return result;
		}

		/// <summary>
		/// Validates the add-resource dialog, resolves the optional pool ID and type code into the
		/// Add fields, and moves on to the add-resource table page.
		/// </summary>
		public Result OnResInfoPageNext()
		{
			Result result = Result.Success;
			bool Continue = true;

			if (base.ValidatePageControls())
			{

				if (Continue)
				{
					this.m_Add_ScheduleType = GetControlValue("ddbType").ToString();
					// As on the first page, a key of 1 means no pool ID was entered, so the Res
					// loaders list every pool of the type.
					m_Add_ScheduleKey = 1;
					// The job class is reset on every submit so a class from an earlier employee
					// search does not filter a later one.
					m_Add_JobClass = "";

					switch (m_Add_ScheduleType)
					{
						case "Employee":
							m_Add_TypeCode = GetControlValue("ebTypeCode").ToString();
							if (m_Add_TypeCode != null && m_Add_TypeCode.Trim().Length > 0)
							{
								//Get Emp Sch Pool Type Code Key in Database
								IPoolTypeCode oPoolTypeCode = (IPoolTypeCode)base.NewComponent("Welririx.ResourcesManager.Scheduling.PoolTypeCode");
								oPoolTypeCode.Code = m_Add_TypeCode;
								result = oPoolTypeCode.Load();
								if (result.IsNoDataFound)
								{
									base.SetValidationMessage("ebTypeCode", GetLocalString("InvalidTypeCode"));
									Continue = false;
								}
							}
							//Get Emp Sch Pool Key in Database
							String sEmployeePoolID = GetControlValue("ebID").ToString();
							if (sEmployeePoolID != null && sEmployeePoolID.Trim().Length > 0)
							{
								IPoolEmployeeType emp = (IPoolEmployeeType)base.NewComponent("Welririx.ResourcesManager.Scheduling.PoolEmployeeType");
								if (emp != null)
								{
									emp.PoolID = sEmployeePoolID;
									result = emp.LoadByID();
									if (result.IsSuccess && !result.IsNoDataFound)
									{
										m_Add_ScheduleKey = emp.PoolTypeKey;
									}
									else
									{
										base.SetValidationMessage("ebID", GetLocalString("InvalidPoolID"));
										Continue = false;
									}
								}
							}
							//Check for Job Class
							String sJobClassID = GetControlValue("ebJobClass").ToString();
							// An optional job class must exist in the JobClass table. When it
							// does, its code is kept to filter pool employees in
							// GetTimeForEmployeeResPool.
							if (sJobClassID != null && sJobClassID.Trim().Length > 0)
							{
								IJobClass oJobClass = (IJobClass)base.NewComponent("Welririx.Resources.JobClass");
								if (oJobClass != null)
								{
									oJobClass.Code = sJobClassID;
									result = oJobClass.Load();
									if (result.IsSuccess && !result.IsNoDataFound)
									{
										m_Add_JobClass = oJobClass.Code;
									}
									else
									{
										base.SetValidationMessage("ebJobClass", GetLocalString("InvalidJobClass"));
										Continue = false;
									}
								}
							}

							break;
						case "Fleet":
							m_Add_TypeCode = GetControlValue("ebTypeCode").ToString();
							if (m_Add_TypeCode != null && m_Add_TypeCode.Trim().Length > 0)
							{
								//Get Emp Sch Pool Type Code Key in Database
								IPoolTypeCode oPoolTypeCode = (IPoolTypeCode)base.NewComponent("Welririx.ResourcesManager.Scheduling.PoolTypeCode");
								oPoolTypeCode.Code = m_Add_TypeCode;
								result = oPoolTypeCode.Load();
								if (result.IsNoDataFound)
								{
									base.SetValidationMessage("ebTypeCode", GetLocalString("InvalidTypeCode"));
									Continue = false;
								}
							}
							//Get Fleet Equipment Schedule Key in Database
							String sFleetPoolID = GetControlValue("ebID").ToString();
							if (sFleetPoolID != null && sFleetPoolID.Trim().Length > 0)
							{
								IPoolFleetEquipmentType feq = (IPoolFleetEquipmentType)base.NewComponent("Welririx.ResourcesManager.Scheduling.PoolFleetEquipmentType");
								if (feq != null)
								{
									feq.PoolID = sFleetPoolID;
									result = feq.LoadByID();
									if (result.IsSuccess && !result.IsNoDataFound)
									{
										m_Add_ScheduleKey = feq.PoolTypeKey;
									}
									else
									{
										base.SetValidationMessage("ebID", GetLocalString("InvalidPoolID"));
										Continue = false;
									}
								}
							}

							break;
						case "Plant":
							m_Add_TypeCode = GetControlValue("ebTypeCode").ToString();
							if (m_Add_TypeCode != null && m_Add_TypeCode.Trim().Length > 0)
							{
								//Get Emp Sch Pool Type Code Key in Database
								IPoolTypeCode oPoolTypeCode = (IPoolTypeCode)base.NewComponent("Welririx.ResourcesManager.Scheduling.PoolTypeCode");
								oPoolTypeCode.Code = m_Add_TypeCode;
								result = oPoolTypeCode.Load();
								if (result.IsNoDataFound)
								{
									base.SetValidationMessage("ebTypeCode", GetLocalString("InvalidTypeCode"));
									Continue = false;
								}
							}
							//Get Plant Equipment Schedule Key in Database
							String sPlantPoolID = GetControlValue("ebID").ToString();
							if (sPlantPoolID != null && sPlantPoolID.Trim().Length > 0)
							{
								IPoolPlantEquipmentType peq = (IPoolPlantEquipmentType)base.NewComponent("Welririx.ResourcesManager.Scheduling.PoolPlantEquipmentType");
								if (peq != null)
								{
									peq.PoolID = sPlantPoolID;
									result = peq.LoadByID();
									if (result.IsSuccess && !result.IsNoDataFound)
									{
										m_Add_ScheduleKey = peq.PoolTypeKey;
									}
									else
									{
										base.SetValidationMessage("ebID", GetLocalString("InvalidPoolID"));
										Continue = false;
									}
								}
							}

							break;
						case "Vehicle":
							m_Add_TypeCode = GetControlValue("ebTypeCode").ToString();
							if (m_Add_TypeCode != null && m_Add_TypeCode.Trim().Length > 0)
							{
								//Get Emp Sch Pool Type Code Key in Database
								IPoolTypeCode oPoolTypeCode = (IPoolTypeCode)base.NewComponent("Welririx.ResourcesManager.Scheduling.PoolTypeCode");
								oPoolTypeCode.Code = m_Add_TypeCode;
								result = oPoolTypeCode.Load();
								if (result.IsNoDataFound)
								{
									base.SetValidationMessage("ebTypeCode", GetLocalString("InvalidTypeCode"));
									Continue = false;
								}
							}
							//Get Vehicle Schedule Key in Database
							String sVehiclePoolID = GetControlValue("ebID").ToString();
							if (sVehiclePoolID != null && sVehiclePoolID.Trim().Length > 0)
							{
								IPoolVehicleType veh = (IPoolVehicleType)base.NewComponent("Welririx.ResourcesManager.Scheduling.PoolVehicleType");
								if (veh != null)
								{
									veh.PoolID = sVehiclePoolID;
									result = veh.LoadByID();
									if (result.IsSuccess && !result.IsNoDataFound)
									{
										m_Add_ScheduleKey = veh.PoolTypeKey;
									}
									else
									{
										base.SetValidationMessage("ebID", GetLocalString("InvalidPoolID"));
										Continue = false;
									}
								}
							}

							break;
						default:
							Continue = false; break;

					}
				}

				//Go to DataGrid Page
				if (Continue)
				{
					// Moves to the table page only when every check passed; its InitialLoad calls
					// the loader for m_Add_ScheduleType.
					result += base.SetViewPage(base.PagePath + "/ScheduleGroupProjectAddResourceTable.aspx");
				}

			}


			return result;
		}

		/// <summary>
		/// Returns to the dialog's first page; the Add fields stay in state.
		/// </summary>
		public Result OnResTablePrev()
		{
			Result result = Result.Success;
			result = base.SetViewPage(base.PagePath + "/ScheduleGroupProjectAddResource.aspx");

			return result;
		}

		/// <summary>
		/// Takes the resource from the selected pool row and adds it to the matching list, after
		/// removing the resource being replaced. It then closes the dialog so the viewer refreshes.
		/// </summary>
		public Result OnAddNewResource()
		{
			Result result = Result.Success;

			string sResKey = "";

			GridState theGrid = this.GetControlValue("gPoolSchedules") as GridState;

			if (theGrid != null)
			{
				if (theGrid.SelectedKey != null)
				{
					// Only the first selected row is read, and the loop stops at the resource key
					// cell.
					foreach (GridState.GridCell aCell in theGrid.SelectedRows[0].Cells)
					{
						if (aCell.Column.ID == "gcPResourceKey")
						{
							sResKey = aCell.Value.ToString();
							break;
						}
					}

					//Remove Sch Resource
					string[] arrKey;
					// The replacement removal uses the same prefix and key split as
					// OnRemoveResource. It runs before the add, so replacing a resource with
					// itself leaves it in the list.
					if (m_RemoveResource.Length > 0)
					{
						arrKey = m_RemoveResource.Split('_');
						if (arrKey[0] == "EMP")
						{
							if (m_EmpList.Contains(arrKey[1]))
							{
								m_EmpList.Remove(arrKey[1]);
							}
						}
						else if (arrKey[0] == "FEQ")
						{
							if (m_FeqList.Contains(Converter.CastToInt(arrKey[1])))
							{
								m_FeqList.Remove(Converter.CastToInt(arrKey[1]));
							}
						}
						else if (arrKey[0] == "PEQ")
						{
							if (m_PeqList.Contains(Converter.CastToInt(arrKey[1])))
							{
								m_PeqList.Remove(Converter.CastToInt(arrKey[1]));
							}
						}
						else if (arrKey[0] == "VEH")
						{
							if (m_VehList.Contains(Converter.CastToInt(arrKey[1])))
							{
								m_VehList.Remove(Converter.CastToInt(arrKey[1]));
							}
						}

					}

					// An empty resource key leaves the lists unchanged and the dialog open.
					if (sResKey != null && sResKey.Trim().Length > 0)
					{
						if (m_Add_ScheduleType == "Employee")
						{
							// Duplicates are skipped, so adding a resource already in the viewer
							// does not add a second row.
							if (!m_EmpList.Contains(sResKey))
							{
								m_EmpList.Add(sResKey);
							}
						}
						else if (m_Add_ScheduleType == "Fleet")
						{
							if (!m_FeqList.Contains(Converter.CastToInt(sResKey)))
							{
								m_FeqList.Add(Converter.CastToInt(sResKey));
							}
						}
						else if (m_Add_ScheduleType == "Plant")
						{
							if (!m_PeqList.Contains(Converter.CastToInt(sResKey)))
							{
								m_PeqList.Add(Converter.CastToInt(sResKey));
							}
						}
						else if (m_Add_ScheduleType == "Vehicle")
						{
							if (!m_VehList.Contains(Converter.CastToInt(sResKey)))
							{
								m_VehList.Add(Converter.CastToInt(sResKey));
							}
						}

						// The string passed to CloseModalView matches OnRefreshFromAddRes in this
						// class, which redraws the viewer once the dialog closes.
						result += base.CloseModalView("OnRefreshFromAddRes");
					}

				}
				else
				{
					base.SetValidationMessage("gPoolSchedules", GetLocalString("SelectItemFromGrid"));
				}
			}

			return result;
		}

		/// <summary>
		/// Redraws the viewer from the edited lists without reloading the group, so the dialog's
		/// change is kept.
		/// </summary>
		public Result OnRefreshFromAddRes()
		{
			return LoadScheduleViewer(true, false);
		}


		#endregion

		// Helper Method
		#region Helper

		/// <summary>
		/// Get Local String for ResourceID
		/// </summary>
		private string GetLocalString(string ResourceId)
		{
			// The resource id is both the lookup key and the starting value of res, which
			// LoadLocalString may replace through the ref argument.
			string res = ResourceId;
			base.LoadLocalString(ref res, res);
			return res;
		}

		/// <summary>
		/// Fills the gPoolSchedules grid with free blocks on m_Avail_Date for one employee pool or
		/// for all pools. Any exception is shown in an error box and the result so far is returned.
		/// </summary>
		public Result LoadResourceTableForResEmployee()
		{
			Result result = Result.Success;

			try
			{
				DataTable dataTable = new DataTable();
				// A key above 1 means OnResInfoPageNext resolved a pool ID, so only that pool is
				// loaded.
				if (m_Add_ScheduleKey > 1)
				{
					IPoolEmployeeType oPool = (IPoolEmployeeType)base.NewComponent("Welririx.ResourcesManager.Scheduling.PoolEmployeeType");
					if (oPool != null)
					{
						oPool.PoolTypeKey = m_Add_ScheduleKey;
						result = oPool.LoadByKey();
						// With a type code given, the single pool is listed only when its pool
						// type code matches; an empty code accepts any pool.
						if (result.IsSuccess && !result.IsNoDataFound && (m_Add_TypeCode.Length == 0 || oPool.PoolType.Code == m_Add_TypeCode))
						{
							result += this.GetTimeForEmployeeResPool(oPool, dataTable, m_Avail_Date);
						}
					}
				}
				else
				{
					// Without a pool ID every pool is loaded, filtered by the type code when one
					// was entered.
					IPoolEmployeeTypeCollection oPoolCol = (IPoolEmployeeTypeCollection)base.NewComponent("Welririx.ResourcesManager.Scheduling.PoolEmployeeTypeCollection");
					if (oPoolCol != null)
					{
						if (m_Add_TypeCode.Length > 0)
						{
							oPoolCol.PoolType = m_Add_TypeCode;
						}
						result += oPoolCol.Load();
						if (result.IsSuccess && !result.IsNoDataFound)
						{
							foreach (IPoolEmployeeType aPool in oPoolCol)
							{
								result += this.GetTimeForEmployeeResPool(aPool, dataTable, m_Avail_Date);
							}
						}
					}
				}

				//Add data to grid
				Grid theGrid = this.FindControl("gPoolSchedules") as Grid;
				if (theGrid != null)
				{
					// Every pool's rows were collected into one DataTable, so the grid gets them
					// in a single AddData call.
					theGrid.AddData(dataTable, false);
				}
			}
			catch (Exception exp)
			{
				// Exceptions are shown to the user instead of rethrown, so the page still renders
				// with an empty or partial grid.
				base.OpenErrorBox(exp);
			}

			return result;
		}

		/// <summary>
		/// Same flow as the employee loader, using fleet equipment pools.
		/// </summary>
		public Result LoadResourceTableForResFleet()
		{
			Result result = Result.Success;

			try
			{
				DataTable dataTable = new DataTable();
				if (m_Add_ScheduleKey > 1)
				{
					IPoolFleetEquipmentType oPool = (IPoolFleetEquipmentType)base.NewComponent("Welririx.ResourcesManager.Scheduling.PoolFleetEquipmentType");
					if (oPool != null)
					{
						oPool.PoolTypeKey = m_Add_ScheduleKey;
						result = oPool.LoadByKey();
						if (result.IsSuccess && !result.IsNoDataFound && (m_Add_TypeCode.Length == 0 || oPool.PoolType.Code == m_Add_TypeCode))
						{
							result += this.GetTimeForFleetResPool(oPool, dataTable, m_Avail_Date);
						}
					}
				}
				else
				{
					IPoolFleetEquipmentTypeCollection oPoolCol = (IPoolFleetEquipmentTypeCollection)base.NewComponent("Welririx.ResourcesManager.Scheduling.PoolFleetEquipmentTypeCollection");
					if (oPoolCol != null)
					{
						if (m_Add_TypeCode.Length > 0)
						{
							oPoolCol.PoolType = m_Add_TypeCode;
						}
						result += oPoolCol.Load();
						if (result.IsSuccess && !result.IsNoDataFound)
						{
							foreach (IPoolFleetEquipmentType aPool in oPoolCol)
							{
								result += this.GetTimeForFleetResPool(aPool, dataTable, m_Avail_Date);
							}
						}
					}
				}

				//Add data to grid
				Grid theGrid = this.FindControl("gPoolSchedules") as Grid;
				if (theGrid != null)
				{
					theGrid.AddData(dataTable, false);
				}
			}
			catch (Exception exp)
			{
				base.OpenErrorBox(exp);
			}

			return result;
		}

		/// <summary>
		/// Same flow as the employee loader, using plant equipment pools.
		/// </summary>
		public Result LoadResourceTableForResPlant()
		{
			Result result = Result.Success;

			try
			{
				DataTable dataTable = new DataTable();
				if (m_Add_ScheduleKey > 1)
				{
					IPoolPlantEquipmentType oPool = (IPoolPlantEquipmentType)base.NewComponent("Welririx.ResourcesManager.Scheduling.PoolPlantEquipmentType");
					if (oPool != null)
					{
						oPool.PoolTypeKey = m_Add_ScheduleKey;
						result = oPool.LoadByKey();
						if (result.IsSuccess && !result.IsNoDataFound && (m_Add_TypeCode.Length == 0 || oPool.PoolType.Code == m_Add_TypeCode))
						{
							result += this.GetTimeForPlantResPool(oPool, dataTable, m_Avail_Date);
						}
					}
				}
				else
				{
					IPoolPlantEquipmentTypeCollection oPoolCol = (IPoolPlantEquipmentTypeCollection)base.NewComponent("Welririx.ResourcesManager.Scheduling.PoolPlantEquipmentTypeCollection");
					if (oPoolCol != null)
					{
						if (m_Add_TypeCode.Length > 0)
						{
							oPoolCol.PoolType = m_Add_TypeCode;
						}
						result += oPoolCol.Load();
						if (result.IsSuccess && !result.IsNoDataFound)
						{
							foreach (IPoolPlantEquipmentType aPool in oPoolCol)
							{
								result += this.GetTimeForPlantResPool(aPool, dataTable, m_Avail_Date);
							}
						}
					}
				}

				//Add data to grid
				Grid theGrid = this.FindControl("gPoolSchedules") as Grid;
				if (theGrid != null)
				{
					theGrid.AddData(dataTable, false);
				}
			}
			catch (Exception exp)
			{
				base.OpenErrorBox(exp);
			}

			return result;
		}

		/// <summary>
		/// Same flow as the employee loader, using vehicle pools.
		/// </summary>
		public Result LoadResourceTableForResVehicle()
		{
			Result result = Result.Success;

			try
			{
				DataTable dataTable = new DataTable();
				if (m_Add_ScheduleKey > 1)
				{
					IPoolVehicleType oPool = (IPoolVehicleType)base.NewComponent("Welririx.ResourcesManager.Scheduling.PoolVehicleType");
					if (oPool != null)
					{
						oPool.PoolTypeKey = m_Add_ScheduleKey;
						result = oPool.LoadByKey();
						if (result.IsSuccess && !result.IsNoDataFound && (m_Add_TypeCode.Length == 0 || oPool.PoolType.Code == m_Add_TypeCode))
						{
							result += this.GetTimeForVehicleResPool(oPool, dataTable, m_Avail_Date);
						}
					}
				}
				else
				{
					IPoolVehicleTypeCollection oPoolCol = (IPoolVehicleTypeCollection)base.NewComponent("Welririx.ResourcesManager.Scheduling.PoolVehicleTypeCollection");
					if (oPoolCol != null)
					{
						if (m_Add_TypeCode.Length > 0)
						{
							oPoolCol.PoolType = m_Add_TypeCode;
						}
						result += oPoolCol.Load();
						if (result.IsSuccess && !result.IsNoDataFound)
						{
							foreach (IPoolVehicleType aPool in oPoolCol)
							{
								result += this.GetTimeForVehicleResPool(aPool, dataTable, m_Avail_Date);
							}
						}
					}
				}

				//Add data to grid
				Grid theGrid = this.FindControl("gPoolSchedules") as Grid;
				if (theGrid != null)
				{
					theGrid.AddData(dataTable, false);
				}
			}
			catch (Exception exp)
			{
				base.OpenErrorBox(exp);
			}

			return result;
		}

		/// <summary>
		/// Adds free blocks for each employee in a pool who holds the required job class, or for
		/// every employee when no class is set.
		/// </summary>
		private Result GetTimeForEmployeeResPool(IPoolEmployeeType oPool, DataTable dataTable, DateTime CheckDate)
		{
			Result result = Result.Success;
			bool Continue = false;
			Hashtable TimeBlock = new Hashtable();
			// The selected period "HH:mm-HH:mm" is split into its start and end strings for the
			// availability call.
			string[] arrTimes = this.m_Avail_TimePeriod.Split('-');

			foreach (IPoolEmployee aEmp in oPool.PoolEmployees)
			{
				// Each employee starts as eligible, and the job class check can then turn that
				// off.
				Continue = true;

				//Validate Job Class
				if(m_Add_JobClass != null && m_Add_JobClass.Length > 0)
				{
					Continue = false;
					foreach (IJobClassification aJobClass in aEmp.Employee.JobClassifications)
					{
						if (aJobClass.JobClassification.Code == m_Add_JobClass)
						{
							Continue = true;
						}
					}
				}
				//Get Time Block
				if (Continue)
				{
					// The last flag asks for work hours only unless non-work hours are allowed.
					// The time block table is filled by reference with block start and end times.
					result = aEmp.GetResourceAvailability(CheckDate, arrTimes[0], arrTimes[1], !m_UseNonWorkHours, ref TimeBlock);
					if (result.IsSuccess && TimeBlock.Count > 0)
					{
						// The employee ID serves both as the displayed resource and as the key
						// that OnAddNewResource puts in the employee list.
						result += this.AddTimeToPoolResDataTable(dataTable, aEmp.Employee.EmployeeID, aEmp.Employee.EmployeeID, aEmp.OrderOfAssignment, TimeBlock, CheckDate);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Fleet assets show their asset ID but carry the asset key as text, which OnAddNewResource
		/// converts back to int.
		/// </summary>
		private Result GetTimeForFleetResPool(IPoolFleetEquipmentType oPool, DataTable dataTable, DateTime CheckDate)
		{
			Result result = Result.Success;
			Hashtable TimeBlock = new Hashtable();
			string[] arrTimes = this.m_Avail_TimePeriod.Split('-');

			foreach (IPoolFleetEquipment aFeq in oPool.PoolFleetEquipments)
			{
				result = aFeq.GetResourceAvailability(CheckDate, arrTimes[0], arrTimes[1], ref TimeBlock);
				if (result.IsSuccess && TimeBlock.Count > 0)
				{
					result += this.AddTimeToPoolResDataTable(dataTable, aFeq.Asset.ID, aFeq.Asset.AssetKey.ToString(), aFeq.OrderOfAssignment, TimeBlock, CheckDate);
				}
			}

			return result;
		}


		/// <summary>
		/// Same as the fleet method, for plant pool members.
		/// </summary>
		private Result GetTimeForPlantResPool(IPoolPlantEquipmentType oPool, DataTable dataTable, DateTime CheckDate)
		{
			Result result = Result.Success;
			Hashtable TimeBlock = new Hashtable();
			string[] arrTimes = this.m_Avail_TimePeriod.Split('-');

			foreach (IPoolPlantEquipment aPeq in oPool.PoolPlantEquipments)
			{
				result = aPeq.GetResourceAvailability(CheckDate, arrTimes[0], arrTimes[1], ref TimeBlock);
				if (result.IsSuccess && TimeBlock.Count > 0)
				{
					result += this.AddTimeToPoolResDataTable(dataTable, aPeq.Asset.ID, aPeq.Asset.AssetKey.ToString(), aPeq.OrderOfAssignment, TimeBlock, CheckDate);
				}
			}

			return result;
		}


		/// <summary>
		/// Same as the fleet method, for vehicle pool members.
		/// </summary>
		private Result GetTimeForVehicleResPool(IPoolVehicleType oPool, DataTable dataTable, DateTime CheckDate)
		{
			Result result = Result.Success;
			Hashtable TimeBlock = new Hashtable();
			string[] arrTimes = this.m_Avail_TimePeriod.Split('-');

			foreach (IPoolVehicle aVeh in oPool.PoolVehicles)
			{
				result = aVeh.GetResourceAvailability(CheckDate, arrTimes[0], arrTimes[1], ref TimeBlock);
				if (result.IsSuccess && TimeBlock.Count > 0)
				{
					result += this.AddTimeToPoolResDataTable(dataTable, aVeh.Asset.ID, aVeh.Asset.AssetKey.ToString(), aVeh.OrderOfAssignment, TimeBlock, CheckDate);
				}
			}

			return result;
		}

		/// <summary>
		/// Appends one grid row per time block that is at least m_Duration long. The table's
		/// columns are the grid's column IDs, so the grid can bind them directly.
		/// </summary>
		private Result AddTimeToPoolResDataTable(DataTable dataTable, string ResourceID, string ResourceKey, int Order, Hashtable htTimeBlock, DateTime CheckDate)
		{
			Result result = Result.Success;
			// Only the date part of the check date is kept for the date column and the sort key.
			DateTime dtCheckDate = new DateTime(CheckDate.Year, CheckDate.Month, CheckDate.Day);

			// The columns are created on the first call only, so every pool added in one load
			// shares one table.
			if (dataTable.Columns.Count <= 0)
			{
				dataTable.Columns.Add("gcPDate", typeof(DateTime));
				dataTable.Columns.Add("gcPTimeRange", typeof(string));
				dataTable.Columns.Add("gcPResource", typeof(string));
				dataTable.Columns.Add("gcPResourceKey", typeof(string));
				dataTable.Columns.Add("gcPKey", typeof(int));
				dataTable.Columns.Add("gcPSort", typeof(string));
			}


			foreach (DictionaryEntry Entry in htTimeBlock)
			{
				TimeSpan ts;

				// The block length uses time of day only. For example, a block from 08:00 to 10:00
				// gives a span of 2 hours.
				DateTime dtBlockEnd = (DateTime)Entry.Value;
				ts = dtBlockEnd.TimeOfDay - ((DateTime)Entry.Key).TimeOfDay;

				// Blocks shorter than the duration are dropped. A 2-hour block fails a 2:30
				// duration and passes a 1:00 duration.
				if (ts >= m_Duration)
				{
					// gcPKey comes from the persisted m_GridCount, so row keys keep rising across
					// loads. gcPSort joins the date as yyyyMMdd, the block start as HHmm and the
					// assignment order, so a block at 08:05 with order 3 ends in "08053". Rows
					// then sort by day, time and order.
					dataTable.Rows.Add(new Object[] { dtCheckDate, ((DateTime)Entry.Key).TimeOfDay.ToString() + " - " + ((DateTime)Entry.Value).TimeOfDay.ToString(),
										 ResourceID, ResourceKey,++m_GridCount,dtCheckDate.Year.ToString() + dtCheckDate.Month.ToString().PadLeft(2,'0') + dtCheckDate.Day.ToString().PadLeft(2,'0') + ((DateTime)Entry.Key).Hour.ToString().PadLeft(2,'0') + ((DateTime)Entry.Key).Minute.ToString().PadLeft(2,'0') + Order.ToString()  });
				}
			}

			return result;
		}


		/// <summary>
		/// Builds the schedule viewer for the selected day and period. It adds a row for each
		/// listed resource, the blocks each resource already has in the window, and optionally the
		/// add, replace and remove menus.
		/// </summary>
		private Result LoadScheduleViewer(bool bAddMenuCommands, bool ReloadFromDB)
		{
			Result result = Result.Success;
			
			DBOperativeCollection nested = new DBOperativeCollection();
			DBOperativeCollection second = new DBOperativeCollection();
			// The viewer control is loaded fresh into its container before it is looked up by ID,
			// so each call rebuilds it from scratch.
			result = this.SwapView("SchedViewerContainer", this.PagePath + "/ScheduleViewer.ascx");

			ScheduleViewer theSchedViewer = this.FindControl("SchedViewer") as ScheduleViewer;
			if (theSchedViewer != null)
			{
				Hashtable TimeBlock = new Hashtable();

				string sDescription = "";
				string sBlockKey = "";
				// The period gives the viewer's window on m_Avail_Date. For example, "08:00-17:00"
				// gives 08:00 to 17:00 on that day.
				string[] arrTimes = this.m_Avail_TimePeriod.Split('-');
				string[] arrFrom = arrTimes[0].Split(':') ;
				string[] arrTo = arrTimes[1].Split(':');
				DateTime FromDate = new DateTime(m_Avail_Date.Year, m_Avail_Date.Month, m_Avail_Date.Day, Converter.CastToInt(arrFrom[0]), Converter.CastToInt(arrFrom[1]), 0);
				DateTime ToDate = new DateTime(m_Avail_Date.Year, m_Avail_Date.Month, m_Avail_Date.Day, Converter.CastToInt(arrTo[0]), Converter.CastToInt(arrTo[1]), 0);
				theSchedViewer.BeginTime = FromDate;
				theSchedViewer.EndTime = ToDate;

				//Get Individual Usage Grp
				if (ReloadFromDB)
				{
					// When reloading, the lists are emptied and filled from the usage group's
					// members. Otherwise, the lists edited by the add, replace and remove handlers
					// are kept.
					m_EmpList.Clear();
					m_FeqList.Clear();
					m_PeqList.Clear();
					m_VehList.Clear();

					// The group is found by m_Avail_GroupID, taken from the selected grid row. If
					// it cannot be loaded, the lists stay empty.
					IUsageGroupType oGrp = (IUsageGroupType)base.NewComponent("Welririx.ResourcesManager.Scheduling.UsageGroupType");
					if (oGrp != null)
					{
						oGrp.GroupID = this.m_Avail_GroupID;
						result += oGrp.LoadByID();
						if (result.IsSuccess && !result.IsNoDataFound)
						{
							//Get Employee Into List
							foreach (IUsageGroupEmployee Usage in oGrp.UsageGroupEmployees)
							{
								m_EmpList.Add(Usage.EmployeeID.EmployeeID);
							}
							//Get Fleet Equipment into List
							foreach (IUsageGroupFleetEquipment Usage in oGrp.UsageGroupFleetEquipments)
							{
								m_FeqList.Add(Usage.Asset.AssetKey);
							}

							//Get Plant Equipment into List
							foreach (IUsageGroupPlantEquipment Usage in oGrp.UsageGroupPlantEquipments)
							{
								m_PeqList.Add(Usage.Asset.AssetKey);
							}
							//Get Vehicle into List
							foreach (IUsageGroupVehicle Usage in oGrp.UsageGroupVehicles)
							{
								m_VehList.Add(Usage.Asset.AssetKey);
							}
						}

					}
				}

				//Get Employee Resource
					foreach (string empid in m_EmpList)
					{
						// Each employee is loaded before a row is added, so an ID with no record
						// gets no row. The row key is "EMP_" plus the ID, the form
						// OnRemoveResource parses.
						IEmployee oEmp = (IEmployee)base.NewComponent("Welririx.Resources.Employee");
						oEmp.EmployeeID = empid;
						result = oEmp.LoadByKey();
						if (result.IsSuccess && !result.IsNoDataFound)
						{
							theSchedViewer.AddResource("EMP_" + oEmp.EmployeeID, oEmp.EmployeeID, Welririx.UI.Web.Controls.LinearAsset.FeatureRowType.Employee, 0);

							//Get Schedule
							IEmployeeScheduleCollection oEmpScheds = (IEmployeeScheduleCollection)base.NewComponent("Welririx.ResourcesManager.Scheduling.EmployeeScheduleCollection");
							if (oEmpScheds != null)
							{
								//emps
								nested = new DBOperativeCollection();
								second = new DBOperativeCollection();

								// Schedules are filtered to this employee, with the time
								// conditions in a nested group.
								nested.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling", "EmployeeSchedule.Employee", ComparisonOperator.Equal, oEmp.EmployeeID));
								// A schedule is shown when it ends after the window start and
								// starts no later than the window end. For example, with a window
								// of 08:00–17:00, a 07:00–09:00 job is shown and a 06:00–08:00 job
								// is not.
								second.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling", "EmployeeSchedule.ScheduledCompletionDateTime", ComparisonOperator.GreaterThan, FromDate));
								second.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling", "EmployeeSchedule.ScheduledStartDateTime", ComparisonOperator.LessThanEqual, ToDate));
								nested.Add(new IDOpNestCollection(second, Concatinator.None, Concatinator.And));
								result = oEmpScheds.Load(null, nested);
								foreach (IEmployeeSchedule job in oEmpScheds)
								{
									// Each source produces the block key that OnOpenScheduleBlock
									// parses and a localized caption with the record number.
									switch (job.Source)
									{
										case ScheduleSource.GroupProject:
											sBlockKey = ((int)ScheduleSource.GroupProject).ToString() + "_" + job.GroupProject.GroupProjectKey.ToString();
											sDescription = GetLocalString("GroupProjectAbbrev") + job.GroupProject.GroupProjectKey.ToString();
											break;
										case ScheduleSource.LeaveRequest:
											// Leave and other blocks carry only the source number,
											// so OnOpenScheduleBlock has no record to open for
											// them.
											sBlockKey = ((int)ScheduleSource.LeaveRequest).ToString();
											sDescription = GetLocalString("EmployeeLeave");
											break;
										case ScheduleSource.Other:
											sBlockKey = ((int)ScheduleSource.Other).ToString();
											sDescription = GetLocalString("Other");
											break;

										case ScheduleSource.ServiceRequest:
											sBlockKey = ((int)ScheduleSource.ServiceRequest).ToString() + "_" + job.ServiceRequestNumber.ServiceRequestNumber.ToString();
											sDescription = GetLocalString("ServiceRequestAbbrev") + job.ServiceRequestNumber.ServiceRequestNumber;
											break;
										case ScheduleSource.WorkOrder:
											sBlockKey = ((int)ScheduleSource.WorkOrder).ToString() + "_" + job.WorkOrder.WorkOrderNumber.ToString();
											sDescription = GetLocalString("WorkOrderAbbrev") + job.WorkOrder.WorkOrderNumber;
											break;
										case ScheduleSource.Inspection:
											// Inspection keys have three parts: the source number,
											// the inspection, and the asset type, which
											// OnOpenScheduleBlock passes on for the applet lookup.
											sBlockKey = ((int)ScheduleSource.Inspection).ToString() + "_" + job.Inspection.ToString() + "_" + job.AssetType.AssetType.ToString();
											sDescription = GetLocalString("InspectionAbbrev") + job.Inspection.ToString();
											break;
									}

									theSchedViewer.AddScheduleBlock("EMP_" + oEmp.EmployeeID, sBlockKey, job.ScheduledStartDateTime, job.ScheduledCompletionDateTime, sDescription, job.Source);
								}

								//Unavailable Employees
								if (!m_UseNonWorkHours)
								{
									// When work hours apply, the employee's unavailable periods in
									// the window are added as blocks of source "Other", so they
									// show as taken time.
									TimeBlock = new Hashtable();
									result = oEmp.GetEmployeeUnavailableTime(FromDate, ToDate, ref TimeBlock);
									if (result.IsSuccess)
									{
										foreach (DictionaryEntry anEntry in TimeBlock)
										{
											theSchedViewer.AddScheduleBlock("EMP_" + oEmp.EmployeeID, ((int)ScheduleSource.Other).ToString(), (DateTime)anEntry.Key, (DateTime)anEntry.Value, GetLocalString("Other"), ScheduleSource.Other);
										}
									}
								}
							}
						}
					}

				//Fleet Equipment Resource
					foreach (int FeqKey in m_FeqList)
					{
						// Fleet equipment rows use "FEQ_" plus the int asset key, and their
						// schedules are filtered by that key and the same window.
						IFleetEquipment oFeq = (IFleetEquipment)base.NewComponent("Welririx.AssetManagement.Fleet.FleetEquipment");
						oFeq.AssetKey = FeqKey;
						result = oFeq.LoadByKey();
						if (result.IsSuccess && !result.IsNoDataFound)
						{
							theSchedViewer.AddResource("FEQ_" + oFeq.AssetKey.ToString(), oFeq.ID, Welririx.UI.Web.Controls.LinearAsset.FeatureRowType.FleetEquipment, 0);

							//Get Schedule
							IFleetEquipmentScheduleCollection oFeqScheds = (IFleetEquipmentScheduleCollection)base.NewComponent("Welririx.ResourcesManager.Scheduling.FleetEquipmentScheduleCollection");
							if (oFeqScheds != null)
							{
								nested = new DBOperativeCollection();
								second = new DBOperativeCollection();

								nested.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling", "FleetEquipmentSchedule.Asset", ComparisonOperator.Equal, oFeq.AssetKey));
								second.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling", "FleetEquipmentSchedule.ScheduledCompletionDateTime", ComparisonOperator.GreaterThan, FromDate));
								second.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling", "FleetEquipmentSchedule.ScheduledStartDateTime", ComparisonOperator.LessThanEqual, ToDate));
								nested.Add(new IDOpNestCollection(second, Concatinator.None, Concatinator.And));
								result = oFeqScheds.Load(null, nested);
								foreach (IFleetEquipmentSchedule job in oFeqScheds)
								{
									switch (job.Source)
									{
										case ScheduleSource.GroupProject:
										sBlockKey = ((int)ScheduleSource.GroupProject).ToString() + "_" + job.GroupProject.GroupProjectKey.ToString();
											sDescription = GetLocalString("GroupProjectAbbrev") + job.GroupProject.GroupProjectKey.ToString();
											break;

										case ScheduleSource.ServiceRequest:
											sBlockKey = ((int)ScheduleSource.ServiceRequest).ToString() + "_" + job.ServiceRequestNumber.ServiceRequestNumber.ToString();
											sDescription = GetLocalString("ServiceRequestAbbrev") + job.ServiceRequestNumber.ServiceRequestNumber;
											break;
										case ScheduleSource.WorkOrder:
										sBlockKey = ((int)ScheduleSource.WorkOrder).ToString() + "_" + job.WorkOrder.WorkOrderNumber.ToString();
											sDescription = GetLocalString("WorkOrderAbbrev") + job.WorkOrder.WorkOrderNumber;
											break;
										case ScheduleSource.Inspection:
										sBlockKey = ((int)ScheduleSource.Inspection).ToString() + "_" + job.Inspection.ToString() + "_" + job.AssetType.AssetType.ToString();
											sDescription = GetLocalString("InspectionAbbrev") + job.Inspection.ToString();
											break;
									}

									theSchedViewer.AddScheduleBlock("FEQ_" + oFeq.AssetKey.ToString(), sBlockKey, job.ScheduledStartDateTime, job.ScheduledCompletionDateTime, sDescription, job.Source);
								}
							}
						}
					}

				//Plant Equipment Resource
					foreach (int PeqKey in m_PeqList)
					{
						// Plant rows use "PEQ_" plus the asset key, and their schedules are loaded
						// the same way as fleet.
						IPlantEquipment oPeq = (IPlantEquipment)base.NewComponent("Welririx.AssetManagement.Plant.PlantEquipment");
						oPeq.AssetKey = PeqKey;
						result = oPeq.LoadByKey();
						if (result.IsSuccess && !result.IsNoDataFound)
						{
							theSchedViewer.AddResource("PEQ_" + oPeq.AssetKey.ToString(), oPeq.ID, Welririx.UI.Web.Controls.LinearAsset.FeatureRowType.PlantEquipment, 0);

							//Get Schedule
							IPlantEquipmentScheduleCollection oPeqScheds = (IPlantEquipmentScheduleCollection)base.NewComponent("Welririx.ResourcesManager.Scheduling.PlantEquipmentScheduleCollection");
							if (oPeqScheds != null)
							{
								nested = new DBOperativeCollection();
								second = new DBOperativeCollection();

								nested.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling", "PlantEquipmentSchedule.Asset", ComparisonOperator.Equal, oPeq.AssetKey));
								second.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling", "PlantEquipmentSchedule.ScheduledCompletionDateTime", ComparisonOperator.GreaterThan, FromDate));
								second.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling", "PlantEquipmentSchedule.ScheduledStartDateTime", ComparisonOperator.LessThanEqual, ToDate));
								nested.Add(new IDOpNestCollection(second, Concatinator.None, Concatinator.And));
								result = oPeqScheds.Load(null, nested);
								foreach (IPlantEquipmentSchedule job in oPeqScheds)
								{
									switch (job.Source)
									{
										case ScheduleSource.GroupProject:
										sBlockKey = ((int)ScheduleSource.GroupProject).ToString() + "_" + job.GroupProject.GroupProjectKey.ToString();
											sDescription = GetLocalString("GroupProjectAbbrev") + job.GroupProject.GroupProjectKey.ToString();
											break;

										case ScheduleSource.ServiceRequest:
										sBlockKey = ((int)ScheduleSource.ServiceRequest).ToString() + "_" + job.ServiceRequestNumber.ServiceRequestNumber.ToString();
											sDescription = GetLocalString("ServiceRequestAbbrev") + job.ServiceRequestNumber.ServiceRequestNumber;
											break;
										case ScheduleSource.WorkOrder:
										sBlockKey = ((int)ScheduleSource.WorkOrder).ToString() + "_" + job.WorkOrder.WorkOrderNumber.ToString();
											sDescription = GetLocalString("WorkOrderAbbrev") + job.WorkOrder.WorkOrderNumber;
											break;
										case ScheduleSource.Inspection:
										sBlockKey = ((int)ScheduleSource.Inspection).ToString() + "_" + job.Inspection.ToString() + "_" + job.AssetType.AssetType.ToString();
											sDescription = GetLocalString("InspectionAbbrev") + job.Inspection.ToString();
											break;
									}

									theSchedViewer.AddScheduleBlock("PEQ_" + oPeq.AssetKey.ToString(), sBlockKey, job.ScheduledStartDateTime, job.ScheduledCompletionDateTime, sDescription, job.Source);
								}
							}
						}
					}

				//Vehicle Resource
					foreach (int VehKey in m_VehList)
					{
						// Vehicle rows use "VEH_" plus the asset key, and their schedules are
						// loaded the same way as fleet.
						IVehicle oVeh = (IVehicle)base.NewComponent("Welririx.AssetManagement.Fleet.Vehicle");
						oVeh.AssetKey = VehKey;
						result = oVeh.LoadByKey();
						if (result.IsSuccess && !result.IsNoDataFound)
						{
							theSchedViewer.AddResource("VEH_" + oVeh.AssetKey.ToString(), oVeh.ID, Welririx.UI.Web.Controls.LinearAsset.FeatureRowType.FleetVehicle, 0);

							//Get Schedule
							IVehicleScheduleCollection oVehScheds = (IVehicleScheduleCollection)base.NewComponent("Welririx.ResourcesManager.Scheduling.VehicleScheduleCollection");
							if (oVehScheds != null)
							{
								nested = new DBOperativeCollection();
								second = new DBOperativeCollection();

								nested.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling", "VehicleSchedule.Asset", ComparisonOperator.Equal, oVeh.AssetKey));
								second.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling", "VehicleSchedule.ScheduledCompletionDateTime", ComparisonOperator.GreaterThan, FromDate));
								second.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling", "VehicleSchedule.ScheduledStartDateTime", ComparisonOperator.LessThanEqual, ToDate));
								nested.Add(new IDOpNestCollection(second, Concatinator.None, Concatinator.And));
								result = oVehScheds.Load(null, nested);
								foreach (IVehicleSchedule job in oVehScheds)
								{
									switch (job.Source)
									{
										case ScheduleSource.GroupProject:
										sBlockKey = ((int)ScheduleSource.GroupProject).ToString() + "_" + job.GroupProject.GroupProjectKey.ToString();
											sDescription = GetLocalString("GroupProjectAbbrev") + job.GroupProject.GroupProjectKey.ToString();
											break;

										case ScheduleSource.ServiceRequest:
										sBlockKey = ((int)ScheduleSource.ServiceRequest).ToString() + "_" + job.ServiceRequestNumber.ServiceRequestNumber.ToString();
											sDescription = GetLocalString("ServiceRequestAbbrev") + job.ServiceRequestNumber.ServiceRequestNumber;
											break;
										case ScheduleSource.WorkOrder:
										sBlockKey = ((int)ScheduleSource.WorkOrder).ToString() + "_" + job.WorkOrder.WorkOrderNumber.ToString();
											sDescription = GetLocalString("WorkOrderAbbrev") + job.WorkOrder.WorkOrderNumber;
											break;
										case ScheduleSource.Inspection:
										sBlockKey = ((int)ScheduleSource.Inspection).ToString() + "_" + job.Inspection.ToString() + "_" + job.AssetType.AssetType.ToString();
											sDescription = GetLocalString("InspectionAbbrev") + job.Inspection.ToString();
											break;
									}

									theSchedViewer.AddScheduleBlock("VEH_" + oVeh.AssetKey.ToString(), sBlockKey, job.ScheduledStartDateTime, job.ScheduledCompletionDateTime, sDescription, job.Source);
								}
							}
						}
					}

				//Add Menu Commands
				if (bAddMenuCommands)
				{
					// The menu command strings match the OnAddResource, OnReplaceResource and
					// OnRemoveResource handlers, which take the resource key and block key. The
					// last argument sets each entry's order in the menu.
					theSchedViewer.AddMenuCommandToAllResources(false, GetLocalString("AddResource"), "OnAddResource", 0, 1);
					theSchedViewer.AddMenuCommandToAllResources(false, GetLocalString("ReplaceResource"), "OnReplaceResource", 0, 2);
					theSchedViewer.AddMenuCommandToAllResources(false, GetLocalString("RemoveResource"), "OnRemoveResource", 0, 3);
				}
			}


			// result holds the outcome of the latest load inside the loops rather than a merge of
			// every call.
			return result;
		}

		#endregion

	}
}
