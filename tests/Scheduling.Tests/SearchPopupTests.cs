/*
 * Opens the employee and equipment search popups on a fresh Host and DataStore, types into their
 * filter boxes, runs Search, and reads the popup's single grid by bound column. The employee test
 * also selects rows and presses OK. It checks that the selection comes back as a GridState in
 * Host.LastReturn and that the popup closes.
 */
using System.Linq;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Xunit;

namespace Scheduling.Tests
{
	public class SearchPopupTests
	{
		/// <summary>
		/// The applet name is prefixed with the scheduling namespace. Single fails the test unless
		/// the popup has exactly one grid.
		/// </summary>
		private static Grid Open(string applet, params object[] args)
		{
			Host.Reset();
			DataStore.Reset();
			var result = Host.OpenApplet("Welririx.ResourcesManager.Scheduling." + applet, args, null, null);
			Assert.True(result.IsSuccess, result.ToString());
			return Host.Current.AllControls().OfType<Grid>().Single();
		}

		private static string[] Column(Grid grid, string bind)
		{
			int i = grid.GetColumns().FindIndex(c => c.Bind == bind);
			return grid.GetRows().Select(r => r.Values[i].ToString()).ToArray();
		}

		[Fact]
		public void EmployeeSearchListsMatchesAndOkHandsBackTheSelection()
		{
			Grid grid = Open("EmployeePopupApplet");
			Window w = Host.Current;
			((EditBox)w.Find("ebDescription")).Text = "TAY";
			Host.Request(w.Applet, w, () => Host.Invoke(w.Applet, "Search", new object[0]));
			Assert.Equal(new[] { "E103" }, Column(grid, "EmployeeID"));

			((EditBox)w.Find("ebDescription")).Text = "nobody";
			Host.Request(w.Applet, w, () => Host.Invoke(w.Applet, "Search", new object[0]));
			Assert.Empty(grid.GetRows());

			((EditBox)w.Find("ebDescription")).Text = "";
			((EditBox)w.Find("ebID")).Text = "E10";
			Host.Request(w.Applet, w, () => Host.Invoke(w.Applet, "Search", new object[0]));
			// Selected takes 0-based indexes. After searching ID "E10" with a blank description,
			// indexes 0 and 2 are E100 and E102.
			grid.Selected.AddRange(new[] { 0, 2 });
			Host.Request(w.Applet, w, w.Applet.DefaultOkRule);

			var state = Assert.IsType<GridState>(Host.LastReturn[0]);
			Assert.Equal(new[] { "E100", "E102" }, state.SelectedRows.Select(r => r.Cells.Single(c => c.Column.Bind == "EmployeeID").Value.ToString()));
			Assert.Null(Host.Current);
		}

		[Fact]
		public void AssetPopupListsOnlyTheAskedType()
		{
			// The asset type is passed as its int value, as the popup's only argument.
			Grid grid = Open("EquipmentAssetPopupApplet", (int)Welririx.AssetManagement.AssetTypes.Vehicles);
			Assert.Equal(new[] { "V-300", "V-301" }, Column(grid, "ID"));

			Window w = Host.Current;
			((EditBox)w.Find("ebID")).Text = "301";
			Host.Request(w.Applet, w, () => Host.Invoke(w.Applet, "Search", new object[0]));
			Assert.Equal(new[] { "V-301" }, Column(grid, "ID"));
		}
	}
}
