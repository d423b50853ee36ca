/*
 * Backs a page that derives directly from System.Web.UI.Page. Its protected fields cover a form, a
 * navigation bar, a splitter, two group boxes, dropdowns, edit boxes, a search range, a check box
 * and a user control container, and ASP.NET assigns each one by matching control ID. Page_Load is
 * empty, so the page does no loading or event handling in this class.
 */
using System;
using Welririx.UI.Web.Controls;

namespace Welririx.ResourcesManager.Scheduling
{
	/// <summary>
	/// ScheduleAssignedWO.
	/// </summary>
	public class ScheduleAssignedWO : System.Web.UI.Page
	{
		/// <summary>
		/// Form1 uses the standard HtmlForm type, while every other field uses a Welririx control
		/// type; each declared type must be compatible with the type of the markup control that has
		/// the same ID.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlForm                 Form1;
		protected Welririx.UI.Web.Controls.NavigationBar                NavigationBar1;
		protected Welririx.UI.Web.Controls.Splitter                     Splitter1;
		protected Welririx.UI.Web.Controls.GroupBox                     gbSchedule;
		protected Welririx.UI.Web.Controls.DropDownBox                  ddbType;
		protected Welririx.UI.Web.Controls.DropDownItem                 ddbGroup;
		protected Welririx.UI.Web.Controls.DropDownItem                 ddbEmpPool;
		protected Welririx.UI.Web.Controls.DropDownItem                 ddbFeqPool;
		protected Welririx.UI.Web.Controls.DropDownItem                 ddbPeqPool;
		protected Welririx.UI.Web.Controls.DropDownItem                 ddbVehPool;
		protected Welririx.UI.Web.Controls.EditBox                      ebID;
		protected Welririx.UI.Web.Controls.EditBox                      ebTypeCode;
		/// <summary>
		/// srStartDate and srEndDate are declared as their own EditBox fields beside the
		/// SearchRange, so each is bound by its own ID rather than reached through srDateRange.
		/// </summary>
		protected Welririx.UI.Web.Controls.SearchRange                  srDateRange;
		protected Welririx.UI.Web.Controls.EditBox                      srStartDate;
		protected Welririx.UI.Web.Controls.EditBox                      srEndDate;
		protected Welririx.UI.Web.Controls.EditBox                      ebStartTime;
		protected Welririx.UI.Web.Controls.EditBox                      ebEndTime;
		protected Welririx.UI.Web.Controls.EditBox                      ebDuration;
		protected Welririx.UI.Web.Controls.CheckBox                     cbNonWorkHour;
		protected Welririx.UI.Web.Controls.GroupBox                     gbInfoGrids;
		/// <summary>
		/// The container exists here only as a field; this class loads nothing into it.
		/// </summary>
		protected Welririx.UI.Web.Controls.UserControlContainer         uccScheduleInfo;

		//--------------------------------------------------------------------------------------------------
		// Page_Load 
		//--------------------------------------------------------------------------------------------------
		protected void Page_Load(object sender, System.EventArgs e)
		{
		}
	}
}
