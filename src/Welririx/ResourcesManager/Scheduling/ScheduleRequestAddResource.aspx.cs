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
    /// Summary description for ScheduleRequestAddResource.
    /// </summary>
    public class ScheduleRequestAddResource : Welririx.UI.Web.Controls.Page
    {
        /// <summary>
        /// Field names must match control IDs in the markup; the shared framework does the work
        /// with them.
        /// </summary>
        protected Welririx.UI.Web.Controls.GroupArea GROUPAREA1;
        
        protected Welririx.UI.Web.Controls.DropDownBox ddbType;
        protected Welririx.UI.Web.Controls.DropDownItem ddbGroup;
        protected Welririx.UI.Web.Controls.EditBox ebID;
        protected Welririx.UI.Web.Controls.DropDownItem ddbEmpPool;
        protected Welririx.UI.Web.Controls.DropDownItem ddbFeqPool;
        protected Welririx.UI.Web.Controls.DropDownItem ddbPeqPool;
        protected Welririx.UI.Web.Controls.DropDownItem ddbVehPool;
        /// <summary>
        /// ebTypeCode and ebJobClass are plain edit boxes, with no validation in this class.
        /// </summary>
        protected Welririx.UI.Web.Controls.EditBox ebTypeCode;
        protected Welririx.UI.Web.Controls.EditBox ebJobClass;

        protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
		}

		#region Web Form Designer generated code
		/// <summary>
		/// The Load handler is attached first, then the base page initializes.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// Without this call the framework page does not initialize.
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
