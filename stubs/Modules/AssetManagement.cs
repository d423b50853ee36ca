// Stand-in for another product module (Asset Management; not part of the scheduling module): fleet, plant and vehicle assets.
using System;
using System.Data;
using Welririx.Core;
using Welririx.Core.Data;

namespace Welririx.AssetManagement
{
	/// <summary>Asset type codes as the usage-group screens name them. Same values as <see cref="AssetTypeCategory"/> and the data's AssetType column.</summary>
	public enum AssetTypes
	{
		Fleet = 1,
		Plant = 2,
		Vehicles = 3
	}

	/// <summary>Asset type codes as the resource-pool screens name them. Same values as <see cref="AssetTypes"/>.</summary>
	public enum AssetTypeCategory
	{
		FleetEquipment = 1,
		PlantEquipment = 2,
		Vehicle = 3
	}

	/// <summary>
	/// An asset (table Asset). ID, UnitDesc and AssetType are read lazily for whatever AssetKey holds,
	/// so callers may set only AssetKey and read on.
	/// </summary>
	public interface IAsset
	{
		int AssetKey { get; set; }
		string ID { get; }
		string UnitDesc { get; }
		int AssetType { get; }

		/// <summary>Loads the asset by AssetKey; NoDataFound when there is none (of this kind).</summary>
		Result LoadByKey();
	}

	/// <summary>A reference to an asset type code.</summary>
	public interface IAssetType
	{
		int AssetType { get; set; }
	}

	/// <summary>An asset type code held by value.</summary>
	public class AssetTypeCode : IAssetType
	{
		private int m_AssetType;

		public AssetTypeCode()
		{
		}

		public int AssetType
		{
			get { return m_AssetType; }
			set { m_AssetType = value; }
		}
	}

	/// <summary>
	/// An asset of any type. Subclasses restrict it to one type: an asset of another type is treated as
	/// absent.
	/// </summary>
	public class Asset : IAsset
	{
		private const string TableName = "Asset";

		private int m_AssetKey;
		private string m_ID = "";
		private string m_UnitDesc = "";
		private int m_AssetType;
		private int m_LoadedFor = -1;

		public Asset()
		{
		}

		/// <summary>The asset type this class loads; 0 for any.</summary>
		protected virtual int OwnAssetType
		{
			get { return 0; }
		}

		public int AssetKey
		{
			get { return m_AssetKey; }
			set { m_AssetKey = value; }
		}

		public string ID
		{
			get { EnsureRead(); return m_ID; }
		}

		public string UnitDesc
		{
			get { EnsureRead(); return m_UnitDesc; }
		}

		public int AssetType
		{
			get
			{
				EnsureRead();
				return m_AssetType != 0 ? m_AssetType : OwnAssetType;
			}
		}

		public Result LoadByKey()
		{
			return Read() ? Result.Success : Result.NoDataFound;
		}

		private void EnsureRead()
		{
			if (m_LoadedFor != m_AssetKey)
				Read();
		}

		/// <summary>Reads the row of the current AssetKey; false (fields cleared) when absent or of another type.</summary>
		private bool Read()
		{
			m_LoadedFor = m_AssetKey;
			DataRow row = m_AssetKey != 0 ? RowReader.FindRow(TableName, "AssetKey", m_AssetKey) : null;
			if (row != null && OwnAssetType != 0 && RowReader.GetInt(row, "AssetType") != OwnAssetType)
				row = null;
			if (row == null)
			{
				m_ID = "";
				m_UnitDesc = "";
				m_AssetType = 0;
				return false;
			}
			m_ID = RowReader.GetString(row, "ID");
			m_UnitDesc = RowReader.GetString(row, "UnitDesc");
			m_AssetType = RowReader.GetInt(row, "AssetType");
			return true;
		}
	}

	/// <summary>Helpers other modules call.</summary>
	public static class BaseClassUtil
	{
		/// <summary>The applet that shows an inspection of an asset.</summary>
		public const string AssetInspectionAppletMoniker = "Welririx.AssetManagement.AssetInspectionViewerApplet";

		/// <summary>
		/// The moniker of the applet that shows inspections of assets of that type, or "" for an unknown
		/// type. The source text (the caller's block-key source) does not change the choice.
		/// </summary>
		public static string GetAssetInspectionAppletMoniker(int assetType, string source)
		{
			switch (assetType)
			{
				case (int)AssetTypes.Fleet:
				case (int)AssetTypes.Plant:
				case (int)AssetTypes.Vehicles:
					return AssetInspectionAppletMoniker;
				default:
					return "";
			}
		}
	}
}

namespace Welririx.AssetManagement.Fleet
{
	/// <summary>A fleet equipment asset (asset type 1).</summary>
	public interface IFleetEquipment : IAsset
	{
	}

	/// <summary>A vehicle asset (asset type 3).</summary>
	public interface IVehicle : IAsset
	{
	}

	/// <summary>A fleet equipment asset; loads only assets of type Fleet.</summary>
	public class FleetEquipment : Asset, IFleetEquipment
	{
		protected override int OwnAssetType
		{
			get { return (int)AssetTypes.Fleet; }
		}
	}

	/// <summary>A vehicle; loads only assets of type Vehicles.</summary>
	public class Vehicle : Asset, IVehicle
	{
		protected override int OwnAssetType
		{
			get { return (int)AssetTypes.Vehicles; }
		}
	}
}

namespace Welririx.AssetManagement.Plant
{
	/// <summary>A plant equipment asset (asset type 2).</summary>
	public interface IPlantEquipment : IAsset
	{
	}

	/// <summary>A plant equipment asset; loads only assets of type Plant.</summary>
	public class PlantEquipment : Asset, IPlantEquipment
	{
		protected override int OwnAssetType
		{
			get { return (int)AssetTypes.Plant; }
		}
	}
}
