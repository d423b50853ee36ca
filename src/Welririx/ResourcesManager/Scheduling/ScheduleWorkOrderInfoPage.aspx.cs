/*
 * Code-behind for a scheduling web form that holds references to its markup controls: a type
 * dropdown, group and pool dropdown items, a date range, time and duration edit boxes, a checkbox
 * and a navigation bar. OnInit hooks the empty Page_Load to the Load event.
 */
using System;
using Welririx.UI.Web.Controls;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Welririx.ResourcesManager.Scheduling
{
	public class ScheduleWorkOrderInfoPage : Welririx.UI.Web.Controls.Page
	{		
    /// <summary>
    /// ASP.NET sets these protected fields to the markup controls whose IDs match the field names,
    /// so renaming one breaks that binding.
    /// </summary>
    protected Welririx.UI.Web.Controls.GroupArea GROUPAREA1;
    protected Welririx.UI.Web.Controls.DropDownBox ddbType;
    protected Welririx.UI.Web.Controls.DropDownItem ddbGroup;
    protected Welririx.UI.Web.Controls.EditBox ebID;
    protected Welririx.UI.Web.Controls.DropDownItem ddbEmpPool;
	protected Welririx.UI.Web.Controls.DropDownItem ddbFeqPool;
	  protected Welririx.UI.Web.Controls.DropDownItem ddbPeqPool;
	  protected Welririx.UI.Web.Controls.DropDownItem ddbVehPool;
    protected Welririx.UI.Web.Controls.SearchRange srDateRange;
    protected Welririx.UI.Web.Controls.EditBox ebTypeCode;
    protected Welririx.UI.Web.Controls.EditBox ebStartTime;
    protected Welririx.UI.Web.Controls.EditBox ebEndTime;
    protected Welririx.UI.Web.Controls.EditBox ebDuration;
    protected Welririx.UI.Web.Controls.CheckBox cbNonWorkHour;
    protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;

    /// <summary>
    /// Runs on every request, postbacks included, once OnInit has subscribed it; its body is empty.
    /// </summary>
    private void Page_Load(object sender, System.EventArgs e)
	{
	}


	override protected void OnInit(EventArgs e)
	{
		//
		// CODEGEN: This call is required by the ASP.NET Web Form Designer.
		//
		InitializeComponent();
		// InitializeComponent must subscribe Page_Load before the Load event fires, or Page_Load
		// never runs.
		base.OnInit(e);
	}
	private void InitializeComponent()
	{    
		this.Load += new System.EventHandler(this.Page_Load);
	}
}
}
