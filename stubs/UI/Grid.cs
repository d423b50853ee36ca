// Stand-in for the host platform (not part of the scheduling module): the grid control and the state it posts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace Welririx.UI.Web.Controls
{
	/// <summary>A grid column; its ID names the DataTable column, its Bind the item property it shows.</summary>
	public class GridColumn : System.Web.UI.Control
	{
		private string m_Bind;
		public string Text { get; set; }
		public string Bind
		{
			get { return m_Bind ?? ID; }
			set { m_Bind = value; }
		}
		/// <summary>Rule the cell's popup button runs while the row is edited.</summary>
		public string PopupRule { get; set; }

		/// <summary>Puts a value in this column's editor of the grid's edited row; the row's save writes it.</summary>
		public void SetEditValue(string value)
		{
			Grid grid = Parent as Grid;
			if (grid != null) grid.EditValues[Bind] = value ?? "";
		}
	}

	/// <summary>
	/// A grid filled from a DataTable (AddData) or bound (Bind) to a collection the applet registered.
	/// </summary>
	public class Grid : System.Web.UI.WebControls.WebControl, IValueControl
	{
		/// <summary>A row as the server holds it.</summary>
		public class Row
		{
			public object Item;
			public object[] Values;
		}

		private DataTable m_Table;
		private readonly List<int> m_Selected = new List<int>();
		private int m_EditIndex = -1;
		private readonly Dictionary<string, string> m_EditValues = new Dictionary<string, string>();

		/// <summary>CompList id (and property path) of the bound collection.</summary>
		public string Bind { get; set; }
		/// <summary>Column or property path giving a row's key; the row number when unset.</summary>
		public string DataKey { get; set; }
		/// <summary>Applet rule the grid's Add button runs; the runtime's default add when unset.</summary>
		public string AddRule { get; set; }
		/// <summary>Applet rule the client runs when the user selects rows.</summary>
		public string SelectRule { get; set; }
		/// <summary>Data table the search popups list.</summary>
		public string SearchTable { get; set; }

		/// <summary>Resolves a Bind to the bound collection; set by the runtime.</summary>
		public Func<string, object> Resolver { get; set; }

		public List<int> Selected { get { return m_Selected; } }

		public int EditIndex
		{
			get { return m_EditIndex; }
			set
			{
				if (value != m_EditIndex) m_EditValues.Clear();
				m_EditIndex = value;
			}
		}

		/// <summary>Values put in the edited row's editors, by column Bind, not saved yet.</summary>
		public Dictionary<string, string> EditValues { get { return m_EditValues; } }

		public void AddData(DataTable table)
		{
			AddData(table, false);
		}

		public void AddData(DataTable table, bool append)
		{
			if (append && m_Table != null && table != null)
			{
				m_Table.Merge(table);
			}
			else
			{
				m_Table = table;
			}
			m_Selected.Clear();
			EditIndex = -1;
		}

		/// <summary>The declared columns, then the table's columns the markup does not declare.</summary>
		public List<GridColumn> GetColumns()
		{
			List<GridColumn> columns = new List<GridColumn>();
			foreach (System.Web.UI.Control c in Controls)
			{
				if (c is GridColumn) columns.Add((GridColumn)c);
			}
			if (m_Table != null)
			{
				foreach (DataColumn dc in m_Table.Columns)
				{
					if (!columns.Exists(delegate(GridColumn g) { return g.ID == dc.ColumnName || g.Bind == dc.ColumnName; }))
					{
						columns.Add(new GridColumn { ID = dc.ColumnName });
					}
				}
			}
			return columns;
		}

		/// <summary>The bound collection, or null for a table grid.</summary>
		public IEnumerable BoundCollection
		{
			get { return (Bind == null || Resolver == null) ? null : Resolver(Bind) as IEnumerable; }
		}

		/// <summary>The rows as they are now (a bound grid reads its collection live).</summary>
		public List<Row> GetRows()
		{
			List<GridColumn> columns = GetColumns();
			List<Row> rows = new List<Row>();
			IEnumerable bound = BoundCollection;
			if (bound != null)
			{
				foreach (object item in bound)
				{
					object[] values = new object[columns.Count];
					for (int i = 0; i < columns.Count; i++) values[i] = BindPath.GetValue(item, columns[i].Bind);
					rows.Add(new Row { Item = item, Values = values });
				}
			}
			else if (m_Table != null)
			{
				foreach (DataRow dr in m_Table.Rows)
				{
					if (dr.RowState == DataRowState.Deleted) continue;
					object[] values = new object[columns.Count];
					for (int i = 0; i < columns.Count; i++)
					{
						string name = m_Table.Columns.Contains(columns[i].ID ?? "") ? columns[i].ID : columns[i].Bind;
						values[i] = (name != null && m_Table.Columns.Contains(name) && dr[name] != DBNull.Value) ? dr[name] : null;
					}
					rows.Add(new Row { Item = dr, Values = values });
				}
			}
			return rows;
		}

		private object KeyOf(List<Row> rows, int index)
		{
			Row row = rows[index];
			if (!string.IsNullOrEmpty(DataKey))
			{
				DataRow dr = row.Item as DataRow;
				if (dr != null) return dr.Table.Columns.Contains(DataKey) ? dr[DataKey] : null;
				return BindPath.GetValue(row.Item, DataKey);
			}
			return index + 1;
		}

		/// <summary>The grid's posted state, with the selected rows' cells typed as on the server.</summary>
		public GridState BuildState()
		{
			List<GridColumn> columns = GetColumns();
			List<Row> rows = GetRows();
			GridState state = new GridState { Bind = Bind };
			foreach (int index in m_Selected)
			{
				if (index < 0 || index >= rows.Count) continue;
				GridState.GridRow row = new GridState.GridRow { Item = rows[index].Item, Key = KeyOf(rows, index) };
				for (int i = 0; i < columns.Count; i++) row.Cells.Add(new GridState.GridCell { Column = columns[i], Value = rows[index].Values[i] });
				state.SelectedRows.Add(row);
				if (state.SelectedKey == null) state.SelectedKey = row.Key;
			}
			if (m_EditIndex >= 0 && m_EditIndex < rows.Count) state.EditorKey = KeyOf(rows, m_EditIndex);
			return state;
		}

		public object PostedValue { get { return BuildState(); } }

		/// <summary>An empty value clears the grid's rows and selection.</summary>
		public void SetClientValue(string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				if (m_Table != null) m_Table = m_Table.Clone();
				m_Selected.Clear();
			}
		}
	}

	/// <summary>What a grid posts: its selection, the row being edited and the rows the user added.</summary>
	public class GridState
	{
		/// <summary>A cell: its column and its value as the server holds it.</summary>
		public class GridCell
		{
			public GridColumn Column { get; set; }
			public object Value { get; set; }
		}

		public class GridCellCollection : List<GridCell> { }

		/// <summary>A row and its cells.</summary>
		public class GridRow
		{
			private readonly GridCellCollection m_Cells = new GridCellCollection();
			public GridCellCollection Cells { get { return m_Cells; } }
			public object Key { get; set; }
			/// <summary>The server-side item (bound object or DataRow) the row shows.</summary>
			public object Item { get; set; }
		}

		public class GridRowCollection : List<GridRow> { }

		private readonly GridRowCollection m_SelectedRows = new GridRowCollection();
		private readonly GridRowCollection m_NewRows = new GridRowCollection();

		public string Bind { get; set; }
		public object SelectedKey { get; set; }
		public object EditorKey { get; set; }
		public GridRowCollection SelectedRows { get { return m_SelectedRows; } }
		/// <summary>Rows the user added, cells keyed by their column's Bind.</summary>
		public GridRowCollection NewRows { get { return m_NewRows; } }
	}
}
