using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Welririx.UI.Web.Controls;
using Welririx.ResourcesManager.Common;
using Welririx.ResourcesManager.Scheduling;

using Welririx.ScheduledTask.business;
using Welririx.Common;
namespace SchedulingApplet
{
	/// <summary>
	/// This user control shares the name ScheduleViewer with the Welririx control type, so the field
	/// type must stay fully qualified.
	/// </summary>
	public class ScheduleViewer : System.Web.UI.UserControl
	{
		protected Welririx.UI.Web.Controls.ScheduleViewer SchedViewer;

		/// <summary>
		/// Relies on automatic event wiring, as nothing else subscribes it.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web Form Designer generated code

		#endregion
	}
}
