/*
 * Declares a scheduling user control made only of fields for its child controls and an empty load
 * handler, so everything it shows or takes in comes from those controls.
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
	using Welririx.LUM.Update;

	/// <summary>
	///		Summary description for ScheduleGroupProjUsageGroupFinal.
	/// </summary>
	public class ScheduleGroupProjUsageGroupFinal : System.Web.UI.UserControl
	{

		#region UI Controls
		/// <summary>
		/// ASP.NET sets each protected field to the child control with the same ID, so renaming a
		/// field alone leaves it null.
		/// </summary>
		protected Welririx.UI.Web.Controls.UserControlContainer SchedViewerContainer;
		protected Welririx.UI.Web.Controls.ScheduleViewerLegend ScheduleViewerLegend1;
		protected Welririx.UI.Web.Controls.Label lbDate;
		protected Welririx.UI.Web.Controls.EditBox ebFromTime;
		protected Welririx.UI.Web.Controls.EditBox ebToTime;
		protected Welririx.UI.Web.Controls.Button btnFinalPrevious;
		protected Welririx.UI.Web.Controls.Button btnFinalSchedule;
		protected Welririx.UI.Web.Controls.Button btnFinalRefresh;
		protected Welririx.UI.Web.Controls.HTMLComments htmlWorkDesc;
		#endregion

		/// <summary>
		/// Empty, so loading the control runs none of its own code.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			
		}
	}
}
