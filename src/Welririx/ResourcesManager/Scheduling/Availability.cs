using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

using Welririx.Core;
using Welririx.Resources;

namespace Welririx.ResourcesManager.Scheduling
{
	/// <summary>
	/// A span of time on one day, start inclusive and end exclusive.
	/// </summary>
	internal struct TimeBlock
	{
		public DateTime Start;
		public DateTime End;

		public TimeBlock(DateTime start, DateTime end)
		{
			Start = start;
			End = end;
		}

		/// <summary>True when the block has no length.</summary>
		public bool IsEmpty
		{
			get { return End <= Start; }
		}
	}

	/// <summary>
	/// Free-time arithmetic behind GetResourceAvailability and the usage groups' full and partial
	/// availability: the asked window on a day, less the resource's bookings and, for employees when
	/// only work hours count, less the time outside their shift for that weekday.
	/// The blocks handed to callers go into a Hashtable: Key = block start DateTime, Value = block
	/// end DateTime, both on the asked day.
	/// </summary>
	internal static class ResourceAvailability
	{
		#region Time window

		/// <summary>
		/// Reads a time of day as the applets pass it: "HH:mm", "H:m" or "HH:mm:ss", with blanks
		/// around it (" 17:00:00" is a half of a "08:00:00 - 17:00:00" grid cell). Seconds are
		/// dropped so blocks stay on whole minutes. A blank text gives the default.
		/// </summary>
		public static bool TryParseTime(string text, TimeSpan blankDefault, out TimeSpan time)
		{
			time = blankDefault;
			if (text == null || text.Trim().Length == 0)
				return true;

			string[] arrParts = text.Trim().Split(':');
			if (arrParts.Length < 1 || arrParts.Length > 3)
				return false;

			int[] arrValues = new int[3];
			for (int i = 0; i < arrParts.Length; i++)
			{
				if (!Int32.TryParse(arrParts[i].Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out arrValues[i]))
					return false;
			}
			if (arrValues[1] > 59 || arrValues[2] > 59)
				return false;

			time = new TimeSpan(arrValues[0], arrValues[1], 0);
			return true;
		}

		/// <summary>
		/// The window [day + fromTime, day + toTime]. A blank start is midnight and a blank end 23:59;
		/// an end of 24:00 or later is held at 23:59 so the window stays on the day. A window whose
		/// end is not after its start is empty (no blocks, no error).
		/// </summary>
		public static Result GetWindow(DateTime day, string fromTime, string toTime, out TimeBlock window)
		{
			DateTime dtDay = day.Date;
			TimeSpan tsLastMinute = new TimeSpan(23, 59, 0);
			TimeSpan tsFrom;
			TimeSpan tsTo;

			window = new TimeBlock(dtDay, dtDay);
			if (!TryParseTime(fromTime, TimeSpan.Zero, out tsFrom))
				return Result.Error("InvalidTime: " + fromTime);
			if (!TryParseTime(toTime, tsLastMinute, out tsTo))
				return Result.Error("InvalidTime: " + toTime);

			if (tsFrom > tsLastMinute)
				tsFrom = tsLastMinute;
			if (tsTo > tsLastMinute)
				tsTo = tsLastMinute;

			window = new TimeBlock(dtDay + tsFrom, dtDay + tsTo);
			return Result.Success;
		}

		#endregion

		#region Free time of one resource

		/// <summary>
		/// The employee's free blocks in the window on the day: the window, within the employee's
		/// shifts when <paramref name="workHoursOnly"/> is set, less every booking of the employee.
		/// </summary>
		public static Result EmployeeFreeBlocks(IEmployee employee, DateTime day, string fromTime, string toTime,
			bool workHoursOnly, out List<TimeBlock> free)
		{
			free = new List<TimeBlock>();
			TimeBlock window;
			Result res = GetWindow(day, fromTime, toTime, out window);
			if (!res.IsSuccess || window.IsEmpty || employee == null || employee.EmployeeID == null || employee.EmployeeID.Length == 0)
				return res;

			free.Add(window);
			if (workHoursOnly)
			{
				List<TimeBlock> shifts;
				res = WorkHours(employee, window, out shifts);
				if (!res.IsSuccess)
				{
					free.Clear();
					return res;
				}
				if (shifts != null)
					free = Intersect(free, shifts);
			}
			free = Subtract(free, BookedBlocks(SchedulingStore.EmployeeScheduleTable, "Employee", employee.EmployeeID, window));
			return res;
		}

