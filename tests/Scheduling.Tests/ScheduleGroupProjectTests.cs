using System.Collections.Generic;
using System.Data;
using System.Linq;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.ResourcesManager.Scheduling;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Xunit;

namespace Scheduling.Tests
{
	/// <summary>The group project scheduling wizard, opened as the work management module opens it.</summary>
	public class ScheduleGroupProjectTests
	{
		private VisualApplet m_Applet;

		private Window W { get { return Host.Current; } }

		private void Open()
		{
			Host.Reset();
			DataStore.Reset();
			Result r = Host.OpenApplet("Welririx.ResourcesManager.Scheduling.ScheduleGroupProjectApplet", new object[] { 301 }, null, null);
			Assert.True(r.IsSuccess, r.ToString());
			m_Applet = W.Applet;
		}

		private void Set(string id, string value)
		{
			Host.SetValue(W, W.Find(id) ?? W.FindContaining(id), value);
		}

		private Result Call(string method, params object[] args)
		{
			W.Validation.Clear();
			return Host.Request(m_Applet, W, () => Host.Invoke(m_Applet, method, args));
		}

		private Grid Grid(string id) { return (Grid)W.Find(id); }

		private void Select(string grid, params int[] rows)
		{
			Host.SelectRows(W, Grid(grid), rows.Select(r => r - 1));
		}

		/// <summary>The grid's rows as "cell|cell|..." of the named columns.</summary>
		private List<string> Rows(string grid, params string[] columns)
		{
			Grid g = Grid(grid);
			List<GridColumn> all = g.GetColumns();
			int[] idx = columns.Select(c => all.FindIndex(x => x.ID == c)).ToArray();
			return g.GetRows().Select(r => string.Join("|", idx.Select(i => r.Values[i] is System.DateTime ? ((System.DateTime)r.Values[i]).ToString("yyyy-MM-dd") : (r.Values[i] ?? "").ToString()).ToArray())).ToList();
		}

		private void Search(string type, string id, string from, string to, string start = "08:00", string end = "17:00")
		{
			Set("ddbType", type);
			Set("ebID", id);
			Set("srStartDate", from);
			Set("srEndDate", to);
			Set("ebStartTime", start);
			Set("ebEndTime", end);
			Assert.True(Call("OnInfoPageNext").IsSuccess);
		}

		/// <summary>Opens the booking step on the group row with that time range.</summary>
		private void OpenViewer(string day, string start, string end, string range)
		{
			Search("Group", "CREW-A", day, day, start, end);
			Select("gGroupSchedules", Rows("gGroupSchedules", "gcGTimeRange").IndexOf(range) + 1);
			Assert.True(Call("OnTableNext").IsSuccess);
		}

		private ScheduleViewer Viewer { get { return (ScheduleViewer)W.Find("SchedViewer"); } }

		private List<string> Resources { get { return Viewer.Resources.Select(r => r.Key).ToList(); } }

		/// <summary>Bookings made for group project 301 (the sample ones are on the 14th) as "resource day start-end".</summary>
		private static List<string> Booked(string table, string resourceColumn)
		{
			return DataStore.Table(table).Select("GroupProject = 301 AND Source = 'GroupProject'")
				.Where(r => ((System.DateTime)r["ScheduledStartDateTime"]).Day != 14)
				.Select(r => r[resourceColumn] + " " + ((System.DateTime)r["ScheduledStartDateTime"]).ToString("dd HH:mm") + "-" + ((System.DateTime)r["ScheduledCompletionDateTime"]).ToString("HH:mm"))
				.OrderBy(s => s).ToList();
		}

		private void AddFromPool(string type, string poolId, string jobClass, string resourceKey)
		{
			Assert.Equal("ScheduleGroupProjectAddResource.aspx", W.Page.ViewPage);
			Set("ddbType", type);
			Set("ebID", poolId);
			Set("ebJobClass", jobClass);
			Assert.True(Call("OnResInfoPageNext").IsSuccess);
			Assert.Equal("ScheduleGroupProjectAddResourceTable.aspx", W.Page.ViewPage);
			Select("gPoolSchedules", Rows("gPoolSchedules", "gcPResourceKey").IndexOf(resourceKey) + 1);
			Assert.True(Call("OnAddNewResource").IsSuccess);
		}

