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
/// Code-behind for the group schedule table page. Field names must equal the control IDs in the
/// markup for the parser to bind them.
/// </summary>
public class ScheduleRequestTable : Welririx.UI.Web.Controls.Page
{
	protected Welririx.UI.Web.Controls.GroupArea GROUPAREA1;
	protected Welririx.UI.Web.Controls.DropDownItem ddbGroup;
	protected Welririx.UI.Web.Controls.DropDownItem ddbEmpPool;
	protected Welririx.UI.Web.Controls.DropDownItem ddbFeqPool;
	protected Welririx.UI.Web.Controls.DropDownItem ddbPeqPool;
	protected Welririx.UI.Web.Controls.DropDownItem ddbVehPool;
	protected Welririx.UI.Web.Controls.Grid gGroupSchedules;
	/// <summary>
	/// Column fields let code address the grid's key and sort columns by ID.
	/// </summary>
	protected Welririx.UI.Web.Controls.GridColumn gcGKey;
	protected Welririx.UI.Web.Controls.GridColumn gcGSort;
	protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;

	/// <summary>
	/// Empty Load handler referenced by InitializeComponent.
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
		// Subscribing Load here, before base.OnInit, keeps Page_Load in the lifecycle.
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
