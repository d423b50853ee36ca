// Stand-in for the host platform (not part of the scheduling module): the web controls the views declare.
// Each control keeps the value the client would post; the runtime reads and sets it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Welririx.Core;

namespace Welririx.UI.Web.Controls
{
	/// <summary>A control that holds a value the client posts back.</summary>
	public interface IValueControl
	{
		object PostedValue { get; }
		void SetClientValue(string value);
	}

	/// <summary>Single-line edit box, optionally with a lookup (Moniker/Bind).</summary>
	public class EditBox : System.Web.UI.WebControls.TextBox, IValueControl
	{
		public string Moniker { get; set; }
		public string Bind { get; set; }
		public string SearchTable { get; set; }
		public string SearchProdFam { get; set; }
		public string PopupRule { get; set; }
		public bool Required { get; set; }
		/// <summary>Date, Time or Integer: what the control's own validation accepts.</summary>
		public string Format { get; set; }

		/// <summary>Sets the text; a date renders so that DateTime.Parse reads it back.</summary>
		public object Value
		{
			get { return Text; }
			set
			{
				if (value is DateTime)
				{
					DateTime d = (DateTime)value;
					Text = d.TimeOfDay == TimeSpan.Zero ? d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : d.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
				}
				else
				{
					Text = value == null ? "" : value.ToString();
				}
			}
		}

		public object PostedValue { get { return Text ?? ""; } }
		public void SetClientValue(string value) { Text = value ?? ""; }
	}

	/// <summary>Drop-down list; its items are DropDownItem children.</summary>
	public class DropDownBox : System.Web.UI.WebControls.WebControl, IValueControl
	{
		private string m_SelectedValue;

		public string Bind { get; set; }
		/// <summary>Applet rule the client runs when the user picks another item.</summary>
		public string ChangeRule { get; set; }

		public string SelectedValue
		{
			get
			{
				if (m_SelectedValue != null) return m_SelectedValue;
				foreach (System.Web.UI.Control c in Controls)
				{
					DropDownItem item = c as DropDownItem;
					if (item != null) return item.Value;
				}
				return "";
			}
			set { m_SelectedValue = value; }
		}

		public object PostedValue { get { return SelectedValue; } }
		public void SetClientValue(string value) { m_SelectedValue = value; }
	}

	/// <summary>One entry of a DropDownBox.</summary>
	public class DropDownItem : System.Web.UI.Control
	{
		private string m_Value;
		public string Text { get; set; }
		public string Value
		{
			get { return m_Value ?? Text ?? ""; }
			set { m_Value = value; }
		}
	}

	/// <summary>Check box; posts a bool.</summary>
	public class CheckBox : System.Web.UI.WebControls.WebControl, IValueControl
	{
		public bool Checked { get; set; }
		public string Text { get; set; }
		public string Bind { get; set; }
		public object PostedValue { get { return Checked; } }
		public void SetClientValue(string value)
		{
			Checked = value != null && (value.Equals("true", StringComparison.OrdinalIgnoreCase) || value == "1" || value.Equals("on", StringComparison.OrdinalIgnoreCase));
		}
	}

	/// <summary>Rich-text comment box; posts its text.</summary>
	public class HTMLComments : System.Web.UI.WebControls.WebControl, IValueControl
	{
		private string m_Text = "";
		public string Text { get { return m_Text; } set { m_Text = value ?? ""; } }
		public string Bind { get; set; }
		public object PostedValue { get { return m_Text; } }
		public void SetClientValue(string value) { Text = value; }
	}

	/// <summary>A from/to range: two EditBox children, reached by index.</summary>
	public class SearchRange : System.Web.UI.WebControls.WebControl, IValueControl
	{
		/// <summary>The range's edit boxes.</summary>
		public IList Items
		{
			get
			{
				ArrayList items = new ArrayList();
				foreach (System.Web.UI.Control c in Controls)
				{
					if (c is EditBox) items.Add(c);
				}
				return items;
			}
		}

		public EditBox this[int index] { get { return (EditBox)Items[index]; } }

		public object PostedValue { get { return this; } }

		public void SetClientValue(string value)
		{
			foreach (EditBox box in Items) box.Text = value ?? "";
		}
	}

	/// <summary>Static text.</summary>
	public class Label : System.Web.UI.WebControls.WebControl, IValueControl
	{
		public string Text { get; set; }
		public object PostedValue { get { return Text ?? ""; } }
		public void SetClientValue(string value) { Text = value; }
	}

