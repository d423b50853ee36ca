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
    /// Summary description for ScheduleInspectionTable.
    /// </summary>
    public class ScheduleInspectionTable : Welririx.UI.Web.Controls.Page
    {
        /// <summary>
        /// The control fields are bound by ID from the markup, and the shared framework fills them,
        /// so this class holds no logic.
        /// </summary>
        protected Welririx.UI.Web.Controls.GroupArea GROUPAREA1;
        
        protected Welririx.UI.Web.Controls.DropDownItem ddbGroup;
        protected Welririx.UI.Web.Controls.DropDownItem ddbEmpPool;
        protected Welririx.UI.Web.Controls.DropDownItem ddbFeqPool;
        protected Welririx.UI.Web.Controls.DropDownItem ddbPeqPool;
        protected Welririx.UI.Web.Controls.DropDownItem ddbVehPool;
        /// <summary>
        /// gGroupSchedules uses the same gcGKey and gcGSort column IDs as the pool table page.
        /// </summary>
        protected Welririx.UI.Web.Controls.Grid gGroupSchedules;
        protected Welririx.UI.Web.Controls.GridColumn gcGKey;
        protected Welririx.UI.Web.Controls.GridColumn gcGSort;

        protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;

        private void Page_Load(object sender, EventArgs e)
        {
            // Put user code to initialize the page here
        }

        #region Web Form Designer generated code
        /// <summary>
        /// The Load handler is attached before base initialization runs.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            // Skipping this call skips the framework's setup of the page.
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
