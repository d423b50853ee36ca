/*
 * Drives the work-order scheduling wizard through Host the way a user would: it sets control
 * values, invokes applet methods, and reads the grids, the viewer and the saved schedule tables.
 * WoWizard holds the shared steps. Open resets Host and DataStore so each test starts from the
 * same seeded data, Search fills the info page and moves on to the result grid, and Booked reads
 * back what a booking saved. Every helper works on Host.Current, the window that the last open or
 * step left in front, so a test opens a wizard before calling any other helper.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Xunit;

namespace Scheduling.Tests
{
	/// <summary>Drives the work-order scheduling wizard as the console does: type, click, read.</summary>
	internal static class WoWizard
	{
		/// <summary>
		/// Resetting both the host and the data store before opening keeps bookings saved by an
		/// earlier test out of this one. The applet gets the argument as its only parameter, and a
		/// failed open fails the test with the result's text.
		/// </summary>
		public static VisualApplet Open(object arg)
		{
			Host.Reset();
			DataStore.Reset();
			Result r = Host.OpenApplet("ScheduleWorkOrderApplet", new[] { arg }, null, null);
			Assert.True(r.IsSuccess, r.ToString());
			return Host.Current.Applet;
		}

		/// <summary>
		/// The work order is loaded by number before the wizard opens, so the wizard receives a
		/// full record whose scheduled dates seed the search. A number missing from the data fails
		/// the assertion before any window opens.
		/// </summary>
		public static VisualApplet OpenWorkOrder(int number)
		{
			Welririx.WorkManagement.WorkOrder wo = new Welririx.WorkManagement.WorkOrder { WorkOrderNumber = number };
			Assert.True(wo.LoadByKey().IsSuccess);
			return Open(wo);
		}

		/// <summary>
		/// The control is looked up by exact ID first and, when that finds nothing, by partial
		/// match. The partial match reaches prefixed controls, such as "uccScheduleInfo_ebFromTime"
		/// for "ebFromTime".
		/// </summary>
		public static void Set(string id, string value)
		{
			Host.SetValue(Host.Current, Host.Current.Find(id) ?? Host.Current.FindContaining(id), value);
		}

		public static Result Click(string id)
		{
			return Host.Click(Host.Current, Host.Current.Find(id));
		}

		/// <summary>
		/// The window's validation messages are cleared first, so a later check of Validation sees
		/// only what this call set. The method runs inside Host.Request, as a button press would.
		/// </summary>
		public static Result Call(string method, params object[] args)
		{
			Window w = Host.Current;
			w.Validation.Clear();
			return Host.Request(w.Applet, w, () => Host.Invoke(w.Applet, method, args));
		}

		/// <summary>
		/// Rows are numbered from 1 here, as on screen, and shifted to the grid's 0-based indexes.
		/// For example, Select("gGroupSchedules", 2) selects index 1.
		/// </summary>
		public static void Select(string gridId, params int[] rows)
		{
			Host.SelectRows(Host.Current, (Grid)Host.Current.Find(gridId), rows.Select(r => r - 1));
		}

		/// <summary>The grid's rows as "column=value" lookups.</summary>
		public static List<Dictionary<string, object>> Rows(string gridId)
		{
			// Each cell is paired with the column at the same position, so a row reads as
			// r["gcGGroupID"]. This relies on Values following the order of GetColumns.
			Grid g = (Grid)Host.Current.Find(gridId);
			List<GridColumn> cols = g.GetColumns();
			return g.GetRows().Select(r => cols.Select((c, i) => new { c.ID, V = r.Values[i] }).ToDictionary(x => x.ID, x => x.V)).ToList();
		}

		/// <summary>"date time-range availability/resource" of each row, times as HH:mm.</summary>
		public static string[] Blocks(string gridId, string third)
		{
			// Group grids keep the date and range in gcGDate/gcGTimeRange, and pool grids in
			// gcPDate/gcPTimeRange. Each end of the range is trimmed and cut to its first five
			// characters. So 15 Dec, 08:00 to 09:00, with "Full" in the third column, reads "12-15
			// 08:00-09:00 Full".
			return Rows(gridId).Select(r => ((DateTime)r[gridId == "gGroupSchedules" ? "gcGDate" : "gcPDate"]).ToString("MM-dd") + " "
				+ string.Join("-", r[gridId == "gGroupSchedules" ? "gcGTimeRange" : "gcPTimeRange"].ToString().Split('-').Select(t => t.Trim().Substring(0, 5)).ToArray())
				+ " " + r[third]).ToArray();
		}

		/// <summary>Search: type, dates, times, duration, non-work hours, optional code and ID; then Next.</summary>
		public static Result Search(string type, string from, string to, string start, string end, string duration = "", bool nonWork = false, string code = "", string id = "")
		{
			// Every box is set, blank ones included, so a repeat search in the same wizard does
			// not keep values typed for an earlier one. The check box takes "true" or "false".
			Set("ddbType", type);
			Set("srStartDate", from);
			Set("srEndDate", to);
			Set("ebStartTime", start);
			Set("ebEndTime", end);
			Set("ebDuration", duration);
			Set("cbNonWorkHour", nonWork ? "true" : "false");
			Set("ebTypeCode", code);
			Set("ebID", id);
			return Call("OnInfoPageNext");
		}

		/// <summary>Work order 5001's wizard at the booking step for CREW-A on 15 Dec 2026, 12:00-17:00.</summary>
		public static VisualApplet AtCrewBooking(bool nonWork = false)
		{
			// Only the non-work flag varies, so the clipping tests can compare runs that differ in
			// that one box alone.
			VisualApplet applet = OpenWorkOrder(5001);
			Search("Group", "2026-12-15", "2026-12-15", "08:00", "17:00", nonWork: nonWork);
			Select("gGroupSchedules", 2);
			Call("OnTableNext");
			return applet;
		}

		/// <summary>Bookings of the work order in a schedule table: "resource MM-dd HH:mm-HH:mm", sorted.</summary>
		public static string[] Booked(string table, int workOrder)
		{
			// EmployeeSchedule names its resource in the Employee column; the fleet and vehicle
			// tables use Asset. Convert makes the WorkOrder match independent of the column's
			// stored type. For example, E100 booked 08:00-16:30 on 15 Dec reads "E100 12-15
			// 08:00-16:30". Sorting makes the result independent of insert order.
			string resource = table == "EmployeeSchedule" ? "Employee" : "Asset";
			return DataStore.Table(table).Rows.Cast<DataRow>().Where(r => Convert.ToInt32(r["WorkOrder"]) == workOrder)
				.Select(r => r[resource] + " " + ((DateTime)r["ScheduledStartDateTime"]).ToString("MM-dd HH:mm") + "-" + ((DateTime)r["ScheduledCompletionDateTime"]).ToString("HH:mm"))
				.OrderBy(s => s).ToArray();
		}

		public static ScheduleViewer Viewer()
		{
			return (ScheduleViewer)Host.Current.Find("SchedViewer");
		}

		public static string Text(string id)
		{
			// Falls back to the key itself when no localized string exists.
			return LocalStrings.Get(id) ?? id;
		}
	}

	public class ScheduleWorkOrderTests
	{
		[Fact]
		public void GroupSearchListsFullAndPartialBlocksPerDay()
		{
			// The work order's scheduled dates seed the range.
			WoWizard.OpenWorkOrder(5001);
			Assert.Equal("2026-12-15 09:00", ((EditBox)Host.Current.Find("srStartDate")).Text);
			Assert.True(WoWizard.Search("Group", "2026-12-15", "2026-12-16", "08:00", "17:00", id: "CREW-A").IsSuccess);
			// On 15 Dec, a 09:00-12:00 booking splits the 08:00-17:00 window into two Full blocks
			// and one Partial block. Full blocks come before the Partial one within each day.
			Assert.Equal(new[] {
				"12-15 08:00-09:00 Full", "12-15 12:00-17:00 Full", "12-15 09:00-12:00 Partial",
				"12-16 08:00-09:00 Full", "12-16 11:00-17:00 Full", "12-16 09:00-11:00 Partial" },
				WoWizard.Blocks("gGroupSchedules", "gcGAvailability"));

			// The assignee's pool (MECHANICS) seeds only an Employee search with a blank ID; a Group
			// search with a blank ID lists every group.
			WoWizard.Search("Group", "2026-12-18", "2026-12-18", "08:00", "17:00");
			Assert.Equal(new[] { "CREW-A", "INSP-1" }, WoWizard.Rows("gGroupSchedules").Select(r => r["gcGGroupID"].ToString()).Distinct().OrderBy(s => s));
			WoWizard.Search("Employee", "2026-12-18", "2026-12-18", "08:00", "17:00");
			Assert.Equal(new[] { "E100", "E101" }, WoWizard.Rows("gEmpPoolSchedules").Select(r => r["gcPResource"].ToString()).Distinct().OrderBy(s => s));

			// A bare work-order number seeds nothing: every group is searched.
			WoWizard.Open("5002");
			// A string argument leaves the start date blank, where a loaded work order filled it
			// with its scheduled date.
			Assert.Equal("", ((EditBox)Host.Current.Find("srStartDate")).Text);
			WoWizard.Search("Group", "2026-12-18", "2026-12-18", "08:00", "17:00");
			Assert.Equal(new[] { "CREW-A", "INSP-1" }, WoWizard.Rows("gGroupSchedules").Select(r => r["gcGGroupID"].ToString()).Distinct().OrderBy(s => s));
		}

		[Fact]
		public void ClearBlanksTheSearchInputs()
		{
			WoWizard.OpenWorkOrder(5001);
			WoWizard.Set("ebStartTime", "08:00");
			WoWizard.Set("cbNonWorkHour", "true");
			// The clear resets the typed time, the non-work check box and the seeded dates alike.
			Assert.True(WoWizard.Call("ClearWOSchedules").IsSuccess);
			Assert.All(new[] { "srStartDate", "srEndDate", "ebStartTime" }, id => Assert.Equal("", ((EditBox)Host.Current.Find(id)).Text));
			Assert.False(((CheckBox)Host.Current.Find("cbNonWorkHour")).Checked);
		}

		[Theory]
		[InlineData("17:00", "08:00", "", "", "ebStartTime", "StartTimeBeforeEndTime")]
		[InlineData("09:30", "09:30", "", "", "ebStartTime", "StartTimeBeforeEndTime")]
		[InlineData("08:00", "17:00", "NOPE", "", "ebTypeCode", "InvalidTypeCode")]
		[InlineData("08:00", "17:00", "CREW", "NOGROUP", "ebID", "InvalidGroupID")]
		public void GroupSearchRejectsBadInput(string start, string end, string code, string id, string control, string message)
		{
			WoWizard.Open("5002");
			WoWizard.Search("Group", "2026-12-15", "2026-12-15", start, end, code: code, id: id);
			// Validation is keyed by the offending control's ID. The absent result grid shows the
			// wizard stayed on the search page. Equal start and end times are rejected just as
			// reversed ones are.
			Assert.Equal(WoWizard.Text(message), Host.Current.Validation[control]);
			Assert.Null(Host.Current.Find("gGroupSchedules"));
		}

		[Fact]
		public void GroupBookingWithAddReplaceRemoveBooksEveryListedResource()
		{
			WoWizard.OpenWorkOrder(5001);
			WoWizard.Search("Group", "2026-12-15", "2026-12-15", "08:00", "17:00");
			WoWizard.Click("btnCheckAvail");
			// With no row selected, the availability check does not open, and the message is
			// attached to the grid itself.
			Assert.Equal(WoWizard.Text("SelectItemFromGrid"), Host.Current.Validation["gGroupSchedules"]);
			WoWizard.Select("gGroupSchedules", 2);

			// The availability check is a modal of the wizard: closing it leaves the wizard open.
			WoWizard.Click("btnCheckAvail");
			Assert.Equal("ScheduleWorkOrderAvailCheck.aspx", Host.Current.Page.ViewPage);
			// The check's viewer lists the group's members by prefixed key and offers no menu,
			// unlike the booking step's viewer below.
			Assert.Equal(new[] { "EMP_E100", "EMP_E101", "FEQ_1", "VEH_5" }, WoWizard.Viewer().Resources.Select(r => r.Key));
			Assert.Empty(WoWizard.Viewer().Menu);
			WoWizard.Call("CloseScheduleViewer");
			Assert.Equal("ScheduleWorkOrderInfoPage.aspx", Host.Current.Page.ViewPage);

			WoWizard.Call("OnTableNext");
			Assert.Equal(new[] { "OnAddResource", "OnReplaceResource", "OnRemoveResource" }, WoWizard.Viewer().Menu.Select(m => m.Method));

			// Each resource action takes a viewer resource key and a second argument, left empty
			// here. An add or replace goes through a resource search page whose selected pool row
			// OnAddNewResource then takes.
			WoWizard.Call("OnAddResource", "EMP_E100", "");
			WoWizard.Set("ebID", "ELECTRICAL");
			WoWizard.Call("OnResInfoPageNext");
			Assert.Equal(new[] { "E101", "E103" }, WoWizard.Rows("gPoolSchedules").Select(r => r["gcPResourceKey"]));
			WoWizard.Select("gPoolSchedules", 2);
			WoWizard.Call("OnAddNewResource");

			WoWizard.Call("OnReplaceResource", "FEQ_1", "");
			WoWizard.Set("ddbType", "Fleet");
			WoWizard.Set("ebID", "HEAVY");
			WoWizard.Call("OnResInfoPageNext");
			WoWizard.Select("gPoolSchedules", 2);
			WoWizard.Call("OnAddNewResource");

			WoWizard.Call("OnRemoveResource", "VEH_5", "");
			// Net effect: E103 added, FEQ_1 replaced by FEQ_2, VEH_5 dropped, and E100 and E101
			// kept.
			Assert.Equal(new[] { "EMP_E100", "EMP_E101", "EMP_E103", "FEQ_2" }, WoWizard.Viewer().Resources.Select(r => r.Key));

			WoWizard.Set("ebFromTime", "07:00");
			WoWizard.Set("ebToTime", "16:30");
			WoWizard.Set("htmlWorkDesc", "Pump overhaul");
			WoWizard.Call("OnScheduleWorkOrder");

			Assert.Contains("Resource scheduled successfully", Host.Current.Messages);
			// Traced: the typed 07:00-16:30 is clipped to the 08:00 shift start for E100, E101 and
			// E103. The existing 09:00-12:00 bookings of E100 and asset 1 stay. FEQ_2 (asset 2)
			// keeps 07:00-16:30 unclipped. VEH_5's removal leaves no vehicle booking.
			Assert.Equal(new[] { "E100 12-15 08:00-16:30", "E100 12-15 09:00-12:00", "E101 12-15 08:00-16:30", "E103 12-15 08:00-16:30" },
				WoWizard.Booked("EmployeeSchedule", 5001));
			Assert.Equal(new[] { "1 12-15 09:00-12:00", "2 12-15 07:00-16:30" }, WoWizard.Booked("FleetEquipmentSchedule", 5001));
			Assert.Empty(WoWizard.Booked("VehicleSchedule", 5001));
		}

		[Fact]
		public void AddResourceSearchWithBlankBoxesForgetsAnEarlierPoolAndJobClass()
		{
			WoWizard.AtCrewBooking();
			WoWizard.Call("OnAddResource", "EMP_E100", "");
			WoWizard.Set("ebID", "ELECTRICAL");
			WoWizard.Set("ebJobClass", "INSP");
			WoWizard.Call("OnResInfoPageNext");
			// Pool ELECTRICAL combined with job class INSP narrows the list to E103 alone.
			Assert.Equal(new[] { "E103" }, WoWizard.Rows("gPoolSchedules").Select(r => r["gcPResourceKey"]));

			WoWizard.Call("OnResTablePrev");
			WoWizard.Call("OnResInfoPageNext");
			// After going back and forward again, all four employees are listed, so neither the
			// ELECTRICAL nor the INSP filter still applies.
			Assert.Equal(new[] { "E100", "E101", "E102", "E103" }, WoWizard.Rows("gPoolSchedules").Select(r => r["gcPResourceKey"].ToString()).Distinct().OrderBy(s => s));
		}

		[Fact]
		public void ViewerRowsShowTheirOwnBookingsInTheWindowAndOffShiftTimeAsUnavailable()
		{
			WoWizard.OpenWorkOrder(5001);
			WoWizard.Search("Group", "2026-12-15", "2026-12-15", "06:00", "12:00", id: "CREW-A");
			string[] rows = WoWizard.Blocks("gGroupSchedules", "gcGAvailability");
			// IndexOf finds the wanted block's 0-based position, and +1 turns it into the 1-based
			// row Select expects. This keeps the test independent of the grid's order.
			WoWizard.Select("gGroupSchedules", Array.IndexOf(rows, "12-15 09:00-12:00 Partial") + 1);
			WoWizard.Call("OnTableNext");
			// Within 09:00-12:00, the viewer draws only the existing WO 5001 bookings of E100 and
			// FEQ_1.
			Assert.Equal(new[] { "EMP_E100 09:00 WO 5001", "FEQ_1 09:00 WO 5001" }, WoWizard.Viewer().Blocks.Select(b => b.ResourceKey + " " + b.Start.ToString("HH:mm") + " " + b.Label));

			WoWizard.Call("OnSchedPrev");
			WoWizard.Select("gGroupSchedules", Array.IndexOf(rows, "12-15 06:00-08:00 Partial") + 1);
			WoWizard.Call("OnTableNext");
			string off = WoWizard.Text("Other");
			// Before the 08:00 shift, each employee gets a block labelled with the localized
			// "Other" text, while the assets get none.
			Assert.Equal(new[] { "EMP_E100 06:00 " + off, "EMP_E101 06:00 " + off }, WoWizard.Viewer().Blocks.Select(b => b.ResourceKey + " " + b.Start.ToString("HH:mm") + " " + b.Label));
		}

		[Fact]
		public void PoolBookingFillsTheTimesFromTheSelectedBlockAndBooksThatResource()
		{
			WoWizard.Open("5002");
			WoWizard.Search("Employee", "2026-12-15", "2026-12-15", "", "", duration: "2:00", id: "MECHANICS");
			// With a 2:00 duration, E100's one-hour 08:00-09:00 gap is left out, leaving its
			// 12:00-17:00 block and E101's whole day.
			Assert.Equal(new[] { "12-15 12:00-17:00 E100", "12-15 08:00-17:00 E101" }, WoWizard.Blocks("gEmpPoolSchedules", "gcPResource"));
			WoWizard.Select("gEmpPoolSchedules", 2);
			// Selecting E101's 08:00-17:00 block fills the from box with the block's start and the
			// to box with the start plus the 2:00 duration.
			Assert.Equal("08:00", ((EditBox)Host.Current.FindContaining("ebFromTime")).Text);
			// Start plus the duration, minutes unpadded as the code writes them.
			Assert.Equal("10:0", ((EditBox)Host.Current.FindContaining("ebToTime")).Text);
			WoWizard.Call("OnSchedulePoolWorkOrder");
			Assert.Equal(new[] { "E101 12-15 08:00-10:00" }, WoWizard.Booked("EmployeeSchedule", 5002));

			WoWizard.Search("Vehicle", "2026-12-16", "2026-12-16", "08:00", "17:00", id: "LIGHTVEH");
			Assert.Equal(new[] { "12-16 08:00-09:00 V-300", "12-16 11:00-17:00 V-300", "12-16 08:00-17:00 V-301" }, WoWizard.Blocks("gFPVPoolSchedules", "gcPResource"));
			WoWizard.Select("gFPVPoolSchedules", 2);
			// With no duration, the to box takes the block's end, 17:00, with a leading space. The
			// booking then saves V-300's 11:00-17:00 block under asset key 5.
			Assert.Equal(" 17:00", ((EditBox)Host.Current.FindContaining("ebToTime")).Text);
			WoWizard.Call("OnSchedulePoolWorkOrder");
			Assert.Equal(new[] { "5 12-16 11:00-17:00" }, WoWizard.Booked("VehicleSchedule", 5002));
		}

		/// <summary>On the day of each sample booking of CREW-A, the viewer of the group's partly booked span draws it; a click opens its source.</summary>
		[Theory]
		[InlineData("Welririx.WorkManagement.WorkOrderViewerApplet", "EMP_E100", "WO 5001", "lbWorkOrderNumber", "5001", 15)]
		[InlineData("Welririx.CRM.SRInfoViewerChildApplet", "VEH_5", "SR 7001", "lbServiceRequestNumber", "7001", 16)]
		[InlineData("Welririx.WorkManagement.GroupProjectViewerApplet", "EMP_E101", "GP 301", "lbGroupProjectKey", "301", 14)]
		[InlineData("Welririx.AssetManagement.AssetInspectionViewerApplet", "FEQ_1", "Insp 9001", "lbInspectionNumber", "9001", 17)]
		public void BookedBlockOpensItsSourceAndCloseHandsBackTheBookedSpan(string viewer, string resource, string block, string label, string key, int day)
		{
			VisualApplet wizard = WoWizard.OpenWorkOrder(5001);
			string date = "2026-12-" + day;
			WoWizard.Search("Group", date, date, "08:00", "17:00", id: "CREW-A");
			// FindIndex gives the first Partial row's 0-based index, and +1 makes it the row
			// number Select expects. Each case's day is the one its sample booking falls on.
			WoWizard.Select("gGroupSchedules", WoWizard.Rows("gGroupSchedules").FindIndex(r => (string)r["gcGAvailability"] == "Partial") + 1);
			WoWizard.Call("OnTableNext");
			// The block is picked by resource and label, then opened by its BlockKey. The window
			// in front must then be that source's viewer, showing the source's key in the given
			// label.
			WoWizard.Call("OnOpenScheduleBlock", resource, WoWizard.Viewer().Blocks.Single(b => b.ResourceKey == resource && b.Label == block).BlockKey);
			Assert.Equal(viewer, Host.Current.Applet.GetType().FullName);
			Assert.Equal(key, ((Label)Host.Current.Find(label)).Text);
			Window v = Host.Current;
			// Closing the viewer through its default close rule brings back the very same wizard
			// instance.
			Host.Request(v.Applet, v, v.Applet.DefaultCloseRule);
			Assert.Same(wizard, Host.Current.Applet);

			WoWizard.Set("ebFromTime", "13:00");
			WoWizard.Set("ebToTime", "15:00");
			WoWizard.Call("OnScheduleWorkOrder");
			WoWizard.Call("CloseRule");
			Assert.Null(Host.Current);
			// Closing after the booking returns the booked span: for day 15, 2026-12-15 13:00 and
			// 15:00.
			Assert.Equal(new object[] { new DateTime(2026, 12, day, 13, 0, 0), new DateTime(2026, 12, day, 15, 0, 0) }, Host.LastReturn);
		}

		[Theory]
		[InlineData("10:00", "12:00", false, "10:00-12:00")]	// inside the 08:00-17:00 shift
		[InlineData("06:00", "18:00", false, "08:00-17:00")]	// covers the shift
		[InlineData("06:00", "10:00", false, "08:00-10:00")]	// starts before it
		[InlineData("14:00", "18:00", false, "14:00-17:00")]	// ends after it
		[InlineData("18:00", "19:00", false, null)]			// wholly outside: nothing saved
		[InlineData("06:00", "18:00", true, "06:00-18:00")]		// non-work hours allowed: unclipped
		public void EmployeeBookingsAreClippedToTheShift(string from, string to, bool nonWork, string expected)
		{
			WoWizard.AtCrewBooking(nonWork);
			WoWizard.Set("ebFromTime", from);
			WoWizard.Set("ebToTime", to);
			WoWizard.Call("OnScheduleWorkOrder");
			string[] e101 = WoWizard.Booked("EmployeeSchedule", 5001).Where(s => s.StartsWith("E101")).ToArray();
			// A null expectation means no E101 row was saved. Otherwise the row holds the clipped
			// span; for example, 06:00-10:00 becomes 08:00-10:00.
			Assert.Equal(expected == null ? new string[0] : new[] { "E101 12-15 " + expected }, e101);
			// The fleet booking of asset 1 keeps the typed times unclipped in every case.
			Assert.Contains("1 12-15 " + from + "-" + to, WoWizard.Booked("FleetEquipmentSchedule", 5001));
		}

		[Fact]
		public void BookingChecksItsTimesAndSelection()
		{
			WoWizard.AtCrewBooking();
			// With no times entered, the complaint comes as a message, not as a validation entry.
			WoWizard.Call("OnScheduleWorkOrder");
			Assert.Contains("Enter a valid start and end time", Host.Current.Messages);
			WoWizard.Set("ebFromTime", "15:00");
			WoWizard.Set("ebToTime", "14:00");
			WoWizard.Call("OnScheduleWorkOrder");
			Assert.Equal(WoWizard.Text("StartTimeBeforeEndTime"), Host.Current.Validation["uccScheduleInfo_ebFromTime"]);

			WoWizard.Open("5002");
			WoWizard.Search("Fleet", "2026-12-15", "2026-12-15", "08:00", "17:00", id: "HEAVY");
			WoWizard.Set("ebFromTime", "15:00");
			WoWizard.Set("ebToTime", "16:00");
			WoWizard.Call("OnSchedulePoolWorkOrder");
			// In pool mode, a booking with no grid row selected is refused with a message. With a
			// row selected but reversed times, the from box gets the validation, and neither
			// attempt writes to the fleet table.
			Assert.Contains(WoWizard.Text("SelectItemFromGrid"), Host.Current.Messages);
			WoWizard.Select("gFPVPoolSchedules", 1);
			WoWizard.Set("ebFromTime", "15:00");
			WoWizard.Set("ebToTime", "14:00");
			WoWizard.Call("OnSchedulePoolWorkOrder");
			Assert.Equal(WoWizard.Text("StartTimeBeforeEndTime"), Host.Current.Validation["uccScheduleInfo_ebFromTime"]);
			Assert.Empty(WoWizard.Booked("FleetEquipmentSchedule", 5002));
		}
	}
}
