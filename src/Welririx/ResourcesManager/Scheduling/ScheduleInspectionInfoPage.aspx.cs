/*
 * Declares the server controls of an inspection scheduling form and wires an empty load handler,
 * so the page's behaviour comes entirely from its markup and the shared control classes. Each
 * protected field is bound by ASP.NET to the markup control whose ID matches its name.
 */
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
    /// Summary description for ScheduleInspectionInfoPage.
    /// </summary>
    public class ScheduleInspectionInfoPage : Welririx.UI.Web.Controls.Page
    {
        protected Welririx.UI.Web.Controls.GroupArea GROUPAREA1;
        
        /// <summary>
        /// ddbType is a DropDownBox, while the group and pool lists are DropDownItem; a field's
        /// type must stay compatible with its markup control, or the page fails when it is bound.
        /// </summary>
        protected Welririx.UI.Web.Controls.DropDownBox ddbType;
        protected Welririx.UI.Web.Controls.DropDownItem ddbGroup;
        protected Welririx.UI.Web.Controls.EditBox ebID;
        protected Welririx.UI.Web.Controls.DropDownItem ddbEmpPool;
        protected Welririx.UI.Web.Controls.DropDownItem ddbFeqPool;
        protected Welririx.UI.Web.Controls.DropDownItem ddbPeqPool;
        protected Welririx.UI.Web.Controls.DropDownItem ddbVehPool;
        protected Welririx.UI.Web.Controls.SearchRange srDateRange;
        protected Welririx.UI.Web.Controls.EditBox ebTypeCode;
        protected Welririx.UI.Web.Controls.EditBox ebStartTime;
        protected Welririx.UI.Web.Controls.EditBox ebEndTime;
        protected Welririx.UI.Web.Controls.EditBox ebDuration;
        protected Welririx.UI.Web.Controls.CheckBox cbNonWorkHour;

        protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;

        /// <summary>
        /// Runs on every request, postbacks included, once InitializeComponent attaches it; it
        /// currently does nothing.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
        }

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            // The base call raises the Init event, so skipping it would stop other Init
            // subscribers from running.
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