		/// <summary>The asset's free blocks in the window on the day: the window less every booking of the asset in the given schedule table.</summary>
		public static Result AssetFreeBlocks(string scheduleTable, int assetKey, DateTime day, string fromTime, string toTime,
			out List<TimeBlock> free)
		{
			free = new List<TimeBlock>();
			TimeBlock window;
			Result res = GetWindow(day, fromTime, toTime, out window);
			if (!res.IsSuccess || window.IsEmpty || assetKey <= 0)
				return res;

			free.Add(window);
			free = Subtract(free, BookedBlocks(scheduleTable, "Asset", assetKey, window));
			return res;
		}

		/// <summary>
		/// The employee's working time inside the window: the window less the off-shift spans the
		/// employee reports for it (IEmployee.GetEmployeeUnavailableTime, which reads the shift rows of
		/// that weekday in effect on that date), or null when the employee has no shift rows at all.
		/// No shift rows means no shift is known and every hour counts, as the booking code then saves
		/// the asked times unclipped (it clips only when Availabilities.Count > 0).
		/// </summary>
		public static Result WorkHours(IEmployee employee, TimeBlock window, out List<TimeBlock> workHours)
		{
			workHours = null;
			if (employee.Availabilities == null || employee.Availabilities.Count == 0)
				return Result.Success;

			Hashtable htOffShift = new Hashtable();
			Result res = employee.GetEmployeeUnavailableTime(window.Start, window.End, ref htOffShift);
			if (!res.IsSuccess)
				return res;

			List<TimeBlock> offShift = new List<TimeBlock>();
			foreach (DictionaryEntry entry in htOffShift)
			{
				offShift.Add(new TimeBlock((DateTime)entry.Key, (DateTime)entry.Value));
			}
			List<TimeBlock> whole = new List<TimeBlock>();
			whole.Add(window);
			workHours = Subtract(whole, offShift);
			return res;
		}

		/// <summary>The bookings of the resource in the schedule table that overlap the window, cut to the window.</summary>
		public static List<TimeBlock> BookedBlocks(string scheduleTable, string resourceColumn, object resourceValue, TimeBlock window)
		{
			List<TimeBlock> booked = new List<TimeBlock>();
			foreach (DataRow row in SchedulingStore.FindRows(scheduleTable, resourceColumn, resourceValue))
			{
				DateTime dtStart = SchedulingStore.GetDate(row, "ScheduledStartDateTime");
				DateTime dtEnd = SchedulingStore.GetDate(row, "ScheduledCompletionDateTime");
				if (dtStart < window.End && dtEnd > window.Start)
				{
					booked.Add(new TimeBlock(dtStart < window.Start ? window.Start : dtStart,
						dtEnd > window.End ? window.End : dtEnd));
				}
			}
			return Merge(booked);
		}

		#endregion

		#region Usage groups

		/// <summary>
		/// Splits the window by how many of the members are free: <paramref name="full"/> gets the
		/// spans where every member is free, <paramref name="partial"/> the spans where some but not
		/// all are. Adjacent spans of the same kind are joined. No members gives no blocks.
		/// </summary>
		public static void Combine(List<List<TimeBlock>> members, out List<TimeBlock> full, out List<TimeBlock> partial)
		{
			full = new List<TimeBlock>();
			partial = new List<TimeBlock>();
			if (members == null || members.Count == 0)
				return;

			List<DateTime> bounds = new List<DateTime>();
			foreach (List<TimeBlock> memberFree in members)
			{
				foreach (TimeBlock tb in memberFree)
				{
					if (!bounds.Contains(tb.Start))
						bounds.Add(tb.Start);
					if (!bounds.Contains(tb.End))
						bounds.Add(tb.End);
				}
			}
			bounds.Sort();

			for (int i = 0; i + 1 < bounds.Count; i++)
			{
				TimeBlock segment = new TimeBlock(bounds[i], bounds[i + 1]);
				int iFree = 0;
				foreach (List<TimeBlock> memberFree in members)
				{
					if (Covers(memberFree, segment))
						iFree++;
				}

				if (iFree == members.Count)
					Append(full, segment);
				else if (iFree > 0)
					Append(partial, segment);
			}
		}

