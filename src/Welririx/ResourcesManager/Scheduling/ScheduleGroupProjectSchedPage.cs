namespace Welririx.ResourcesManager.Scheduling
{
	#region Using directives

	using System;
	using Welririx.UI.Web.Controls;

	#endregion

	/// <summary>
	/// ScheduleGroupProjectSchedPage UI Page
	/// </summary>
	public class ScheduleGroupProjectSchedPage : Welririx.UI.Web.Controls.Page
	{
		#region UI Controls
		/// <summary>
		/// Fields are bound to markup controls by ID; renaming one without matching the markup
		/// leaves it null.
		/// </summary>
		protected Welririx.UI.Web.Controls.DropDownItem ddbGroup;
		protected Welririx.UI.Web.Controls.DropDownItem ddbEmpPool;
		protected Welririx.UI.Web.Controls.DropDownItem ddbFeqPool;
		protected Welririx.UI.Web.Controls.DropDownItem ddbPeqPool;
		protected Welririx.UI.Web.Controls.DropDownItem ddbVehPool;
		/// <summary>
		/// Schedule viewer together with its legend, plus a date label, from and to time boxes and
		/// a work description, for scheduling the selected group and pools.
		/// </summary>
		protected Welririx.UI.Web.Controls.ScheduleViewer ScheduleViewer;
		protected Welririx.UI.Web.Controls.ScheduleViewerLegend ScheduleViewerLegend1;
		protected Welririx.UI.Web.Controls.Label lbDate;
		protected Welririx.UI.Web.Controls.EditBox ebFromTime;
		protected Welririx.UI.Web.Controls.EditBox ebToTime;
		protected Welririx.UI.Web.Controls.HTMLComments htmlWorkDesc;
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
		#endregion

		/// <summary>
		/// Attached to Load by InitializeComponent; it runs on initial load and on postback and is
		/// empty.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web Form Designer generated code

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// The base call follows InitializeComponent, so the Load handler is attached first.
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
		#endregion
	}
}
