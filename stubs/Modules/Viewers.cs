// Stand-in for the other product modules (not part of the scheduling module): the applets the scheduling
// applets open on a booked block's source record, and the resources module's job-class popup.
using System;
using System.Data;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.UI.Web.VisualApplets
{
	/// <summary>Shows one record of another module, its fields as labels, and closes.</summary>
	public abstract class RecordViewerApplet : ChildVisualApplet
	{
		/// <summary>The data table of the record; its primary key is the key handed in.</summary>
		protected abstract string TableName { get; }

		public override Result InitView(object key)
		{
			DataTable table = DataStore.Table(TableName);
			DataRow row = null;
			if (table != null && table.PrimaryKey.Length == 1 && key != null)
			{
				try { row = table.Rows.Find(Convert.ChangeType(key.ToString().Trim(), table.PrimaryKey[0].DataType)); }
				catch (FormatException) { }
			}
			if (row == null)
			{
				Host.Log.Add("No " + TableName + " " + key);
				return CloseView();
			}
			Page page = new Page { ViewPage = GetType().Name };
			foreach (DataColumn column in table.Columns)
			{
				page.Controls.Add(new Label { ID = "lb" + column.ColumnName, Text = row[column] == DBNull.Value ? "" : row[column].ToString() });
			}
			return Host.ShowPage(this, page, GetType().Name, TableName + " " + key, true);
		}
	}
}

namespace Welririx.WorkManagement
{
	/// <summary>The work order viewer; argument: the work order number.</summary>
	public class WorkOrderViewerApplet : Welririx.UI.Web.VisualApplets.RecordViewerApplet
	{
		protected override string TableName { get { return "WorkOrder"; } }
	}

	/// <summary>The group project viewer; argument: the group project key.</summary>
	public class GroupProjectViewerApplet : Welririx.UI.Web.VisualApplets.RecordViewerApplet
	{
		protected override string TableName { get { return "GroupProject"; } }
	}
}

namespace Welririx.CRM
{
	/// <summary>The service request viewer; argument: the request number.</summary>
	public class SRInfoViewerChildApplet : Welririx.UI.Web.VisualApplets.RecordViewerApplet
	{
		protected override string TableName { get { return "ServiceRequest"; } }
	}
}

namespace Welririx.AssetManagement
{
	/// <summary>The asset inspection viewer; argument: the inspection number.</summary>
	public class AssetInspectionViewerApplet : Welririx.UI.Web.VisualApplets.RecordViewerApplet
	{
		protected override string TableName { get { return "Inspection"; } }
	}
}

namespace Welririx.Resources
{
	/// <summary>Lists an employee's job classes; OK hands back the chosen class's code as SelectedKey.</summary>
	public class JobClassForEmployeePopupApplet : ChildVisualApplet
	{
		public override Result InitView(object employeeId)
		{
			DataTable classes = new DataTable("JobClasses");
			classes.Columns.Add("Code", typeof(string));
			classes.Columns.Add("Description", typeof(string));
			DataTable codes = DataStore.Table("JobClass");
			foreach (DataRow link in DataStore.Table("JobClassification").Select("EmployeeID = '" + (employeeId ?? "").ToString().Replace("'", "''") + "'"))
			{
				DataRow jobClass = codes.Rows.Find(link["JobClassCode"]);
				classes.Rows.Add(link["JobClassCode"], jobClass == null ? "" : jobClass["Description"]);
			}
			Grid grid = new Grid { ID = "gJobClasses", DataKey = "Code" };
			grid.Controls.Add(new GridColumn { ID = "Code", Text = "Job Class" });
			grid.Controls.Add(new GridColumn { ID = "Description", Text = "Description" });
			grid.AddData(classes, false);
			Page page = new Page { ViewPage = "JobClassForEmployeePopup" };
			page.Controls.Add(grid);
			return Host.ShowPage(this, page, "JobClassForEmployeePopup", "Job classes of " + employeeId, true);
		}

		public override Result DefaultOkRule()
		{
			Grid grid = FindControl("gJobClasses") as Grid;
			return CloseView(grid.BuildState());
		}
	}
}
