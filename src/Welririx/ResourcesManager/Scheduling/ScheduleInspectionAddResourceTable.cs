namespace Welririx.ResourcesManager.Scheduling
{
	#region Using directives

	using System;
	using Welririx.UI.Web.Controls;

	#endregion

	/// <summary>
	/// ScheduleInspectionAddResourceTable UI Page
	/// </summary>
	public class ScheduleInspectionAddResourceTable : Welririx.UI.Web.Controls.Page
	{
		#region UI Controls
		/// <summary>
		/// Fields are bound to markup controls by ID; a missing or renamed ID leaves the matching
		/// field null.
		/// </summary>
		protected Welririx.UI.Web.Controls.GroupArea GROUPAREA1;
		protected Welririx.UI.Web.Controls.DropDownItem ddbGroup;
		protected Welririx.UI.Web.Controls.DropDownItem ddbEmpPool;
		protected Welririx.UI.Web.Controls.DropDownItem ddbFeqPool;
		protected Welririx.UI.Web.Controls.DropDownItem ddbPeqPool;
		protected Welririx.UI.Web.Controls.DropDownItem ddbVehPool;
		/// <summary>
		/// Pool schedule grid using gcGKey and gcGSort, plus gcPResourceKey for the resource key.
		/// </summary>
		protected Welririx.UI.Web.Controls.Grid gPoolSchedules;
		protected Welririx.UI.Web.Controls.GridColumn gcGKey;
		protected Welririx.UI.Web.Controls.GridColumn gcGSort;
		protected Welririx.UI.Web.Controls.GridColumn gcPResourceKey;
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
		#endregion

		/// <summary>
		/// Attached to Load by InitializeComponent; it runs on every request, postbacks included,
		/// and has no body.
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
			// InitializeComponent comes before the base call so the Load handler is subscribed
			// before base initialization continues.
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
