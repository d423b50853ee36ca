/*
 * Declares a scheduling user control with a time range, a schedule button, a work description and
 * a grid of pool schedules with eight columns. It carries no logic, because its load handler is
 * empty.
 */
namespace SchedulingApplet
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Welririx.UI.Web.Controls;
	using Welririx.LUM;
	using Welririx.LUM.Implementation;
	using Welririx.LUM.EntityState;

	/// <summary>
	///		Summary description for ScheduleGroupProjectEmpPool.
	/// </summary>
	public class ScheduleGroupProjectEmpPool : System.Web.UI.UserControl
	{

		#region UI Controls
		/// <summary>
		/// ASP.NET fills each field from the child control with the same ID, so field names must
		/// match the markup IDs.
		/// </summary>
		protected Welririx.UI.Web.Controls.GroupArea GROUPAREA1;
		protected Welririx.UI.Web.Controls.EditBox ebFromTime;
		protected Welririx.UI.Web.Controls.EditBox ebToTime;
		protected Welririx.UI.Web.Controls.Button btnSchedule;
		protected Welririx.UI.Web.Controls.HTMLComments htmlWorkDesc;
		/// <summary>
		/// Each grid column gets its own field, so code can reach any column by name.
		/// </summary>
		protected Welririx.UI.Web.Controls.Grid gEmpPoolSchedules;
		protected Welririx.UI.Web.Controls.GridColumn gcPDate;
		protected Welririx.UI.Web.Controls.GridColumn gcPTimeRange;
		protected Welririx.UI.Web.Controls.GridColumn gcPResource;
		protected Welririx.UI.Web.Controls.GridColumn gcFName;
		protected Welririx.UI.Web.Controls.GridColumn gcLName;
		protected Welririx.UI.Web.Controls.GridColumn gcPResourceKey;
		protected Welririx.UI.Web.Controls.GridColumn gcPKey;
		protected Welririx.UI.Web.Controls.GridColumn gcPSort;
		#endregion

		/// <summary>
		/// Does nothing on load, and no field is read or written here.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
		}
	}
}