		#endregion

		#region Block arithmetic

		/// <summary>Writes the blocks into the table (cleared first): start DateTime -> end DateTime.</summary>
		public static void Fill(Hashtable blocks, List<TimeBlock> free)
		{
			blocks.Clear();
			foreach (TimeBlock tb in free)
			{
				if (!tb.IsEmpty)
					blocks[tb.Start] = tb.End;
			}
		}

		/// <summary>The parts of <paramref name="free"/> outside every block of <paramref name="taken"/>.</summary>
		public static List<TimeBlock> Subtract(List<TimeBlock> free, List<TimeBlock> taken)
		{
			List<TimeBlock> result = new List<TimeBlock>(free);
			foreach (TimeBlock cut in taken)
			{
				List<TimeBlock> next = new List<TimeBlock>();
				foreach (TimeBlock tb in result)
				{
					if (cut.End <= tb.Start || cut.Start >= tb.End)
					{
						next.Add(tb);
						continue;
					}
					if (cut.Start > tb.Start)
						next.Add(new TimeBlock(tb.Start, cut.Start));
					if (cut.End < tb.End)
						next.Add(new TimeBlock(cut.End, tb.End));
				}
				result = next;
			}
			return Merge(result);
		}

		/// <summary>The parts of <paramref name="free"/> inside some block of <paramref name="allowed"/>.</summary>
		public static List<TimeBlock> Intersect(List<TimeBlock> free, List<TimeBlock> allowed)
		{
			List<TimeBlock> result = new List<TimeBlock>();
			foreach (TimeBlock a in free)
			{
				foreach (TimeBlock b in allowed)
				{
					DateTime dtStart = a.Start > b.Start ? a.Start : b.Start;
					DateTime dtEnd = a.End < b.End ? a.End : b.End;
					if (dtEnd > dtStart)
						result.Add(new TimeBlock(dtStart, dtEnd));
				}
			}
			return Merge(result);
		}

		/// <summary>The blocks sorted by start, with overlapping or touching blocks joined and empty ones dropped.</summary>
		public static List<TimeBlock> Merge(List<TimeBlock> blocks)
		{
			List<TimeBlock> sorted = new List<TimeBlock>();
			foreach (TimeBlock tb in blocks)
			{
				if (!tb.IsEmpty)
					sorted.Add(tb);
			}
			sorted.Sort(delegate(TimeBlock a, TimeBlock b) { return a.Start.CompareTo(b.Start); });

			List<TimeBlock> result = new List<TimeBlock>();
			foreach (TimeBlock tb in sorted)
			{
				Append(result, tb);
			}
			return result;
		}

		/// <summary>Adds a block at the end of a sorted list, joining it to the last block when they touch or overlap.</summary>
		private static void Append(List<TimeBlock> list, TimeBlock block)
		{
			if (list.Count > 0 && block.Start <= list[list.Count - 1].End)
			{
				TimeBlock last = list[list.Count - 1];
				if (block.End > last.End)
					last.End = block.End;
				list[list.Count - 1] = last;
			}
			else
			{
				list.Add(block);
			}
		}

		/// <summary>True when one block of the list holds the whole segment.</summary>
		private static bool Covers(List<TimeBlock> free, TimeBlock segment)
		{
			foreach (TimeBlock tb in free)
			{
				if (tb.Start <= segment.Start && tb.End >= segment.End)
					return true;
			}
			return false;
		}

		#endregion
	}
}
