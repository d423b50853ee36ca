/*
 * Backs a page derived from the Welririx Page class, with fields for a group area, five dropdown
 * items, one grid, three GridColumn fields and a navigation bar, each bound by ASP.NET to the
 * markup control with the same ID. Control passes through OnInit, which first calls
 * InitializeComponent to attach the empty Page_Load to Load and then hands off to base.OnInit.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI.WebControls;
using Welririx.UI.Web.Syndicators;
using Welririx.UI.Web.Syndicators.Data;
using System.Web.UI.HtmlControls;
using Welririx.UI.Web.Controls;
using Welririx.Web;

using Welririx.Configuration;

namespace Welririx.ResourcesManager.Scheduling
{
	/// <summary>
	/// ScheduleGroupProjectAddResourceTable.aspx.
	/// </summary>
	public class ScheduleGroupProjectAddResourceTable :  Welririx.UI.Web.Controls.Page
	{
		#region Declarations

		protected Welririx.UI.Web.Controls.GroupArea              GROUPAREA1;
		protected Welririx.UI.Web.Controls.DropDownItem           ddbGroup;
		protected Welririx.UI.Web.Controls.DropDownItem           ddbEmpPool;
		protected Welririx.UI.Web.Controls.DropDownItem           ddbFeqPool;
		protected Welririx.UI.Web.Controls.DropDownItem           ddbPeqPool;
		protected Welririx.UI.Web.Controls.DropDownItem           ddbVehPool;
		/// <summary>
		/// gPoolSchedules and the GridColumn fields below share their names with fields in the
		/// employee pool user control, but each class is bound separately to its own markup.
		/// </summary>
		protected Welririx.UI.Web.Controls.Grid                   gPoolSchedules;
		protected Welririx.UI.Web.Controls.GridColumn             gcGKey;
		protected Welririx.UI.Web.Controls.GridColumn             gcGSort;
		protected Welririx.UI.Web.Controls.GridColumn             gcPResourceKey;
		protected Welririx.UI.Web.Controls.NavigationBar          NavigationBar1;

		#endregion

		//-------------------------------------------------------------------
		// Page_Load
		//-------------------------------------------------------------------
		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		//-------------------------------------------------------------------
		// OnInit 
		//-------------------------------------------------------------------
		protected override void OnInit(System.EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// InitializeComponent must run before this line so the Load subscription already
			// exists when the base Page carries on with its lifecycle; removing base.OnInit would
			// skip the base class's Init handling.
			base.OnInit(e);
		}

		//-------------------------------------------------------------------
		// InitializeComponent
		//-------------------------------------------------------------------
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
	}
}
