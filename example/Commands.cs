// The start: what each console command does to the window the user is looking at.
using System;
using System.Collections.Generic;
using System.Linq;
using Welririx.Core;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Example
{
	/// <summary>The browser's actions on the current window.</summary>
	public static class BrowserActions
	{
		private static System.Web.UI.Control Find(Window w, string id)
		{
			System.Web.UI.Control c = w == null ? null : (w.Find(id) ?? w.FindContaining(id));
			if (c == null) throw new ArgumentException("No control " + id + " on this window.");
			return c;
		}

		private static Grid FindGrid(Window w, string id)
		{
			Grid g = w == null ? null : (w.Find(id) as Grid ?? w.AllControls().OfType<Grid>().FirstOrDefault(x => x.ID != null && x.ID.Contains(id)));
			if (g == null) throw new ArgumentException("No grid " + id + " on this window.");
			return g;
		}

		/// <summary>Types a value into a control; a drop-down takes an item's value or text.</summary>
		public static Result Set(Window w, string id, string value)
		{
			System.Web.UI.Control c = Find(w, id);
			DropDownBox d = c as DropDownBox;
			if (d != null)
			{
				DropDownItem item = d.Controls.OfType<DropDownItem>().FirstOrDefault(i => string.Equals(i.Value, value, StringComparison.OrdinalIgnoreCase) || string.Equals(i.Text, value, StringComparison.OrdinalIgnoreCase));
				if (item == null) return Result.Error("No item " + value + " in " + id);
				value = item.Value;
			}
			if (!(c is IValueControl)) return Result.Error(id + " takes no value.");
			return Host.SetValue(w, c, value);
		}

		/// <summary>Selects rows (numbered from 1, comma separated).</summary>
		public static Result Select(Window w, string gridId, string rows)
		{
			return Host.SelectRows(w, FindGrid(w, gridId), rows.Split(',').Select(r => int.Parse(r) - 1));
		}

		/// <summary>Puts a row in edit mode.</summary>
		public static Result Edit(Window w, string gridId, string row)
		{
			FindGrid(w, gridId).EditIndex = int.Parse(row) - 1;
			return Result.Success;
		}

		/// <summary>Acts on a tree node: the node becomes the tree's action node and the rule runs.</summary>
		public static Result Node(Window w, string treeId, string nodeId, string method)
		{
			Tree t = Find(w, treeId) as Tree;
			if (t == null) return Result.Error(treeId + " is not a tree.");
			t.State.ActionNodeId = nodeId;
			return Call(w, method, new string[0]);
		}

		private static GridState.GridRow RowOf(Grid g, IEnumerable<string> pairs)
		{
			GridState.GridRow row = new GridState.GridRow();
			foreach (string pair in pairs)
			{
				int eq = pair.IndexOf('=');
				string bind = pair.Substring(0, eq);
				GridColumn column = g.GetColumns().FirstOrDefault(c => c.Bind == bind) ?? new GridColumn { ID = bind, Bind = bind };
				row.Cells.Add(new GridState.GridCell { Column = column, Value = pair.Substring(eq + 1) });
			}
			return row;
		}

		/// <summary>Adds a row (bind=value ...) to a bound grid: the grid's add rule, or the applet's AddGridRows.</summary>
		public static Result Add(Window w, string gridId, IEnumerable<string> pairs)
		{
			Grid g = FindGrid(w, gridId);
			if (g.AddRule != null) return Call(w, g.AddRule, new string[0]);
			GridState state = g.BuildState();
			state.NewRows.Add(RowOf(g, pairs));
			return Host.Request(w.Applet, w, () => w.Applet.DoAddGridRows(state));
		}

		/// <summary>Saves the row in edit mode with the given bind=value pairs.</summary>
		public static Result Save(Window w, string gridId, IEnumerable<string> pairs)
		{
			Grid g = FindGrid(w, gridId);
			Dictionary<string, string> values = pairs.ToDictionary(p => p.Substring(0, p.IndexOf('=')), p => p.Substring(p.IndexOf('=') + 1));
			int index = g.EditIndex;
			return Host.Request(w.Applet, w, () => Host.SaveGridRow(w.Applet, g, index, values));
		}

		/// <summary>Deletes a row of a bound grid through the applet's DeleteGridRows.</summary>
		public static Result Delete(Window w, string gridId, string row)
		{
			Grid g = FindGrid(w, gridId);
			Select(w, gridId, row);
			GridState state = g.BuildState();
			g.Selected.Clear();
			return Host.Request(w.Applet, w, () => w.Applet.DoDeleteGridRows(state));
		}

		/// <summary>A click: runs the applet's public method.</summary>
		public static Result Call(Window w, string method, string[] args)
		{
			if (w == null) return Result.Error("No window open.");
			w.Validation.Clear();
			return Host.Request(w.Applet, w, () => Host.Invoke(w.Applet, method, args));
		}

		/// <summary>A click on a button or a grid cell's popup button: runs its rule, the control as the rule's source.</summary>
		public static Result Click(Window w, string id)
		{
			return Host.Click(w, Find(w, id));
		}

		/// <summary>Closes a popup of the applet, or the applet through its close rule.</summary>
		public static Result Cancel(Window w)
		{
			if (w == null) return Result.Error("No window open.");
			if (Host.Windows.Count(x => x.Applet == w.Applet) > 1) return Host.Request(w.Applet, w, () => w.Applet.CloseModalView());
			return Host.Request(w.Applet, w, w.Applet.DefaultCloseRule);
		}

		/// <summary>A record of another module, loaded by key, as that module would hand it to an applet.</summary>
		public static object LoadRecord(string className, string key)
		{
			Type t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
				.FirstOrDefault(x => x.Name == className && x.Namespace != null && x.Namespace.StartsWith("Welririx.") && x.GetMethod("LoadByKey") != null && !x.IsInterface);
			if (t == null) return null;
			object record = Activator.CreateInstance(t);
			System.Reflection.PropertyInfo keyProperty = t.GetProperties().FirstOrDefault(p => p.CanWrite && p.PropertyType == typeof(int) && (p.Name.EndsWith("Number") || p.Name.EndsWith("Key")));
			if (keyProperty == null) return null;
			keyProperty.SetValue(record, int.Parse(key), null);
			Result r = (Result)t.GetMethod("LoadByKey").Invoke(record, null);
			return r.IsSuccess && !r.IsNoDataFound ? record : null;
		}
	}
}
