using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Resources;
using Welririx.AssetManagement;
using Welririx.AssetManagement.Fleet;
using Welririx.AssetManagement.Plant;

namespace Welririx.ResourcesManager.Scheduling
{
	#region Interfaces

	/// <summary>A usage group (table UsageGroupType): employees and assets scheduled together.</summary>
	public interface IUsageGroupType
	{
		/// <summary>Primary key; real groups have keys of 2 and up (1 or less means "no group chosen").</summary>
		int UsageGroupKey { get; set; }

		/// <summary>The user-facing group ID.</summary>
		string GroupID { get; set; }

		string Description { get; set; }

		/// <summary>The group's type code.</summary>
		IUsageGroupTypeCode GroupType { get; }

		IUsageGroupEmployeeCollection UsageGroupEmployees { get; }
		IUsageGroupFleetEquipmentCollection UsageGroupFleetEquipments { get; }
		IUsageGroupPlantEquipmentCollection UsageGroupPlantEquipments { get; }
		IUsageGroupVehicleCollection UsageGroupVehicles { get; }

		/// <summary>Loads the group and its members by UsageGroupKey; NoDataFound when absent.</summary>
		Result LoadByKey();

		/// <summary>Loads the group and its members by GroupID, filling UsageGroupKey; NoDataFound when absent.</summary>
		Result LoadByID();

		/// <summary>
		/// Clears <paramref name="blocks"/> and fills it with the blocks (start DateTime -> end
		/// DateTime) on <paramref name="day"/> inside [fromTime, toTime] where every member of the
		/// group is free (employees within their shifts when <paramref name="workHoursOnly"/> is set).
		/// </summary>
		Result GetFullAvailability(DateTime day, string fromTime, string toTime, bool workHoursOnly, ref Hashtable blocks);

		/// <summary>The same for the blocks where some, but not all, members are free.</summary>
		Result GetPartialAvailability(DateTime day, string fromTime, string toTime, bool workHoursOnly, ref Hashtable blocks);
	}

	/// <summary>Every usage group, or those of one type code.</summary>
	public interface IUsageGroupTypeCollection : IEnumerable
	{
		/// <summary>Type-code filter for Load; "" for all groups.</summary>
		string GroupType { get; set; }

		/// <summary>Loads the groups with their members; NoDataFound when there are none.</summary>
		Result Load();

		/// <summary>The same as Load; T names the item interface the caller reads.</summary>
		Result Load<T>();
	}

	/// <summary>The employees of one usage group (enumerates IUsageGroupEmployee).</summary>
	public interface IUsageGroupEmployeeCollection : IEnumerable
	{
		/// <summary>The key of the group to load.</summary>
		int UsageGroup { get; set; }

		int Count { get; }

		/// <summary>Loads the group's employees; NoDataFound when there are none.</summary>
		Result Load();
	}

	/// <summary>The fleet equipment of one usage group (enumerates IUsageGroupFleetEquipment).</summary>
	public interface IUsageGroupFleetEquipmentCollection : IEnumerable
	{
		int UsageGroup { get; set; }
		int Count { get; }
		Result Load();
	}

	/// <summary>The plant equipment of one usage group (enumerates IUsageGroupPlantEquipment).</summary>
	public interface IUsageGroupPlantEquipmentCollection : IEnumerable
	{
		int UsageGroup { get; set; }
		int Count { get; }
		Result Load();
	}

	/// <summary>The vehicles of one usage group (enumerates IUsageGroupVehicle).</summary>
	public interface IUsageGroupVehicleCollection : IEnumerable
	{
		int UsageGroup { get; set; }
		int Count { get; }
		Result Load();
	}

	/// <summary>An employee of a usage group (table UsageGroupEmployee).</summary>
	public interface IUsageGroupEmployee
	{
		/// <summary>The member employee (an employee object despite the name); set its EmployeeID before Load.</summary>
		IEmployee EmployeeID { get; }

		/// <summary>The group; set its UsageGroupKey before Load.</summary>
		IUsageGroupType UsageGroup { get; }

		/// <summary>The job class the employee works in for this group.</summary>
		IJobClass JobClass { get; set; }

		/// <summary>Loads the link of EmployeeID (in UsageGroup.UsageGroupKey when set); NoDataFound when none.</summary>
		Result Load();

