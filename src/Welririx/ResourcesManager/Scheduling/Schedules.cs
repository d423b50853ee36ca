using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Resources;
using Welririx.AssetManagement;
using Welririx.AssetManagement.Fleet;
using Welririx.AssetManagement.Plant;
using Welririx.WorkManagement;
using Welririx.CRM;

namespace Welririx.ResourcesManager.Scheduling
{
	#region ScheduleSource

	/// <summary>
	/// What a booking is for. Each applet names a kind of work its own way (the work-order viewer
	/// InspectionInstance, Leave and Other, the request viewer AssetInspection, EmployeeLeave and
	/// OtherWork, the group-project viewer Inspection, LeaveRequest and Other), so the names of one
	/// kind share one value and a booking is recognised by every applet. An applet builds and parses
	/// its block keys with the same member (ToString() or the int value), so they round-trip.
	/// </summary>
	public enum ScheduleSource
	{
		WorkOrder			= 1,
		ServiceRequest		= 2,
		GroupProject		= 3,
		Inspection			= 4,
		InspectionInstance	= Inspection,
		AssetInspection		= Inspection,
		Leave				= 5,
		EmployeeLeave		= Leave,
		LeaveRequest		= Leave,
		Other				= 6,
		OtherWork			= Other
	}

	#endregion

	#region Interfaces

	/// <summary>A booking of an employee (table EmployeeSchedule).</summary>
	public interface IEmployeeSchedule
	{
		/// <summary>The booked employee; set its EmployeeID before adding.</summary>
		IEmployee Employee { get; }

		/// <summary>The work order booked for (Source WorkOrder).</summary>
		IWorkOrder WorkOrder { get; }

		/// <summary>The service request booked for (Source ServiceRequest).</summary>
		IServiceRequest ServiceRequestNumber { get; }

		/// <summary>The group project booked for (Source GroupProject).</summary>
		IGroupProject GroupProject { get; }

		/// <summary>The inspection number booked for (inspection sources).</summary>
		int Inspection { get; set; }

		/// <summary>The asset type of the inspected asset (inspection sources).</summary>
		IAssetType AssetType { get; }

		ScheduleSource Source { get; set; }
		DateTime ScheduledStartDateTime { get; set; }
		DateTime ScheduledCompletionDateTime { get; set; }
		string WorkDescription { get; set; }

		/// <summary>Inserts a new booking row from the current values; every call adds another row.</summary>
		Result AddEmployeeSchedule();
	}

	/// <summary>A booking of a fleet equipment asset (table FleetEquipmentSchedule).</summary>
	public interface IFleetEquipmentSchedule
	{
		IFleetEquipment Asset { get; }
		IWorkOrder WorkOrder { get; }
		IServiceRequest ServiceRequestNumber { get; }
		IGroupProject GroupProject { get; }
		int Inspection { get; set; }
		IAssetType AssetType { get; }
		ScheduleSource Source { get; set; }
		DateTime ScheduledStartDateTime { get; set; }
		DateTime ScheduledCompletionDateTime { get; set; }
		string WorkDescription { get; set; }
		Result AddFleetEquipmentSchedule();
	}

	/// <summary>A booking of a plant equipment asset (table PlantEquipmentSchedule).</summary>
	public interface IPlantEquipmentSchedule
	{
		IPlantEquipment Asset { get; }
		IWorkOrder WorkOrder { get; }
		IServiceRequest ServiceRequestNumber { get; }
		IGroupProject GroupProject { get; }
		int Inspection { get; set; }
		IAssetType AssetType { get; }
		ScheduleSource Source { get; set; }
		DateTime ScheduledStartDateTime { get; set; }
		DateTime ScheduledCompletionDateTime { get; set; }
		string WorkDescription { get; set; }
		Result AddPlantEquipmentSchedule();
	}

