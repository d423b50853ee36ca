/*
 * Backs a page derived from the Welririx Page class, with fields for a group area, a dropdown box,
 * dropdown items, edit boxes and a navigation bar that ASP.NET binds to the controls with the same
 * IDs. OnInit first runs InitializeComponent, which subscribes Page_Load to the Load event, and
 * then calls base.OnInit. Because Page_Load has an empty body, that subscription is the only setup
 * done here.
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
	/// ScheduleGroupProjectAddResource.aspx
	/// </summary>
	public class ScheduleGroupProjectAddResource : Welririx.UI.Web.Controls.Page 
	{
		#region  Declarations

		/// <summary>
		/// Every control field lives in this region, and any field without a matching control ID
		/// stays null at runtime.
		/// </summary>
		protected Welririx.UI.Web.Controls.GroupArea              GROUPAREA1;
		protected Welririx.UI.Web.Controls.DropDownBox            ddbType;
		protected Welririx.UI.Web.Controls.DropDownItem           ddbGroup;
		protected Welririx.UI.Web.Controls.EditBox                ebID;
		protected Welririx.UI.Web.Controls.DropDownItem           ddbEmpPool;
		protected Welririx.UI.Web.Controls.DropDownItem           ddbFeqPool;
		protected Welririx.UI.Web.Controls.DropDownItem           ddbPeqPool;
		protected Welririx.UI.Web.Controls.DropDownItem           ddbVehPool;
		protected Welririx.UI.Web.Controls.EditBox                ebTypeCode;
		protected Welririx.UI.Web.Controls.EditBox                ebJobClass;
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
			// The base call comes last, so the base Page does its Init processing, including
			// raising the Init event, only after the Load handler is attached; leaving this call
			// out would skip that base processing entirely.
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