		/// <summary>Resets every field; the sub-objects are new, empty ones.</summary>
		void Clear();

		/// <summary>Inserts the link (group key, employee ID, job class).</summary>
		Result AddGroupEmployee();
	}

	/// <summary>A fleet equipment asset of a usage group (table UsageGroupFleetEquipment).</summary>
	public interface IUsageGroupFleetEquipment
	{
		IFleetEquipment Asset { get; }
		IUsageGroupType UsageGroup { get; }
		Result Load();
		void Clear();
		Result AddGroupFleetEquipment();
	}

	/// <summary>A plant equipment asset of a usage group (table UsageGroupPlantEquipment).</summary>
	public interface IUsageGroupPlantEquipment
	{
		IPlantEquipment Asset { get; }
		IUsageGroupType UsageGroup { get; }
		Result Load();
		void Clear();
		Result AddGroupPlantEquipment();
	}

	/// <summary>A vehicle of a usage group (table UsageGroupVehicle).</summary>
	public interface IUsageGroupVehicle
	{
		IVehicle Asset { get; }
		IUsageGroupType UsageGroup { get; }
		Result Load();
		void Clear();
		Result AddGroupVehicle();
	}

	#endregion

	#region UsageGroupType

	/// <summary>
	/// A usage group with its members. The table has the columns UsageGroupKey, GroupID,
	/// Description and GroupType (the usage-group type code).
	/// </summary>
	public class UsageGroupType : StoredObjectBase, IUsageGroupType
	{
		private int m_UsageGroupKey						= 0;
		private string m_GroupID						= "";
		private string m_Description					= "";
		private UsageGroupTypeCode m_GroupType			= new UsageGroupTypeCode();

		private readonly UsageGroupEmployeeCollection m_Employees;
		private readonly UsageGroupFleetEquipmentCollection m_FleetEquipments;
		private readonly UsageGroupPlantEquipmentCollection m_PlantEquipments;
		private readonly UsageGroupVehicleCollection m_Vehicles;

		public UsageGroupType() : base()
		{
			m_Employees = new UsageGroupEmployeeCollection(this);
			m_FleetEquipments = new UsageGroupFleetEquipmentCollection(this);
			m_PlantEquipments = new UsageGroupPlantEquipmentCollection(this);
			m_Vehicles = new UsageGroupVehicleCollection(this);
		}

		#region Properties

		public int UsageGroupKey
		{
			get { return m_UsageGroupKey; }
			set { m_UsageGroupKey = value; }
		}

		public string GroupID
		{
			get { return m_GroupID; }
			set { m_GroupID = value ?? ""; }
		}

		public string Description
		{
			get { return m_Description; }
			set { m_Description = value ?? ""; }
		}

		public IUsageGroupTypeCode GroupType
		{
			get { return m_GroupType; }
		}

		public IUsageGroupEmployeeCollection UsageGroupEmployees
		{
			get { return m_Employees; }
		}

		public IUsageGroupFleetEquipmentCollection UsageGroupFleetEquipments
		{
			get { return m_FleetEquipments; }
		}

		public IUsageGroupPlantEquipmentCollection UsageGroupPlantEquipments
		{
			get { return m_PlantEquipments; }
		}

		public IUsageGroupVehicleCollection UsageGroupVehicles
		{
			get { return m_Vehicles; }
		}

		/// <summary>The four member lists.</summary>
		private UsageGroupMemberCollectionBase[] MemberLists
		{
			get { return new UsageGroupMemberCollectionBase[] { m_Employees, m_FleetEquipments, m_PlantEquipments, m_Vehicles }; }
		}

		#endregion

		#region Loads

		/// <summary>Loads the group and its members by UsageGroupKey; NoDataFound (fields and members cleared, key kept) when absent.</summary>
		public Result LoadByKey()
		{
			Result res = LoadHeaderByKey();
			if (res.IsSuccess && !res.IsNoDataFound)
				LoadMembers();
			else
				ResetMembers();
			return res;
		}