	/// <summary>A booking of a vehicle (table VehicleSchedule).</summary>
	public interface IVehicleSchedule
	{
		IVehicle Asset { get; }
		IWorkOrder WorkOrder { get; }
		IServiceRequest ServiceRequestNumber { get; }
		IGroupProject GroupProject { get; }
		int Inspection { get; set; }
		IAssetType AssetType { get; }
		ScheduleSource Source { get; set; }
		DateTime ScheduledStartDateTime { get; set; }
		DateTime ScheduledCompletionDateTime { get; set; }
		string WorkDescription { get; set; }
		Result AddVehicleSchedule();
	}

	/// <summary>Employee bookings matching criteria (enumerates IEmployeeSchedule).</summary>
	public interface IEmployeeScheduleCollection : IEnumerable
	{
		int Count { get; }

		/// <summary>
		/// Loads the bookings whose row matches <paramref name="criteria"/> (common IDs
		/// "EmployeeSchedule.&lt;Column&gt;") and, when given, <paramref name="preCriteria"/> too;
		/// sorted by start. NoDataFound when none match.
		/// </summary>
		Result Load(DBOperativeCollection preCriteria, DBOperativeCollection criteria);
	}

	/// <summary>Fleet equipment bookings matching criteria (enumerates IFleetEquipmentSchedule).</summary>
	public interface IFleetEquipmentScheduleCollection : IEnumerable
	{
		int Count { get; }
		Result Load(DBOperativeCollection preCriteria, DBOperativeCollection criteria);
	}

	/// <summary>Plant equipment bookings matching criteria (enumerates IPlantEquipmentSchedule).</summary>
	public interface IPlantEquipmentScheduleCollection : IEnumerable
	{
		int Count { get; }
		Result Load(DBOperativeCollection preCriteria, DBOperativeCollection criteria);
	}

	/// <summary>Vehicle bookings matching criteria (enumerates IVehicleSchedule).</summary>
	public interface IVehicleScheduleCollection : IEnumerable
	{
		int Count { get; }
		Result Load(DBOperativeCollection preCriteria, DBOperativeCollection criteria);
	}

	#endregion

	#region ScheduleBase

	/// <summary>
	/// A booking of one resource. The schedule tables share the columns Source (the ScheduleSource
	/// name), WorkOrder, ServiceRequestNumber, GroupProject, Inspection, AssetType,
	/// ScheduledStartDateTime, ScheduledCompletionDateTime and WorkDescription, plus a key column of
	/// their own and the resource column (Employee: employee ID; Asset: asset key).
	/// </summary>
	public abstract class ScheduleBase
	{
		private int m_ScheduleKey						= 0;
		private Welririx.WorkManagement.WorkOrder m_WorkOrder	= new Welririx.WorkManagement.WorkOrder();
		private ServiceRequest m_ServiceRequest			= new ServiceRequest();
		private GroupProject m_GroupProject				= new GroupProject();
		private int m_Inspection						= 0;
		private AssetTypeCode m_AssetType				= new AssetTypeCode();
		private ScheduleSource m_Source					= ScheduleSource.Other;
		private DateTime m_ScheduledStartDateTime		= NullDefault.DateTimeDefault;
		private DateTime m_ScheduledCompletionDateTime	= NullDefault.DateTimeDefault;
		private string m_WorkDescription				= "";

		protected ScheduleBase()
		{
		}

		#region Kind

		internal abstract string TableName { get; }
		internal abstract string KeyColumn { get; }
		internal abstract string ResourceColumn { get; }

		/// <summary>The resource's key as stored, or null when none is set.</summary>
		internal abstract object ResourceValue { get; }

		/// <summary>Sets the resource from a schedule row.</summary>
		internal abstract void ReadResource(DataRow row);

		#endregion

		#region Properties

		/// <summary>The booking row's key; 0 until loaded or added (the last row added).</summary>
		internal int ScheduleKey
		{
			get { return m_ScheduleKey; }
		}

		public IWorkOrder WorkOrder
		{
			get { return m_WorkOrder; }
		}

		public IServiceRequest ServiceRequestNumber
		{
			get { return m_ServiceRequest; }
		}

