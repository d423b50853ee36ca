using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Welririx.Net.TemplateEngine;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Enums;

namespace Welririx.ResourcesManager.Scheduling
{
    /// <summary>
    /// Summary description for ScheduleRequestAddResourceTable.
    /// </summary>
    public class ScheduleRequestAddResourceTable : Welririx.UI.Web.Controls.Page
    {
         /// <summary>
         /// Field names must match the markup IDs, or they stay null; the framework fills the grid.
         /// </summary>
         protected Welririx.UI.Web.Controls.GroupArea GROUPAREA1;
        
        protected Welririx.UI.Web.Controls.DropDownItem ddbGroup;
        protected Welririx.UI.Web.Controls.DropDownItem ddbEmpPool;
        protected Welririx.UI.Web.Controls.DropDownItem ddbFeqPool;
        protected Welririx.UI.Web.Controls.DropDownItem ddbPeqPool;
        protected Welririx.UI.Web.Controls.DropDownItem ddbVehPool;
        protected Welririx.UI.Web.Controls.Grid gPoolSchedules;
        protected Welririx.UI.Web.Controls.GridColumn gcGKey;
        protected Welririx.UI.Web.Controls.GridColumn gcGSort;
        /// <summary>
        /// gcPResourceKey is also declared on the pool table page and keeps the same ID here.
        /// </summary>
        protected Welririx.UI.Web.Controls.GridColumn gcPResourceKey;

        protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
		}

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent runs before base.OnInit so that Page_Load is subscribed before
		/// framework init.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// Required for the shared page framework to set up the controls.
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