		/// <summary>Loads the group and its members by GroupID (trimmed, case-insensitive), filling UsageGroupKey; NoDataFound when absent.</summary>
		public Result LoadByID()
		{
			DataRow row = m_GroupID.Trim().Length > 0 ? SchedulingStore.FindRow(SchedulingStore.UsageGroupTypeTable, "GroupID", m_GroupID.Trim()) : null;
			if (row == null)
			{
				string sGroupID = m_GroupID;
				ClearHeader();
				m_GroupID = sGroupID;
				ResetMembers();
				return Result.NoDataFound;
			}

			ReadRow(row);
			LoadMembers();
			return Result.Success;
		}

		/// <summary>Loads the group's own fields by UsageGroupKey, not its members.</summary>
		internal Result LoadHeaderByKey()
		{
			DataRow row = m_UsageGroupKey > 0 ? SchedulingStore.FindRow(SchedulingStore.UsageGroupTypeTable, "UsageGroupKey", m_UsageGroupKey) : null;
			if (row == null)
			{
				int iKey = m_UsageGroupKey;
				ClearHeader();
				m_UsageGroupKey = iKey;
				return Result.NoDataFound;
			}

			ReadRow(row);
			return Result.Success;
		}

		/// <summary>Sets the group's own fields from a row of its table.</summary>
		internal void ReadRow(DataRow row)
		{
			m_UsageGroupKey = SchedulingStore.GetInt(row, "UsageGroupKey");
			m_GroupID = SchedulingStore.GetString(row, "GroupID");
			m_Description = SchedulingStore.GetString(row, "Description");
			m_GroupType = new UsageGroupTypeCode();
			m_GroupType.Code = SchedulingStore.GetString(row, "GroupType");
			if (m_GroupType.Code.Length > 0)
				m_GroupType.Load();
		}

		/// <summary>Reloads the four member lists for the current key.</summary>
		internal void LoadMembers()
		{
			foreach (UsageGroupMemberCollectionBase oList in MemberLists)
			{
				oList.UsageGroup = m_UsageGroupKey;
				oList.Load();
			}
		}

		private void ResetMembers()
		{
			foreach (UsageGroupMemberCollectionBase oList in MemberLists)
			{
				oList.UsageGroup = m_UsageGroupKey;
				oList.Reset();
			}
		}

		private void ClearHeader()
		{
			m_UsageGroupKey = 0;
			m_GroupID = "";
			m_Description = "";
			m_GroupType = new UsageGroupTypeCode();
		}

		#endregion

		#region Availability

		public Result GetFullAvailability(DateTime day, string fromTime, string toTime, bool workHoursOnly, ref Hashtable blocks)
		{
			List<TimeBlock> full;
			List<TimeBlock> partial;
			if (blocks == null)
				blocks = new Hashtable();

			Result res = GetAvailability(day, fromTime, toTime, workHoursOnly, out full, out partial);
			ResourceAvailability.Fill(blocks, full);
			return res;
		}

		public Result GetPartialAvailability(DateTime day, string fromTime, string toTime, bool workHoursOnly, ref Hashtable blocks)
		{
			List<TimeBlock> full;
			List<TimeBlock> partial;
			if (blocks == null)
				blocks = new Hashtable();

			Result res = GetAvailability(day, fromTime, toTime, workHoursOnly, out full, out partial);
			ResourceAvailability.Fill(blocks, partial);
			return res;
		}

		/// <summary>
		/// Every member's free blocks in the window, split into the spans where all are free and
		/// the spans where some are. A group without members has no blocks.
		/// </summary>
		private Result GetAvailability(DateTime day, string fromTime, string toTime, bool workHoursOnly,
			out List<TimeBlock> full, out List<TimeBlock> partial)
		{
			full = new List<TimeBlock>();
			partial = new List<TimeBlock>();
			List<List<TimeBlock>> members = new List<List<TimeBlock>>();

			foreach (UsageGroupMemberCollectionBase oList in MemberLists)
			{
				foreach (UsageGroupMemberBase oMember in oList)
				{
					List<TimeBlock> free;
					Result res = oMember.GetFreeBlocks(day, fromTime, toTime, workHoursOnly, out free);
					if (!res.IsSuccess)
						return res;
					members.Add(free);
				}
			}

			ResourceAvailability.Combine(members, out full, out partial);
			return Result.Success;
		}

		#endregion

		#region Writes

