namespace Welririx.ResourcesManager.Scheduling
{
	#region Using directives

	using System;
	using Welririx.UI.Web.Controls;

	#endregion

	/// <summary>
	/// ScheduleGroupProjectAvailCheck UI Page
	/// </summary>
	public class ScheduleGroupProjectAvailCheck : Welririx.UI.Web.Controls.Page
	{
		#region UI Controls
		/// <summary>
		/// Protected fields are bound by ID to controls declared in the page markup; renaming one
		/// without matching the markup leaves it null at run time.
		/// </summary>
		protected Welririx.UI.Web.Controls.DropDownItem ddbGroup;
		protected Welririx.UI.Web.Controls.DropDownItem ddbEmpPool;
		protected Welririx.UI.Web.Controls.DropDownItem ddbFeqPool;
		protected Welririx.UI.Web.Controls.DropDownItem ddbPeqPool;
		protected Welririx.UI.Web.Controls.DropDownItem ddbVehPool;
		protected Welririx.UI.Web.Controls.ScheduleViewer ScheduleViewer;
		protected Welririx.UI.Web.Controls.ScheduleViewerLegend ScheduleViewerLegend1;
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
		#endregion

		/// <summary>
		/// Runs on every request, postbacks included, because InitializeComponent attaches it to
		/// Load; it has no body.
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
			// InitializeComponent runs first so the Load handler is attached before base
			// initialization continues.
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