	/// <summary>A button that runs an applet rule (method) when clicked.</summary>
	public class Button : System.Web.UI.WebControls.WebControl
	{
		public string Text { get; set; }
		public string Rule { get; set; }
	}

	/// <summary>Placeholder that SwapView loads a user control into.</summary>
	public class UserControlContainer : System.Web.UI.WebControls.WebControl { }

	/// <summary>Layout-only containers.</summary>
	public class GroupArea : System.Web.UI.WebControls.WebControl { public string Text { get; set; } }
	public class GroupBox : System.Web.UI.WebControls.WebControl { public string Text { get; set; } }
	public class NavigationBar : System.Web.UI.WebControls.WebControl { public string Text { get; set; } }
	public class SearchGridLayout : System.Web.UI.WebControls.WebControl { }
	public class Splitter : System.Web.UI.WebControls.WebControl { }
	public class ScheduleViewerLegend : System.Web.UI.WebControls.WebControl { }

	/// <summary>A script or style include of a page.</summary>
	public class ScriptFileReference
	{
		public ScriptFileReference(string url, string placement)
		{
			Url = url;
			Placement = placement;
		}

		public string Url { get; private set; }
		public string Placement { get; private set; }
	}

	/// <summary>The includes of a page.</summary>
	public class ScriptIncludeManager
	{
		private readonly List<ScriptFileReference> m_Includes = new List<ScriptFileReference>();
		public List<ScriptFileReference> Includes { get { return m_Includes; } }
	}

	/// <summary>Base of every view page of an applet.</summary>
	public class Page : System.Web.UI.Page
	{
		private readonly ScriptIncludeManager m_ScriptMgr = new ScriptIncludeManager();
		private readonly List<PageCommand> m_Commands = new List<PageCommand>();

		/// <summary>File name of the page, e.g. "ScheduleWorkOrderInfoPage.aspx".</summary>
		public string ViewPage { get; set; }

		public ScriptIncludeManager ScriptMgr { get { return m_ScriptMgr; } }

		public bool IsDebug()
		{
			return false;
		}

		/// <summary>Queues a command for the client; the runtime runs the queue when the request ends.</summary>
		public Result AddCommand(PageCommand command)
		{
			m_Commands.Add(command);
			return Result.Success;
		}

		/// <summary>Takes the queued commands.</summary>
		public List<PageCommand> TakeCommands()
		{
			List<PageCommand> commands = new List<PageCommand>(m_Commands);
			m_Commands.Clear();
			return commands;
		}
	}

	/// <summary>A command the client runs after a request.</summary>
	public abstract class PageCommand
	{
		/// <summary>Runs the command on the client's controls (found by the given lookup).</summary>
		public abstract void Apply(Func<string, System.Web.UI.Control> find);
	}

	/// <summary>Sets a control's value on the client.</summary>
	public class CmdSetControlValue : PageCommand
	{
		private readonly string m_ControlId;
		private readonly string m_Value;

		public CmdSetControlValue(string controlId, string value)
		{
			m_ControlId = controlId;
			m_Value = value;
		}

		public override void Apply(Func<string, System.Web.UI.Control> find)
		{
			System.Web.UI.Control target = find(m_ControlId);
			GridColumn column = target as GridColumn;
			if (column != null) column.SetEditValue(m_Value);
			IValueControl control = target as IValueControl;
			if (control != null) control.SetClientValue(m_Value);
		}
	}

	/// <summary>Sets an attribute of a control on the client (Visible, bind, searchTable, searchProdFam, ...).</summary>
	public class CmdSetControlAttribute : PageCommand
	{
		private readonly string m_ControlId;
		private readonly string m_Attribute;
		private readonly object m_Value;

		public CmdSetControlAttribute(string controlId, string attribute, object value)
		{
			m_ControlId = controlId;
			m_Attribute = attribute;
			m_Value = value;
		}

		public override void Apply(Func<string, System.Web.UI.Control> find)
		{
			System.Web.UI.Control control = find(m_ControlId);
			if (control == null) return;
			if (m_Attribute.Equals("Visible", StringComparison.OrdinalIgnoreCase))
			{
				control.Visible = Convert.ToBoolean(m_Value, CultureInfo.InvariantCulture);
				return;
			}
			System.Reflection.PropertyInfo property = control.GetType().GetProperty(m_Attribute,
				System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase);
			if (property != null && property.CanWrite && property.PropertyType == typeof(string))
			{
				property.SetValue(control, m_Value == null ? null : m_Value.ToString(), null);
			}
		}
	}
}
