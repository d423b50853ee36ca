/*
 * Exposes the controls of the matching markup as protected fields that ASP.NET fills by control
 * ID: three buttons, a viewer container with legend, a date label, two time boxes and a work
 * description. No button handler is attached here and Page_Load is empty.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Welririx.UI.Web.Controls;
using Welririx.ResourcesManager.Common;
using Welririx.ResourcesManager.Scheduling;

using Welririx.ScheduledTask.business;
using Welririx.Common;
namespace SchedulingApplet
{
    public class ScheduleUsageGroupFinal : System.Web.UI.UserControl
    {
        protected Welririx.UI.Web.Controls.Button btnFinalPrevious;
        protected Welririx.UI.Web.Controls.UserControlContainer SchedViewerContainer;
        protected Welririx.UI.Web.Controls.ScheduleViewerLegend ScheduleViewerLegend1;
        protected Welririx.UI.Web.Controls.Label lbDate;
        /// <summary>
        /// The from and to times stay plain text here, since nothing in this class parses them.
        /// </summary>
        protected Welririx.UI.Web.Controls.EditBox ebFromTime;
        protected Welririx.UI.Web.Controls.EditBox ebToTime;
        protected Welririx.UI.Web.Controls.Button btnFinalSchedule;
        protected Welririx.UI.Web.Controls.Button btnFinalRefresh;
        protected Welririx.UI.Web.Controls.HTMLComments htmlWorkDesc;

        protected void Page_Load(object sender, System.EventArgs e)
        {
        }

        #region Web Form Designer generated code

        #endregion
    }
}
