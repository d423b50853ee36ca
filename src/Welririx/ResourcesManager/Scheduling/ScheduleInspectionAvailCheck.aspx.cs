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
    /// Summary description for ScheduleInspectionAvailCheck.
    /// </summary>
    public class ScheduleInspectionAvailCheck : Welririx.UI.Web.Controls.Page
    {
        /// <summary>
        /// The protected field names must match the control IDs in the markup, because ASP.NET
        /// binds each declared control to the field of the same name; renaming one side leaves the
        /// field null.
        /// </summary>
        protected Welririx.UI.Web.Controls.DropDownItem ddbGroup;
        protected Welririx.UI.Web.Controls.DropDownItem ddbEmpPool;
        protected Welririx.UI.Web.Controls.DropDownItem ddbFeqPool;
        protected Welririx.UI.Web.Controls.DropDownItem ddbPeqPool;
        protected Welririx.UI.Web.Controls.DropDownItem ddbVehPool;
        /// <summary>
        /// This viewer and its legend are declared together; the legend is separate and is not
        /// created by the viewer.
        /// </summary>
        protected Welririx.UI.Web.Controls.ScheduleViewer ScheduleViewer;
        protected Welririx.UI.Web.Controls.ScheduleViewerLegend ScheduleViewerLegend1;
        protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
      
        private void Page_Load(object sender, EventArgs e)
        {
            // Put user code to initialize the page here
        }

        #region Web Form Designer generated code
        /// <summary>
        /// InitializeComponent runs before base.OnInit so that Page_Load is attached before the
        /// framework page starts its own initialization.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            // Skipping this call skips the initialization that the shared page framework performs.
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
