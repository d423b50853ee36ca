/*
 * Holds, as protected fields, the controls of a user control: five dropdown items, a group area,
 * two edit boxes, a button, a comment area, one grid and several GridColumn fields. The ASP.NET
 * page framework binds each field to the control with the matching ID. Page_Load is empty, so this
 * class shares no state and imposes no call order.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Syndicators.Data;
using Welririx.UI.Web.Syndicators;
using Welririx.Web;

using Welririx.Configuration;

namespace SchedulingApplet
{
	/// <summary>
	///  ScheduleFPVResourcePool.
	/// </summary>
	public class ScheduleFPVResourcePool : System.Web.UI.UserControl
	{
		/// <summary>
		/// Binding goes by ID alone, so the order in which these fields are declared has no effect.
		/// </summary>
		protected Welririx.UI.Web.Controls.DropDownItem ddbGroup;
		protected Welririx.UI.Web.Controls.DropDownItem ddbEmpPool;
		protected Welririx.UI.Web.Controls.DropDownItem ddbFeqPool;
		protected Welririx.UI.Web.Controls.DropDownItem ddbPeqPool;
		protected Welririx.UI.Web.Controls.DropDownItem ddbVehPool;
		protected Welririx.UI.Web.Controls.GridColumn gcGKey;
		protected Welririx.UI.Web.Controls.GridColumn gcGSort;
		protected Welririx.UI.Web.Controls.GroupArea GROUPAREA1;
		protected Welririx.UI.Web.Controls.EditBox ebFromTime;
		protected Welririx.UI.Web.Controls.EditBox ebToTime;
		protected Welririx.UI.Web.Controls.Button btnSchedule;
		protected Welririx.UI.Web.Controls.HTMLComments htmlWorkDesc;
		/// <summary>
		/// This is the only Grid here; unlike the employee pool control, this class declares a
		/// description column and has no first-name or last-name columns.
		/// </summary>
		protected Welririx.UI.Web.Controls.Grid gFPVPoolSchedules;
		protected Welririx.UI.Web.Controls.GridColumn gcPDate;
		protected Welririx.UI.Web.Controls.GridColumn gcPTimeRange;
		protected Welririx.UI.Web.Controls.GridColumn gcPResource;
		protected Welririx.UI.Web.Controls.GridColumn gcDescription;
		protected Welririx.UI.Web.Controls.GridColumn gcPResourceKey;
		protected Welririx.UI.Web.Controls.GridColumn gcPKey;
		protected Welririx.UI.Web.Controls.GridColumn gcPSort;

		//--------------------------------------------------------------------------------------------------
		// Page_Load 
		//--------------------------------------------------------------------------------------------------
		protected void Page_Load(object sender, System.EventArgs e)
		{
		}
	}
}
