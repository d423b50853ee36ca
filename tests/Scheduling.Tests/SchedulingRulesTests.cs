using System.Linq;
using Xunit;

namespace Scheduling.Tests
{
	/// <summary>
	/// The availability rules the scheduling jobs rest on, through SchedulingBaseApplet's loaders as the
	/// work-order wizard reaches them (search, then read the grid it fills).
	/// </summary>
	public class SchedulingRulesTests
	{
		[Theory]
		// Tuesday: E100 has a booking 09:00-12:00, both work 08:00-17:00.
		[InlineData(false, new[] { "12-15 08:00-09:00 E100", "12-15 12:00-17:00 E100", "12-15 08:00-17:00 E101" })]
		[InlineData(true, new[] { "12-15 00:00-09:00 E100", "12-15 12:00-23:59 E100", "12-15 00:00-23:59 E101" })]
		public void PoolFreeBlocksLeaveOutBookingsAndOffShiftHoursUnlessNonWorkHoursAreAllowed(bool nonWork, string[] expected)
		{
			WoWizard.Open("5002");
			WoWizard.Search("Employee", "2026-12-15", "2026-12-15", "", "", nonWork: nonWork, id: "MECHANICS");
			Assert.Equal(expected, WoWizard.Blocks("gEmpPoolSchedules", "gcPResource"));
		}

		[Fact]
		public void AnEmployeeWithNoShiftThatDayHasNoWorkHours()
		{
			// Saturday 19 Dec: E100's Saturday shift expired in 2020, E101 has none.
			WoWizard.Open("5002");
			WoWizard.Search("Employee", "2026-12-19", "2026-12-19", "08:00", "17:00", id: "MECHANICS");
			Assert.Empty(WoWizard.Rows("gEmpPoolSchedules"));
		}

		[Theory]
		[InlineData("1:00", new[] { "12-15 08:00-09:00 E100", "12-15 12:00-17:00 E100", "12-15 08:00-17:00 E101" })]
		[InlineData("1:01", new[] { "12-15 12:00-17:00 E100", "12-15 08:00-17:00 E101" })]
		[InlineData("5:01", new[] { "12-15 08:00-17:00 E101" })]
		public void BlocksShorterThanTheDurationAreLeftOut(string duration, string[] expected)
		{
			WoWizard.Open("5002");
			WoWizard.Search("Employee", "2026-12-15", "2026-12-15", "08:00", "17:00", duration: duration, id: "MECHANICS");
			Assert.Equal(expected, WoWizard.Blocks("gEmpPoolSchedules", "gcPResource"));
		}

		[Fact]
		public void GroupIsFullyAvailableOnlyWhereEveryMemberIsFree()
		{
			// INSP-1 = E102 (09:00-15:00 shift, on leave all 17 Dec), E103 (08:00-17:00), plant 3, vehicle 6.
			WoWizard.Open("5002");
			WoWizard.Search("Group", "2026-12-17", "2026-12-18", "08:00", "17:00", code: "TEAM");
			Assert.Equal(new[] {
				"12-17 08:00-17:00 Partial",
				"12-18 09:00-15:00 Full", "12-18 08:00-09:00 Partial", "12-18 15:00-17:00 Partial" },
				WoWizard.Blocks("gGroupSchedules", "gcGAvailability").OrderBy(s => s.Substring(0, 5)).ThenBy(s => s.EndsWith("Partial")).ThenBy(s => s).ToArray());
			Assert.All(WoWizard.Rows("gGroupSchedules"), r => Assert.Equal("INSP-1", r["gcGGroupID"]));
		}

		[Fact]
		public void GroupBlocksShorterThanTheDurationAreLeftOut()
		{
			WoWizard.Open("5002");
			WoWizard.Search("Group", "2026-12-18", "2026-12-18", "08:00", "17:00", duration: "2:00", code: "TEAM");
			Assert.Equal(new[] { "12-18 09:00-15:00 Full", "12-18 15:00-17:00 Partial" }, WoWizard.Blocks("gGroupSchedules", "gcGAvailability"));
		}
	}
}
