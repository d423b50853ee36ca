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

	/// <summary>An employee resource pool (table PoolEmployeeType) with its members.</summary>
	public interface IPoolEmployeeType
	{
		/// <summary>Primary key; real pools have keys of 2 and up (1 or less means "no pool chosen").</summary>
		int PoolTypeKey { get; set; }

		/// <summary>The user-facing pool ID.</summary>
		string PoolID { get; set; }

		string Description { get; set; }

		/// <summary>The pool's type code.</summary>
		IPoolTypeCode PoolType { get; }

		/// <summary>The pool's members, filled by the loads.</summary>
		IPoolEmployeeCollection PoolEmployees { get; }

		/// <summary>Loads the pool and its members by PoolTypeKey; NoDataFound when absent.</summary>
		Result LoadByKey();

		/// <summary>Loads the pool and its members by PoolID, filling PoolTypeKey; NoDataFound when absent.</summary>
		Result LoadByID();

		/// <summary>The same as LoadByKey.</summary>
		Result Load();
	}

	/// <summary>A fleet equipment resource pool (table PoolFleetEquipmentType) with its members.</summary>
	public interface IPoolFleetEquipmentType
	{
		int PoolTypeKey { get; set; }
		string PoolID { get; set; }
		string Description { get; set; }
		IPoolTypeCode PoolType { get; }
		IPoolFleetEquipmentCollection PoolFleetEquipments { get; }
		Result LoadByKey();
		Result LoadByID();
		Result Load();
	}

	/// <summary>A plant equipment resource pool (table PoolPlantEquipmentType) with its members.</summary>
	public interface IPoolPlantEquipmentType
	{
		int PoolTypeKey { get; set; }
		string PoolID { get; set; }
		string Description { get; set; }
		IPoolTypeCode PoolType { get; }
		IPoolPlantEquipmentCollection PoolPlantEquipments { get; }
		Result LoadByKey();
		Result LoadByID();
		Result Load();
	}

	/// <summary>A vehicle resource pool (table PoolVehicleType) with its members.</summary>
	public interface IPoolVehicleType
	{
		int PoolTypeKey { get; set; }
		string PoolID { get; set; }
		string Description { get; set; }
		IPoolTypeCode PoolType { get; }
		IPoolVehicleCollection PoolVehicles { get; }
		Result LoadByKey();
		Result LoadByID();
		Result Load();
	}

	/// <summary>Every employee pool, or those of one type code.</summary>
	public interface IPoolEmployeeTypeCollection : IEnumerable
	{
		/// <summary>Type-code filter for Load; "" for all pools.</summary>
		string PoolType { get; set; }

		/// <summary>Loads the pools with their members; NoDataFound when there are none.</summary>
		Result Load();
	}

	/// <summary>Every fleet equipment pool, or those of one type code.</summary>
	public interface IPoolFleetEquipmentTypeCollection : IEnumerable
	{
		string PoolType { get; set; }
		Result Load();
	}

	/// <summary>Every plant equipment pool, or those of one type code.</summary>
	public interface IPoolPlantEquipmentTypeCollection : IEnumerable
	{
		string PoolType { get; set; }
		Result Load();
	}

	/// <summary>Every vehicle pool, or those of one type code.</summary>
	public interface IPoolVehicleTypeCollection : IEnumerable
	{
		string PoolType { get; set; }
		Result Load();
	}

	/// <summary>The members of one employee pool (enumerates IPoolEmployee).</summary>
	public interface IPoolEmployeeCollection : IEnumerable
	{
		int Count { get; }
	}

	/// <summary>The members of one fleet equipment pool (enumerates IPoolFleetEquipment).</summary>
	public interface IPoolFleetEquipmentCollection : IEnumerable
	{
		int Count { get; }
	}

	/// <summary>The members of one plant equipment pool (enumerates IPoolPlantEquipment).</summary>
	public interface IPoolPlantEquipmentCollection : IEnumerable
	{
		int Count { get; }
	}

	/// <summary>The members of one vehicle pool (enumerates IPoolVehicle).</summary>
	public interface IPoolVehicleCollection : IEnumerable
	{
		int Count { get; }
	}

	/// <summary>An employee's membership of an employee pool (table PoolEmployee).</summary>
	public interface IPoolEmployee
	{
		/// <summary>The member; set its EmployeeID before Load.</summary>
		IEmployee Employee { get; }

		/// <summary>The pool; set its PoolTypeKey before Load to probe one pool.</summary>
		IPoolEmployeeType PoolType { get; }

		/// <summary>Sort order of the member within its pool.</summary>
		int OrderOfAssignment { get; set; }

		/// <summary>
		/// Loads the membership of Employee.EmployeeID: in the pool PoolType.PoolTypeKey when that is
		/// set, else the employee's first pool. NoDataFound when there is none.
		/// </summary>
		Result Load();

		/// <summary>The same as Load.</summary>
		Result LoadByID();

		/// <summary>Resets every field; the sub-objects are new, empty ones.</summary>
		void Clear();

		/// <summary>Inserts the membership (EmployeeID, PoolTypeKey, OrderOfAssignment).</summary>
		Result AddPoolEmployees();

		/// <summary>
		/// Clears <paramref name="blocks"/> and fills it with the employee's free blocks (start
		/// DateTime -> end DateTime) on <paramref name="day"/> inside [fromTime, toTime] ("HH:mm" or
		/// "HH:mm:ss", blanks allowed): the window less the employee's bookings of any source and,
		/// when <paramref name="workHoursOnly"/> is set, less the time outside their shifts.
		/// </summary>
		Result GetResourceAvailability(DateTime day, string fromTime, string toTime, bool workHoursOnly, ref Hashtable blocks);
	}

	/// <summary>A fleet equipment asset's membership of a fleet pool (table PoolFleetEquipment).</summary>
	public interface IPoolFleetEquipment
	{
		IFleetEquipment Asset { get; }
		IPoolFleetEquipmentType PoolType { get; }
		int OrderOfAssignment { get; set; }

		/// <summary>Loads the membership of Asset.AssetKey (in PoolType.PoolTypeKey when set); NoDataFound when none.</summary>
		Result Load();
		void Clear();
		Result AddPoolFleetEquipment();

		/// <summary>Clears <paramref name="blocks"/> and fills it with the asset's free blocks on the day inside [fromTime, toTime], less its bookings.</summary>
		Result GetResourceAvailability(DateTime day, string fromTime, string toTime, ref Hashtable blocks);
	}

	/// <summary>A plant equipment asset's membership of a plant pool (table PoolPlantEquipment).</summary>
	public interface IPoolPlantEquipment
	{
		IPlantEquipment Asset { get; }
		IPoolPlantEquipmentType PoolType { get; }
		int OrderOfAssignment { get; set; }
		Result Load();
		void Clear();
		Result AddPoolPlantEquipment();
		Result GetResourceAvailability(DateTime day, string fromTime, string toTime, ref Hashtable blocks);
	}

	/// <summary>A vehicle's membership of a vehicle pool (table PoolVehicle).</summary>
	public interface IPoolVehicle
	{
		IVehicle Asset { get; }
		IPoolVehicleType PoolType { get; }
		int OrderOfAssignment { get; set; }
		Result Load();
		void Clear();
		Result AddPoolVehicles();
		Result GetResourceAvailability(DateTime day, string fromTime, string toTime, ref Hashtable blocks);
	}

	#endregion

	#region PoolTypeBase

	/// <summary>
	/// A resource pool of one kind: key, ID, description, type code and members. The table has the
	/// columns PoolTypeKey, PoolID, Code (the pool type code) and Description.
	/// </summary>
	public abstract class PoolTypeBase : StoredObjectBase
	{
		private int m_PoolTypeKey			= 0;
		private string m_PoolID				= "";
		private string m_Description		= "";
		private PoolTypeCode m_PoolType		= new PoolTypeCode();

		protected PoolTypeBase()
		{
		}

		#region Properties

		/// <summary>The pool table.</summary>
		internal abstract string TableName { get; }

		/// <summary>The member table of this pool kind.</summary>
		internal abstract string MemberTableName { get; }

		/// <summary>The member list of the pool.</summary>
		internal abstract PoolMemberCollectionBase Members { get; }

		public int PoolTypeKey
		{
			get { return m_PoolTypeKey; }
			set { m_PoolTypeKey = value; }
		}

		public string PoolID
		{
			get { return m_PoolID; }
			set { m_PoolID = value ?? ""; }
		}

		public string Description
		{
			get { return m_Description; }
			set { m_Description = value ?? ""; }
		}

		public IPoolTypeCode PoolType
		{
			get { return m_PoolType; }
		}

		#endregion

		#region Loads

		/// <summary>Loads the pool and its members by PoolTypeKey; NoDataFound (fields and members cleared, key kept) when absent.</summary>
		public Result LoadByKey()
		{
			Result res = LoadHeaderByKey();
			if (res.IsSuccess && !res.IsNoDataFound)
				Members.LoadFor(this);
			else
				Members.Reset();
			return res;
		}

		/// <summary>Loads the pool and its members by PoolID (trimmed, case-insensitive), filling PoolTypeKey; NoDataFound when absent.</summary>
		public Result LoadByID()
		{
			DataRow row = m_PoolID.Trim().Length > 0 ? SchedulingStore.FindRow(TableName, "PoolID", m_PoolID.Trim()) : null;
			if (row == null)
			{
				string sPoolID = m_PoolID;
				ClearHeader();
				m_PoolID = sPoolID;
				Members.Reset();
				return Result.NoDataFound;
			}

			ReadRow(row);
			Members.LoadFor(this);
			return Result.Success;
		}

		/// <summary>Reloads the pool with its members by PoolTypeKey: the same as LoadByKey.</summary>
		public Result Load()
		{
			return LoadByKey();
		}

		/// <summary>Loads the pool's own fields by PoolTypeKey, not its members.</summary>
		internal Result LoadHeaderByKey()
		{
			DataRow row = m_PoolTypeKey > 0 ? SchedulingStore.FindRow(TableName, "PoolTypeKey", m_PoolTypeKey) : null;
			if (row == null)
			{
				int iKey = m_PoolTypeKey;
				ClearHeader();
				m_PoolTypeKey = iKey;
				return Result.NoDataFound;
			}

			ReadRow(row);
			return Result.Success;
		}

		/// <summary>Sets the pool's own fields from a row of its table.</summary>
		internal void ReadRow(DataRow row)
		{
			m_PoolTypeKey = SchedulingStore.GetInt(row, "PoolTypeKey");
			m_PoolID = SchedulingStore.GetString(row, "PoolID");
			m_Description = SchedulingStore.GetString(row, "Description");
			m_PoolType = new PoolTypeCode();
			m_PoolType.Code = SchedulingStore.GetString(row, "Code");
			if (m_PoolType.Code.Length > 0)
				m_PoolType.Load();
		}

		/// <summary>Resets the pool's own fields.</summary>
		internal void ClearHeader()
		{
			m_PoolTypeKey = 0;
			m_PoolID = "";
			m_Description = "";
			m_PoolType = new PoolTypeCode();
		}

		#endregion

		#region Writes

		/// <summary>
		/// Inserts the pool as a new row with the next key. The PoolID is required and unique within
		/// the pool kind; a type code, when given, must exist.
		/// </summary>
		internal override Result Insert()
		{
			Result res = Validate(0);
			if (!res.IsSuccess)
				return res;

			DataRow row = SchedulingStore.NewRow(TableName);
			m_PoolTypeKey = SchedulingStore.NextKey(TableName, "PoolTypeKey");
			WriteRow(row);
			SchedulingStore.AddRow(row);
			Members.LoadFor(this);
			return Result.Success;
		}

		/// <summary>Writes the pool's ID, description and type code to its row.</summary>
		internal override Result Update()
		{
			DataRow row = SchedulingStore.FindRow(TableName, "PoolTypeKey", m_PoolTypeKey);
			if (row == null)
				return Result.NoDataFound;

			Result res = Validate(m_PoolTypeKey);
			if (!res.IsSuccess)
				return res;

			WriteRow(row);
			return Result.Success;
		}

		/// <summary>Removes the pool's row and its member rows.</summary>
		internal override Result Delete()
		{
			DataRow[] arrRows = SchedulingStore.FindRows(TableName, "PoolTypeKey", m_PoolTypeKey);
			if (arrRows.Length == 0)
				return Result.NoDataFound;

			SchedulingStore.RemoveRows(SchedulingStore.FindRows(MemberTableName, "PoolTypeKey", m_PoolTypeKey));
			SchedulingStore.RemoveRows(arrRows);
			Members.Reset();
			return Result.Success;
		}

		private Result Validate(int ownKey)
		{
			m_PoolID = m_PoolID.Trim();
			m_PoolType.Code = m_PoolType.Code.Trim();
			if (m_PoolID.Length == 0)
				return Result.Error("PoolIDRequired");

			foreach (DataRow row in SchedulingStore.FindRows(TableName, "PoolID", m_PoolID))
			{
				if (SchedulingStore.GetInt(row, "PoolTypeKey") != ownKey)
					return Result.Error("DuplicatePoolID");
			}

			if (m_PoolType.Code.Length > 0 && m_PoolType.Load().IsNoDataFound)
				return Result.Error("InvalidTypeCode");

			return Result.Success;
		}

		private void WriteRow(DataRow row)
		{
			SchedulingStore.SetField(row, "PoolTypeKey", m_PoolTypeKey);
			SchedulingStore.SetField(row, "PoolID", m_PoolID);
			SchedulingStore.SetField(row, "Code", m_PoolType.Code);
			SchedulingStore.SetField(row, "Description", m_Description);
		}

		#endregion
	}

	#endregion

	#region Pool kinds

	/// <summary>An employee resource pool.</summary>
	public class PoolEmployeeType : PoolTypeBase, IPoolEmployeeType
	{
		private readonly PoolEmployeeCollection m_PoolEmployees;

		public PoolEmployeeType() : base()
		{
			m_PoolEmployees = new PoolEmployeeCollection(this);
		}

		internal override string TableName { get { return SchedulingStore.PoolEmployeeTypeTable; } }
		internal override string MemberTableName { get { return SchedulingStore.PoolEmployeeTable; } }
		internal override PoolMemberCollectionBase Members { get { return m_PoolEmployees; } }

		public IPoolEmployeeCollection PoolEmployees
		{
			get { return m_PoolEmployees; }
		}
	}

	/// <summary>A fleet equipment resource pool.</summary>
	public class PoolFleetEquipmentType : PoolTypeBase, IPoolFleetEquipmentType
	{
		private readonly PoolFleetEquipmentCollection m_PoolFleetEquipments;

		public PoolFleetEquipmentType() : base()
		{
			m_PoolFleetEquipments = new PoolFleetEquipmentCollection(this);
		}

		internal override string TableName { get { return SchedulingStore.PoolFleetEquipmentTypeTable; } }
		internal override string MemberTableName { get { return SchedulingStore.PoolFleetEquipmentTable; } }
		internal override PoolMemberCollectionBase Members { get { return m_PoolFleetEquipments; } }

		public IPoolFleetEquipmentCollection PoolFleetEquipments
		{
			get { return m_PoolFleetEquipments; }
		}
	}

	/// <summary>A plant equipment resource pool.</summary>
	public class PoolPlantEquipmentType : PoolTypeBase, IPoolPlantEquipmentType
	{
		private readonly PoolPlantEquipmentCollection m_PoolPlantEquipments;

		public PoolPlantEquipmentType() : base()
		{
			m_PoolPlantEquipments = new PoolPlantEquipmentCollection(this);
		}

		internal override string TableName { get { return SchedulingStore.PoolPlantEquipmentTypeTable; } }
		internal override string MemberTableName { get { return SchedulingStore.PoolPlantEquipmentTable; } }
		internal override PoolMemberCollectionBase Members { get { return m_PoolPlantEquipments; } }

		public IPoolPlantEquipmentCollection PoolPlantEquipments
		{
			get { return m_PoolPlantEquipments; }
		}
	}

	/// <summary>A vehicle resource pool.</summary>
	public class PoolVehicleType : PoolTypeBase, IPoolVehicleType
	{
		private readonly PoolVehicleCollection m_PoolVehicles;

		public PoolVehicleType() : base()
		{
			m_PoolVehicles = new PoolVehicleCollection(this);
		}

		internal override string TableName { get { return SchedulingStore.PoolVehicleTypeTable; } }
		internal override string MemberTableName { get { return SchedulingStore.PoolVehicleTable; } }
		internal override PoolMemberCollectionBase Members { get { return m_PoolVehicles; } }

		public IPoolVehicleCollection PoolVehicles
		{
			get { return m_PoolVehicles; }
		}
	}

	#endregion

	#region PoolTypeCollectionBase

	/// <summary>
	/// Every pool of one kind, or those of one type code, each with its members. A grid binds to it:
	/// new rows become new pools, deleted rows remove the pool and its members.
	/// </summary>
	public abstract class PoolTypeCollectionBase : BindableListBase<PoolTypeBase>
	{
		private string m_PoolType			= "";

		protected PoolTypeCollectionBase() : base()
		{
		}

		/// <summary>Type-code filter for Load; "" for all pools.</summary>
		public string PoolType
		{
			get { return m_PoolType; }
			set { m_PoolType = value ?? ""; }
		}

		/// <summary>Loads the pools (filtered by PoolType when set), in table order, each with its members; NoDataFound when there are none.</summary>
		public Result Load()
		{
			Items.Clear();
			string sFilter = m_PoolType.Trim();
			foreach (DataRow row in SchedulingStore.AllRows(CreateItem().TableName))
			{
				if (sFilter.Length > 0 && String.Compare(SchedulingStore.GetString(row, "Code").Trim(), sFilter, StringComparison.OrdinalIgnoreCase) != 0)
					continue;

				PoolTypeBase oPool = CreateItem();
				oPool.ReadRow(row);
				oPool.Members.LoadFor(oPool);
				Items.Add(oPool);
			}
			return Items.Count > 0 ? Result.Success : Result.NoDataFound;
		}

		/// <summary>A new pool, with the filter's type code when one is set.</summary>
		public override object NewItem()
		{
			PoolTypeBase oPool = CreateItem();
			oPool.PoolType.Code = m_PoolType;
			return oPool;
		}
	}

	/// <summary>Every employee pool, or those of one type code.</summary>
	public class PoolEmployeeTypeCollection : PoolTypeCollectionBase, IPoolEmployeeTypeCollection
	{
		public PoolEmployeeTypeCollection() : base()
		{
		}

		internal override PoolTypeBase CreateItem()
		{
			return new PoolEmployeeType();
		}
	}

	/// <summary>Every fleet equipment pool, or those of one type code.</summary>
	public class PoolFleetEquipmentTypeCollection : PoolTypeCollectionBase, IPoolFleetEquipmentTypeCollection
	{
		public PoolFleetEquipmentTypeCollection() : base()
		{
		}

		internal override PoolTypeBase CreateItem()
		{
			return new PoolFleetEquipmentType();
		}
	}

	/// <summary>Every plant equipment pool, or those of one type code.</summary>
	public class PoolPlantEquipmentTypeCollection : PoolTypeCollectionBase, IPoolPlantEquipmentTypeCollection
	{
		public PoolPlantEquipmentTypeCollection() : base()
		{
		}

		internal override PoolTypeBase CreateItem()
		{
			return new PoolPlantEquipmentType();
		}
	}

	/// <summary>Every vehicle pool, or those of one type code.</summary>
	public class PoolVehicleTypeCollection : PoolTypeCollectionBase, IPoolVehicleTypeCollection
	{
		public PoolVehicleTypeCollection() : base()
		{
		}

		internal override PoolTypeBase CreateItem()
		{
			return new PoolVehicleType();
		}
	}

	#endregion

	#region PoolMemberBase

	/// <summary>
	/// A resource's membership of a pool. The member table has a key column of its own, PoolTypeKey,
	/// the resource column (EmployeeID or AssetKey) and OrderOfAssignment.
	/// </summary>
	public abstract class PoolMemberBase : MembershipBase
	{
		private int m_OrderOfAssignment		= 0;

		protected PoolMemberBase()
		{
		}

		#region Kind

		/// <summary>The pool this member belongs to.</summary>
		internal abstract PoolTypeBase Pool { get; }

		/// <summary>Makes the member point at that pool object.</summary>
		internal abstract void AttachPool(PoolTypeBase pool);

		/// <summary>Replaces the resource and pool sub-objects with new, empty ones.</summary>
		internal abstract void ResetReferences();

		internal override string ParentTableName { get { return Pool.TableName; } }
		internal override string ParentKeyColumn { get { return "PoolTypeKey"; } }
		internal override string InvalidParentMessage { get { return "InvalidPool"; } }
		internal override string DuplicateMessage { get { return "DuplicatePoolMember"; } }

		internal override int ParentKey
		{
			get { return Pool.PoolTypeKey; }
			set { Pool.PoolTypeKey = value; }
		}

		internal override void LoadParent()
		{
			Pool.LoadHeaderByKey();
		}

		/// <summary>The resource's first membership: lowest OrderOfAssignment, then table order.</summary>
		internal override DataRow ChooseRow(DataRow[] rows)
		{
			DataRow rowFound = null;
			foreach (DataRow row in rows)
			{
				if (rowFound == null || SchedulingStore.GetInt(row, "OrderOfAssignment") < SchedulingStore.GetInt(rowFound, "OrderOfAssignment"))
					rowFound = row;
			}
			return rowFound;
		}

		internal override void ReadExtra(DataRow row)
		{
			m_OrderOfAssignment = SchedulingStore.GetInt(row, "OrderOfAssignment");
		}

		internal override void WriteExtra(DataRow row)
		{
			SchedulingStore.SetField(row, "OrderOfAssignment", m_OrderOfAssignment);
		}

		internal override void ClearFields()
		{
			m_OrderOfAssignment = 0;
			ResetReferences();
		}

		#endregion

		public int OrderOfAssignment
		{
			get { return m_OrderOfAssignment; }
			set { m_OrderOfAssignment = value; }
		}
	}

	#endregion

	#region PoolEmployee

	/// <summary>An employee's membership of an employee pool.</summary>
	public class PoolEmployee : PoolMemberBase, IPoolEmployee
	{
		private Employee m_Employee				= new Employee();
		private PoolEmployeeType m_PoolType		= new PoolEmployeeType();

		public PoolEmployee() : base()
		{
		}

		internal override string TableName { get { return SchedulingStore.PoolEmployeeTable; } }
		internal override string KeyColumn { get { return "PoolEmployeeKey"; } }
		internal override string ResourceColumn { get { return "EmployeeID"; } }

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

		internal override PoolTypeBase Pool { get { return m_PoolType; } }

		internal override void AttachPool(PoolTypeBase pool)
		{
			m_PoolType = (PoolEmployeeType)pool;
		}

		internal override void ResetReferences()
		{
			m_Employee = new Employee();
			m_PoolType = new PoolEmployeeType();
		}

		public IEmployee Employee
		{
			get { return m_Employee; }
		}

		public IPoolEmployeeType PoolType
		{
			get { return m_PoolType; }
		}

		/// <summary>The same as Load: the membership of Employee.EmployeeID.</summary>
		public Result LoadByID()
		{
			return Load();
		}

		/// <summary>Inserts the membership (EmployeeID, PoolTypeKey, OrderOfAssignment).</summary>
		public Result AddPoolEmployees()
		{
			return Insert();
		}

		public Result GetResourceAvailability(DateTime day, string fromTime, string toTime, bool workHoursOnly, ref Hashtable blocks)
		{
			if (blocks == null)
				blocks = new Hashtable();

			List<TimeBlock> free;
			Result res = ResourceAvailability.EmployeeFreeBlocks(m_Employee, day, fromTime, toTime, workHoursOnly, out free);
			ResourceAvailability.Fill(blocks, free);
			return res;
		}
	}

	#endregion

	#region Asset members

	/// <summary>An asset's membership of an asset pool; the resource column is AssetKey.</summary>
	public abstract class PoolAssetMemberBase<TAsset> : PoolMemberBase where TAsset : class, IAsset, new()
	{
		private TAsset m_Asset = new TAsset();

		protected PoolAssetMemberBase() : base()
		{
		}

		/// <summary>The schedule table holding this asset kind's bookings.</summary>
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
			ResetAsset();
			m_Asset.AssetKey = SchedulingStore.GetInt(row, ResourceColumn);
		}

		/// <summary>Replaces the asset with a new, empty one.</summary>
		internal void ResetAsset()
		{
			m_Asset = new TAsset();
		}

		/// <summary>Clears the table and fills it with the asset's free blocks on the day inside [fromTime, toTime], less its bookings.</summary>
		public Result GetResourceAvailability(DateTime day, string fromTime, string toTime, ref Hashtable blocks)
		{
			if (blocks == null)
				blocks = new Hashtable();

			List<TimeBlock> free;
			Result res = ResourceAvailability.AssetFreeBlocks(ScheduleTableName, m_Asset.AssetKey, day, fromTime, toTime, out free);
			ResourceAvailability.Fill(blocks, free);
			return res;
		}
	}

	/// <summary>A fleet equipment asset's membership of a fleet pool.</summary>
	public class PoolFleetEquipment : PoolAssetMemberBase<FleetEquipment>, IPoolFleetEquipment
	{
		private PoolFleetEquipmentType m_PoolType		= new PoolFleetEquipmentType();

		public PoolFleetEquipment() : base()
		{
		}

		internal override string TableName { get { return SchedulingStore.PoolFleetEquipmentTable; } }
		internal override string KeyColumn { get { return "PoolFleetEquipmentKey"; } }
		internal override string ScheduleTableName { get { return SchedulingStore.FleetEquipmentScheduleTable; } }
		internal override PoolTypeBase Pool { get { return m_PoolType; } }

		internal override void AttachPool(PoolTypeBase pool)
		{
			m_PoolType = (PoolFleetEquipmentType)pool;
		}

		internal override void ResetReferences()
		{
			ResetAsset();
			m_PoolType = new PoolFleetEquipmentType();
		}

		public IFleetEquipment Asset
		{
			get { return AssetObject; }
		}

		public IPoolFleetEquipmentType PoolType
		{
			get { return m_PoolType; }
		}

		/// <summary>Inserts the membership (AssetKey, PoolTypeKey, OrderOfAssignment).</summary>
		public Result AddPoolFleetEquipment()
		{
			return Insert();
		}
	}

	/// <summary>A plant equipment asset's membership of a plant pool.</summary>
	public class PoolPlantEquipment : PoolAssetMemberBase<PlantEquipment>, IPoolPlantEquipment
	{
		private PoolPlantEquipmentType m_PoolType		= new PoolPlantEquipmentType();

		public PoolPlantEquipment() : base()
		{
		}

		internal override string TableName { get { return SchedulingStore.PoolPlantEquipmentTable; } }
		internal override string KeyColumn { get { return "PoolPlantEquipmentKey"; } }
		internal override string ScheduleTableName { get { return SchedulingStore.PlantEquipmentScheduleTable; } }
		internal override PoolTypeBase Pool { get { return m_PoolType; } }

		internal override void AttachPool(PoolTypeBase pool)
		{
			m_PoolType = (PoolPlantEquipmentType)pool;
		}

		internal override void ResetReferences()
		{
			ResetAsset();
			m_PoolType = new PoolPlantEquipmentType();
		}

		public IPlantEquipment Asset
		{
			get { return AssetObject; }
		}

		public IPoolPlantEquipmentType PoolType
		{
			get { return m_PoolType; }
		}

		/// <summary>Inserts the membership (AssetKey, PoolTypeKey, OrderOfAssignment).</summary>
		public Result AddPoolPlantEquipment()
		{
			return Insert();
		}
	}

	/// <summary>A vehicle's membership of a vehicle pool.</summary>
	public class PoolVehicle : PoolAssetMemberBase<Vehicle>, IPoolVehicle
	{
		private PoolVehicleType m_PoolType			= new PoolVehicleType();

		public PoolVehicle() : base()
		{
		}

		internal override string TableName { get { return SchedulingStore.PoolVehicleTable; } }
		internal override string KeyColumn { get { return "PoolVehicleKey"; } }
		internal override string ScheduleTableName { get { return SchedulingStore.VehicleScheduleTable; } }
		internal override PoolTypeBase Pool { get { return m_PoolType; } }

		internal override void AttachPool(PoolTypeBase pool)
		{
			m_PoolType = (PoolVehicleType)pool;
		}

		internal override void ResetReferences()
		{
			ResetAsset();
			m_PoolType = new PoolVehicleType();
		}

		public IVehicle Asset
		{
			get { return AssetObject; }
		}

		public IPoolVehicleType PoolType
		{
			get { return m_PoolType; }
		}

		/// <summary>Inserts the membership (AssetKey, PoolTypeKey, OrderOfAssignment).</summary>
		public Result AddPoolVehicles()
		{
			return Insert();
		}
	}

	#endregion

	#region Member collections

	/// <summary>
	/// The members of one pool, sorted by OrderOfAssignment then key. A grid binds to it: a new row
	/// becomes a member of this pool, a deleted row removes the membership.
	/// </summary>
	public abstract class PoolMemberCollectionBase : BindableListBase<PoolMemberBase>
	{
		private readonly PoolTypeBase m_Pool;

		protected PoolMemberCollectionBase(PoolTypeBase pool) : base()
		{
			m_Pool = pool;
		}

		/// <summary>Reloads the members of the pool from the member table.</summary>
		internal void LoadFor(PoolTypeBase pool)
		{
			Items.Clear();
			if (pool.PoolTypeKey <= 0)
				return;

			List<DataRow> rows = new List<DataRow>(SchedulingStore.FindRows(CreateItem().TableName, "PoolTypeKey", pool.PoolTypeKey));
			string sKeyColumn = CreateItem().KeyColumn;
			rows.Sort(delegate(DataRow a, DataRow b)
			{
				int iCompare = SchedulingStore.GetInt(a, "OrderOfAssignment").CompareTo(SchedulingStore.GetInt(b, "OrderOfAssignment"));
				return iCompare != 0 ? iCompare : SchedulingStore.GetInt(a, sKeyColumn).CompareTo(SchedulingStore.GetInt(b, sKeyColumn));
			});

			foreach (DataRow row in rows)
			{
				PoolMemberBase oMember = CreateItem();
				oMember.AttachPool(m_Pool);
				oMember.ReadRow(row);
				Items.Add(oMember);
			}
		}

		/// <summary>A new member of this pool (OrderOfAssignment 1).</summary>
		public override object NewItem()
		{
			PoolMemberBase oMember = CreateItem();
			oMember.AttachPool(m_Pool);
			oMember.OrderOfAssignment = 1;
			return oMember;
		}

		/// <summary>A member inserted through the list goes into this pool.</summary>
		internal override void AttachForInsert(PoolMemberBase member)
		{
			member.AttachPool(m_Pool);
		}
	}

	/// <summary>The members of one employee pool.</summary>
	public class PoolEmployeeCollection : PoolMemberCollectionBase, IPoolEmployeeCollection
	{
		public PoolEmployeeCollection(PoolEmployeeType pool) : base(pool)
		{
		}

		internal override PoolMemberBase CreateItem()
		{
			return new PoolEmployee();
		}
	}

	/// <summary>The members of one fleet equipment pool.</summary>
	public class PoolFleetEquipmentCollection : PoolMemberCollectionBase, IPoolFleetEquipmentCollection
	{
		public PoolFleetEquipmentCollection(PoolFleetEquipmentType pool) : base(pool)
		{
		}

		internal override PoolMemberBase CreateItem()
		{
			return new PoolFleetEquipment();
		}
	}

	/// <summary>The members of one plant equipment pool.</summary>
	public class PoolPlantEquipmentCollection : PoolMemberCollectionBase, IPoolPlantEquipmentCollection
	{
		public PoolPlantEquipmentCollection(PoolPlantEquipmentType pool) : base(pool)
		{
		}

		internal override PoolMemberBase CreateItem()
		{
			return new PoolPlantEquipment();
		}
	}

	/// <summary>The members of one vehicle pool.</summary>
	public class PoolVehicleCollection : PoolMemberCollectionBase, IPoolVehicleCollection
	{
		public PoolVehicleCollection(PoolVehicleType pool) : base(pool)
		{
		}

		internal override PoolMemberBase CreateItem()
		{
			return new PoolVehicle();
		}
	}

	#endregion
}
