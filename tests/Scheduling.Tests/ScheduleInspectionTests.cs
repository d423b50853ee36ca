/*
 * Drives the inspection scheduling wizard through the host runtime and checks each step against
 * the in-memory data store. It covers page changes, validation messages, grid rows, the schedule
 * viewer and the schedule rows that get saved. Every test starts with Open, which resets both the
 * host and the store, so no bookings or pages carry over between tests. Set and Call send input
 * and handler calls to the window the host currently shows. Rows, Select and SelectWhere read and
 * pick grid rows by column ID and 1-based position. Bookings reads saved inspection rows back as
 * sorted text, so they can be compared with the literals built from Insp.
 */
using System;
using System.Data;
using System.Linq;
using Welririx.Core.Data;
using Welririx.ResourcesManager.Scheduling;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Xunit;

namespace Scheduling.Tests
{
	/// <summary>The inspection scheduling wizard, opened as the asset inspection module opens it.</summary>
	public class ScheduleInspectionTests
	{
		/// <summary>
		/// Re-reads Host.Current on every use, so after a page change it gives the newest window,
		/// and after the wizard closes it is null, as asserted after OnScheduleInspection.
		/// </summary>
		private static Window W { get { return Host.Current; } }

		/// <summary>"inspection/asset type/source/" of a booking for inspection 9001 of a fleet asset.</summary>
		private static readonly string Insp = "9001/1/" + ScheduleSource.Inspection + "/";

		private static void Open()
		{
			Host.Reset();
			DataStore.Reset();
			// The 9001 and 1 passed here are the inspection and asset type that appear at the
			// start of Insp.
			var result = Host.OpenApplet("ScheduleInspectionApplet", new object[] { 9001, 1, "S" }, null, null);
			Assert.True(result.IsSuccess, result.ToString());
			Assert.Equal("ScheduleInspectionInfoPage.aspx", W.Page.ViewPage);
		}

		private static void Set(string id, string value)
		{
			Host.SetValue(W, W.Find(id), value);
		}

		/// <summary>
		/// The window is captured before the request because the handler may replace Host.Current.
		/// Unlike the request tests, this helper does not clear the window's validation messages
		/// first.
		/// </summary>
		private static void Call(string method, params object[] args)
		{
			Window w = W;
			Host.Request(w.Applet, w, () => Host.Invoke(w.Applet, method, args));
		}

		/// <summary>Info page: type, optional ID, one day, then Next.</summary>
		private static void Search(string type, string id, string day)
		{
			// For "Group" the type drop-down is left untouched, so a group search relies on the
			// value the info page opens with.
			if (type != "Group")
			{
				Set("ddbType", type);
			}
			Set("ebID", id);
			Set("srStartDate", day);
			Set("srEndDate", day);
			Call("OnInfoPageNext");
		}

		private static Grid Grid(string id) { return (Grid)W.Find(id); }

		private static string[] Rows(string gridId, params string[] columns)
		{
			Grid g = Grid(gridId);
			var cols = g.GetColumns();
			// Each column ID is turned into a position with FindIndex, and the cells are joined
			// with single spaces in the order the IDs are given. For example, the IDs for range
			// and availability give "09:00:00 - 12:00:00 Partial".
			return g.GetRows().Select(r => string.Join(" ", columns.Select(c => Convert.ToString(r.Values[cols.FindIndex(x => x.ID == c)])).ToArray())).ToArray();
		}

		private static void Select(string gridId, int row)
		{
			// Tests count rows from 1, while SelectRows takes 0-based indexes.
			Host.SelectRows(W, Grid(gridId), new[] { row - 1 });
		}

		private static void SelectWhere(string gridId, string column, string value)
		{
			// Rows with one column yields that column's text per row, and IndexOf picks the first
			// row whose text equals value.
			Select(gridId, Array.IndexOf(Rows(gridId, column), value) + 1);
		}

		private static ScheduleViewer Viewer { get { return (ScheduleViewer)W.Find("SchedViewer"); } }

