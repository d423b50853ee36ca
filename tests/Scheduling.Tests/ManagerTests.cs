using System.Linq;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Xunit;

namespace Scheduling.Tests
{
	/// <summary>The resource pool and usage group managers: tree, pool/group grids, members through the popups.</summary>
	public class ManagerTests
	{
		private static Window Open(string applet)
		{
			Host.Reset();
			DataStore.Reset();
			Result result = Host.OpenApplet("Welririx.ResourcesManager.Scheduling." + applet, new object[0], null, null);
			Assert.True(result.IsSuccess, result.ToString());
			return Host.Current;
		}

		private static Result Run(Window w, string method, string sourceId = null)
		{
			return Host.Request(w.Applet, w, () => Host.Invoke(w.Applet, method, new object[0]), sourceId);
		}

		private static Result Node(Window w, string treeId, string nodeId, string method)
		{
			((Tree)w.Find(treeId)).State.ActionNodeId = nodeId;
			return Run(w, method);
		}

		private static string[] Children(Window w, string treeId, string nodeId)
		{
			return ((Tree)w.Find(treeId)).Find(nodeId).Children.Select(n => n.Data.NodeId + " " + n.Data.Text).ToArray();
		}

		private static Grid Grid(Window w, string id)
		{
			return (Grid)w.Find(id);
		}

		private static string[] Column(Grid grid, string bind)
		{
			int i = grid.GetColumns().FindIndex(c => c.Bind == bind);
			return grid.GetRows().Select(r => (r.Values[i] ?? "").ToString()).ToArray();
		}

		/// <summary>Picks rows of the popup now on top (rows from 0) and presses OK.</summary>
		private static void PickAndOk(params int[] rows)
		{
			Window popup = Host.Current;
			popup.AllControls().OfType<Grid>().Single().Selected.AddRange(rows);
			Host.Request(popup.Applet, popup, popup.Applet.DefaultOkRule);
		}

		private static Result AddRow(Window w, Grid grid, params string[] pairs)
		{
			GridState state = grid.BuildState();
			GridState.GridRow row = new GridState.GridRow();
			foreach (string pair in pairs)
			{
				string bind = pair.Substring(0, pair.IndexOf('='));
				row.Cells.Add(new GridState.GridCell { Column = grid.GetColumns().Single(c => c.Bind == bind), Value = pair.Substring(pair.IndexOf('=') + 1) });
			}
			state.NewRows.Add(row);
			return Host.Request(w.Applet, w, () => w.Applet.DoAddGridRows(state));
		}

		private static Result DeleteRow(Window w, Grid grid, int row)
		{
			grid.Selected.Add(row);
			GridState state = grid.BuildState();
			grid.Selected.Clear();
			return Host.Request(w.Applet, w, () => w.Applet.DoDeleteGridRows(state));
		}

		[Fact]
		public void PoolGridAddAndDeleteRebuildTheKindsTreeNodeFromTheData()
		{
			Window w = Open("ManageResourcePoolsApplet");
			Assert.Equal(new[] { "EMPLOYEE Employees", "FLEETEQUIP Fleet Equipment", "PLANTEQUIP Plant Equipment", "VEHICLE Vehicles" }, Children(w, "trResourcePools", "Root"));
			Node(w, "trResourcePools", "VEHICLE", "LoadChildrenRule");
			Node(w, "trResourcePools", "VEHICLE", "OnClickNodeRule");
			Grid grid = Grid(w, "gPoolVehicleTypes");
			Assert.Equal(new[] { "LIGHTVEH" }, Column(grid, "PoolID"));

			Assert.True(AddRow(w, grid, "PoolID=TRUCKS", "PoolType.Code=VEH", "Description=Trucks").IsSuccess);
			Assert.Equal(new[] { "VRP.2 LIGHTVEH", "VRP.3 TRUCKS" }, Children(w, "trResourcePools", "VEHICLE"));
			Assert.Single(DataStore.Table("PoolVehicleType").Select("PoolID = 'TRUCKS' AND Code = 'VEH'"));

			// a failed add (unknown type code) stores nothing and leaves the tree as it is
			Assert.False(AddRow(w, grid, "PoolID=VANS", "PoolType.Code=NONE").IsSuccess);
			Assert.Equal(2, Children(w, "trResourcePools", "VEHICLE").Length);

			Assert.True(DeleteRow(w, grid, 1).IsSuccess);
			Assert.Equal(new[] { "VRP.2 LIGHTVEH" }, Children(w, "trResourcePools", "VEHICLE"));
			Assert.Empty(DataStore.Table("PoolVehicleType").Select("PoolID = 'TRUCKS'"));
		}

