/*
 * Shows the employee popup as a search view by passing EmployeePopup.ascx under the applet's page
 * path to the inherited SearchApplet.InitView.
 */
using Welririx.Search;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Core.Comms;
using Welririx.Core.Objects;
using Welririx.Core.Recordset;
using Welririx.Core.Utility;
using Welririx.Core.Reference;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web;

namespace Welririx.ResourcesManager.Scheduling
{
	/// <summary>
	/// Summary description for EmployeePopupApplet. 
	/// </summary>
	public class EmployeePopupApplet : SearchApplet
	{
        public override Result InitView()
        {
            // The two flags are passed unchanged to the base InitView.
            return base.InitView(true, false, base.PagePath + "/EmployeePopup.ascx");
        }

    } 
}
