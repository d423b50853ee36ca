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
 
namespace Welririx.ResourcesManager.Scheduling
{
/// <summary>
/// Code-behind for adding a resource to a work order: type, group, ID, the four pool drop-downs,
/// type code and job class.
/// </summary>
public class ScheduleWorkOrderAddResource : Welririx.UI.Web.Controls.Page
{
	protected Welririx.UI.Web.Controls.GroupArea GROUPAREA1;
	/// <summary>
	/// ddbType is a DropDownBox while the group and pool fields are DropDownItem; the field type
	/// must match the markup control type or binding fails.
	/// </summary>
	protected Welririx.UI.Web.Controls.DropDownBox ddbType;
	protected Welririx.UI.Web.Controls.DropDownItem ddbGroup;
	protected Welririx.UI.Web.Controls.EditBox ebID;
	protected Welririx.UI.Web.Controls.DropDownItem ddbEmpPool;
	protected Welririx.UI.Web.Controls.DropDownItem ddbFeqPool;
	protected Welririx.UI.Web.Controls.DropDownItem ddbPeqPool;
	protected Welririx.UI.Web.Controls.DropDownItem ddbVehPool;
	protected Welririx.UI.Web.Controls.EditBox ebTypeCode;
	protected Welririx.UI.Web.Controls.EditBox ebJobClass;
	protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;

	/// <summary>
	/// Empty Load handler kept for the explicit wiring in InitializeComponent.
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
		// InitializeComponent before base.OnInit keeps the Load subscription in place for this
		// request.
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
