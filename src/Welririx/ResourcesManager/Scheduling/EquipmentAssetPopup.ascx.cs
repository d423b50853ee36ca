using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Core.Reference;
using Welririx.Core.Utility;
using Welririx.Core.Recordset;
using Welririx.Core.Objects;
using Welririx.Core.Comms;
using System.Resources;
using Welririx.Core.Constants;
using Welririx.Core.Router;
using Welririx.Core.Security;
using Welririx.Core.OLL;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.Core.ComponentModel;
using Welririx.Search;

namespace Welririx.ResourcesManager.Scheduling
{
	/// <summary>
	/// Summary description for EquipmentAssetPopup.
	/// </summary>
	public class EquipmentAssetPopup  : System.Web.UI.UserControl
	{
        /// <summary>
        /// Protected fields bind by name to controls in the markup; each must match a control ID
        /// there or stay null.
        /// </summary>
        protected Welririx.UI.Web.Controls.Grid gAssetPopup;
        protected Welririx.UI.Web.Controls.UserControlContainer AddressUCC1;
        protected Welririx.UI.Web.Controls.EditBox ebDescription;
        protected Welririx.UI.Web.Controls.GroupBox GroupBox1;
        protected Welririx.UI.Web.Controls.EditBox ebID;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

        /// <summary>
        /// Runs InitializeComponent before base initialisation so the control ID and Load handler
        /// exist when the base registers the control.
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
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ID = "sglAssetPopup";
            this.Load += new System.EventHandler(this.Page_Load);

        }
	}
}