		#region group search

		[Fact]
		public void GroupSearchListsFullAndPartialBlocksOfEachDay()
		{
			Open();
			Assert.Equal("ScheduleGroupProjectInfoPage.aspx", W.Page.ViewPage);
			Assert.Equal("Group", ((DropDownBox)W.Find("ddbType")).SelectedValue);
			Search("Group", "", "2026-12-14", "2026-12-15");

			Assert.Equal(new[] {
				"2026-12-14|08:00:00 - 13:00:00|Full|CREW-A", "2026-12-14|13:00:00 - 17:00:00|Partial|CREW-A",
				"2026-12-15|08:00:00 - 09:00:00|Full|CREW-A", "2026-12-15|12:00:00 - 17:00:00|Full|CREW-A",
				"2026-12-15|09:00:00 - 12:00:00|Partial|CREW-A",
				"2026-12-14|12:00:00 - 15:00:00|Full|INSP-1", "2026-12-14|08:00:00 - 12:00:00|Partial|INSP-1",
				"2026-12-14|15:00:00 - 17:00:00|Partial|INSP-1",
				"2026-12-15|09:00:00 - 15:00:00|Full|INSP-1", "2026-12-15|08:00:00 - 09:00:00|Partial|INSP-1",
				"2026-12-15|15:00:00 - 17:00:00|Partial|INSP-1" },
				Rows("gGroupSchedules", "gcGDate", "gcGTimeRange", "gcGAvailability", "gcGGroupID"));
			Assert.Equal("uccScheduleInfo_gGroupSchedules", W.DecoratedName(Grid("gGroupSchedules")));
		}

		[Theory]
		[InlineData("Group", "", "", "10:00", "09:00", "ebStartTime", "The start time must be before the end time.")]
		[InlineData("Group", "NOPE", "", "", "", "ebTypeCode", "The type code does not exist.")]
		[InlineData("Group", "", "NOPE", "", "", "ebID", "The usage group ID does not exist.")]
		[InlineData("Employee", "", "NOPE", "", "", "ebID", "The pool ID does not exist.")]
		public void SearchRejectsBadInputAndStaysOnThePage(string type, string code, string id, string start, string end, string control, string message)
		{
			Open();
			Set("ddbType", type);
			Set("ebTypeCode", code);
			Set("ebID", id);
			Set("ebStartTime", start);
			Set("ebEndTime", end);
			Call("OnInfoPageNext");

			Assert.Equal(message, W.Validation[control]);
			Assert.Empty(W.Find("uccScheduleInfo").Controls.Cast<object>());
		}

		[Fact]
		public void ASearchWithoutIdAfterOneWithIdListsEveryPool()
		{
			Open();
			Search("Employee", "ELECTRICAL", "2026-12-15", "2026-12-15");
			Assert.Equal(new[] { "E101", "E103" }, Rows("gEmpPoolSchedules", "gcPResource"));
			Call("OnTablePrev");
			Search("Fleet", "", "2026-12-15", "2026-12-15");

			Assert.Equal(new[] { "F-100", "F-100", "F-101", "F-101" }, Rows("gFPVPoolSchedules", "gcPResource"));
		}

		#endregion

		#region availability modal, booking step, add, replace, remove, book

