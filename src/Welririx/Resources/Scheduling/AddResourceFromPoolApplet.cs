using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Core.Comms;
using Welririx.Core.Objects;
using Welririx.Core.Utility;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web;

namespace Welririx.Resources.Scheduling
{
    /// <summary>
    /// Summary description for AddResourceFromPoolApplet.
    /// </summary>
    public class AddResourceFromPoolApplet : ChildVisualApplet
    {
        /// <summary>
        /// Resolved against the applet's base page path, so the page must sit in that same folder.
        /// </summary>
        protected override string PageUrl
        {
            get { return base.PagePath + "/AddResourceFromPool.aspx"; }
        }

        /// <summary>
        /// Sets the default values of applet.
        /// </summary>
        /// <returns>Reported errors.</returns>
        protected override Result SetDefaultValues()
        {
            Result result = base.SetDefaultValues();
            return result;
        } // SetDefaultValues

        /// <summary>
        /// Clears the state the base class holds; this applet keeps no state of its own to remove.
        /// </summary>
        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
        } // CleanupStateSettings

        /// <summary>
        /// Initializes the view for the applet.
        /// </summary>
        /// <returns>The result of the initialization.</returns>
        public override Result InitView()
        {
            // Opens the pool page as a separate window sized 536 by 536; the result reports
            // whether the window could be opened.
            Result result = base.OpenWindow(PageUrl, 536, 536);
            return result;
        } // InitView

        /// <summary>
        /// Relies wholly on the base load; no pool data is prepared here.
        /// </summary>
        protected override Result InitialLoad()
        {
            Result result = base.InitialLoad();
            return result;
        }

    } // AddResourceFromPoolApplet
} // Welririx.Resources.Scheduling