		public IGroupProject GroupProject
		{
			get { return m_GroupProject; }
		}

		public int Inspection
		{
			get { return m_Inspection; }
			set { m_Inspection = value; }
		}

		public IAssetType AssetType
		{
			get { return m_AssetType; }
		}

		public ScheduleSource Source
		{
			get { return m_Source; }
			set { m_Source = value; }
		}

		public DateTime ScheduledStartDateTime
		{
			get { return m_ScheduledStartDateTime; }
			set { m_ScheduledStartDateTime = value; }
		}

		public DateTime ScheduledCompletionDateTime
		{
			get { return m_ScheduledCompletionDateTime; }
			set { m_ScheduledCompletionDateTime = value; }
		}

		public string WorkDescription
		{
			get { return m_WorkDescription; }
			set { m_WorkDescription = value ?? ""; }
		}

		#endregion

		#region Rows

		/// <summary>
		/// Inserts a new booking row from the current values, with a new key, on every call: the
		/// applets add one booking per matching shift row with the same object. The resource and a
		/// start are required, and the completion may not be before the start.
		/// </summary>
		internal Result Insert()
		{
			object oResource = ResourceValue;
			if (oResource == null)
				return Result.Error("ResourceRequired");
			if (m_ScheduledStartDateTime == NullDefault.DateTimeDefault || m_ScheduledCompletionDateTime == NullDefault.DateTimeDefault)
				return Result.Error("ScheduleTimeRequired");
			if (m_ScheduledCompletionDateTime < m_ScheduledStartDateTime)
				return Result.Error("StartTimeBeforeEndTime");

			DataRow row = SchedulingStore.NewRow(TableName);
			m_ScheduleKey = SchedulingStore.NextKey(TableName, KeyColumn);
			SchedulingStore.SetField(row, KeyColumn, m_ScheduleKey);
			SchedulingStore.SetField(row, ResourceColumn, oResource);
			SchedulingStore.SetField(row, "Source", m_Source.ToString());
			SchedulingStore.SetField(row, "WorkOrder", m_WorkOrder.WorkOrderNumber);
			SchedulingStore.SetField(row, "ServiceRequestNumber", m_ServiceRequest.ServiceRequestNumber);
			SchedulingStore.SetField(row, "GroupProject", m_GroupProject.GroupProjectKey);
			SchedulingStore.SetField(row, "Inspection", m_Inspection);
			SchedulingStore.SetField(row, "AssetType", m_AssetType.AssetType);
			SchedulingStore.SetField(row, "ScheduledStartDateTime", m_ScheduledStartDateTime);
			SchedulingStore.SetField(row, "ScheduledCompletionDateTime", m_ScheduledCompletionDateTime);
			SchedulingStore.SetField(row, "WorkDescription", m_WorkDescription);
			SchedulingStore.AddRow(row);
			return Result.Success;
		}

		/// <summary>Sets every field from a schedule row.</summary>
		internal void ReadRow(DataRow row)
		{
			m_ScheduleKey = SchedulingStore.GetInt(row, KeyColumn);
			ReadResource(row);
			m_Source = ParseSource(SchedulingStore.GetString(row, "Source"));
			m_WorkOrder = new Welririx.WorkManagement.WorkOrder();
			m_WorkOrder.WorkOrderNumber = SchedulingStore.GetInt(row, "WorkOrder");
			m_ServiceRequest = new ServiceRequest();
			m_ServiceRequest.ServiceRequestNumber = SchedulingStore.GetInt(row, "ServiceRequestNumber");
			m_GroupProject = new GroupProject();
			m_GroupProject.GroupProjectKey = SchedulingStore.GetInt(row, "GroupProject");
			m_Inspection = SchedulingStore.GetInt(row, "Inspection");
			m_AssetType = new AssetTypeCode();
			m_AssetType.AssetType = SchedulingStore.GetInt(row, "AssetType");
			m_ScheduledStartDateTime = SchedulingStore.GetDate(row, "ScheduledStartDateTime");
			m_ScheduledCompletionDateTime = SchedulingStore.GetDate(row, "ScheduledCompletionDateTime");
			m_WorkDescription = SchedulingStore.GetString(row, "WorkDescription");
		}

