using System;
using System.Collections;
using System.Data;

using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.ResourcesManager.Scheduling
{
	#region StoredObjectBase

	/// <summary>An object with a row in one of the module's tables, which a bound grid inserts, writes and removes.</summary>
	public abstract class StoredObjectBase
	{
		protected StoredObjectBase()
		{
		}

		/// <summary>Inserts the object as a new row.</summary>
		internal abstract Result Insert();

		/// <summary>Writes the object's own fields to its row.</summary>
		internal abstract Result Update();

		/// <summary>Removes the object's row (and the rows that belong to it).</summary>
		internal abstract Result Delete();
	}

	#endregion

	#region BindableListBase

	/// <summary>
	/// A list of stored objects of one kind that a grid binds to: a new row becomes a new object, a
	/// saved row writes the object, a deleted row removes it and its list entry.
	/// </summary>
	public abstract class BindableListBase<TItem> : IBindableCollection where TItem : StoredObjectBase
	{
		private readonly ArrayList m_Items = new ArrayList();

		protected BindableListBase()
		{
		}

		/// <summary>A new, empty object of this list's kind.</summary>
		internal abstract TItem CreateItem();

		/// <summary>Makes an object about to be inserted point at the list's parent; nothing by default.</summary>
		internal virtual void AttachForInsert(TItem item)
		{
		}

		/// <summary>Number of objects loaded.</summary>
		public int Count
		{
			get { return m_Items.Count; }
		}

		public IEnumerator GetEnumerator()
		{
			return m_Items.GetEnumerator();
		}

		/// <summary>The loaded objects, which the kind's load fills.</summary>
		internal ArrayList Items
		{
			get { return m_Items; }
		}

		/// <summary>Empties the list.</summary>
		internal void Reset()
		{
			m_Items.Clear();
		}

		#region IBindableCollection

		/// <summary>A new object for a row the user adds; not stored yet.</summary>
		public abstract object NewItem();

		/// <summary>Inserts the object (of this list's kind only) and adds it to the list.</summary>
		public Result Insert(object item)
		{
			TItem oItem = item as TItem;
			if (oItem == null || oItem.GetType() != CreateItem().GetType())
				return Result.Error("WrongItemType");

			AttachForInsert(oItem);
			Result res = oItem.Insert();
			if (res.IsSuccess)
				m_Items.Add(oItem);
			return res;
		}

		/// <summary>Writes the object's own fields.</summary>
		public Result Update(object item)
		{
			TItem oItem = item as TItem;
			if (oItem == null)
				return Result.Error("WrongItemType");
			return oItem.Update();
		}

		/// <summary>Removes the object and its list entry.</summary>
		public Result Delete(object item)
		{
			TItem oItem = item as TItem;
			if (oItem == null)
				return Result.Error("WrongItemType");

			Result res = oItem.Delete();
			if (res.IsSuccess)
				m_Items.Remove(oItem);
			return res;
		}

		#endregion
	}

	#endregion

	#region MembershipBase

	/// <summary>
	/// A resource's row in a member table: a pool membership or a usage-group link. The member table
	/// has a key column of its own, the key column of its parent (the pool or the group), the resource
	/// column (EmployeeID or AssetKey) and the kind's own fields.
	/// </summary>
	public abstract class MembershipBase : StoredObjectBase
	{
		private int m_MemberKey = 0;

		protected MembershipBase()
		{
		}

		#region Kind

		/// <summary>The member table.</summary>
		internal abstract string TableName { get; }

		/// <summary>The member table's own key column.</summary>
		internal abstract string KeyColumn { get; }

		/// <summary>The column holding the resource (EmployeeID or AssetKey).</summary>
		internal abstract string ResourceColumn { get; }

		/// <summary>The resource's key as stored, or null when none is set.</summary>
		internal abstract object ResourceValue { get; }

		/// <summary>Sets the resource (and any other own field) from a member row.</summary>
		internal abstract void ReadResource(DataRow row);

		/// <summary>Sets the kind's own fields that are not the resource's from a member row.</summary>
		internal virtual void ReadExtra(DataRow row)
		{
		}

		/// <summary>Writes the member's own fields other than keys and resource.</summary>
		internal virtual void WriteExtra(DataRow row)
		{
		}

		/// <summary>Resets the kind's own fields; the resource and parent become new, empty objects.</summary>
		internal abstract void ClearFields();

		/// <summary>The parent's table; its key column has the same name as in the member table.</summary>
		internal abstract string ParentTableName { get; }

		/// <summary>The parent's key column (PoolTypeKey or UsageGroupKey).</summary>
		internal abstract string ParentKeyColumn { get; }

		/// <summary>The key of the parent object the member points at.</summary>
		internal abstract int ParentKey { get; set; }

		/// <summary>Loads the parent object's own fields by its key.</summary>
		internal abstract void LoadParent();

		/// <summary>The message of an insert into a missing parent.</summary>
		internal abstract string InvalidParentMessage { get; }

		/// <summary>The message of a second insert of the same resource into a parent.</summary>
		internal abstract string DuplicateMessage { get; }

		/// <summary>The row Load takes of the resource's rows: the first one; null when there are none.</summary>
		internal virtual DataRow ChooseRow(DataRow[] rows)
		{
			return rows.Length > 0 ? rows[0] : null;
		}

		#endregion

		/// <summary>The member row's key; 0 until loaded or inserted.</summary>
		internal int MemberKey
		{
			get { return m_MemberKey; }
		}

		/// <summary>
		/// Loads the member row of the resource: in the parent ParentKey when that is above 0, else the
		/// row ChooseRow takes of the resource's rows. The parent's own fields are loaded too.
		/// NoDataFound when there is none.
		/// </summary>
		public Result Load()
		{
			object oResource = ResourceValue;
			if (oResource == null)
				return Result.NoDataFound;

			DataRow[] arrRows = ParentKey > 0
				? SchedulingStore.FindRows(TableName, ResourceColumn, oResource, ParentKeyColumn, ParentKey)
				: SchedulingStore.FindRows(TableName, ResourceColumn, oResource);
			DataRow rowFound = ChooseRow(arrRows);
			if (rowFound == null)
			{
				m_MemberKey = 0;
				return Result.NoDataFound;
			}

			ReadRow(rowFound);
			ParentKey = SchedulingStore.GetInt(rowFound, ParentKeyColumn);
			LoadParent();
			return Result.Success;
		}

		/// <summary>Resets every field; the resource and parent become new, empty objects.</summary>
		public void Clear()
		{
			m_MemberKey = 0;
			ClearFields();
		}

		/// <summary>Sets the member's fields from a member row (the parent is left as it is).</summary>
		internal void ReadRow(DataRow row)
		{
			m_MemberKey = SchedulingStore.GetInt(row, KeyColumn);
			ReadExtra(row);
			ReadResource(row);
		}

		/// <summary>
		/// Inserts the member as a new row. The resource and an existing parent are required, and a
		/// resource is a member of a parent once only.
		/// </summary>
		internal override Result Insert()
		{
			object oResource = ResourceValue;
			int iParentKey = ParentKey;
			if (oResource == null)
				return Result.Error("ResourceRequired");
			if (iParentKey <= 0 || SchedulingStore.FindRow(ParentTableName, ParentKeyColumn, iParentKey) == null)
				return Result.Error(InvalidParentMessage);
			if (SchedulingStore.FindRows(TableName, ResourceColumn, oResource, ParentKeyColumn, iParentKey).Length > 0)
				return Result.Error(DuplicateMessage);

			DataRow row = SchedulingStore.NewRow(TableName);
			m_MemberKey = SchedulingStore.NextKey(TableName, KeyColumn);
			SchedulingStore.SetField(row, KeyColumn, m_MemberKey);
			SchedulingStore.SetField(row, ParentKeyColumn, iParentKey);
			SchedulingStore.SetField(row, ResourceColumn, oResource);
			WriteExtra(row);
			SchedulingStore.AddRow(row);
			return Result.Success;
		}

		/// <summary>Writes the member's own fields to its row.</summary>
		internal override Result Update()
		{
			DataRow row = m_MemberKey > 0 ? SchedulingStore.FindRow(TableName, KeyColumn, m_MemberKey) : null;
			if (row == null)
				return Result.NoDataFound;
			WriteExtra(row);
			return Result.Success;
		}

		/// <summary>Removes the member row.</summary>
		internal override Result Delete()
		{
			DataRow[] arrRows = m_MemberKey > 0
				? SchedulingStore.FindRows(TableName, KeyColumn, m_MemberKey)
				: (ResourceValue != null
					? SchedulingStore.FindRows(TableName, ResourceColumn, ResourceValue, ParentKeyColumn, ParentKey)
					: new DataRow[0]);
			if (arrRows.Length == 0)
				return Result.NoDataFound;
			SchedulingStore.RemoveRows(arrRows);
			m_MemberKey = 0;
			return Result.Success;
		}
	}

	#endregion
}