		[Fact]
		public void BookTheGroupAfterAddingReplacingAndRemovingResources()
		{
			Open();
			Search("Group", "CREW-A", "2026-12-15", "2026-12-15");
			Host.Click(W, W.Find("btnCheckAvail"));
			Assert.Equal("Select a row in the grid first.", W.Validation["gGroupSchedules"]);
			Select("gGroupSchedules", 3);
			Host.Click(W, W.Find("btnCheckAvail"));
			Assert.Equal("ScheduleGroupProjectAvailCheck.aspx", W.Page.ViewPage);
			Assert.Equal("Resource Availability", W.Title);
			Assert.Equal(new[] { "EMP_E100", "EMP_E101", "FEQ_1", "VEH_5" }, Resources);
			Assert.Empty(Viewer.Menu);
			Call("CloseScheduleViewer");
			Assert.Equal("ScheduleGroupProjectInfoPage.aspx", W.Page.ViewPage);

			Assert.True(Call("OnTableNext").IsSuccess);
			Assert.Equal(new[] { "OnAddResource", "OnReplaceResource", "OnRemoveResource" }, Viewer.Menu.Select(m => m.Method));
			Assert.Equal(new[] { "1_5001", "1_5001" }, Viewer.Blocks.Select(b => b.BlockKey));
			Call("OnRemoveResource", "FEQ_1", "1_5001");
			Call("OnAddResource", "EMP_E100", "");
			AddFromPool("Employee", "ELECTRICAL", "ELEC", "E103");
			Call("OnReplaceResource", "VEH_5", "");
			AddFromPool("Vehicle", "", "", "6");
			Assert.Equal(new[] { "EMP_E100", "EMP_E101", "EMP_E103", "VEH_6" }, Resources);

			Set("ebFromTime", "09:00");
			Set("ebToTime", "11:00");
			Set("htmlWorkDesc", "Valve works");
			Assert.True(Call("OnScheduleGroupProject").IsSuccess);

			Assert.Contains("Resource scheduled successfully", W.Messages);
			Assert.Equal(new[] { "E100 15 09:00-11:00", "E101 15 09:00-11:00", "E103 15 09:00-11:00" }, Booked("EmployeeSchedule", "Employee"));
			Assert.Empty(Booked("FleetEquipmentSchedule", "Asset"));
			Assert.Equal(new[] { "6 15 09:00-11:00" }, Booked("VehicleSchedule", "Asset"));
			Call("OnRefreshSchedule");
			Assert.Equal(new[] { "EMP_E100", "EMP_E101" }, Viewer.Blocks.Where(b => b.BlockKey == "3_301").Select(b => b.ResourceKey));
		}

		[Fact]
		public void GroupBookingClipsEmployeesToTheirShiftButNotAssets()
		{
			Open();
			OpenViewer("2026-12-16", "06:00", "12:00", "06:00:00 - 08:00:00");
			Set("ebFromTime", "06:00");
			Set("ebToTime", "10:00");
			Call("OnScheduleGroupProject");

			Assert.Equal(new[] { "E100 16 08:00-10:00", "E101 16 08:00-10:00" }, Booked("EmployeeSchedule", "Employee"));
			Assert.Equal(new[] { "1 16 06:00-10:00" }, Booked("FleetEquipmentSchedule", "Asset"));
		}

		[Fact]
		public void GroupBookingRejectsMissingOrReversedTimesAndMissingSelection()
		{
			Open();
			Search("Group", "CREW-A", "2026-12-15", "2026-12-15");
			Call("OnTableNext");
			Assert.Equal("Select a row in the grid first.", W.Validation["gGroupSchedules"]);

			Select("gGroupSchedules", 1);
			Call("OnTableNext");
			Call("OnScheduleGroupProject");
			Assert.Contains("Enter a valid start and end time", W.Messages);
			Set("ebFromTime", "09:00");
			Set("ebToTime", "08:30");
			Call("OnScheduleGroupProject");

			Assert.Equal("The start time must be before the end time.", W.Validation["uccScheduleInfo_ebFromTime"]);
			Assert.Empty(Booked("EmployeeSchedule", "Employee"));
		}

		[Fact]
		public void AddWithoutPoolOrJobClassAfterOneWithThemListsEveryPoolMember()
		{
			Open();
			OpenViewer("2026-12-15", "08:00", "17:00", "08:00:00 - 09:00:00");
			Call("OnAddResource", "EMP_E100", "");
			AddFromPool("Employee", "ELECTRICAL", "ELEC", "E103");
			Call("OnAddResource", "EMP_E100", "");
			Call("OnResInfoPageNext");

			Assert.Equal(new[] { "E100", "E101", "E101", "E103" }, Rows("gPoolSchedules", "gcPResourceKey").OrderBy(s => s));
		}

		[Fact]
		public void OffShiftBlocksAreLabelledUnavailable()
		{
			Open();
			OpenViewer("2026-12-14", "12:00", "20:00", "13:00:00 - 20:00:00");

			Assert.Equal(new[] { "EMP_E100 17:00 Unavailable", "EMP_E101 13:00 GP 301", "EMP_E101 17:00 Unavailable" },
				Viewer.Blocks.Select(b => b.ResourceKey + " " + b.Start.ToString("HH:mm") + " " + b.Label));
		}

