using System;
using Welririx.UI.Web.Controls;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Welririx.ResourcesManager.Scheduling
{
	/// <summary>
	/// Code-behind for the schedule viewer page with legend, date label, time range and work
	/// description; protected fields are bound to markup controls by matching IDs.
	/// </summary>
	public class ScheduleWorkOrderSchedPage : Welririx.UI.Web.Controls.Page
  {
	protected Welririx.UI.Web.Controls.DropDownItem ddbGroup;
	protected Welririx.UI.Web.Controls.DropDownItem ddbEmpPool;
	  protected Welririx.UI.Web.Controls.DropDownItem ddbFeqPool;
	  protected Welririx.UI.Web.Controls.DropDownItem ddbPeqPool;
	  protected Welririx.UI.Web.Controls.DropDownItem ddbVehPool;
    protected Welririx.UI.Web.Controls.ScheduleViewer ScheduleViewer;
    protected Welririx.UI.Web.Controls.ScheduleViewerLegend ScheduleViewerLegend1;
    protected Welririx.UI.Web.Controls.Label lbDate;
    protected Welririx.UI.Web.Controls.EditBox ebFromTime;
    protected Welririx.UI.Web.Controls.EditBox ebToTime;
    protected Welririx.UI.Web.Controls.HTMLComments htmlWorkDesc;
    protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;

    /// <summary>
    /// Empty; nothing is read from or written to the controls here.
    /// </summary>
    private void Page_Load(object sender, System.EventArgs e)
	{
	}


  /// <summary>
  /// Handler wiring happens first, then base.OnInit lets the base page and child controls
  /// initialise.
  /// </summary>
  override protected void OnInit(EventArgs e)
	{
		//
		// CODEGEN: This call is required by the ASP.NET Web Form Designer.
		//
		InitializeComponent();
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
}
}
