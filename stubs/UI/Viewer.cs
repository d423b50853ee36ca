// Stand-in for the host platform (not part of the scheduling module): the schedule viewer control.
using System;
using System.Collections.Generic;
using Welririx.UI.Web.Controls.LinearAsset;

namespace Welririx.UI.Web.Controls.LinearAsset
{
	/// <summary>Kinds of rows a time viewer shows.</summary>
	public enum FeatureRowType
	{
		Employee,
		EmpSchedule,
		Equipment,
		FleetEquipment,
		FleetSchedule,
		FleetVehicle,
		Plant,
		PlantEquipment,
		PlantSchedule,
		Vehicle,
		VehicleSchedule,
		VehicleTruck
	}
}

namespace Welririx.UI.Web.Controls
{
	/// <summary>Time grid with one row per resource and the resource's booked blocks.</summary>
	public class ScheduleViewer : System.Web.UI.WebControls.WebControl
	{
		/// <summary>A resource row.</summary>
		public class Resource
		{
			public string Key;
			public string Caption;
			public FeatureRowType RowType;
		}

		/// <summary>A booked block; clicking it runs OnOpenScheduleBlock(resourceKey, blockKey).</summary>
		public class Block
		{
			public string ResourceKey;
			public string BlockKey;
			public DateTime Start;
			public DateTime End;
			public string Label;
			public object Source;
		}

		/// <summary>A menu entry on every resource; it runs Method(resourceKey, blockKey).</summary>
		public class MenuCommand
		{
			public string Caption;
			public string Method;
			public int Order;
		}

		private readonly List<Resource> m_Resources = new List<Resource>();
		private readonly List<Block> m_Blocks = new List<Block>();
		private readonly List<MenuCommand> m_Menu = new List<MenuCommand>();

		public DateTime BeginTime { get; set; }
		public DateTime EndTime { get; set; }
		public List<Resource> Resources { get { return m_Resources; } }
		public List<Block> Blocks { get { return m_Blocks; } }
		public List<MenuCommand> Menu { get { return m_Menu; } }

		public void AddResource(string resourceKey, string caption, FeatureRowType rowType, int level)
		{
			m_Resources.Add(new Resource { Key = resourceKey, Caption = caption, RowType = rowType });
		}

		public void AddScheduleBlock(string resourceKey, string blockKey, DateTime start, DateTime end, string label, object source)
		{
			m_Blocks.Add(new Block { ResourceKey = resourceKey, BlockKey = blockKey, Start = start, End = end, Label = label, Source = source });
		}

		public void AddMenuCommandToAllResources(bool separator, string caption, string appletMethod, int level, int order)
		{
			m_Menu.Add(new MenuCommand { Caption = caption, Method = appletMethod, Order = order });
		}
	}
}
