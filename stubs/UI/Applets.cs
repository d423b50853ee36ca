// Stand-in for the host platform (not part of the scheduling module): the applet base classes the module's
// applets derive from. The runtime (Host) creates them, runs their lifecycle and calls their rules.
using System;
using System.Collections;
using System.Collections.Generic;
using Welririx.Core;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.UI.Web.Events
{
	/// <summary>Callback a parent applet gets when a child applet closes.</summary>
	public delegate Result EventDelegate(params object[] args);
}

namespace Welririx.UI.Web
{
	/// <summary>The request's context: the applet instance id, the session, the page and the posted values.</summary>
	public class Context
	{
		private Hashtable m_ControlValues = new Hashtable();

		public string InstanceId { get; internal set; }
		public Hashtable Session { get { return Host.Session; } }
		public Page Page { get; internal set; }
		/// <summary>ID of the control that fired the current rule.</summary>
		public string SourceID { get; internal set; }
		/// <summary>The values the page posted, by control ID.</summary>
		public IDictionary ControlValues { get { return m_ControlValues; } }

		/// <summary>Drops the posted values: a new, empty set; an enumerator taken before still reads the old one.</summary>
		public void ClearData()
		{
			m_ControlValues = new Hashtable();
		}
	}

	/// <summary>The business components an applet registered, by id; they live as long as the applet.</summary>
	public class ComponentList
	{
		private readonly Dictionary<string, object> m_Components = new Dictionary<string, object>();

		public object Add(string moniker, string id)
		{
			object component = Host.CreateComponent(moniker);
			m_Components[id] = component;
			return component;
		}

		public object GetByID(string id)
		{
			object component;
			return m_Components.TryGetValue(id, out component) ? component : null;
		}
	}

	/// <summary>Where the platform's client scripts are.</summary>
	public static class ScriptSourceLocator
	{
		public static string Path(string key, bool debug)
		{
			return "/scripts/" + key.ToLowerInvariant() + (debug ? ".debug" : "") + ".js";
		}
	}

	/// <summary>Base of every applet: state, components, views, windows, child applets and messages.</summary>
	public abstract class VisualApplet
	{
		private readonly Hashtable m_State = new Hashtable();
		private readonly ComponentList m_CompList = new ComponentList();
		private readonly Context m_Context = new Context();

		protected VisualApplet()
		{
			m_Context.InstanceId = GetType().Name + "_" + Guid.NewGuid().ToString("N").Substring(0, 8);
		}

		#region Runtime links

		/// <summary>The window the current request came from.</summary>
		internal Window CurrentWindow { get; set; }
		/// <summary>The applet that started this one, and the callback to run when this one closes.</summary>
		internal VisualApplet Caller { get; set; }
		internal Window CallerWindow { get; set; }
		internal EventDelegate OnReturn { get; set; }
		internal bool Started { get; set; }
		internal bool Closed { get; set; }

		internal Result DoSetDefaultValues() { return SetDefaultValues(); }
		internal Result DoRetrieveStateSettings() { return RetrieveStateSettings(); }
		internal void DoSaveStateSettings(bool final) { SaveStateSettings(final); }
		internal void DoCleanUpStateSettings() { CleanUpStateSettings(); }
		internal Result DoInitialLoad() { return InitialLoad(); }
		public Result DoAddGridRows(GridState grid) { return AddGridRows(grid); }
		public Result DoDeleteGridRows(GridState grid) { return DeleteGridRows(grid); }

		#endregion

		#region Lifecycle

		protected virtual string PageUrl { get { return ""; } }

		public virtual Result InitView()
		{
			return SetViewPage(PageUrl);
		}

		public virtual Result InitView(object arg)
		{
			return InitView();
		}

		protected virtual Result SetDefaultValues() { return Result.Success; }
		protected virtual Result InitialLoad() { return Result.Success; }
		protected virtual Result RetrieveStateSettings() { return Result.Success; }
		protected virtual void SaveStateSettings(bool final) { }

		protected virtual void CleanUpStateSettings()
		{
			m_State.Clear();
		}

		/// <summary>The close button of the applet's window.</summary>
		public virtual Result DefaultCloseRule()
		{
			return CloseView();
		}

		/// <summary>The OK button of the applet's window.</summary>
		public virtual Result DefaultOkRule()
		{
			return CloseView();
		}

		#endregion

		#region State, components, context

		public object GetStateValue(string key)
		{
			return m_State[key];
		}

		public void SaveStateValue(string key, object value)
		{
			m_State[key] = value;
		}

		public void ClearStateValue(string key)
		{
			m_State.Remove(key);
		}

		public ComponentList CompList { get { return m_CompList; } }

		public object NewComponent(string moniker)
		{
			return Host.CreateComponent(moniker);
		}

		public Context VContext { get { return m_Context; } }

		public string NameSpace { get { return GetType().Namespace; } }