		/// <summary>
		/// Inserts the group as a new row with the next key. The GroupID is required and unique; a
		/// type code, when given, must exist.
		/// </summary>
		internal override Result Insert()
		{
			Result res = Validate(0);
			if (!res.IsSuccess)
				return res;

			DataRow row = SchedulingStore.NewRow(SchedulingStore.UsageGroupTypeTable);
			m_UsageGroupKey = SchedulingStore.NextKey(SchedulingStore.UsageGroupTypeTable, "UsageGroupKey");
			WriteRow(row);
			SchedulingStore.AddRow(row);
			LoadMembers();
			return Result.Success;
		}

		/// <summary>Writes the group's ID, description and type code to its row.</summary>
		internal override Result Update()
		{
			DataRow row = SchedulingStore.FindRow(SchedulingStore.UsageGroupTypeTable, "UsageGroupKey", m_UsageGroupKey);
			if (row == null)
				return Result.NoDataFound;

			Result res = Validate(m_UsageGroupKey);
			if (!res.IsSuccess)
				return res;

			WriteRow(row);
			return Result.Success;
		}

		/// <summary>Removes the group's row and its member rows.</summary>
		internal override Result Delete()
		{
			DataRow[] arrRows = SchedulingStore.FindRows(SchedulingStore.UsageGroupTypeTable, "UsageGroupKey", m_UsageGroupKey);
			if (arrRows.Length == 0)
				return Result.NoDataFound;

			foreach (UsageGroupMemberCollectionBase oList in MemberLists)
			{
				SchedulingStore.RemoveRows(SchedulingStore.FindRows(oList.CreateItem().TableName, "UsageGroupKey", m_UsageGroupKey));
				oList.Reset();
			}
			SchedulingStore.RemoveRows(arrRows);
			return Result.Success;
		}

		private Result Validate(int ownKey)
		{
			m_GroupID = m_GroupID.Trim();
			m_GroupType.Code = m_GroupType.Code.Trim();
			if (m_GroupID.Length == 0)
				return Result.Error("GroupIDRequired");

			foreach (DataRow row in SchedulingStore.FindRows(SchedulingStore.UsageGroupTypeTable, "GroupID", m_GroupID))
			{
				if (SchedulingStore.GetInt(row, "UsageGroupKey") != ownKey)
					return Result.Error("DuplicateGroupID");
			}

			if (m_GroupType.Code.Length > 0 && m_GroupType.Load().IsNoDataFound)
				return Result.Error("InvalidTypeCode");

			return Result.Success;
		}

		private void WriteRow(DataRow row)
		{
			SchedulingStore.SetField(row, "UsageGroupKey", m_UsageGroupKey);
			SchedulingStore.SetField(row, "GroupID", m_GroupID);
			SchedulingStore.SetField(row, "Description", m_Description);
			SchedulingStore.SetField(row, "GroupType", m_GroupType.Code);
		}

		#endregion
	}

	#endregion

	#region UsageGroupTypeCollection

	/// <summary>
	/// Every usage group, or those of one type code, each with its members. A grid binds to it: new
	/// rows become new groups, deleted rows remove the group and its members.
	/// </summary>
	public class UsageGroupTypeCollection : BindableListBase<UsageGroupType>, IUsageGroupTypeCollection
	{
		private string m_GroupType			= "";

		public UsageGroupTypeCollection() : base()
		{
		}

		internal override UsageGroupType CreateItem()
		{
			return new UsageGroupType();
		}

		public string GroupType
		{
			get { return m_GroupType; }
			set { m_GroupType = value ?? ""; }
		}

		/// <summary>Loads the groups (filtered by GroupType when set), in table order, each with its members; NoDataFound when there are none.</summary>
		public Result Load()
		{
			Items.Clear();
			string sFilter = m_GroupType.Trim();
			foreach (DataRow row in SchedulingStore.AllRows(SchedulingStore.UsageGroupTypeTable))
			{
				if (sFilter.Length > 0 && String.Compare(SchedulingStore.GetString(row, "GroupType").Trim(), sFilter, StringComparison.OrdinalIgnoreCase) != 0)
					continue;

				UsageGroupType oGroup = new UsageGroupType();
				oGroup.ReadRow(row);
				oGroup.LoadMembers();
				Items.Add(oGroup);
			}
			return Items.Count > 0 ? Result.Success : Result.NoDataFound;
		}

