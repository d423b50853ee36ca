/*
 * Exposes the group and pool drop-downs of the matching markup as protected fields, which ASP.NET
 * fills by control ID; Page_Load has an empty body, so the class adds no behaviour of its own.
 */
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
	/// User control holding the group and four pool drop-downs.
	/// </summary>
	public class ScheduleUsageGroup : System.Web.UI.UserControl
	{
		/// <summary>
		/// Renaming any of these fields without changing the markup ID leaves that field null.
		/// </summary>
		protected Welririx.UI.Web.Controls.DropDownItem ddbGroup;
		protected Welririx.UI.Web.Controls.DropDownItem ddbEmpPool;
		protected Welririx.UI.Web.Controls.DropDownItem ddbFeqPool;
		protected Welririx.UI.Web.Controls.DropDownItem ddbPeqPool;
		protected Welririx.UI.Web.Controls.DropDownItem ddbVehPool;

		protected void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web Form Designer generated code
	
		#endregion
	}
}
