using System;
using Welririx.UI.Web.Controls;
using Welririx.Core;
using Welririx.Core.Comms;
using Welririx.Core.Data;
using Welririx.Core.Objects;
using Welririx.Core.Reference;
using Welririx.Core.Utility;

namespace Welririx.Resources.Scheduling
{
    /// <summary>
    /// Summary description for AddResourceFromPool.
    /// </summary>
    public class AddResourceFromPool : Page
    {
       
        /// <summary>
        /// Builds the designer-wired handlers before the base runs, so the Load handler is attached
        /// before the page raises its Load event.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }
		
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Load += new System.EventHandler(this.Page_Load);
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
        } 
        #region Web Form Designer generated code

        /// <summary>
        /// These fields bind by name to server controls in the markup, so renaming one without
        /// matching the markup leaves it null at run time.
        /// </summary>
        protected Welririx.UI.Web.Controls.NavigationBar navBar;
        protected Welririx.UI.Web.Controls.DropDownBox ddbPool;
        protected Welririx.UI.Web.Controls.DropDownItem dropDownItem1;
        protected Welririx.UI.Web.Controls.DropDownItem dropDownItem2;
        protected Welririx.UI.Web.Controls.DropDownItem dropDownItem3;
        protected Welririx.UI.Web.Controls.DropDownItem dropDownItem4;
        protected Welririx.UI.Web.Controls.EditBox ebPoolID;

        protected Welririx.UI.Web.Controls.GroupArea GroupArea1;
        #endregion

    }
}