		/// <summary>The same as Load.</summary>
		public Result Load<T>()
		{
			return Load();
		}

		/// <summary>A new group, with the filter's type code when one is set.</summary>
		public override object NewItem()
		{
			UsageGroupType oGroup = new UsageGroupType();
			oGroup.GroupType.Code = m_GroupType;
			return oGroup;
		}
	}

	#endregion

	#region UsageGroupMemberBase

	/// <summary>
	/// A resource's link to a usage group. The member table has a key column of its own,
	/// UsageGroupKey and the resource column (EmployeeID or AssetKey).
	/// </summary>
	public abstract class UsageGroupMemberBase : MembershipBase
	{
		private UsageGroupType m_UsageGroup	= new UsageGroupType();

		protected UsageGroupMemberBase()
		{
		}

		#region Kind

		/// <summary>Replaces the resource sub-objects with new, empty ones.</summary>
		internal abstract void ResetResource();

		/// <summary>The member's free blocks on the day inside [fromTime, toTime].</summary>
		internal abstract Result GetFreeBlocks(DateTime day, string fromTime, string toTime, bool workHoursOnly, out List<TimeBlock> free);

		internal override string ParentTableName { get { return SchedulingStore.UsageGroupTypeTable; } }
		internal override string ParentKeyColumn { get { return "UsageGroupKey"; } }
		internal override string InvalidParentMessage { get { return "InvalidUsageGroup"; } }

		internal override int ParentKey
		{
			get { return m_UsageGroup.UsageGroupKey; }
			set { m_UsageGroup.UsageGroupKey = value; }
		}

		internal override void LoadParent()
		{
			m_UsageGroup.LoadHeaderByKey();
		}

		internal override void ClearFields()
		{
			m_UsageGroup = new UsageGroupType();
			ResetResource();
		}

		#endregion

		/// <summary>The group; set its UsageGroupKey before Load.</summary>
		public IUsageGroupType UsageGroup
		{
			get { return m_UsageGroup; }
		}

		/// <summary>Makes the member point at that group object.</summary>
		internal void AttachGroup(UsageGroupType group)
		{
			m_UsageGroup = group;
		}
	}

	#endregion

	#region UsageGroupEmployee

	/// <summary>An employee of a usage group, with the job class they work in (column JobClass).</summary>
	public class UsageGroupEmployee : UsageGroupMemberBase, IUsageGroupEmployee
	{
		private Employee m_Employee		= new Employee();
		private IJobClass m_JobClass	= new JobClass();

		public UsageGroupEmployee() : base()
		{
		}

		internal override string TableName { get { return SchedulingStore.UsageGroupEmployeeTable; } }
		internal override string KeyColumn { get { return "UsageGroupEmployeeKey"; } }
		internal override string ResourceColumn { get { return "EmployeeID"; } }
		internal override string DuplicateMessage { get { return "DuplicateEmployee"; } }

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
			JobClass oJobClass = new JobClass();
			oJobClass.Code = SchedulingStore.GetString(row, "JobClass").Trim();
			if (oJobClass.Code.Length > 0)
				oJobClass.Load();
			m_JobClass = oJobClass;
		}

		internal override void WriteExtra(DataRow row)
		{
			SchedulingStore.SetField(row, "JobClass", m_JobClass.Code.Trim());
		}

		internal override void ResetResource()
		{
			m_Employee = new Employee();
			m_JobClass = new JobClass();
		}

		internal override Result GetFreeBlocks(DateTime day, string fromTime, string toTime, bool workHoursOnly, out List<TimeBlock> free)
		{
			return ResourceAvailability.EmployeeFreeBlocks(m_Employee, day, fromTime, toTime, workHoursOnly, out free);
		}

		public IEmployee EmployeeID
		{
			get { return m_Employee; }
		}

		/// <summary>The job class; setting null gives an empty one.</summary>
		public IJobClass JobClass
		{
			get { return m_JobClass; }
			set { m_JobClass = value ?? new JobClass(); }
		}

