// Stand-in for the host platform (not part of the scheduling module): the search popup applet. Its layout
// user control holds search edit boxes (Bind = the column they filter) and a grid (SearchTable = the table
// it lists); OK hands the grid's state to the caller.
using System;
using System.Data;
using System.Linq;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.Search
{
	/// <summary>A popup that searches one table and hands the selected rows back.</summary>
	public abstract class SearchApplet : ChildVisualApplet
	{
		/// <summary>Opens the layout in a popup window and lists what matches.</summary>
		protected Result InitView(bool modal, bool substitute, string layoutUrl)
		{
			Result result = Host.OpenControlWindow(this, layoutUrl, modal);
			if (result.IsSuccess) result += PerformSearch(null, substitute);
			return result;
		}

		/// <summary>The Search button: searches with what is typed in the search boxes.</summary>
		public Result Search()
		{
			return PerformSearch(null, false);
		}

		/// <summary>Lists the rows of the grid's table that meet the criteria and contain each typed search text.</summary>
		protected virtual Result PerformSearch(DBOperativeCollection wheres, bool substitute)
		{
			Grid grid = ResultGrid();
			if (grid == null) return Result.Error("The search layout has no grid with a SearchTable.");
			DataTable source = DataStore.Table(grid.SearchTable);
			DataTable found = source == null ? new DataTable() : source.Clone();
			foreach (DataRow row in DataStore.Select(grid.SearchTable, wheres))
			{
				if (MatchesSearchBoxes(row)) found.ImportRow(row);
			}
			grid.AddData(found, false);
			return Result.Success;
		}

		private bool MatchesSearchBoxes(DataRow row)
		{
			foreach (System.Web.UI.Control c in CurrentWindow.AllControls())
			{
				EditBox box = c as EditBox;
				if (box == null || string.IsNullOrEmpty(box.Bind) || string.IsNullOrEmpty((box.Text ?? "").Trim())) continue;
				string text = box.Text.Trim();
				bool any = box.Bind.Split(',').Any(column => row.Table.Columns.Contains(column.Trim()) && row[column.Trim()] != DBNull.Value
					&& row[column.Trim()].ToString().IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
				if (!any) return false;
			}
			return true;
		}

		private Grid ResultGrid()
		{
			return CurrentWindow == null ? null : CurrentWindow.AllControls().OfType<Grid>().FirstOrDefault(g => !string.IsNullOrEmpty(g.SearchTable));
		}

		/// <summary>OK: closes and hands the result grid's state to the caller.</summary>
		public override Result DefaultOkRule()
		{
			Grid grid = ResultGrid();
			return grid == null ? CloseView() : CloseView(grid.BuildState());
		}
	}
}
