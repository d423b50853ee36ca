using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Welririx.UI.Web.Controls;
using Welririx.Reporting;
using Welririx.ResourcesManager.Common;
using Welririx.ResourcesManager.Scheduling;
 
using Welririx.ResourceType.Controller;
using Welririx.StaffResource.Controller;
using Welririx.StaffResource.Controls.PageControllers;
using Welririx.ScheduledTask.business;

namespace Welririx.ResourcesManager.Scheduling
{
/// <summary>
/// Code-behind for the availability check page. Its protected fields are bound by the ASP.NET page
/// parser to markup controls with the same IDs, so renaming a field without renaming its control
/// leaves the field null.
/// </summary>
public class ScheduleRequestAvailCheck : Welririx.UI.Web.Controls.Page
{
	protected Welririx.UI.Web.Controls.DropDownItem ddbGroup;
	protected Welririx.UI.Web.Controls.DropDownItem ddbEmpPool;
	protected Welririx.UI.Web.Controls.DropDownItem ddbFeqPool;
	protected Welririx.UI.Web.Controls.DropDownItem ddbPeqPool;
	protected Welririx.UI.Web.Controls.DropDownItem ddbVehPool;
	protected Welririx.UI.Web.Controls.ScheduleViewer ScheduleViewer;
	protected Welririx.UI.Web.Controls.ScheduleViewerLegend ScheduleViewerLegend1;
	protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;

	/// <summary>
	/// Empty handler, wired in InitializeComponent; deleting it would break that wiring at compile
	/// time.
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
		// The designer call runs before base.OnInit, so the Load handler is attached before any
		// Init handlers that derived or base code may run.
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