		/// <summary>Inserts the link (group key, employee ID, job class).</summary>
		public Result AddGroupEmployee()
		{
			return Insert();
		}
	}

	#endregion

	#region Usage group assets

	/// <summary>An asset of a usage group; the resource column is AssetKey.</summary>
	public abstract class UsageGroupAssetMemberBase<TAsset> : UsageGroupMemberBase where TAsset : class, IAsset, new()
	{
		private TAsset m_Asset = new TAsset();

		protected UsageGroupAssetMemberBase() : base()
		{
		}

		internal abstract string ScheduleTableName { get; }

		/// <summary>The asset object of the member.</summary>
		internal TAsset AssetObject
		{
			get { return m_Asset; }
		}

		internal override string ResourceColumn { get { return "AssetKey"; } }

		internal override object ResourceValue
		{
			get { return m_Asset.AssetKey > 0 ? (object)m_Asset.AssetKey : null; }
		}

		internal override void ReadResource(DataRow row)
		{
			ResetResource();
			m_Asset.AssetKey = SchedulingStore.GetInt(row, ResourceColumn);
		}

		internal override void ResetResource()
		{
			m_Asset = new TAsset();
		}

		/// <summary>Assets have no shifts: the work-hours flag does not apply to them.</summary>
		internal override Result GetFreeBlocks(DateTime day, string fromTime, string toTime, bool workHoursOnly, out List<TimeBlock> free)
		{
			return ResourceAvailability.AssetFreeBlocks(ScheduleTableName, m_Asset.AssetKey, day, fromTime, toTime, out free);
		}
	}

	/// <summary>A fleet equipment asset of a usage group.</summary>
	public class UsageGroupFleetEquipment : UsageGroupAssetMemberBase<FleetEquipment>, IUsageGroupFleetEquipment
	{
		public UsageGroupFleetEquipment() : base()
		{
		}

		internal override string TableName { get { return SchedulingStore.UsageGroupFleetEquipmentTable; } }
		internal override string KeyColumn { get { return "UsageGroupFleetEquipmentKey"; } }
		internal override string DuplicateMessage { get { return "DuplicateFleetEquipment"; } }
		internal override string ScheduleTableName { get { return SchedulingStore.FleetEquipmentScheduleTable; } }

		public IFleetEquipment Asset
		{
			get { return AssetObject; }
		}

		/// <summary>Inserts the link (group key, asset key).</summary>
		public Result AddGroupFleetEquipment()
		{
			return Insert();
		}
	}

	/// <summary>A plant equipment asset of a usage group.</summary>
	public class UsageGroupPlantEquipment : UsageGroupAssetMemberBase<PlantEquipment>, IUsageGroupPlantEquipment
	{
		public UsageGroupPlantEquipment() : base()
		{
		}

		internal override string TableName { get { return SchedulingStore.UsageGroupPlantEquipmentTable; } }
		internal override string KeyColumn { get { return "UsageGroupPlantEquipmentKey"; } }
		internal override string DuplicateMessage { get { return "DuplicatePlantEquipment"; } }
		internal override string ScheduleTableName { get { return SchedulingStore.PlantEquipmentScheduleTable; } }

		public IPlantEquipment Asset
		{
			get { return AssetObject; }
		}

		/// <summary>Inserts the link (group key, asset key).</summary>
		public Result AddGroupPlantEquipment()
		{
			return Insert();
		}
	}

	/// <summary>A vehicle of a usage group.</summary>
	public class UsageGroupVehicle : UsageGroupAssetMemberBase<Vehicle>, IUsageGroupVehicle
	{
		public UsageGroupVehicle() : base()
		{
		}

		internal override string TableName { get { return SchedulingStore.UsageGroupVehicleTable; } }
		internal override string KeyColumn { get { return "UsageGroupVehicleKey"; } }
		internal override string DuplicateMessage { get { return "DuplicateVehicle"; } }
		internal override string ScheduleTableName { get { return SchedulingStore.VehicleScheduleTable; } }

		public IVehicle Asset
		{
			get { return AssetObject; }
		}

		/// <summary>Inserts the link (group key, asset key).</summary>
		public Result AddGroupVehicle()
		{
			return Insert();
		}
	}

	#endregion

	#region Member collections

	/// <summary>
	/// The members of one usage group of one kind, loaded by the group key in UsageGroup. A grid
	/// binds to it: a new row becomes a member of that group, a deleted row removes the link, a
	/// saved row writes the member's own fields (the job class of an employee).
	/// </summary>
	public abstract class UsageGroupMemberCollectionBase : BindableListBase<UsageGroupMemberBase>
	{
		private readonly UsageGroupType m_Owner;
		private int m_UsageGroup			= 0;

		/// <summary>A list owned by a group object (its members point at that object), or a free-standing one when owner is null.</summary>
		protected UsageGroupMemberCollectionBase(UsageGroupType owner) : base()
		{
			m_Owner = owner;
		}

		/// <summary>The key of the group to load.</summary>
		public int UsageGroup
		{
			get { return m_UsageGroup; }
			set { m_UsageGroup = value; }
		}

		/// <summary>Loads the members of the group UsageGroup, in table order; NoDataFound when there are none.</summary>
		public Result Load()
		{
			Items.Clear();
			if (m_UsageGroup <= 0)
				return Result.NoDataFound;

			UsageGroupType oGroup = GroupObject();
			foreach (DataRow row in SchedulingStore.FindRows(CreateItem().TableName, "UsageGroupKey", m_UsageGroup))
			{
				UsageGroupMemberBase oMember = CreateItem();
				oMember.AttachGroup(oGroup);
				oMember.ReadRow(row);
				Items.Add(oMember);
			}
			return Items.Count > 0 ? Result.Success : Result.NoDataFound;
		}

		/// <summary>The group object the members point at: the owner, or a group loaded by the key.</summary>
		private UsageGroupType GroupObject()
		{
			if (m_Owner != null)
				return m_Owner;

			UsageGroupType oGroup = new UsageGroupType();
			oGroup.UsageGroupKey = m_UsageGroup;
			oGroup.LoadHeaderByKey();
			return oGroup;
		}

		/// <summary>A new member of the group UsageGroup.</summary>
		public override object NewItem()
		{
			UsageGroupMemberBase oMember = CreateItem();
			oMember.AttachGroup(GroupObject());
			return oMember;
		}

		/// <summary>A member inserted through the list goes into the group UsageGroup.</summary>
		internal override void AttachForInsert(UsageGroupMemberBase member)
		{
			if (m_UsageGroup > 0 && member.UsageGroup.UsageGroupKey != m_UsageGroup)
				member.AttachGroup(GroupObject());
		}
	}

	/// <summary>The employees of one usage group.</summary>
	public class UsageGroupEmployeeCollection : UsageGroupMemberCollectionBase, IUsageGroupEmployeeCollection
	{
		public UsageGroupEmployeeCollection() : base(null)
		{
		}

		internal UsageGroupEmployeeCollection(UsageGroupType owner) : base(owner)
		{
		}

		internal override UsageGroupMemberBase CreateItem()
		{
			return new UsageGroupEmployee();
		}
	}

	/// <summary>The fleet equipment of one usage group.</summary>
	public class UsageGroupFleetEquipmentCollection : UsageGroupMemberCollectionBase, IUsageGroupFleetEquipmentCollection
	{
		public UsageGroupFleetEquipmentCollection() : base(null)
		{
		}

		internal UsageGroupFleetEquipmentCollection(UsageGroupType owner) : base(owner)
		{
		}

		internal override UsageGroupMemberBase CreateItem()
		{
			return new UsageGroupFleetEquipment();
		}
	}

	/// <summary>The plant equipment of one usage group.</summary>
	public class UsageGroupPlantEquipmentCollection : UsageGroupMemberCollectionBase, IUsageGroupPlantEquipmentCollection
	{
		public UsageGroupPlantEquipmentCollection() : base(null)
		{
		}

		internal UsageGroupPlantEquipmentCollection(UsageGroupType owner) : base(owner)
		{
		}

		internal override UsageGroupMemberBase CreateItem()
		{
			return new UsageGroupPlantEquipment();
		}
	}

	/// <summary>The vehicles of one usage group.</summary>
	public class UsageGroupVehicleCollection : UsageGroupMemberCollectionBase, IUsageGroupVehicleCollection
	{
		public UsageGroupVehicleCollection() : base(null)
		{
		}

		internal UsageGroupVehicleCollection(UsageGroupType owner) : base(owner)
		{
		}

		internal override UsageGroupMemberBase CreateItem()
		{
			return new UsageGroupVehicle();
		}
	}

	#endregion
}
