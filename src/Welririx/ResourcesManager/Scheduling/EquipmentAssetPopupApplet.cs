using System;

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
	/// Summary description for EquipmentAssetPopupApplet.
	/// </summary>
	public class EquipmentAssetPopupApplet  : SearchApplet
	{
        /// <summary>
        /// Stores the asset type first, because every later search reads it back from state. A null
        /// TypeCode throws NullReferenceException here.
        /// </summary>
        public override Result InitView(object TypeCode)
        {
            SaveStateValue("PARENTTYPECODE", TypeCode.ToString());

            return base.InitView(true, false, base.PagePath + "/EquipmentAssetPopup.ascx");
        }

        /// <summary>
        /// Passes the search criteria (Where clause) to the server and initiates 
        /// the search. 
        /// </summary>
        /// <param name="wheres">Search criteria.</param>
        /// <param name="substitute">Search substitution flag.</param>
        /// <returns>Search results.</returns>
        protected override Result PerformSearch(DBOperativeCollection wheres, bool substitute)
        {
            //Add where clause for Asset dataset --Asset.AssetType.AssetType

            Result result = Result.Success;
            // A search with no criteria still needs a collection so the asset type filter can
            // always be added.
            if (wheres == null)
            {
                wheres = new DBOperativeCollection();
                
            }
            // Stored as text, so int.Parse throws FormatException if the saved code is not a whole
            // number.
            string typecode = GetStateValue("PARENTTYPECODE").ToString();
            // Limits results to assets whose type equals the chosen type; this is added on every
            // search, including substituted ones.
            wheres.Add(new Welririx.Core.Data.IDOperativeByCommonID("AssetManagement", "Asset.AssetType.AssetType", Welririx.Core.Data.ComparisonOperator.Equal, int.Parse(typecode)));
            result += base.PerformSearch(wheres, substitute);

            return result;
        } // PerformSearch
        /// <summary>
        /// Cleans up dataset objects.
        /// </summary> 
        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
            // Removes the stored type after the base cleanup so a later popup cannot filter by a
            // stale type.
            this.ClearStateValue("PARENTTYPECODE");
        } // CleanupStateSettings
    }
}
