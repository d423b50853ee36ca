using System;
namespace Welririx.ResourcesManager.Scheduling
{
	/// <summary>
	/// ManageUsageGroups is a Welririx Page used as a holder for a UserControl
	/// assigned.
	/// </summary>
	public class ManageUsageGroups: Welririx.UI.Web.Controls.Page
	{

		/// <summary>
		/// Nothing runs at load; the tree and details panel are filled by the applet, which issues
		/// commands against the controls declared below.
		/// </summary>
		private void Page_Load(object sender, EventArgs e){}

		/// <summary>
		/// InitializeComponent runs before base.OnInit so the Load handler is attached before the
		/// page lifecycle goes on.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{

			this.Load += new EventHandler(Page_Load);
		}

		/// <summary>
		/// The field names must match the control IDs in the markup; the applet finds
		/// "trUsageGroups" and "uccDetails" by these IDs.
		/// </summary>
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
		protected Welririx.UI.Web.Controls.GroupBox Groupbox1;
		protected Welririx.UI.Web.Controls.GroupBox Groupbox2;
		protected Welririx.UI.Web.Controls.UserControlContainer uccDetails;
		protected Welririx.UI.Web.Controls.Tree trUsageGroups;
		protected Welririx.UI.Web.Controls.Splitter Splitter1;
	}
}
