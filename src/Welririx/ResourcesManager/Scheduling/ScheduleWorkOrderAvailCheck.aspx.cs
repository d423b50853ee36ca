using System;
using Welririx.UI.Web.Controls;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Welririx.ResourcesManager.Scheduling
{
	/// <summary>
	/// Code-behind for the availability check page; the protected fields are bound by name to
	/// controls declared in the markup, so renaming one without the markup leaves it null.
	/// </summary>
	public class ScheduleWorkOrderAvailCheck : Welririx.UI.Web.Controls.Page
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
  /// Empty on purpose; all behaviour comes from the controls themselves.
  /// </summary>
  private void Page_Load(object sender, System.EventArgs e)
	{
	}


  /// <summary>
  /// InitializeComponent runs before base.OnInit so the Load handler is attached before any later
  /// lifecycle stage can raise Load.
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