		#endregion

		#region pool search and booking

		[Theory]
		[InlineData("Employee", "MECHANICS", "gEmpPoolSchedules", "E100|12:00:00 - 17:00:00", "EmployeeSchedule", "Employee", "E100 15 12:00-17:00")]
		[InlineData("Fleet", "HEAVY", "gFPVPoolSchedules", "1|12:00:00 - 17:00:00", "FleetEquipmentSchedule", "Asset", "1 15 12:00-17:00")]
		[InlineData("Plant", "POWER", "gFPVPoolSchedules", "4|08:00:00 - 17:00:00", "PlantEquipmentSchedule", "Asset", "4 15 08:00-17:00")]
		[InlineData("Vehicle", "LIGHTVEH", "gFPVPoolSchedules", "6|08:00:00 - 17:00:00", "VehicleSchedule", "Asset", "6 15 08:00-17:00")]
		public void PoolSearchSelectAFreeBlockAndBookIt(string type, string pool, string grid, string block, string table, string column, string booked)
		{
			Open();
			Search(type, pool, "2026-12-15", "2026-12-15");
			Select(grid, Rows(grid, "gcPResourceKey", "gcPTimeRange").IndexOf(block) + 1);
			Set("htmlWorkDesc", "Pool booking");
			Assert.True(Call("OnSchedulePoolGroupProject").IsSuccess);

			Assert.Contains("Resource scheduled successfully", W.Messages);
			Assert.Equal(new[] { booked }, Booked(table, column));
		}

		[Fact]
		public void PoolBookingHonoursDurationAndRejectsReversedTimesOrNoSelection()
		{
			Open();
			Set("ebDuration", "2:00");
			Search("Employee", "MECHANICS", "2026-12-15", "2026-12-15");
			Assert.Equal(new[] { "E100|12:00:00 - 17:00:00", "E101|08:00:00 - 17:00:00" }, Rows("gEmpPoolSchedules", "gcPResource", "gcPTimeRange"));

			Set("ebFromTime", "10:00");
			Set("ebToTime", "09:00");
			Call("OnSchedulePoolGroupProject");
			Assert.Contains("Select a row in the grid first.", W.Messages);
			Select("gEmpPoolSchedules", 1, 2);
			Set("ebToTime", "09:00");
			Call("OnSchedulePoolGroupProject");

			Assert.Equal("The start time must be before the end time.", W.Validation["uccScheduleInfo_ebFromTime"]);
			Assert.Empty(Booked("EmployeeSchedule", "Employee"));
		}

		#endregion

		#region booked block opens its source; closing

		[Fact]
		public void ClickingABookedBlockOpensItsSourceRecord()
		{
			Open();
			OpenViewer("2026-12-17", "08:00", "17:00", "10:00:00 - 11:00:00");
			string inspection = Viewer.Blocks.Single(b => b.ResourceKey == "FEQ_1" && b.Label == "Insp 9001").BlockKey;
			OpenViewer("2026-12-15", "08:00", "17:00", "09:00:00 - 12:00:00");
			string block = Viewer.Blocks.First(b => b.ResourceKey == "EMP_E100").BlockKey;
			var opened = new List<string>();
			foreach (string key in new[] { block, "2_7001", "3_301", inspection, ((int)ScheduleSource.Other).ToString() })
			{
				Call("OnOpenScheduleBlock", "EMP_E100", key);
				opened.Add(W.Applet.GetType().Name + " " + W.Title);
				if (W.Applet != m_Applet) Host.Request(W.Applet, W, W.Applet.DefaultCloseRule);
			}

			Assert.Equal(new[] { "WorkOrderViewerApplet WorkOrder 5001", "SRInfoViewerChildApplet ServiceRequest 7001",
				"GroupProjectViewerApplet GroupProject 301", "AssetInspectionViewerApplet Inspection 9001",
				"ScheduleGroupProjectApplet Schedule Resources" }, opened);
		}

		[Fact]
		public void DefaultCloseRuleClosesTheWizard()
		{
			Open();
			Host.Request(m_Applet, W, m_Applet.DefaultCloseRule);

			Assert.Null(Host.Current);
			Assert.Contains("ScheduleGroupProjectApplet closed, returned: False", Host.Log);
		}

		#endregion
	}
}
