using System;
using Welririx.UI.Web.Controls;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Welririx.ResourcesManager.Scheduling
{
	/// <summary>
	/// Code-behind for the group schedule table; gcGKey and gcGSort must match the columns of
	/// gGroupSchedules in the markup, or they stay null.
	/// </summary>
	public class ScheduleWorkOrderTable : Welririx.UI.Web.Controls.Page
	{		
    protected Welririx.UI.Web.Controls.GroupArea GROUPAREA1;
    protected Welririx.UI.Web.Controls.DropDownItem ddbGroup;
	protected Welririx.UI.Web.Controls.DropDownItem ddbEmpPool;
	  protected Welririx.UI.Web.Controls.DropDownItem ddbFeqPool;
	  protected Welririx.UI.Web.Controls.DropDownItem ddbPeqPool;
	  protected Welririx.UI.Web.Controls.DropDownItem ddbVehPool;
    protected Welririx.UI.Web.Controls.Grid gGroupSchedules;
    protected Welririx.UI.Web.Controls.GridColumn gcGKey;
    protected Welririx.UI.Web.Controls.GridColumn gcGSort;
    protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;


    /// <summary>
    /// Empty handler kept only as the target of the Load wiring.
    /// </summary>
    private void Page_Load(object sender, System.EventArgs e)
	{
	}


  /// <summary>
  /// Wires Page_Load before the base initialisation so Load reaches it.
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
