using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Welririx.UI.Web.Controls;
using Welririx.ResourcesManager.Common;
 using Welririx.ResourcesManager.Scheduling;

using Welririx.ResourceType.Controller;
using Welririx.StaffResource.Controller;
using Welririx.StaffResource.Controls.PageControllers;
using Welririx.ScheduledTask.business;
using Welririx.Common;




namespace Welririx.ResourcesManager.Scheduling
{
/// <summary>
/// Code-behind for the request details page. Each field must keep the ID of its control in the
/// markup, or the field stays null at run time.
/// </summary>
public class ScheduleRequestInfoPage : Welririx.UI.Web.Controls.Page
{
	protected Welririx.UI.Web.Controls.GroupArea GROUPAREA1;
	protected Welririx.UI.Web.Controls.DropDownBox ddbType;
	protected Welririx.UI.Web.Controls.DropDownItem ddbGroup;
	protected Welririx.UI.Web.Controls.EditBox ebID;
	protected Welririx.UI.Web.Controls.DropDownItem ddbEmpPool;
	protected Welririx.UI.Web.Controls.DropDownItem ddbFeqPool;
	protected Welririx.UI.Web.Controls.DropDownItem ddbPeqPool;
	protected Welririx.UI.Web.Controls.DropDownItem ddbVehPool;
	/// <summary>
	/// Date range for the request; the start and end time, duration and non-work-hour boxes below
	/// sit beside it on the form.
	/// </summary>
	protected Welririx.UI.Web.Controls.SearchRange srDateRange;
	protected Welririx.UI.Web.Controls.EditBox ebTypeCode;
	protected Welririx.UI.Web.Controls.EditBox ebStartTime;
	protected Welririx.UI.Web.Controls.EditBox ebEndTime;
	protected Welririx.UI.Web.Controls.EditBox ebDuration;
	protected Welririx.UI.Web.Controls.CheckBox cbNonWorkHour;
	protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;

	/// <summary>
	/// Empty Load handler; it exists only because InitializeComponent subscribes it.
	/// </summary>
	private void Page_Load(object sender, System.EventArgs e)
	{
		// Put user code to initialize the page here
	}

	#region Web Form Designer generated code
	override protected void OnInit(EventArgs e)
	{
		//
		// CODEGEN: This call is required by the ASP.NET Web Form Designer.
		//
		InitializeComponent();
		// InitializeComponent must stay ahead of base.OnInit so Page_Load is subscribed before the
		// page lifecycle reaches Load.
		base.OnInit(e);
	}
		
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{    
		this.Load += new System.EventHandler(this.Page_Load);

	}
	#endregion
}
}
