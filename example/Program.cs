// The start: a console that does the browser's part. It starts the platform stand-in and reads commands from
// standard input, one a line, printing the current window after each.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Welririx.Core;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Example
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			Console.WriteLine("Scheduling console. Commands: open, show, set, select, edit, node, add, save, delete, call, click, ok, cancel, quit.");
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				Console.WriteLine("> " + line);
				if (line == "quit") break;
				try
				{
					Result result = Run(Tokenize(line));
					if (result != null && !result.IsSuccess) Console.WriteLine("! " + result);
				}
				catch (Exception e)
				{
					// Errors from rules run through reflection arrive wrapped, so the inner
					// exception's type and message are printed when there is one. A failed command
					// still falls through to the render below.
					Console.WriteLine("! " + (e.InnerException ?? e).GetType().Name + ": " + (e.InnerException ?? e).Message);
				}
				Console.Write(Render());
			}
			return 0;
		}

		/// <summary>Splits a line on blanks; "double quotes" keep blanks in a value.</summary>
		private static List<string> Tokenize(string line)
		{
			List<string> words = new List<string>();
			StringBuilder word = new StringBuilder();
			// any marks that a word has started even if it is still empty, so a quoted "" still
			// becomes an empty word: set name "" gives the words set, name and an empty value.
			bool quoted = false, any = false;
			foreach (char c in line)
			{
				// A quote toggles quoting and is never kept, and it can open in the middle of a
				// word: a"b c"d becomes the single word ab cd.
				if (c == '"') { quoted = !quoted; any = true; }
				else if (c == ' ' && !quoted)
				{
					if (any) words.Add(word.ToString());
					word.Clear();
					any = false;
				}
				else { word.Append(c); any = true; }
			}
			if (any) words.Add(word.ToString());
			return words;
		}

		private static Result Run(List<string> words)
		{
			// The current window is read once before the command runs, so commands act on the
			// window shown by the last render.
			Window current = Host.Current;
			switch (words[0])
			{
				case "open":
					// Each word after the applet name goes through Argument, so a word in
					// Class:key form is passed as a loaded record instead of text.
					return Host.OpenApplet(words[1], words.Skip(2).Select(Argument).ToArray(), null, null);
				case "show":
					return null;
				case "set":
					// The words after the id are joined again with single spaces, so an unquoted
					// value loses repeated blanks. With no value at all, the control is set to an
					// empty string.
					return BrowserActions.Set(current, words[1], words.Count > 2 ? string.Join(" ", words.Skip(2).ToArray()) : "");
				case "select":
					return BrowserActions.Select(current, words[1], words[2]);
				case "edit":
					return BrowserActions.Edit(current, words[1], words[2]);
				case "node":
					return BrowserActions.Node(current, words[1], words[2], words[3]);
				case "add":
					return BrowserActions.Add(current, words[1], words.Skip(2));
				case "save":
					return BrowserActions.Save(current, words[1], words.Skip(2));
				case "delete":
					return BrowserActions.Delete(current, words[1], words[2]);
				case "call":
					return BrowserActions.Call(current, words[1], words.Skip(2).ToArray());
				case "click":
					return BrowserActions.Click(current, words[1]);
				case "ok":
					// Runs the applet's default OK rule through Host.Request, the same path the
					// other rule-running commands take.
					return Host.Request(current.Applet, current, current.Applet.DefaultOkRule);
				case "cancel":
					return BrowserActions.Cancel(current);
				default:
					return Result.Error("Unknown command " + words[0]);
			}
		}

		/// <summary>An argument of "open": Class:key loads that record of another module (as the module would pass it).</summary>
		private static object Argument(string text)
		{
			int colon = text.IndexOf(':');
			// colon > 0 needs a class name before the colon, so :5 stays text. When no matching
			// class or key property is found, or the load finds nothing, the raw text is passed
			// instead. A key that is not a whole number throws inside LoadRecord, and the whole
			// command fails.
			if (colon > 0)
			{
				object record = BrowserActions.LoadRecord(text.Substring(0, colon), text.Substring(colon + 1));
				if (record != null) return record;
			}
			return text;
		}

		private static string Render()
		{
			StringBuilder sb = new StringBuilder();
			foreach (string entry in Host.Log) sb.AppendLine("* " + entry);
			// The log is cleared after printing, so each entry appears once, under the command
			// that caused it.
			Host.Log.Clear();
			Window w = Host.Current;
			if (w == null)
			{
				sb.AppendLine("(no window open)");
				return sb.ToString();
			}
			sb.AppendLine("== " + (w.Modal ? "modal " : "window ") + w.Page.ViewPage + " [" + w.Applet.GetType().Name + "]"
				+ (w.Title != null ? " \"" + w.Title + "\"" : "") + (w.Width > 0 ? " " + w.Width + "x" + w.Height : ""));
			RenderChildren(sb, w, w.Page, 1);
			// Messages are cleared once shown. Validation entries are left in place; Call clears
			// them before the next rule runs.
			foreach (string m in w.Messages) sb.AppendLine("  message: " + m);
			w.Messages.Clear();
			foreach (KeyValuePair<string, string> v in w.Validation) sb.AppendLine("  validation " + v.Key + ": " + v.Value);
			return sb.ToString();
		}

		private static void RenderChildren(StringBuilder sb, Window w, System.Web.UI.Control parent, int depth)
		{
			foreach (System.Web.UI.Control c in parent.Controls)
			{
				// Grid columns and drop-down items are drawn by their owners, in the grid header
				// and the drop-down's item list, so they get no lines of their own.
				if (c is GridColumn || c is DropDownItem) continue;
				string pad = new string(' ', depth * 2);
				string head = pad + c.GetType().Name + " " + (c.ID ?? "") + (c.Visible ? "" : " (hidden)");
				if (c is System.Web.UI.UserControl)
				{
					// A user control prints no line, and its children are drawn at the same depth
					// as the user control.
					RenderChildren(sb, w, c, depth);
					continue;
				}
				if (c is DropDownBox)
				{
					DropDownBox d = (DropDownBox)c;
					sb.AppendLine(head + " = " + d.SelectedValue + "  [" + string.Join("|", d.Controls.OfType<DropDownItem>().Select(i => i.Value).ToArray()) + "]");
					continue;
				}
				if (c is SearchRange)
				{
					sb.AppendLine(head + " = " + string.Join(" .. ", ((SearchRange)c).Items.Cast<EditBox>().Select(b => b.ID + "=\"" + b.Text + "\"").ToArray()));
					continue;
				}
				// Every branch that ends in continue skips the children of that control; only the
				// generic line at the end walks down a level.
				if (c is Grid) { RenderGrid(sb, (Grid)c, head, pad); continue; }
				if (c is Tree) { sb.AppendLine(head); RenderNode(sb, ((Tree)c).Root, pad + "  "); continue; }
				if (c is ScheduleViewer) { RenderViewer(sb, (ScheduleViewer)c, head, pad); continue; }
				if (c is Button) { sb.AppendLine(head + " -> " + ((Button)c).Rule); continue; }
				IValueControl v = c as IValueControl;
				sb.AppendLine(head + (v != null ? " = \"" + v.PostedValue + "\"" : ""));
				RenderChildren(sb, w, c, depth + 1);
			}
		}

		private static void RenderGrid(StringBuilder sb, Grid g, string head, string pad)
		{
			List<GridColumn> columns = g.GetColumns();
			sb.AppendLine(head + (g.Bind != null ? " bind=" + g.Bind : "") + (g.AddRule != null ? " add->" + g.AddRule : ""));
			sb.AppendLine(pad + "    # | " + string.Join(" | ", columns.Select(col => col.ID ?? col.Bind).ToArray()));
			List<Grid.Row> rows = g.GetRows();
			for (int i = 0; i < rows.Count; i++)
			{
				// Row indexes are 0-based, but the row is printed as i + 1, matching the 1-based
				// numbers that select, edit and delete take. The marks are * for a selected row
				// and e for the row in edit mode.
				string mark = (g.Selected.Contains(i) ? "*" : " ") + (g.EditIndex == i ? "e" : " ");
				sb.AppendLine(pad + "  " + mark + (i + 1) + " | " + string.Join(" | ", rows[i].Values.Select(Format).ToArray())
					+ (g.EditIndex == i && g.EditValues.Count > 0 ? "   (edited: " + string.Join(", ", g.EditValues.Select(p => p.Key + "=" + p.Value).ToArray()) + ")" : ""));
			}
			if (rows.Count == 0) sb.AppendLine(pad + "    (no rows)");
		}

		private static string Format(object value)
		{
			if (value is DateTime)
			{
				DateTime d = (DateTime)value;
				// A value at exactly midnight prints as a date alone; any other time adds HH:mm.
				return d.TimeOfDay == TimeSpan.Zero ? d.ToString("yyyy-MM-dd") : d.ToString("yyyy-MM-dd HH:mm");
			}
			return value == null ? "" : value.ToString();
		}

		private static void RenderNode(StringBuilder sb, Tree.Node node, string pad)
		{
			// A node shows - when its children are known, either loaded or marked as none;
			// otherwise it shows +.
			sb.AppendLine(pad + (node.NoMoreChildren || node.Children.Count > 0 ? "- " : "+ ") + node.Data.NodeId + " \"" + node.Data.Text + "\"");
			foreach (Tree.Node child in node.Children) RenderNode(sb, child, pad + "  ");
		}

		private static void RenderViewer(StringBuilder sb, ScheduleViewer v, string head, string pad)
		{
			sb.AppendLine(head + " " + Format(v.BeginTime) + " .. " + Format(v.EndTime));
			foreach (ScheduleViewer.Resource r in v.Resources)
			{
				sb.AppendLine(pad + "  resource " + r.Key + " \"" + r.Caption + "\" (" + r.RowType + ")");
				foreach (ScheduleViewer.Block b in v.Blocks.Where(b => b.ResourceKey == r.Key))
				{
					// The block's end is printed as a time only, without its date.
					sb.AppendLine(pad + "    block " + b.BlockKey + " " + Format(b.Start) + " - " + b.End.ToString("HH:mm") + " \"" + b.Label + "\"");
				}
			}
			foreach (ScheduleViewer.MenuCommand m in v.Menu.OrderBy(m => m.Order)) sb.AppendLine(pad + "  menu \"" + m.Caption + "\" -> " + m.Method);
		}
	}
}