		/// <summary>The source stored as a name or a number; Other when unknown.</summary>
		internal static ScheduleSource ParseSource(string text)
		{
			ScheduleSource source;
			if (text != null && Enum.TryParse<ScheduleSource>(text.Trim(), true, out source) && Enum.IsDefined(typeof(ScheduleSource), source))
				return source;
			return ScheduleSource.Other;
		}

		#endregion
	}

	#endregion

	#region Schedule kinds

	/// <summary>A booking of an employee.</summary>
	public class EmployeeSchedule : ScheduleBase, IEmployeeSchedule
	{
		private Employee m_Employee = new Employee();

		public EmployeeSchedule() : base()
		{
		}

		internal override string TableName { get { return SchedulingStore.EmployeeScheduleTable; } }
		internal override string KeyColumn { get { return "EmployeeScheduleKey"; } }
		internal override string ResourceColumn { get { return "Employee"; } }

		internal override object ResourceValue
		{
			get
			{
				string sID = m_Employee.EmployeeID.Trim();
				return sID.Length > 0 ? sID : null;
			}
		}

		internal override void ReadResource(DataRow row)
		{
			m_Employee = new Employee();
			m_Employee.EmployeeID = SchedulingStore.GetString(row, ResourceColumn).Trim();
		}

		public IEmployee Employee
		{
			get { return m_Employee; }
		}

		/// <summary>Inserts a new booking row for the employee; every call adds another row.</summary>
		public Result AddEmployeeSchedule()
		{
			return Insert();
		}
	}

	/// <summary>A booking of an asset of the class TAsset; the resource column is Asset (the asset key).</summary>
	public abstract class AssetScheduleBase<TAsset> : ScheduleBase where TAsset : class, IAsset, new()
	{
		private TAsset m_Asset = new TAsset();

		protected AssetScheduleBase() : base()
		{
		}

		/// <summary>The booked asset.</summary>
		internal TAsset AssetObject
		{
			get { return m_Asset; }
		}

		internal override string ResourceColumn { get { return "Asset"; } }

		internal override object ResourceValue
		{
			get { return m_Asset.AssetKey > 0 ? (object)m_Asset.AssetKey : null; }
		}

		internal override void ReadResource(DataRow row)
		{
			m_Asset = new TAsset();
			m_Asset.AssetKey = SchedulingStore.GetInt(row, ResourceColumn);
		}
	}

	/// <summary>A booking of a fleet equipment asset.</summary>
	public class FleetEquipmentSchedule : AssetScheduleBase<FleetEquipment>, IFleetEquipmentSchedule
	{
		public FleetEquipmentSchedule() : base()
		{
		}

		internal override string TableName { get { return SchedulingStore.FleetEquipmentScheduleTable; } }
		internal override string KeyColumn { get { return "FleetEquipmentScheduleKey"; } }

		public IFleetEquipment Asset
		{
			get { return AssetObject; }
		}

		/// <summary>Inserts a new booking row for the asset; every call adds another row.</summary>
		public Result AddFleetEquipmentSchedule()
		{
			return Insert();
		}
	}

	/// <summary>A booking of a plant equipment asset.</summary>
	public class PlantEquipmentSchedule : AssetScheduleBase<PlantEquipment>, IPlantEquipmentSchedule
	{
		public PlantEquipmentSchedule() : base()
		{
		}

		internal override string TableName { get { return SchedulingStore.PlantEquipmentScheduleTable; } }
		internal override string KeyColumn { get { return "PlantEquipmentScheduleKey"; } }

		public IPlantEquipment Asset
		{
			get { return AssetObject; }
		}

		/// <summary>Inserts a new booking row for the asset; every call adds another row.</summary>
		public Result AddPlantEquipmentSchedule()
		{
			return Insert();
		}
	}

