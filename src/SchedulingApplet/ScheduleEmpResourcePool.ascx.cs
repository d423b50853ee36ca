/*
 * Declares, as protected fields, the controls of a user control: a group area, five dropdown
 * items, two edit boxes, a comment area, a button, two grids and a set of GridColumn objects. The
 * ASP.NET page framework assigns each field to the control in the markup that has the same ID.
 * Page_Load has an empty body, so nothing in this class fills, reads or wires up these controls.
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
	///  ScheduleEmpResourcePool.
	/// </summary>
	public class ScheduleEmpResourcePool : System.Web.UI.UserControl
	{
		/// <summary>
		/// Each protected field stays null unless the markup declares a control whose ID matches
		/// the field name exactly, so a rename must be made in both places.
		/// </summary>
		protected Welririx.UI.Web.Controls.GroupArea GROUPAREA1;
		protected Welririx.UI.Web.Controls.DropDownItem ddbGroup;
		protected Welririx.UI.Web.Controls.DropDownItem ddbEmpPool;
		protected Welririx.UI.Web.Controls.DropDownItem ddbFeqPool;
		protected Welririx.UI.Web.Controls.DropDownItem ddbPeqPool;
		protected Welririx.UI.Web.Controls.DropDownItem ddbVehPool;
		/// <summary>
		/// Two grids are declared here, and this class does not tie the GridColumn fields to either
		/// of them.
		/// </summary>
		protected Welririx.UI.Web.Controls.Grid gPoolSchedules;
		protected Welririx.UI.Web.Controls.GridColumn gcGKey;
		protected Welririx.UI.Web.Controls.GridColumn gcGSort;
		protected Welririx.UI.Web.Controls.EditBox ebFromTime;
		protected Welririx.UI.Web.Controls.EditBox ebToTime;
		protected Welririx.UI.Web.Controls.HTMLComments htmlWorkDesc;
		protected Welririx.UI.Web.Controls.GridColumn gcPResourceKey;
		protected Welririx.UI.Web.Controls.Button btnSchedule;
		protected Welririx.UI.Web.Controls.Grid gEmpPoolSchedules;
		protected Welririx.UI.Web.Controls.GridColumn gcPDate;
		protected Welririx.UI.Web.Controls.GridColumn gcPTimeRange;
		protected Welririx.UI.Web.Controls.GridColumn gcPResource;
		protected Welririx.UI.Web.Controls.GridColumn gcFName;
		protected Welririx.UI.Web.Controls.GridColumn gcLName;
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
