// Stand-in for the host platform (not part of the scheduling module): the applet runtime. It creates applets,
// runs their lifecycle and requests, keeps their windows and carries out the commands they send back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.UI.Web
{
	/// <summary>The platform's applet runtime, one per process.</summary>
	public static class Host
	{
		private static readonly List<Window> s_Windows = new List<Window>();
		private static readonly List<Window> s_PendingLoads = new List<Window>();
		private static readonly List<Action> s_PendingActions = new List<Action>();
		private static readonly List<string> s_Log = new List<string>();
		private static Hashtable s_Session = new Hashtable();
		private static int s_Depth;

		/// <summary>The user's session, shared by every applet.</summary>
		public static Hashtable Session { get { return s_Session; } }

		/// <summary>The open windows, the current one last.</summary>
		public static IList<Window> Windows { get { return s_Windows.AsReadOnly(); } }

		public static Window Current { get { return s_Windows.Count == 0 ? null : s_Windows[s_Windows.Count - 1]; } }

		/// <summary>What happened outside any window (applets closing and what they handed back).</summary>
		public static List<string> Log { get { return s_Log; } }

		/// <summary>Values the last closed applet handed back.</summary>
		public static object[] LastReturn { get; private set; }

		/// <summary>Closes everything and starts a new session.</summary>
		public static void Reset()
		{
			s_Windows.Clear();
			s_PendingLoads.Clear();
			s_PendingActions.Clear();
			s_Log.Clear();
			s_Session = new Hashtable();
			s_Depth = 0;
			LastReturn = null;
		}

		#region Types and components

		private static bool s_ModulesLoaded;

		/// <summary>Loads the program's module assemblies (Welririx.*.dll beside it), as the platform loads its plug-ins.</summary>
		private static void LoadModules()
		{
			if (s_ModulesLoaded) return;
			s_ModulesLoaded = true;
			foreach (string file in System.IO.Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "Welririx.*.dll"))
			{
				try { Assembly.LoadFrom(file); }
				catch (BadImageFormatException) { }
			}
		}

		public static Type FindType(string name)
		{
			LoadModules();
			foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = asm.GetType(name, false);
				if (t != null) return t;
			}
			return null;
		}

		/// <summary>A new instance of the class with that full name; null when there is none.</summary>
		public static object CreateComponent(string moniker)
		{
			Type t = FindType(moniker);
			if (t == null || t.IsAbstract) return null;
			try { return Activator.CreateInstance(t); }
			catch (Exception) { return null; }
		}

		private static Type FindAppletType(string name)
		{
			Type t = FindType(name);
			if (t != null) return t;
			LoadModules();
			foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = asm.GetTypes(); }
				catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
				t = types.FirstOrDefault(x => x.Name == name && typeof(VisualApplet).IsAssignableFrom(x) && !x.IsAbstract);
				if (t != null) return t;
			}
			return null;
		}

		#endregion

		#region Applets and requests

		/// <summary>Starts an applet: SetDefaultValues, InitView with the arguments, SaveStateSettings, then its views load.</summary>
		public static Result OpenApplet(string moniker, object[] args, VisualApplet caller, EventDelegate onReturn)
		{
			Type t = FindAppletType(moniker);
			if (t == null) return Result.Error("No applet " + moniker);
			VisualApplet applet = (VisualApplet)Activator.CreateInstance(t);
			applet.Caller = caller;
			applet.CallerWindow = caller == null ? null : caller.CurrentWindow;
			applet.OnReturn = onReturn;
			Result result;
			s_Depth++;
			try
			{
				result = applet.DoSetDefaultValues();
				result += Invoke(applet, "InitView", args);
				if (!applet.Closed) applet.DoSaveStateSettings(false);
				applet.Started = true;
				FlushCommands();
			}
			finally
			{
				s_Depth--;
			}
			RunPending();
			return result;
		}

		/// <summary>
		/// Runs one request of an applet from a window: RetrieveStateSettings, the action, SaveStateSettings.
		/// sourceId is the client name of the control that fired the rule (VContext.SourceID).
		/// </summary>
		public static Result Request(VisualApplet applet, Window window, Func<Result> action, string sourceId = null)
		{
			if (applet == null || applet.Closed) return Result.Error("The applet is closed.");
			Window previous = applet.CurrentWindow;
			applet.CurrentWindow = window;
			applet.VContext.Page = window == null ? null : window.Page;
			applet.VContext.ClearData();
			applet.VContext.SourceID = sourceId;
			if (window != null)
			{
				foreach (System.Web.UI.Control c in window.AllControls())
				{
					if (c.ID != null && (c is EditBox || c is DropDownBox || c is CheckBox || c is HTMLComments)) applet.VContext.ControlValues[c.ID] = ((IValueControl)c).PostedValue;
				}
			}
			Result result;
			s_Depth++;
			try
			{
				result = applet.DoRetrieveStateSettings();
				result += action();
				if (!applet.Closed) applet.DoSaveStateSettings(false);
				FlushCommands();
			}
			catch (TargetInvocationException e)
			{
				Message(window, "Error: " + e.InnerException);
				result = Result.Error(e.InnerException.Message);
			}
			finally
			{
				s_Depth--;
				if (previous != null && s_Windows.Contains(previous)) applet.CurrentWindow = previous;
			}
			RunPending();
			return result;
		}

		/// <summary>Runs a public method of the applet by name, the overload chosen by argument count.</summary>
		public static Result Invoke(VisualApplet applet, string method, object[] args)
		{
			args = args ?? new object[0];
			MethodInfo[] candidates = applet.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).Where(m => m.Name == method).ToArray();
			foreach (MethodInfo m in candidates.OrderBy(m => IsParams(m) ? 1 : 0))
			{
				ParameterInfo[] ps = m.GetParameters();
				object[] call;
				if (ps.Length == args.Length && !(IsParams(m) && !(args.Length == 1 && args[0] is object[])))
				{
					call = new object[ps.Length];
					for (int i = 0; i < ps.Length; i++) call[i] = BindPath.ConvertTo(args[i], ps[i].ParameterType);
				}
				else if (IsParams(m) && args.Length >= ps.Length - 1)
				{
					call = new object[ps.Length];
					for (int i = 0; i < ps.Length - 1; i++) call[i] = BindPath.ConvertTo(args[i], ps[i].ParameterType);
					call[ps.Length - 1] = args.Skip(ps.Length - 1).ToArray();
				}
				else
				{
					continue;
				}
				object r = m.Invoke(applet, call);
				return r as Result ?? Result.Success;
			}
			return Result.Error("No method " + method + " with " + args.Length + " argument(s) on " + applet.GetType().Name);
		}

		private static bool IsParams(MethodInfo m)
		{
			ParameterInfo[] ps = m.GetParameters();
			return ps.Length > 0 && ps[ps.Length - 1].IsDefined(typeof(ParamArrayAttribute), false);
		}

		/// <summary>Runs the views' InitialLoad and the deferred rules once no request is running.</summary>
		private static void RunPending()
		{
			if (s_Depth > 0) return;
			while (s_PendingLoads.Count > 0 || s_PendingActions.Count > 0)
			{
				if (s_PendingLoads.Count > 0)
				{
					Window w = s_PendingLoads[0];
					s_PendingLoads.RemoveAt(0);
					if (s_Windows.Contains(w)) Request(w.Applet, w, w.Applet.DoInitialLoad);
				}
				else
				{
					Action a = s_PendingActions[0];
					s_PendingActions.RemoveAt(0);
					a();
				}
			}
		}

		/// <summary>Carries out the commands the pages queued.</summary>
		private static void FlushCommands()
		{
			foreach (Window w in s_Windows.ToArray())
			{
				if (w.Page == null) continue;
				foreach (PageCommand cmd in w.Page.TakeCommands()) cmd.Apply(w.Find);
			}
		}

		public static void Message(Window window, string text)
		{
			if (window != null && s_Windows.Contains(window)) window.Messages.Add(text);
			else s_Log.Add(text);
		}

		public static Window WindowOf(Page page)
		{
			return s_Windows.FirstOrDefault(w => w.Page == page);
		}

		#endregion

		#region Windows and views

		public static Result SetViewPage(VisualApplet applet, string url)
		{
			Window w = applet.CurrentWindow;
			if (w == null || !s_Windows.Contains(w)) return OpenWindow(applet, url, 0, 0, null, false);
			Page page;
			Result r = ViewLoader.LoadPage(url, out page);
			if (!r.IsSuccess) return r;
			w.Url = url;
			w.Page = page;
			w.Validation.Clear();
			Prepare(applet, page);
			applet.VContext.Page = page;
			s_PendingLoads.Add(w);
			return Result.Success;
		}

		public static Result OpenWindow(VisualApplet applet, string url, int width, int height, string title, bool modal)
		{
			Page page;
			Result r = ViewLoader.LoadPage(url, out page);
			if (!r.IsSuccess) return r;
			Window w = new Window { Applet = applet, Url = url, Page = page, Modal = modal, Title = title, Width = width, Height = height };
			Prepare(applet, page);
			s_Windows.Add(w);
			applet.CurrentWindow = w;
			applet.VContext.Page = page;
			s_PendingLoads.Add(w);
			return Result.Success;
		}

		/// <summary>Opens a window whose page holds just the given user control (search popups).</summary>
		public static Result OpenControlWindow(VisualApplet applet, string controlUrl, bool modal)
		{
			System.Web.UI.Control uc;
			Result r = ViewLoader.LoadControl(controlUrl, out uc);
			if (!r.IsSuccess) return r;
			Page page = new Page { ViewPage = System.IO.Path.GetFileName(controlUrl) };
			page.Controls.Add(uc);
			return ShowPage(applet, page, controlUrl, null, modal);
		}

		/// <summary>Opens a window on a page built in code (the other modules' viewers and popups).</summary>
		public static Result ShowPage(VisualApplet applet, Page page, string url, string title, bool modal)
		{
			Window w = new Window { Applet = applet, Url = url, Page = page, Modal = modal, Title = title };
			Prepare(applet, page);
			s_Windows.Add(w);
			applet.CurrentWindow = w;
			applet.VContext.Page = page;
			return Result.Success;
		}

		public static Result SwapView(VisualApplet applet, string containerId, string controlUrl)
		{
			Window w = applet.CurrentWindow;
			UserControlContainer container = w == null ? null : w.Find(containerId) as UserControlContainer;
			if (container == null) return Result.Error("No container " + containerId);
			System.Web.UI.Control uc;
			Result r = ViewLoader.LoadControl(controlUrl, out uc);
			if (!r.IsSuccess) return r;
			container.Controls.Clear();
			container.Controls.Add(uc);
			Prepare(applet, uc);
			return Result.Success;
		}

		/// <summary>Joins the page's bound grids to the applet's components; a box bound to a component's field shows its value.</summary>
		private static void Prepare(VisualApplet applet, System.Web.UI.Control root)
		{
			foreach (System.Web.UI.Control c in Descendants(root))
			{
				Grid g = c as Grid;
				if (g != null) g.Resolver = bind => ResolveBind(applet, bind);
				EditBox box = c as EditBox;
				if (box != null && box.Bind != null && box.Bind.IndexOf('.') > 0)
				{
					object value = ResolveBind(applet, box.Bind);
					if (value != null) box.Value = value;
				}
			}
		}

		private static IEnumerable<System.Web.UI.Control> Descendants(System.Web.UI.Control root)
		{
			foreach (System.Web.UI.Control c in root.Controls)
			{
				yield return c;
				foreach (System.Web.UI.Control d in Descendants(c)) yield return d;
			}
		}

		/// <summary>A Bind such as "PoolEmployeeTypes" or "PoolEmployeeType.PoolEmployees": a component id, then a property path.</summary>
		public static object ResolveBind(VisualApplet applet, string bind)
		{
			if (string.IsNullOrEmpty(bind)) return null;
			int dot = bind.IndexOf('.');
			object component = applet.CompList.GetByID(dot < 0 ? bind : bind.Substring(0, dot));
			return dot < 0 ? component : BindPath.GetValue(component, bind.Substring(dot + 1));
		}

		/// <summary>Closes the applet's windows and hands the values to the applet that called it.</summary>
		public static Result CloseApplet(VisualApplet applet, object[] values)
		{
			if (applet.Closed) return Result.Success;
			applet.DoSaveStateSettings(true);
			applet.Closed = true;
			s_Windows.RemoveAll(w => w.Applet == applet);
			applet.DoCleanUpStateSettings();
			LastReturn = values;
			s_Log.Add(applet.GetType().Name + " closed" + (values.Length > 0 ? ", returned: " + string.Join(", ", values.Select(Describe).ToArray()) : ""));
			if (applet.OnReturn != null && applet.Caller != null && !applet.Caller.Closed)
			{
				VisualApplet caller = applet.Caller;
				Window callerWindow = s_Windows.Contains(applet.CallerWindow) ? applet.CallerWindow : s_Windows.LastOrDefault(w => w.Applet == caller);
				EventDelegate callback = applet.OnReturn;
				s_PendingActions.Add(() => Request(caller, callerWindow, () => callback(values)));
			}
			RunPending();
			return Result.Success;
		}

		/// <summary>Closes the applet's top window; a method name runs in the window below afterwards.</summary>
		public static Result CloseModalView(VisualApplet applet, object[] args)
		{
			Window top = s_Windows.LastOrDefault(w => w.Applet == applet);
			if (top != null) s_Windows.Remove(top);
			Window below = s_Windows.LastOrDefault(w => w.Applet == applet);
			if (below == null) return CloseApplet(applet, args);
			applet.CurrentWindow = below;
			applet.VContext.Page = below.Page;
			string method = args.Length == 1 ? args[0] as string : null;
			if (method != null) s_PendingActions.Add(() => Request(applet, below, () => Invoke(applet, method, new object[0])));
			return Result.Success;
		}

		public static string Describe(object value)
		{
			if (value is DateTime) return ((DateTime)value).ToString("yyyy-MM-dd HH:mm");
			GridState gs = value as GridState;
			if (gs != null) return "GridState(" + gs.SelectedRows.Count + " row(s), key " + gs.SelectedKey + ")";
			return value == null ? "null" : value.ToString();
		}

		#endregion

		#region The client's events

		/// <summary>The user types into a control; a drop-down whose item changes runs its change rule.</summary>
		public static Result SetValue(Window w, System.Web.UI.Control control, string value)
		{
			DropDownBox d = control as DropDownBox;
			bool changed = d != null && d.SelectedValue != value;
			((IValueControl)control).SetClientValue(value);
			return changed && d.ChangeRule != null ? Fire(w, control, d.ChangeRule) : Result.Success;
		}

		/// <summary>The user selects grid rows (numbered from 0); a grid with a selection rule runs it.</summary>
		public static Result SelectRows(Window w, Grid grid, IEnumerable<int> rows)
		{
			grid.Selected.Clear();
			grid.Selected.AddRange(rows);
			return grid.SelectRule != null ? Fire(w, grid, grid.SelectRule) : Result.Success;
		}

		/// <summary>A click on a button or a grid cell's popup button runs its rule.</summary>
		public static Result Click(Window w, System.Web.UI.Control control)
		{
			string rule = control is Button ? ((Button)control).Rule : control is GridColumn ? ((GridColumn)control).PopupRule : null;
			return rule == null ? Result.Error(control.ID + " runs no rule.") : Fire(w, control, rule);
		}

		/// <summary>Runs a control's rule with the control as its source; the client hands no arguments, so a rule that takes some gets their defaults.</summary>
		private static Result Fire(Window w, System.Web.UI.Control source, string rule)
		{
			MethodInfo m = w.Applet.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).Where(x => x.Name == rule).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			object[] args = new object[m == null || IsParams(m) ? 0 : m.GetParameters().Length];
			w.Validation.Clear();
			return Request(w.Applet, w, () => Invoke(w.Applet, rule, args), w.DecoratedName(source));
		}

		#endregion

		#region Grid binding

		public static Result AddGridRows(VisualApplet applet, GridState grid)
		{
			IBindableCollection collection = ResolveBind(applet, grid.Bind) as IBindableCollection;
			if (collection == null) return Result.Error("Grid " + grid.Bind + " is not bound to a collection.");
			Result result = Result.Success;
			foreach (GridState.GridRow row in grid.NewRows)
			{
				object item = collection.NewItem();
				foreach (GridState.GridCell cell in row.Cells)
				{
					if (!BindPath.SetValue(item, cell.Column.Bind, cell.Value)) return Result.Error("No field " + cell.Column.Bind);
				}
				result += collection.Insert(item);
			}
			return result;
		}

		public static Result DeleteGridRows(VisualApplet applet, GridState grid)
		{
			IBindableCollection collection = ResolveBind(applet, grid.Bind) as IBindableCollection;
			if (collection == null) return Result.Error("Grid " + grid.Bind + " is not bound to a collection.");
			Result result = Result.Success;
			foreach (GridState.GridRow row in grid.SelectedRows) result += collection.Delete(row.Item);
			return result;
		}

		/// <summary>Writes an edited row's values (those put in its editors, then the given ones) to its item and saves it.</summary>
		public static Result SaveGridRow(VisualApplet applet, Grid grid, int index, IDictionary<string, string> values)
		{
			IBindableCollection collection = ResolveBind(applet, grid.Bind) as IBindableCollection;
			List<Grid.Row> rows = grid.GetRows();
			if (collection == null || index < 0 || index >= rows.Count) return Result.Error("No such row.");
			Dictionary<string, string> edited = new Dictionary<string, string>(grid.EditValues);
			foreach (KeyValuePair<string, string> pair in values) edited[pair.Key] = pair.Value;
			foreach (KeyValuePair<string, string> pair in edited)
			{
				if (!BindPath.SetValue(rows[index].Item, pair.Key, pair.Value)) return Result.Error("No field " + pair.Key);
			}
			grid.EditIndex = -1;
			return collection.Update(rows[index].Item);
		}

		#endregion
	}
}
