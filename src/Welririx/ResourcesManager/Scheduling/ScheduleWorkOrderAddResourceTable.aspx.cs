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
/// Code-behind for the add-resource table page. Grid and column fields bind by ID to the markup
/// controls.
/// </summary>
public class ScheduleWorkOrderAddResourceTable : Welririx.UI.Web.Controls.Page
{
	protected Welririx.UI.Web.Controls.GroupArea GROUPAREA1;
	protected Welririx.UI.Web.Controls.DropDownItem ddbGroup;
	protected Welririx.UI.Web.Controls.DropDownItem ddbEmpPool;
	protected Welririx.UI.Web.Controls.DropDownItem ddbFeqPool;
	protected Welririx.UI.Web.Controls.DropDownItem ddbPeqPool;
	protected Welririx.UI.Web.Controls.DropDownItem ddbVehPool;
	protected Welririx.UI.Web.Controls.Grid gPoolSchedules;
	protected Welririx.UI.Web.Controls.GridColumn gcGKey;
	protected Welririx.UI.Web.Controls.GridColumn gcGSort;
	/// <summary>
	/// gcPResourceKey sits beside the group key and sort columns so code can address the pool
	/// resource key column of gPoolSchedules.
	/// </summary>
	protected Welririx.UI.Web.Controls.GridColumn gcPResourceKey;
	protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;

	/// <summary>
	/// Empty Load handler; removing it breaks the subscription in InitializeComponent.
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
		// Order matters: handlers are attached in InitializeComponent before the base Init runs.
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
