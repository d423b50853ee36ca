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
/// Code-behind for the schedule page that shows a ScheduleViewer with its legend, a date label and
/// a from/to time range.
/// </summary>
public class ScheduleRequestSchedPage : Welririx.UI.Web.Controls.Page
{
	protected Welririx.UI.Web.Controls.DropDownItem ddbGroup;
	protected Welririx.UI.Web.Controls.DropDownItem ddbEmpPool;
	protected Welririx.UI.Web.Controls.DropDownItem ddbFeqPool;
	protected Welririx.UI.Web.Controls.DropDownItem ddbPeqPool;
	protected Welririx.UI.Web.Controls.DropDownItem ddbVehPool;
	/// <summary>
	/// Field name ScheduleViewer matches its type name; references to the type inside this class
	/// need the full namespace to avoid ambiguity.
	/// </summary>
	protected Welririx.UI.Web.Controls.ScheduleViewer ScheduleViewer;
	protected Welririx.UI.Web.Controls.ScheduleViewerLegend ScheduleViewerLegend1;
	protected Welririx.UI.Web.Controls.Label lbDate;
	protected Welririx.UI.Web.Controls.EditBox ebFromTime;
	protected Welririx.UI.Web.Controls.EditBox ebToTime;
	protected Welririx.UI.Web.Controls.HTMLComments htmlWorkDesc;
	protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;

	/// <summary>
	/// Empty Load handler retained because InitializeComponent references it.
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
		// Keep InitializeComponent before base.OnInit so Page_Load is attached before Load fires.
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