		private static string[] Bookings(string table, string resourceColumn)
		{
			// Only rows with a nonzero Inspection are kept. Each is formatted as resource, day,
			// start-end, then inspection/asset type/source/description, and the results are sorted
			// so the order of the table does not matter. For example, E101 on the 15th from 08:00
			// to 09:30 with an empty description gives "E101 15 08:00-09:30 " + Insp.
			return DataStore.Table(table).Rows.Cast<DataRow>().Where(r => (int)r["Inspection"] != 0)
				.Select(r => r[resourceColumn] + " " + ((DateTime)r["ScheduledStartDateTime"]).ToString("dd HH:mm") + "-" + ((DateTime)r["ScheduledCompletionDateTime"]).ToString("HH:mm")
					+ " " + r["Inspection"] + "/" + r["AssetType"] + "/" + Enum.Parse(typeof(ScheduleSource), r["Source"].ToString()) + "/" + r["WorkDescription"]).OrderBy(s => s).ToArray();
		}

		[Fact]
		public void GroupSearchListsFullAndPartialBlocksAndValidatesItsCriteria()
		{
			Open();
			Set("ebStartTime", "10:00");
			Set("ebEndTime", "10:00");
			Call("OnInfoPageNext");
			// Equal start and end times are rejected before any search runs.
			Assert.Equal("The start time must be before the end time.", W.Validation["ebStartTime"]);

			Set("ebStartTime", "08:00");
			Set("ebEndTime", "17:00");
			Set("ebTypeCode", "NOPE");
			// An unknown type code and an unknown ID are both reported on the same Next, and the
			// wizard stays on the info page.
			Search("Group", "NOPE", "2026-12-14");
			Assert.Equal("ScheduleInspectionInfoPage.aspx", W.Page.ViewPage);
			Assert.Equal("The type code does not exist.", W.Validation["ebTypeCode"]);
			Assert.Equal("The usage group ID does not exist.", W.Validation["ebID"]);

			Set("ebTypeCode", "CREW");
			Search("Group", "CREW-A", "2026-12-14");
			Assert.Equal("ScheduleInspectionTable.aspx", W.Page.ViewPage);
			Assert.Equal(new[] { "08:00:00 - 13:00:00 Full CREW-A", "13:00:00 - 17:00:00 Partial CREW-A" },
				Rows("gGroupSchedules", "gcGTimeRange", "gcGAvailability", "gcGGroupID"));
		}

		[Fact]
		public void GroupBookingSavesEveryResourceOfTheEditedViewerClippedToShifts()
		{
			Open();
			Search("Group", "CREW-A", "2026-12-15");
			Host.Click(W, W.Find("btnCheck"));
			Assert.Equal("Select a row in the grid first.", W.Validation["gGroupSchedules"]);
			// Clicking Check before any row is selected only sets a validation message. The third
			// row is the partial 09:00-12:00 window used for booking below.
			Select("gGroupSchedules", 3);
			Assert.Equal("09:00:00 - 12:00:00 Partial", Rows("gGroupSchedules", "gcGTimeRange", "gcGAvailability")[2]);

			// The availability check of the span before the shifts draws it as unavailable time.
			SelectWhere("gGroupSchedules", "gcGTimeRange", "00:00:00 - 08:00:00");
			Host.Click(W, W.Find("btnCheck"));
			Assert.Equal("ScheduleInspectionAvailCheck.aspx", W.Page.ViewPage);
			Assert.Equal(new[] { "EMP_E100", "EMP_E101", "FEQ_1", "VEH_5" }, Viewer.Resources.Select(r => r.Key));
			Assert.Equal(new[] { "EMP_E100 Unavailable", "EMP_E101 Unavailable" }, Viewer.Blocks.Select(b => b.ResourceKey + " " + b.Label));
			Assert.Empty(Viewer.Menu);
			Call("CloseScheduleViewer");
			// The row is selected again after the viewer closes, before moving on to the
			// scheduling page.
			Select("gGroupSchedules", 3);

			Call("OnTableNext");
			Assert.Equal("ScheduleInspectionSchedPage.aspx", W.Page.ViewPage);
			Assert.Contains(Viewer.Blocks, b => b.ResourceKey == "EMP_E100" && b.BlockKey == "WorkOrder_5001");
			// The scheduling viewer shows existing work, such as work order 5001 on E100, and,
			// unlike the availability check, it has a menu with three entries.
			Assert.Equal(3, Viewer.Menu.Count);

			Call("OnRemoveResource", "VEH_5", "");
			Call("OnAddResource", "EMP_E100", "");
			Assert.Equal("ScheduleInspectionAddResource.aspx", W.Page.ViewPage);
			Set("ebJobClass", "INSP");
			Call("OnResInfoPageNext");
			// The INSP job class lists E103 before E102, so row 1 adds E103.
			Assert.Equal(new[] { "E103", "E102" }, Rows("gPoolSchedules", "gcPResourceKey"));
			Select("gPoolSchedules", 1);
			Call("OnAddNewResource");

			// Replacing FEQ_1 with the first CRANES asset yields FEQ_2 in the resource list.
			Call("OnReplaceResource", "FEQ_1", "");
			Set("ddbType", "Fleet");
			Set("ebID", "CRANES");
			Call("OnResInfoPageNext");
			Select("gPoolSchedules", 1);
			Call("OnAddNewResource");
			Assert.Equal("ScheduleInspectionSchedPage.aspx", W.Page.ViewPage);
			Assert.Equal(new[] { "EMP_E100", "EMP_E101", "EMP_E103", "FEQ_2" }, Viewer.Resources.Select(r => r.Key));

			Set("ebFromTime", "07:00");
			Set("ebToTime", "12:00");
			Set("htmlWorkDesc", "Check");
			Call("OnScheduleInspection");
			Assert.Null(Host.Current);
			Assert.Empty(Host.LastReturn);
			// A request of 07:00-12:00 is saved as 08:00-12:00 for each employee, which matches
			// the shift start, while the fleet asset keeps 07:00. The fleet table also holds the
			// booking on the 17th for the same inspection. The removed vehicle gets nothing, and
			// the wizard closes with an empty return.
			Assert.Equal(new[] { "E100 15 08:00-12:00 " + Insp + "Check", "E101 15 08:00-12:00 " + Insp + "Check", "E103 15 08:00-12:00 " + Insp + "Check" },
				Bookings("EmployeeSchedule", "Employee"));
			Assert.Equal(new[] { "1 17 10:00-11:00 " + Insp + "Annual safety inspection", "2 15 07:00-12:00 " + Insp + "Check" },
				Bookings("FleetEquipmentSchedule", "Asset"));
			Assert.Empty(Bookings("VehicleSchedule", "Asset"));
		}

