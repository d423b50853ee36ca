namespace Welririx.ResourcesManager.Scheduling
{
	#region Using directives

	using System;
	using Welririx.UI.Web.Controls;

	#endregion

	/// <summary>
	/// ScheduleGroupProjectInfoPage UI Page
	/// </summary>
	public class ScheduleGroupProjectInfoPage : Welririx.UI.Web.Controls.Page
	{
		#region UI Controls
		/// <summary>
		/// Fields are bound to markup controls by ID; renaming a field without matching its ID
		/// leaves it null at run time.
		/// </summary>
		protected Welririx.UI.Web.Controls.GroupArea GROUPAREA1;
		/// <summary>
		/// The type selector is a DropDownBox, while the group and the pools are DropDownItem
		/// controls.
		/// </summary>
		protected Welririx.UI.Web.Controls.DropDownBox ddbType;
		protected Welririx.UI.Web.Controls.DropDownItem ddbGroup;
		protected Welririx.UI.Web.Controls.EditBox ebID;
		protected Welririx.UI.Web.Controls.DropDownItem ddbEmpPool;
		protected Welririx.UI.Web.Controls.DropDownItem ddbFeqPool;
		protected Welririx.UI.Web.Controls.DropDownItem ddbPeqPool;
		protected Welririx.UI.Web.Controls.DropDownItem ddbVehPool;
		/// <summary>
		/// Date range for the project; the time, duration and non-work-hour fields further down sit
		/// beside it.
		/// </summary>
		protected Welririx.UI.Web.Controls.SearchRange srDateRange;
		protected Welririx.UI.Web.Controls.EditBox ebTypeCode;
		protected Welririx.UI.Web.Controls.EditBox ebStartTime;
		protected Welririx.UI.Web.Controls.EditBox ebEndTime;
		protected Welririx.UI.Web.Controls.EditBox ebDuration;
		protected Welririx.UI.Web.Controls.CheckBox cbNonWorkHour;
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
		#endregion

		/// <summary>
		/// Attached to Load by InitializeComponent, so it runs on first load and on every postback;
		/// it is empty.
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
			// The base call comes after InitializeComponent, so the Load handler is attached
			// before base initialization runs.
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
