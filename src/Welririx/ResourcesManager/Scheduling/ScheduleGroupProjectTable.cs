namespace Welririx.ResourcesManager.Scheduling
{
	#region Using directives

	using System;
	using Welririx.UI.Web.Controls;

	#endregion

	/// <summary>
	/// ScheduleGroupProjectTable UI Page
	/// </summary>
	public class ScheduleGroupProjectTable : Welririx.UI.Web.Controls.Page
	{
		#region UI Controls
		/// <summary>
		/// Fields are bound to markup controls by ID; a rename without matching the markup leaves
		/// the field null at run time.
		/// </summary>
		protected Welririx.UI.Web.Controls.GroupArea GROUPAREA1;
		protected Welririx.UI.Web.Controls.DropDownItem ddbGroup;
		protected Welririx.UI.Web.Controls.DropDownItem ddbEmpPool;
		protected Welririx.UI.Web.Controls.DropDownItem ddbFeqPool;
		protected Welririx.UI.Web.Controls.DropDownItem ddbPeqPool;
		protected Welririx.UI.Web.Controls.DropDownItem ddbVehPool;
		/// <summary>
		/// Group schedule grid whose key and sort columns are gcGKey and gcGSort.
		/// </summary>
		protected Welririx.UI.Web.Controls.Grid gGroupSchedules;
		protected Welririx.UI.Web.Controls.GridColumn gcGKey;
		protected Welririx.UI.Web.Controls.GridColumn gcGSort;
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
		#endregion

		/// <summary>
		/// Attached to Load by InitializeComponent; it runs on every request and postback and has
		/// no body.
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
			// InitializeComponent runs before the base call so the Load handler is subscribed
			// first.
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