		[Fact]
		public void PoolMembersAddedThroughThePopupSkipThoseAlreadyInThePool()
		{
			Window w = Open("ManageResourcePoolsApplet");
			Node(w, "trResourcePools", "EMPLOYEE", "LoadChildrenRule");
			Node(w, "trResourcePools", "ERP.3", "OnClickNodeRule");
			Assert.Equal("ELECTRICAL", ((EditBox)w.Find("ebPoolID")).Text);
			Grid members = Grid(w, "gPoolEmployees");
			Assert.Equal(new[] { "E101", "E103" }, Column(members, "Employee.EmployeeID"));

			Run(w, "AddEmployee");
			Assert.IsType<Welririx.ResourcesManager.Scheduling.EmployeePopupApplet>(Host.Current.Applet);
			PickAndOk(0, 1);	// E100 (new), E101 (already a member)
			Assert.Same(w, Host.Current);
			Assert.Equal(new[] { "E101", "E100", "E103" }, Column(members, "Employee.EmployeeID"));
			Assert.Single(DataStore.Table("PoolEmployee").Select("PoolTypeKey = 3 AND EmployeeID = 'E101'"));

			// assets: the popup lists only the pool's kind
			Node(w, "trResourcePools", "PRP.2", "OnClickNodeRule");
			Run(w, "AddPlantEquipment");
			Assert.Equal(new[] { "P-200", "P-201" }, Column(Host.Current.AllControls().OfType<Grid>().Single(), "ID"));
			Host.Request(Host.Current.Applet, Host.Current, Host.Current.Applet.DefaultCloseRule);
			Assert.Equal(new[] { "3", "4" }, Column(Grid(w, "gPoolPlantEquipments"), "Asset.AssetKey"));

			Assert.True(DeleteRow(w, Grid(w, "gPoolPlantEquipments"), 0).IsSuccess);
			Assert.Equal(new[] { "4" }, Column(Grid(w, "gPoolPlantEquipments"), "Asset.AssetKey"));
		}

		[Fact]
		public void UsageGroupsAreListedByGroupIDAndAnEmployeeAddedTwiceGivesTheDuplicateMessage()
		{
			Window w = Open("ManageUsageGroupsApplet");
			Node(w, "trUsageGroups", "Root", "OnClickNodeRule");
			Assert.True(AddRow(w, Grid(w, "gUsageGroups"), "GroupID=ALPHA", "GroupType.Code=CREW").IsSuccess);
			Node(w, "trUsageGroups", "Root", "OnClickNodeRule");
			Assert.Equal(new[] { "UG.4 ALPHA", "UG.2 CREW-A", "UG.3 INSP-1" }, Children(w, "trUsageGroups", "Root"));

			Node(w, "trUsageGroups", "UG.4", "LoadChildrenRule");
			Assert.Equal(new[] { "EMP.4", "FEQ.4", "PEQ.4", "VEH.4" }, Children(w, "trUsageGroups", "UG.4").Select(s => s.Split(' ')[0]));
			Node(w, "trUsageGroups", "EMP.4", "OnClickNodeRule");
			Run(w, "AddEmployee");
			PickAndOk(0, 1);	// E100 has one job class (MECH), E101 two
			Grid employees = Grid(w, "gEmployees");
			Assert.Equal(new[] { "E100", "E101" }, Column(employees, "EmployeeID.EmployeeID"));
			Assert.Equal(new[] { "MECH", "" }, Column(employees, "JobClass.Code"));
			Assert.Empty(w.Messages);

			Run(w, "AddEmployee");
			PickAndOk(0);
			Assert.Equal(new[] { "The employee is already a member of this usage group." }, w.Messages);
			Assert.Single(DataStore.Table("UsageGroupEmployee").Select("UsageGroupKey = 4 AND EmployeeID = 'E100'"));
			Assert.Equal(2, employees.GetRows().Count);
		}

		[Fact]
		public void TheJobClassPickedInThePopupGoesToTheEditedRowAndIsSaved()
		{
			Window w = Open("ManageUsageGroupsApplet");
			Node(w, "trUsageGroups", "UG.2", "LoadChildrenRule");
			Node(w, "trUsageGroups", "EMP.2", "OnClickNodeRule");
			Grid employees = Grid(w, "gEmployees");
			Assert.Equal(new[] { "E100", "E101" }, Column(employees, "EmployeeID.EmployeeID"));
			Assert.Equal("ELEC", Column(employees, "JobClass.Code")[1]);

			employees.EditIndex = 1;
			Run(w, "OnPopupJobClass", w.DecoratedName(w.Find("gcJobClass")));
			Window popup = Host.Current;
			Assert.Equal("Job classes of E101", popup.Title);
			PickAndOk(0);	// MECH

			Assert.Equal("MECH", employees.EditValues["JobClass.Code"]);
			Result saved = Host.Request(w.Applet, w, () => Host.SaveGridRow(w.Applet, employees, 1, new System.Collections.Generic.Dictionary<string, string>()));
			Assert.True(saved.IsSuccess, saved.ToString());
			Assert.Equal("MECH", DataStore.Table("UsageGroupEmployee").Select("UsageGroupKey = 2 AND EmployeeID = 'E101'").Single()["JobClass"]);

			// a popup closed without a choice writes nothing back
			employees.EditIndex = 0;
			Run(w, "OnPopupJobClass", "uccDetails_gcJobClass");
			Host.Request(Host.Current.Applet, Host.Current, Host.Current.Applet.DefaultCloseRule);
			Assert.Empty(employees.EditValues);
		}
	}
}
