/*
 * Declares a scheduling user control with a usage button and a grid of group schedules with seven
 * columns. It has no behaviour of its own, because its load handler is empty.
 */
namespace SchedulingApplet
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Welririx.UI.Web.Controls;
	using Welririx.LUM;

	/// <summary>
	///		Summary description for ScheduleGroupProjectUsageGroup.
	/// </summary>
	public class ScheduleGroupProjectUsageGroup : System.Web.UI.UserControl
	{
		#region UI Controls
		/// <summary>
		/// ASP.NET binds each field to the child control with the same ID.
		/// </summary>
		protected Welririx.UI.Web.Controls.GroupArea GROUPAREA1;
		protected Welririx.UI.Web.Controls.Button btnScheduleUsage;
		protected Welririx.UI.Web.Controls.Grid gGroupSchedules;
		/// <summary>
		/// Each grid column has its own field so code can address it by name.
		/// </summary>
		protected Welririx.UI.Web.Controls.GridColumn gcGDate;
		protected Welririx.UI.Web.Controls.GridColumn gcGTimeRange;
		protected Welririx.UI.Web.Controls.GridColumn gcGAvailability;
		protected Welririx.UI.Web.Controls.GridColumn gcGGroupID;
		protected Welririx.UI.Web.Controls.GridColumn gcGDescription;
		protected Welririx.UI.Web.Controls.GridColumn gcGKey;
		protected Welririx.UI.Web.Controls.GridColumn gcGSort;
		#endregion

		
		/// <summary>
		/// Does nothing, so loading runs no code here.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
		}
	}
}