	/// <summary>A booking of a vehicle.</summary>
	public class VehicleSchedule : AssetScheduleBase<Vehicle>, IVehicleSchedule
	{
		public VehicleSchedule() : base()
		{
		}

		internal override string TableName { get { return SchedulingStore.VehicleScheduleTable; } }
		internal override string KeyColumn { get { return "VehicleScheduleKey"; } }

		public IVehicle Asset
		{
			get { return AssetObject; }
		}

		/// <summary>Inserts a new booking row for the vehicle; every call adds another row.</summary>
		public Result AddVehicleSchedule()
		{
			return Insert();
		}
	}

	#endregion

	#region Schedule collections

	/// <summary>The bookings of one schedule table that match the applets' criteria, sorted by start.</summary>
	public abstract class ScheduleCollectionBase : IEnumerable
	{
		private readonly ArrayList m_Items = new ArrayList();

		protected ScheduleCollectionBase()
		{
		}

		/// <summary>A new, empty booking of this kind.</summary>
		internal abstract ScheduleBase CreateSchedule();

		public int Count
		{
			get { return m_Items.Count; }
		}

		public IEnumerator GetEnumerator()
		{
			return m_Items.GetEnumerator();
		}

		/// <summary>
		/// Loads the bookings whose row matches <paramref name="criteria"/> and, when given,
		/// <paramref name="preCriteria"/> too (the applets always pass null there); sorted by start,
		/// then key. NoDataFound when none match.
		/// </summary>
		public Result Load(DBOperativeCollection preCriteria, DBOperativeCollection criteria)
		{
			m_Items.Clear();
			string sTable = CreateSchedule().TableName;
			List<ScheduleBase> schedules = new List<ScheduleBase>();
			foreach (DataRow row in DataStore.Select(sTable, criteria))
			{
				if (preCriteria != null && preCriteria.Count > 0 && !preCriteria.Matches(row))
					continue;

				ScheduleBase oSchedule = CreateSchedule();
				oSchedule.ReadRow(row);
				schedules.Add(oSchedule);
			}

			schedules.Sort(delegate(ScheduleBase a, ScheduleBase b)
			{
				int iCompare = a.ScheduledStartDateTime.CompareTo(b.ScheduledStartDateTime);
				return iCompare != 0 ? iCompare : a.ScheduleKey.CompareTo(b.ScheduleKey);
			});
			m_Items.AddRange(schedules);
			return m_Items.Count > 0 ? Result.Success : Result.NoDataFound;
		}
	}

	/// <summary>Employee bookings matching criteria.</summary>
	public class EmployeeScheduleCollection : ScheduleCollectionBase, IEmployeeScheduleCollection
	{
		public EmployeeScheduleCollection() : base()
		{
		}

		internal override ScheduleBase CreateSchedule()
		{
			return new EmployeeSchedule();
		}
	}

	/// <summary>Fleet equipment bookings matching criteria.</summary>
	public class FleetEquipmentScheduleCollection : ScheduleCollectionBase, IFleetEquipmentScheduleCollection
	{
		public FleetEquipmentScheduleCollection() : base()
		{
		}

		internal override ScheduleBase CreateSchedule()
		{
			return new FleetEquipmentSchedule();
		}
	}

	/// <summary>Plant equipment bookings matching criteria.</summary>
	public class PlantEquipmentScheduleCollection : ScheduleCollectionBase, IPlantEquipmentScheduleCollection
	{
		public PlantEquipmentScheduleCollection() : base()
		{
		}

		internal override ScheduleBase CreateSchedule()
		{
			return new PlantEquipmentSchedule();
		}
	}

	/// <summary>Vehicle bookings matching criteria.</summary>
	public class VehicleScheduleCollection : ScheduleCollectionBase, IVehicleScheduleCollection
	{
		public VehicleScheduleCollection() : base()
		{
		}

		internal override ScheduleBase CreateSchedule()
		{
			return new VehicleSchedule();
		}
	}

	#endregion
}