		/// <summary>Folder of the applet's views: its namespace below "Welririx", e.g. "/ResourcesManager/Scheduling".</summary>
		public string PagePath
		{
			get
			{
				string ns = GetType().Namespace ?? "";
				if (ns.StartsWith("Welririx.")) ns = ns.Substring("Welririx.".Length);
				return "/" + ns.Replace('.', '/');
			}
		}

		/// <summary>The current view page.</summary>
		public Page Page { get { return CurrentWindow == null ? null : CurrentWindow.Page; } }

		#endregion

		#region Views and windows

		public Result SetViewPage(string url)
		{
			return Host.SetViewPage(this, url);
		}

		public Result SetViewPage(string url, bool keepValues)
		{
			return Host.SetViewPage(this, url);
		}

		public Result OpenWindow(string url)
		{
			return Host.OpenWindow(this, url, 0, 0, null, false);
		}

		public Result OpenWindow(string url, int width, int height)
		{
			return Host.OpenWindow(this, url, width, height, null, false);
		}

		public Result OpenModalWindow(string url, int width, int height, string title)
		{
			return Host.OpenWindow(this, url, width, height, title, true);
		}

		public Result SwapView(string containerId, string controlUrl)
		{
			return Host.SwapView(this, containerId, controlUrl);
		}

		/// <summary>Closes the applet and hands the values to its caller.</summary>
		public Result CloseView(params object[] returnValues)
		{
			return Host.CloseApplet(this, returnValues ?? new object[0]);
		}

		/// <summary>
		/// Closes the applet's top window. A method name runs that method in the parent window afterwards; other
		/// values go back to the caller when the applet has no window left.
		/// </summary>
		public Result CloseModalView(params object[] args)
		{
			return Host.CloseModalView(this, args ?? new object[0]);
		}

		public Result CallChildApplet(string moniker, EventDelegate onReturn, params object[] args)
		{
			return Host.OpenApplet(moniker, args ?? new object[0], this, onReturn);
		}

		public Result OpenApplet(string moniker, params object[] args)
		{
			return Host.OpenApplet(moniker, args ?? new object[0], null, null);
		}

		#endregion

		#region Controls

		public System.Web.UI.Control FindControl(string id)
		{
			return CurrentWindow == null ? null : CurrentWindow.Find(id);
		}

		public object GetControlValue(string controlId)
		{
			IValueControl control = FindControl(controlId) as IValueControl;
			return control == null ? null : control.PostedValue;
		}

		public object GetControlValueContaining(string idPart)
		{
			IValueControl control = (CurrentWindow == null ? null : CurrentWindow.FindContaining(idPart)) as IValueControl;
			return control == null ? null : control.PostedValue;
		}

		public void SetControlValue(string controlId, object value)
		{
			if (Page != null) Page.AddCommand(new CmdSetControlValue(controlId, value == null ? "" : value.ToString()));
		}

		public void SetControlValueContaining(string idPart, string value)
		{
			System.Web.UI.Control control = CurrentWindow == null ? null : CurrentWindow.FindContaining(idPart);
			if (control != null) SetControlValue(CurrentWindow.DecoratedName(control), value);
		}

		/// <summary>Client name of a control, with the containers it was swapped into.</summary>
		public string GetDecoratedName(string controlId)
		{
			System.Web.UI.Control control = FindControl(controlId);
			return control == null ? controlId : CurrentWindow.DecoratedName(control);
		}

		public Result SetValidationMessage(string controlId, string message)
		{
			if (CurrentWindow != null) CurrentWindow.Validation[controlId] = message;
			return new Result(1, ResultSeverity.Error, message);
		}

		/// <summary>True when the page's controls pass their own checks (required, date, time, integer).</summary>
		public bool ValidatePageControls()
		{
			return CurrentWindow == null || CurrentWindow.ValidateControls();
		}

		/// <summary>Would rebuild the current view's grids from their bound components; it has nothing to do, as bound grids read them live.</summary>
		public Result UpdateGridStates()
		{
			return Result.Success;
		}

		protected virtual Result AddGridRows(GridState grid)
		{
			return Host.AddGridRows(this, grid);
		}

		protected virtual Result DeleteGridRows(GridState grid)
		{
			return Host.DeleteGridRows(this, grid);
		}

		#endregion

		#region Messages and strings

		public Result OpenMessageBox(string text)
		{
			Host.Message(CurrentWindow, text);
			return Result.Success;
		}

		public void OpenErrorBox(Exception e)
		{
			Host.Message(CurrentWindow, "Error: " + e.Message);
		}

		public static void OpenErrorBox(Exception e, Page page)
		{
			Host.Message(Host.WindowOf(page), "Error: " + e.Message);
		}

		/// <summary>Writes the module's text for the id into text; leaves it as it is when there is none.</summary>
		public void LoadLocalString(ref string text, string id, params object[] args)
		{
			string found = LocalStrings.Get(id);
			if (found == null) return;
			text = args != null && args.Length > 0 ? string.Format(found, args) : found;
		}

		#endregion
	}

	/// <summary>An applet another applet or module starts.</summary>
	public abstract class ChildVisualApplet : VisualApplet
	{
	}
}
