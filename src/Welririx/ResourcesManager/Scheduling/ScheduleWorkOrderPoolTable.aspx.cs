using System;
using Welririx.UI.Web.Controls;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Welririx.ResourcesManager.Scheduling
{
	/// <summary>
	/// Code-behind for the pool schedule table; field names tie to control IDs in the markup, and
	/// gcGKey, gcGSort and gcPResourceKey must match the columns declared on gPoolSchedules.
	/// </summary>
	public class ScheduleWorkOrderPoolTable : Welririx.UI.Web.Controls.Page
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
    protected Welririx.UI.Web.Controls.EditBox ebFromTime;
    protected Welririx.UI.Web.Controls.EditBox ebToTime;
    protected Welririx.UI.Web.Controls.HTMLComments htmlWorkDesc;
    protected Welririx.UI.Web.Controls.GridColumn gcPResourceKey;
    protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;

    /// <summary>
    /// Empty, so grid contents and time boxes are filled by the controls or markup, not here.
    /// </summary>
    private void Page_Load(object sender, System.EventArgs e)
	{
	}


  /// <summary>
  /// InitializeComponent attaches Page_Load before base.OnInit, keeping the wiring ready ahead of
  /// the Load stage.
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