		[Fact]
		public void PoolBookingOfAFreeBlockHandsBackTheDateAndResource()
		{
			Open();
			Set("ebDuration", "01:30");
			Search("Employee", "MECHANICS", "2026-12-15");
			Assert.Equal("ScheduleInspectionPoolTable.aspx", W.Page.ViewPage);
			Assert.Equal(new[] { "12:00:00 - 17:00:00 E100", "08:00:00 - 17:00:00 E101" }, Rows("gPoolSchedules", "gcPTimeRange", "gcPResource"));

			Call("OnSchedulePoolInspection");
			Assert.Equal("Select a row in the grid first.", W.Validation["gPoolSchedules"]);

			SelectWhere("gPoolSchedules", "gcPResource", "E101");
			Assert.Equal("08:00", ((EditBox)W.Find("ebFromTime")).Text);
			// Picking E101's window, which starts at 08:00, fills From with the window start and
			// To with start plus the 01:30 duration. To is written without a leading zero, as
			// "9:30".
			Assert.Equal("9:30", ((EditBox)W.Find("ebToTime")).Text);
			Call("OnSchedulePoolInspection");
			// A pool booking by an employee returns the booked date and the employee key.
			Assert.Equal(new object[] { new DateTime(2026, 12, 15), "E101" }, Host.LastReturn);
			Assert.Equal(new[] { "E101 15 08:00-09:30 " + Insp }, Bookings("EmployeeSchedule", "Employee"));
		}

		[Theory]
		[InlineData("Fleet", "FleetEquipmentSchedule")]
		[InlineData("Plant", "PlantEquipmentSchedule")]
		[InlineData("Vehicle", "VehicleSchedule")]
		public void AssetPoolBookingSavesTheSelectedAssetAndClosesWithoutValues(string type, string table)
		{
			Open();
			Search(type, "", "2026-12-16");
			Select("gPoolSchedules", 1);
			string asset = Rows("gPoolSchedules", "gcPResourceKey")[0];
			Set("ebFromTime", "08:00");
			// A To time earlier than the From time is rejected before anything is saved.
			Set("ebToTime", "07:00");
			Call("OnSchedulePoolInspection");
			Assert.Equal("The start time must be before the end time.", W.Validation["ebFromTime"]);

			Set("ebFromTime", "07:00");
			Set("ebToTime", "08:00");
			Call("OnSchedulePoolInspection");
			// Asset bookings return an empty array. The first listed asset is saved with the
			// requested 07:00-08:00.
			Assert.Empty(Host.LastReturn);
			Assert.Contains(asset + " 16 07:00-08:00 " + Insp, Bookings(table, "Asset"));
		}

