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
    /// Summary description for ScheduleInspectionPoolTable.
    /// </summary>
    public class ScheduleInspectionPoolTable : Welririx.UI.Web.Controls.Page
    {
        /// <summary>
        /// Field names must match the markup IDs exactly; a mismatch leaves the field null at run
        /// time.
        /// </summary>
        protected Welririx.UI.Web.Controls.GroupArea GROUPAREA1;
        
        protected Welririx.UI.Web.Controls.DropDownItem ddbGroup;
        protected Welririx.UI.Web.Controls.DropDownItem ddbEmpPool;
        protected Welririx.UI.Web.Controls.DropDownItem ddbFeqPool;
        protected Welririx.UI.Web.Controls.DropDownItem ddbPeqPool;
        protected Welririx.UI.Web.Controls.DropDownItem ddbVehPool;
        /// <summary>
        /// The grid's key, sort and resource key columns are declared separately so the framework
        /// can reach them by name.
        /// </summary>
        protected Welririx.UI.Web.Controls.Grid gPoolSchedules;
        protected Welririx.UI.Web.Controls.GridColumn gcGKey;
        protected Welririx.UI.Web.Controls.GridColumn gcGSort;
        protected Welririx.UI.Web.Controls.EditBox ebFromTime;
        protected Welririx.UI.Web.Controls.EditBox ebToTime;
        /// <summary>
        /// htmlWorkDesc and the from and to time boxes are also declared on the schedule view page
        /// under the same IDs.
        /// </summary>
        protected Welririx.UI.Web.Controls.HTMLComments htmlWorkDesc;
        protected Welririx.UI.Web.Controls.GridColumn gcPResourceKey;

        protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;

        private void Page_Load(object sender, EventArgs e)
        {
            // Put user code to initialize the page here
        }

        #region Web Form Designer generated code
        /// <summary>
        /// Handlers are wired before base.OnInit so that the Load event is already subscribed when
        /// the framework initializes.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            // Without this call the framework page does not initialize its controls.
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
