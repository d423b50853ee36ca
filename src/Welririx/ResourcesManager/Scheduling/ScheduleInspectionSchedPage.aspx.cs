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
    /// Summary description for ScheduleInspectionSchedPage.
    /// </summary>
    public class ScheduleInspectionSchedPage : Welririx.UI.Web.Controls.Page
    {
        
        /// <summary>
        /// These five pool and group fields repeat across the scheduling pages, and each must match
        /// an ID in this page's markup.
        /// </summary>
        protected Welririx.UI.Web.Controls.DropDownItem ddbGroup;
        protected Welririx.UI.Web.Controls.DropDownItem ddbEmpPool;
        protected Welririx.UI.Web.Controls.DropDownItem ddbFeqPool;
        protected Welririx.UI.Web.Controls.DropDownItem ddbPeqPool;
        protected Welririx.UI.Web.Controls.DropDownItem ddbVehPool;
        /// <summary>
        /// The schedule viewer and legend are paired controls, and both must be present in the
        /// markup.
        /// </summary>
        protected Welririx.UI.Web.Controls.ScheduleViewer ScheduleViewer;
        protected Welririx.UI.Web.Controls.ScheduleViewerLegend ScheduleViewerLegend1;
        /// <summary>
        /// lbDate shows the date for the viewed schedule; its value is set by the framework, not
        /// here.
        /// </summary>
        protected Welririx.UI.Web.Controls.Label lbDate;
        protected Welririx.UI.Web.Controls.EditBox ebFromTime;
        protected Welririx.UI.Web.Controls.EditBox ebToTime;
        protected Welririx.UI.Web.Controls.HTMLComments htmlWorkDesc;

        protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;

        private void Page_Load(object sender, EventArgs e)
        {
            // Put user code to initialize the page here
        }

        #region Web Form Designer generated code
        /// <summary>
        /// InitializeComponent must run before base.OnInit so that the Load handler exists before
        /// framework initialization.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            // Required for the shared page framework to initialize.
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
