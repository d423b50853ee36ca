/*
 * Drives the service request wizard through the host runtime, as the console opens it. Each test
 * loads request data or passes a request number, then walks the pages: criteria on the info page,
 * a group or pool table, the scheduling viewer, and then booking. Open resets the host and the
 * data store so each test starts from the same seed. The opening argument decides the first page:
 * request 7001, which has an inspector, opens on a pool table, while 7002, given as an object or a
 * string, opens the search page. Call clears validation messages before each handler, so
 * assertions only see messages from that call. Bookings reads back the rows of request 7002 from a
 * schedule table, while LastReturn holds what the wizard hands back on closing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.CRM;
using Welririx.ResourcesManager.Scheduling;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Xunit;

namespace Scheduling.Tests
{
	/// <summary>The service request wizard (ScheduleRequestApplet) through the runtime, as the console drives it.</summary>
	public class ScheduleRequestTests
	{
		private const string Applet = "Welririx.ResourcesManager.Scheduling.ScheduleRequestApplet";

		private static void Open(object arg)
		{
			Host.Reset();
			DataStore.Reset();
			// The argument is either a loaded ServiceRequest or a request number as a string. A
			// failed open reports the Result text as the assertion message.
			Result r = Host.OpenApplet(Applet, new[] { arg }, null, null);
			Assert.True(r.IsSuccess, r.ToString());
		}

		private static ServiceRequest Request(int number)
		{
			ServiceRequest sr = new ServiceRequest { ServiceRequestNumber = number };
			// Fails the test at once if the number is not in the seeded data.
			Assert.False(sr.LoadByKey().IsNoDataFound);
			return sr;
		}

		private static void Set(string id, string value)
		{
			Host.SetValue(Host.Current, Host.Current.Find(id), value);
		}

		private static Result Call(string method, params object[] args)
		{
			Window w = Host.Current;
			// Clearing here keeps a message left from an earlier step from satisfying an assertion
			// about this step.
			w.Validation.Clear();
			return Host.Request(w.Applet, w, () => Host.Invoke(w.Applet, method, args));
		}

		private static void Select(string grid, int row)
		{
			Host.SelectRows(Host.Current, (Grid)Host.Current.Find(grid), new[] { row - 1 });
		}

		/// <summary>The grid's rows as "date|time range|third column|fourth column".</summary>
		private static List<string> Rows(string grid)
		{
			// Value 0 must be a DateTime, or the cast throws. Group grids give rows such as
			// "2026-12-15|09:00:00 - 12:00:00|Partial|CREW-A". Pool grids give the resource name
			// and key in the last two parts, as in "F-100|1".
			return ((Grid)Host.Current.Find(grid)).GetRows()
				.Select(r => ((DateTime)r.Values[0]).ToString("yyyy-MM-dd") + "|" + r.Values[1] + "|" + r.Values[2] + "|" + r.Values[3]).ToList();
		}

		private static int RowOf(string grid, string text)
		{
			// Returns a 1-based row, or 0 when no row matches, because FindIndex gives -1. The
			// pool test asserts a value above 0 before selecting.
			return Rows(grid).FindIndex(r => r == text) + 1;
		}

		private static void Criteria(string type, string id, string from, string to, string start = "", string end = "")
		{
			// All six fields are set every time, so values from an earlier search are overwritten,
			// and omitted times become blank.
			Set("ddbType", type);
			Set("ebID", id);
			Set("srStartDate", from);
			Set("srEndDate", to);
			Set("ebStartTime", start);
			Set("ebEndTime", end);
		}

		private static List<string> Bookings(string table, string resourceColumn)
		{
			// Uses a DataTable filter expression on request 7002. The rows come back in table
			// order, so callers sort them when more than one row is expected.
			return DataStore.Table(table).Select("ServiceRequestNumber = 7002")
				.Select(r => r[resourceColumn] + " " + ((DateTime)r["ScheduledStartDateTime"]).ToString("dd HH:mm") + "-" + ((DateTime)r["ScheduledCompletionDateTime"]).ToString("HH:mm")).ToList();
		}

		private static ScheduleViewer Viewer()
		{
			return (ScheduleViewer)Host.Current.Find("SchedViewer");
		}

		[Fact]
		public void RequestWithInspectorOpensOnTheInspectorsPoolFromItsDates()
		{
			// The inspector E102 is the one member of the INSPECTORS pool.
			Open(Request(7001));

			// The wizard skips the info page and searches the inspector's pool straight away.
			Assert.Equal("ScheduleRequestPoolTable.aspx", Host.Current.Page.ViewPage);
			List<string> rows = Rows("gPoolSchedules");
			// Searched 16-18 Dec from 09:00 (SR start) to 15:00 (SR due); E102 is on leave the 17th.
			Assert.Equal(new[] { "2026-12-16|09:00:00 - 15:00:00|E102|E102", "2026-12-18|09:00:00 - 15:00:00|E102|E102" }, rows);
		}

		[Fact]
		public void RequestWithoutInspectorOrANumberOpensTheSearchPage()
		{
			foreach (object arg in new object[] { Request(7002), "7002" })
			{
				Open(arg);
				Assert.Equal("ScheduleRequestInfoPage.aspx", Host.Current.Page.ViewPage);
				// A loaded request without an inspector and a plain number behave the same, as the
				// loop checks both arguments.
				Assert.Equal("Group", ((DropDownBox)Host.Current.Find("ddbType")).SelectedValue);
				// The type code of a group search looks up usage-group type codes.
				Assert.Equal("UsageGroupTypeCode.Code", ((EditBox)Host.Current.Find("ebTypeCode")).Bind);
			}
		}

		[Fact]
		public void GroupSearchListsFullAndPartialWindows()
		{
			Open("7002");
			Criteria("Group", "CREW-A", "2026-12-14", "2026-12-15", "08:00", "17:00");
			Call("OnInfoPageNext");

			Assert.Equal("ScheduleRequestTable.aspx", Host.Current.Page.ViewPage);
			// Within one date, the Full windows are listed before the Partial ones, which is why
			// 12:00-17:00 comes ahead of 09:00-12:00 on the 15th.
			Assert.Equal(new[]
			{
				"2026-12-14|08:00:00 - 13:00:00|Full|CREW-A",
				"2026-12-14|13:00:00 - 17:00:00|Partial|CREW-A",
				"2026-12-15|08:00:00 - 09:00:00|Full|CREW-A",
				"2026-12-15|12:00:00 - 17:00:00|Full|CREW-A",
				"2026-12-15|09:00:00 - 12:00:00|Partial|CREW-A",
			}, Rows("gGroupSchedules"));

			// A duration leaves out shorter windows; Previous goes back to the criteria.
			Call("OnTablePrev");
			Criteria("Group", "CREW-A", "2026-12-14", "2026-12-15", "08:00", "17:00");
			Set("ebDuration", "4:30");
			Call("OnInfoPageNext");
			// With 4:30 only the two five-hour windows remain. The four-hour 13:00-17:00 window,
			// the three-hour 09:00-12:00 window and the one-hour 08:00-09:00 window are dropped.
			Assert.Equal(new[] { "2026-12-14|08:00:00 - 13:00:00|Full|CREW-A", "2026-12-15|12:00:00 - 17:00:00|Full|CREW-A" }, Rows("gGroupSchedules"));

			// A blank pool ID searches every pool, not the one whose key equals the group's.
			Call("OnTablePrev");
			Criteria("Employee", "", "2026-12-15", "2026-12-15", "08:00", "17:00");
			Call("OnInfoPageNext");
			// E103 shows up because a blank ID searches every employee pool.
			Assert.Contains(Rows("gPoolSchedules"), r => r.EndsWith("|E103"));
		}

		[Fact]
		public void SearchCriteriaAreChecked()
		{
			Open("7002");
			Criteria("Group", "", "", "", "10:00", "10:00");
			Call("OnInfoPageNext");
			Assert.Equal("The start time must be before the end time.", Host.Current.Validation["ebStartTime"]);

			Criteria("Group", "", "", "", "", "");
			Set("ebDuration", "2");
			// "2" is rejected because the duration must be written as HH:mm.
			Call("OnInfoPageNext");
			Assert.Equal("Not a time (HH:mm).", Host.Current.Validation["ebDuration"]);
			Set("ebDuration", "");

			Criteria("Group", "NOPE", "", "", "", "");
			Set("ebTypeCode", "EMP");
			Call("OnInfoPageNext");
			Assert.Equal("The type code does not exist.", Host.Current.Validation["ebTypeCode"]);
			Assert.Equal("The usage group ID does not exist.", Host.Current.Validation["ebID"]);

			// MECHANICS does not exist as a Fleet pool, so the ID is rejected for that type.
			Criteria("Fleet", "MECHANICS", "", "", "", "");
			Call("OnInfoPageNext");
			Assert.Equal("The pool ID does not exist.", Host.Current.Validation["ebID"]);
			Assert.Equal("ScheduleRequestInfoPage.aspx", Host.Current.Page.ViewPage);

			// OnTableNext from the info page does not move the wizard forward.
			Call("OnTableNext");
			Assert.Equal("ScheduleRequestInfoPage.aspx", Host.Current.Page.ViewPage);
		}

		[Fact]
		public void GroupIsEditedInTheViewerAndBooked()
		{
			Open(Request(7002));
			Criteria("Group", "CREW-A", "2026-12-15", "2026-12-15", "08:00", "17:00");
			Call("OnInfoPageNext");
			Call("OnTableNext");
			// Both Next and Check need a selected row first.
			Assert.Equal("Select a row in the grid first.", Host.Current.Validation["gGroupSchedules"]);
			Host.Click(Host.Current, Host.Current.Find("btnCheck"));
			Assert.Equal("Select a row in the grid first.", Host.Current.Validation["gGroupSchedules"]);
			int row = RowOf("gGroupSchedules", "2026-12-15|09:00:00 - 12:00:00|Partial|CREW-A");

			// The availability modal shows the members and their bookings, without a menu.
			Select("gGroupSchedules", row);
			Host.Click(Host.Current, Host.Current.Find("btnCheck"));
			// The availability check opens as a modal and shows existing bookings, such as work
			// order 5001 on E100.
			Assert.True(Host.Current.Modal);
			Assert.Equal("ScheduleRequestAvailCheck.aspx", Host.Current.Page.ViewPage);
			Assert.Equal(new[] { "EMP_E100", "EMP_E101", "FEQ_1", "VEH_5" }, Viewer().Resources.Select(x => x.Key));
			Assert.Contains(Viewer().Blocks, b => b.ResourceKey == "EMP_E100" && b.BlockKey == "WorkOrder_5001" && b.Label == "WO 5001");
			Assert.Empty(Viewer().Menu);
			Call("CloseScheduleViewer");
			Assert.Equal("ScheduleRequestTable.aspx", Host.Current.Page.ViewPage);

			Select("gGroupSchedules", row);
			Call("OnTableNext");
			Assert.Equal("ScheduleRequestSchedPage.aspx", Host.Current.Page.ViewPage);
			Assert.Equal(new[] { "OnAddResource", "OnReplaceResource", "OnRemoveResource" }, Viewer().Menu.Select(m => m.Method));

			// Add E103 from the ELECTRICAL pool.
			Call("OnAddResource", "EMP_E100", "");
			Assert.Equal("ScheduleRequestAddResource.aspx", Host.Current.Page.ViewPage);
			Set("ebID", "ELECTRICAL");
			Call("OnResInfoPageNext");
			// For the selected 09:00-12:00 window, ELECTRICAL lists E101 and E103. Row 2 adds
			// E103.
			Assert.Equal(new[] { "2026-12-15|09:00:00 - 12:00:00|E101|E101", "2026-12-15|09:00:00 - 12:00:00|E103|E103" }, Rows("gPoolSchedules"));
			Select("gPoolSchedules", 2);
			Call("OnAddNewResource");
			// Replace fleet F-100 by F-101 of the CRANES pool.
			Call("OnReplaceResource", "FEQ_1", "");
			Set("ddbType", "Fleet");
			// The job class box is hidden once the type is Fleet.
			Assert.False(Host.Current.Find("ebJobClass").Visible);
			Set("ebID", "CRANES");
			Call("OnResInfoPageNext");
			Select("gPoolSchedules", 1);
			Call("OnAddNewResource");
			// Remove the vehicle.
			Call("OnRemoveResource", "VEH_5", "");
			Assert.Equal("ScheduleRequestSchedPage.aspx", Host.Current.Page.ViewPage);
			Assert.Equal(new[] { "EMP_E100", "EMP_E101", "EMP_E103", "FEQ_2" }, Viewer().Resources.Select(x => x.Key));

			Set("ebFromTime", "10:00");
			Set("ebToTime", "09:00");
			Call("OnScheduleRequest");
			Assert.Equal("The start time must be before the end time.", Host.Current.Validation["ebFromTime"]);

			Set("ebFromTime", "09:00");
			Set("ebToTime", "12:00");
			Set("htmlWorkDesc", "Street light");
			Call("OnScheduleRequest");
			// The return holds the booked start and end as full date-times. Each remaining
			// employee and the fleet asset with key 2 are saved for 09:00-12:00, the removed
			// vehicle gets nothing, and the work description is stored with each row.
			Assert.Equal(new object[] { new DateTime(2026, 12, 15, 9, 0, 0), new DateTime(2026, 12, 15, 12, 0, 0) }, Host.LastReturn);
			Assert.Equal(new[] { "E100 15 09:00-12:00", "E101 15 09:00-12:00", "E103 15 09:00-12:00" }, Bookings("EmployeeSchedule", "Employee").OrderBy(x => x));
			Assert.Equal(new[] { "2 15 09:00-12:00" }, Bookings("FleetEquipmentSchedule", "Asset"));
			Assert.Empty(Bookings("VehicleSchedule", "Asset"));
			Assert.Equal("Street light", DataStore.Table("EmployeeSchedule").Select("ServiceRequestNumber = 7002")[0]["WorkDescription"]);
		}

		[Fact]
		public void BookingsAreClippedToTheShiftsInForceOnTheBookedDay()
		{
			Open(Request(7002));
			// From 2098 E101 works 10:00-14:00 on Tuesdays instead of 08:00-17:00.
			DataTable shifts = DataStore.Table("Availability");
			// Splits E101's Tuesday shift at 2098: the old row expires there, and a copy starts
			// there with 10:00-14:00. ItemArray copies every column first, so the new row only
			// differs in its key, its dates and its times.
			DataRow tuesday = shifts.Select("AvailabilityKey = 8")[0];
			DataRow row = shifts.NewRow();
			row.ItemArray = tuesday.ItemArray;
			tuesday["ExpireDate"] = new DateTime(2098, 1, 1);
			row["AvailabilityKey"] = 99;
			row["EffectiveDate"] = new DateTime(2098, 1, 1);
			row["ShiftBeginTime"] = new DateTime(2000, 1, 1, 10, 0, 0);
			row["ShiftEndTime"] = new DateTime(2000, 1, 1, 14, 0, 0);
			shifts.Rows.Add(row);

			Criteria("Group", "CREW-A", "2099-12-15", "2099-12-15", "08:00", "17:00");
			Call("OnInfoPageNext");
			// With E101's later shift, the group's Full window on that day becomes 10:00-14:00.
			Select("gGroupSchedules", RowOf("gGroupSchedules", "2099-12-15|10:00:00 - 14:00:00|Full|CREW-A"));
			Call("OnTableNext");
			Set("ebFromTime", "09:00");
			Set("ebToTime", "12:00");
			Call("OnScheduleRequest");
			// The same 09:00-12:00 request is cut to 10:00-12:00 for E101, whose new shift applies
			// on that date, while E100 keeps the full span.
			Assert.Equal(new[] { "E100 15 09:00-12:00", "E101 15 10:00-12:00" }, Bookings("EmployeeSchedule", "Employee").OrderBy(x => x));
		}

		[Fact]
		public void AddResourceSearchChecksItsCriteriaAndForgetsAnEarlierPoolAndJobClass()
		{
			Open("7002");
			Criteria("Group", "CREW-A", "2026-12-15", "2026-12-15", "08:00", "17:00");
			Call("OnInfoPageNext");
			Select("gGroupSchedules", RowOf("gGroupSchedules", "2026-12-15|09:00:00 - 12:00:00|Partial|CREW-A"));
			Call("OnTableNext");
			Call("OnAddResource", "EMP_E100", "");
			// Add-resource looks up pool type codes, not the usage-group codes of the main search.
			Assert.Equal("PoolTypeCode.Code", ((EditBox)Host.Current.Find("ebTypeCode")).Bind);

			Set("ebTypeCode", "CREW");
			Set("ebJobClass", "NOPE");
			Call("OnResInfoPageNext");
			Assert.Equal("The type code does not exist.", Host.Current.Validation["ebTypeCode"]);
			// Both bad values are reported on one Next.
			Assert.Equal("The job class does not exist.", Host.Current.Validation["ebJobClass"]);

			Set("ebTypeCode", "");
			Set("ebID", "ELECTRICAL");
			Set("ebJobClass", "INSP");
			Call("OnResInfoPageNext");
			// ELECTRICAL with INSP leaves out E101.
			Assert.DoesNotContain(Rows("gPoolSchedules"), r => r.EndsWith("|E101"));

			Call("OnResTablePrev");
			Set("ebID", "");
			Set("ebJobClass", "");
			Call("OnResInfoPageNext");
			// Going back and blanking the ID and job class lists employees from every pool again,
			// so the earlier filter is not kept.
			Assert.Contains(Rows("gPoolSchedules"), r => r.EndsWith("|E101"));
			Assert.Contains(Rows("gPoolSchedules"), r => r.EndsWith("|E102"));

			Call("OnAddNewResource");
			Assert.Equal("Select a row in the grid first.", Host.Current.Validation["gPoolSchedules"]);
			Call("CloseAddResource");
			Assert.Equal("ScheduleRequestSchedPage.aspx", Host.Current.Page.ViewPage);
		}

		[Fact]
		public void PoolSearchOfEachKindBooksTheSelectedResource()
		{
			// Each case holds the type, pool ID, expected grid row, schedule table and expected
			// saved text. The saved resource is the key in the row's last part, such as 1 for
			// F-100.
			string[][] cases =
			{
				new[] { "Employee", "MECHANICS", "2026-12-15|12:00:00 - 17:00:00|E100|E100", "EmployeeSchedule", "E100 15 12:00-17:00" },
				new[] { "Fleet", "HEAVY", "2026-12-15|12:00:00 - 17:00:00|F-100|1", "FleetEquipmentSchedule", "1 15 12:00-17:00" },
				new[] { "Plant", "POWER", "2026-12-14|12:00:00 - 17:00:00|P-200|3", "PlantEquipmentSchedule", "3 14 12:00-17:00" },
				new[] { "Vehicle", "LIGHTVEH", "2026-12-16|11:00:00 - 17:00:00|V-300|5", "VehicleSchedule", "5 16 11:00-17:00" },
			};
			foreach (string[] c in cases)
			{
				Open("7002");
				Criteria(c[0], c[1], "2026-12-14", "2026-12-16", "08:00", "17:00");
				Call("OnInfoPageNext");
				Assert.Equal("ScheduleRequestPoolTable.aspx", Host.Current.Page.ViewPage);
				int row = RowOf("gPoolSchedules", c[2]);
				Assert.True(row > 0, c[0] + ": " + string.Join("; ", Rows("gPoolSchedules")));
				Select("gPoolSchedules", row);
				// Selecting a pool row fills To with the window end, 17:00 in every case.
				Assert.Equal("17:00", ((EditBox)Host.Current.Find("ebToTime")).Text.Trim());
				Call("OnSchedulePoolRequest");
				Assert.Equal(new[] { c[4] }, Bookings(c[3], c[3] == "EmployeeSchedule" ? "Employee" : "Asset"));
				// Employee bookings return three values, with the employee key at index 2, while
				// the asset kinds return two.
				Assert.Equal(c[0] == "Employee" ? 3 : 2, Host.LastReturn.Length);
			}
		}

		[Fact]
		public void PoolBookingWithDurationAndItsChecks()
		{
			Open("7002");
			Criteria("Employee", "MECHANICS", "2026-12-15", "2026-12-15", "08:00", "17:00");
			Set("ebDuration", "1:30");
			Call("OnInfoPageNext");
			Call("OnSchedulePoolRequest");
			Assert.Equal("Select a row in the grid first.", Host.Current.Validation["gPoolSchedules"]);

			Select("gPoolSchedules", RowOf("gPoolSchedules", "2026-12-15|12:00:00 - 17:00:00|E100|E100"));
			Assert.Equal("12:00", ((EditBox)Host.Current.Find("ebFromTime")).Text);
			// From takes the window start of 12:00, and To takes 12:00 plus the 1:30 duration.
			Assert.Equal("13:30", ((EditBox)Host.Current.Find("ebToTime")).Text);

			Set("ebToTime", "11:00");
			Call("OnSchedulePoolRequest");
			Assert.Equal("The start time must be before the end time.", Host.Current.Validation["ebFromTime"]);

			// Outside the shift (08:00-17:00) the booking is cut to it.
			Set("ebToTime", "18:00");
			Call("OnSchedulePoolRequest");
			// Asking for 12:00-18:00 saves 12:00-17:00, the end of E100's shift.
			Assert.Equal(new[] { "E100 15 12:00-17:00" }, Bookings("EmployeeSchedule", "Employee"));
			Assert.Equal("E100", Host.LastReturn[2]);
		}

		[Fact]
		public void ClickOnABookedBlockOpensItsSourceRecord()
		{
			Open("7002");
			Criteria("Group", "INSP-1", "2026-12-16", "2026-12-16");
			Call("OnInfoPageNext");
			Select("gGroupSchedules", RowOf("gGroupSchedules", "2026-12-16|00:00:00 - 11:00:00|Partial|INSP-1"));
			Call("OnTableNext");
			ScheduleViewer viewer = Viewer();
			// The viewer shows other requests' bookings, such as 7001 on E103, labelled with their
			// number.
			Assert.Contains(viewer.Blocks, b => b.ResourceKey == "EMP_E103" && b.BlockKey == "ServiceRequest_7001" && b.Label == "SR 7001");
			// Time outside the shifts is labelled as such, not with the note of the booking before it.
			Assert.Equal(new[] { "Unavailable", "Unavailable" }, viewer.Blocks.Where(b => b.BlockKey == ScheduleSource.OtherWork.ToString()).Select(b => b.Label));

			Call("OnOpenScheduleBlock", "EMP_E103", "ServiceRequest_7001");
			// A service request block opens its info viewer as a child applet, and closing it
			// returns to the scheduling page.
			Assert.IsType<SRInfoViewerChildApplet>(Host.Current.Applet);
			Assert.Equal("Street light out", ((Label)Host.Current.Find("lbDescription")).Text);
			Host.CloseApplet(Host.Current.Applet, new object[0]);

			Call("OnOpenScheduleBlock", "EMP_E100", "WorkOrder_5001");
			Assert.Equal("WorkOrderViewerApplet", Host.Current.Applet.GetType().Name);
			Host.CloseApplet(Host.Current.Applet, new object[0]);
			Call("OnOpenScheduleBlock", "FEQ_1", "GroupProject_301");
			Assert.Equal("GroupProjectViewerApplet", Host.Current.Applet.GetType().Name);
			Host.CloseApplet(Host.Current.Applet, new object[0]);
			// F-100's inspection on the 17th, in the viewer of CREW-A.
			Call("OnSchedPrev");
			Call("OnTablePrev");
			Criteria("Group", "CREW-A", "2026-12-17", "2026-12-17");
			Call("OnInfoPageNext");
			Select("gGroupSchedules", RowOf("gGroupSchedules", "2026-12-17|10:00:00 - 11:00:00|Partial|CREW-A"));
			Call("OnTableNext");
			// The inspection block's key is looked up from the viewer by resource and label rather
			// than written out.
			Call("OnOpenScheduleBlock", "FEQ_1", Viewer().Blocks.Single(b => b.ResourceKey == "FEQ_1" && b.Label == "Insp 9001").BlockKey);
			Assert.Equal("9001", ((Label)Host.Current.Find("lbInspectionNumber")).Text);
			Host.CloseApplet(Host.Current.Applet, new object[0]);
			Assert.Equal("ScheduleRequestSchedPage.aspx", Host.Current.Page.ViewPage);
		}
	}
}