		[Fact]
		public void ClickingABookedBlockOpensItsSourceRecord()
		{
			Open();
			Search("Group", "CREW-A", "2026-12-17");
			SelectWhere("gGroupSchedules", "gcGTimeRange", "10:00:00 - 11:00:00");
			Call("OnTableNext");
			Call("OnOpenScheduleBlock", "EMP_E100", "WorkOrder_5001");
			// A work order block opens a page showing its number, and DefaultCloseRule returns to
			// the scheduling page.
			Assert.Equal("5001", ((Label)W.Find("lbWorkOrderNumber")).Text);
			Call("DefaultCloseRule");

			Call("OnOpenScheduleBlock", "FEQ_1", Viewer.Blocks.Single(b => b.ResourceKey == "FEQ_1" && b.Label == "Insp 9001").BlockKey);
			Assert.Equal("AssetInspectionViewerApplet", W.Page.ViewPage);
			Assert.Equal("Annual safety inspection", ((Label)W.Find("lbDescription")).Text);
			Call("DefaultCloseRule");

			// A block key of ScheduleSource.Other opens nothing, and the wizard stays on the
			// scheduling page.
			Call("OnOpenScheduleBlock", "EMP_E100", ScheduleSource.Other.ToString());
			Assert.Equal("ScheduleInspectionSchedPage.aspx", W.Page.ViewPage);
		}

		/// <summary>E101 works 08:00-17:00 on Tuesdays; a request only touching the shift saves nothing.</summary>
		[Theory]
		[InlineData("09:00", "10:00", "09:00-10:00")]
		[InlineData("06:00", "18:00", "08:00-17:00")]
		[InlineData("07:00", "09:00", "08:00-09:00")]
		[InlineData("16:00", "18:00", "16:00-17:00")]
		[InlineData("06:00", "08:00", null)]
		[InlineData("17:00", "18:00", null)]
		public void EmployeeBookingsAreClippedToTheShift(string from, string to, string saved)
		{
			// The 06:00-18:00 case is cut to the whole 08:00-17:00 shift. The 06:00-08:00 case
			// ends exactly at the shift start, so there is nothing left to save.
			Open();
			Search("Employee", "MECHANICS", "2026-12-15");
			SelectWhere("gPoolSchedules", "gcPResource", "E101");
			Set("ebFromTime", from);
			Set("ebToTime", to);
			Call("OnSchedulePoolInspection");
			string[] bookings = Bookings("EmployeeSchedule", "Employee");
			// A null expectation means that no row is saved and that the return is empty.
			if (saved == null)
			{
				Assert.Empty(bookings);
				Assert.Empty(Host.LastReturn);
			}
			else
			{
				Assert.Equal(new[] { "E101 15 " + saved + " " + Insp }, bookings);
			}
		}

		[Fact]
		public void ABlankIdListsEveryPoolEvenAfterAnEarlierSearchByKey()
		{
			Open();
			Search("Group", "INSP-1", "2026-12-15");
			Call("OnTablePrev");
			Search("Employee", "", "2026-12-15");
			// Distinct is needed because one employee can have several free windows in the day.
			Assert.Equal(new[] { "E100", "E101", "E102", "E103" }, Rows("gPoolSchedules", "gcPResource").Distinct().OrderBy(s => s).ToArray());

			Call("OnTablePrev");
			Search("Group", "CREW-A", "2026-12-15");
			Select("gGroupSchedules", 3);
			Call("OnTableNext");
			Call("OnAddResource", "", "");
			Set("ebID", "ELECTRICAL");
			Set("ebJobClass", "INSP");
			Call("OnResInfoPageNext");
			// ELECTRICAL together with job class INSP leaves only E103.
			Assert.Equal(new[] { "E103" }, Rows("gPoolSchedules", "gcPResource"));
			Call("CloseAddResource");
			Call("OnAddResource", "", "");
			Call("OnResInfoPageNext");
			// Reopening add-resource without setting the ID or job class again lists three
			// employees, so the previous pool and job class are not reused.
			Assert.Equal(new[] { "E101", "E102", "E103" }, Rows("gPoolSchedules", "gcPResource").Distinct().OrderBy(s => s).ToArray());
		}
	}
}
