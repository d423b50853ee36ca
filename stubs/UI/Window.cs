// Stand-in for the host platform (not part of the scheduling module): a browser window showing an applet's page.
using System;
using System.Collections.Generic;
using System.Globalization;
using Welririx.UI.Web.Controls;

namespace Welririx.UI.Web
{
	/// <summary>A window (or modal) of an applet with the page it shows, its messages and validation texts.</summary>
	public class Window
	{
		private readonly List<string> m_Messages = new List<string>();
		private readonly Dictionary<string, string> m_Validation = new Dictionary<string, string>();

		public VisualApplet Applet { get; internal set; }
		public string Url { get; internal set; }
		public Page Page { get; internal set; }
		public bool Modal { get; internal set; }
		public string Title { get; internal set; }
		public int Width { get; internal set; }
		public int Height { get; internal set; }
		public List<string> Messages { get { return m_Messages; } }
		public Dictionary<string, string> Validation { get { return m_Validation; } }

		/// <summary>Every control of the page, swapped user controls included, in document order.</summary>
		public List<System.Web.UI.Control> AllControls()
		{
			List<System.Web.UI.Control> all = new List<System.Web.UI.Control>();
			if (Page != null) Collect(Page, all);
			return all;
		}

		private static void Collect(System.Web.UI.Control parent, List<System.Web.UI.Control> all)
		{
			foreach (System.Web.UI.Control c in parent.Controls)
			{
				all.Add(c);
				Collect(c, all);
			}
		}

		/// <summary>The control with that ID or client name.</summary>
		public System.Web.UI.Control Find(string id)
		{
			if (string.IsNullOrEmpty(id)) return null;
			List<System.Web.UI.Control> all = AllControls();
			System.Web.UI.Control found = all.Find(delegate(System.Web.UI.Control c) { return c.ID == id; });
			return found ?? all.Find(delegate(System.Web.UI.Control c) { return c.ID != null && DecoratedName(c) == id; });
		}

		/// <summary>The first value control whose client name contains idPart (an exact ID first).</summary>
		public System.Web.UI.Control FindContaining(string idPart)
		{
			if (string.IsNullOrEmpty(idPart)) return null;
			List<System.Web.UI.Control> all = AllControls().FindAll(delegate(System.Web.UI.Control c) { return c is IValueControl && c.ID != null; });
			System.Web.UI.Control found = all.Find(delegate(System.Web.UI.Control c) { return c.ID == idPart; });
			return found ?? all.Find(delegate(System.Web.UI.Control c) { return DecoratedName(c).Contains(idPart); });
		}

		/// <summary>The control's client name: the containers it was swapped into, then its ID.</summary>
		public string DecoratedName(System.Web.UI.Control control)
		{
			string name = control.ID;
			for (System.Web.UI.Control p = control.Parent; p != null; p = p.Parent)
			{
				if (p is UserControlContainer) name = p.ID + "_" + name;
			}
			return name;
		}

		/// <summary>Runs the controls' own checks and notes a message at each one that fails.</summary>
		public bool ValidateControls()
		{
			bool ok = true;
			foreach (System.Web.UI.Control c in AllControls())
			{
				EditBox box = c as EditBox;
				if (box == null || !box.Visible) continue;
				string text = (box.Text ?? "").Trim();
				string problem = null;
				if (text.Length == 0)
				{
					if (box.Required) problem = "A value is required.";
				}
				else if ("Date".Equals(box.Format, StringComparison.OrdinalIgnoreCase))
				{
					DateTime d;
					if (!DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) problem = "Not a date.";
				}
				else if ("Time".Equals(box.Format, StringComparison.OrdinalIgnoreCase))
				{
					DateTime d;
					if (!DateTime.TryParseExact(text, new[] { "H:mm", "HH:mm", "H:m" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) problem = "Not a time (HH:mm).";
				}
				else if ("Integer".Equals(box.Format, StringComparison.OrdinalIgnoreCase))
				{
					int i;
					if (!int.TryParse(text, out i)) problem = "Not a whole number.";
				}
				if (problem != null)
				{
					m_Validation[box.ID] = problem;
					ok = false;
				}
			}
			return ok;
		}
	}
}
