#region "Imports"

using System;
using System.Collections;
using System.Web;
using System.Web.UI.WebControls;

using Welririx.Core;
using Welririx.UI.Web;
using Welririx.UI.Web.Events;
using Welririx.UI.Web.Controls;
using Welririx.Core.Business;
using Welririx.Common;
using Welririx.ERPLinking;
using Welririx.Resources;
using Welririx.AssetManagement;

#endregion

namespace Welririx.ResourcesManager.Scheduling
{
	/// <summary>
	/// Summary description for ManageResourcePools applet.
	/// </summary>
	public class ManageResourcePoolsApplet : VisualApplet
	{
		#region "Constants"

		private const string cs_DefaultPage = "ManageResourcePools.aspx";
		
		private const string cs_MainContainer = "uccDetails";

		#endregion

		#region "Member Variables/Constants"

		// Component List

		private const string m_EMPTYPE			= "PoolEmployeeType";
		private const string m_EMPTYPES			= "PoolEmployeeTypes";
		private const string m_FEQTYPE			= "PoolFleetEquipmentType";
		private const string m_FEQTYPES			= "PoolFleetEquipmentTypes";
		private const string m_PEQTYPE			= "PoolPlantEquipmentType";
		private const string m_PEQTYPES			= "PoolPlantEquipmentTypes";
		private const string m_VEHTYPE			= "PoolVehicleType";
		private const string m_VEHTYPES			= "PoolVehicleTypes";
		
		// Resource Pools Tree View Page Control IDs

		private const string IDC_RESOURCEPOOL_TREE = "trResourcePools";

		// Resource Pools Tree View Node string constants

		private const string IDS_NODE_ROOT				= "Root";
		private const string IDS_NODE_EMP				= "EMPLOYEE";
		private const string IDS_NODE_FEQ				= "FLEETEQUIP";
		private const string IDS_NODE_PEQ				= "PLANTEQUIP";
		private const string IDS_NODE_VEH				= "VEHICLE";
		private const string IDS_NODE_EMPPOOL			= "ERP.";
		private const string IDS_NODE_FEQPOOL			= "FRP.";
		private const string IDS_NODE_PEQPOOL			= "PRP.";
		private const string IDS_NODE_VEHPOOL			= "VRP.";

		string m_PoolKey = "";

		#endregion

		#region "Public Methods/Functions"

		protected override string PageUrl
		{
			get { return PagePath + "/" + cs_DefaultPage; }
		}

		public override Result InitView()
		{
			SaveStateValue("CurrentPage", cs_DefaultPage);

			return SetViewPage(PageUrl);
		}

		#endregion

		#region "Protected Methods/Functions"

		protected override Result SetDefaultValues()
		{	 
			Result rslt = base.SetDefaultValues();
			
			if (rslt.IsSuccess)
			{
				// register components
				CompList.Add("Welririx.ResourcesManager.Scheduling.PoolEmployeeType", m_EMPTYPE);	
				// These ids are the keys that CompList.GetByID uses throughout, and the collection
				// ids are the grid Bind values tested in AddGridRows and DeleteGridRows.
				CompList.Add("Welririx.ResourcesManager.Scheduling.PoolEmployeeTypeCollection", m_EMPTYPES);	
				CompList.Add("Welririx.ResourcesManager.Scheduling.PoolFleetEquipmentType", m_FEQTYPE);	
				CompList.Add("Welririx.ResourcesManager.Scheduling.PoolFleetEquipmentTypeCollection", m_FEQTYPES);	
				CompList.Add("Welririx.ResourcesManager.Scheduling.PoolPlantEquipmentType", m_PEQTYPE);	
				CompList.Add("Welririx.ResourcesManager.Scheduling.PoolPlantEquipmentTypeCollection", m_PEQTYPES);	
				CompList.Add("Welririx.ResourcesManager.Scheduling.PoolVehicleType", m_VEHTYPE);	
				CompList.Add("Welririx.ResourcesManager.Scheduling.PoolVehicleTypeCollection", m_VEHTYPES);	
			}
			return rslt;
		}

		protected override Result InitialLoad()
		{
			Result rslt = Result.Success;

			string sCurrentPage = (string)GetStateValue("CurrentPage");

			// The tree is only built when InitView has recorded the default page as current.
			if (sCurrentPage!=null && sCurrentPage.Equals(cs_DefaultPage))
			{
				// Loading the root queues the four category nodes; their pool children load when
				// each category is expanded.
				rslt = LoadChildNodes(IDS_NODE_ROOT);
			}

			return rslt;
		}

		protected override Result RetrieveStateSettings()
		{
			Result rslt = base.RetrieveStateSettings();
			// GetStateValue is dereferenced directly, so a "_PoolKey" state value has to exist by
			// the time this runs. SaveStateSettings writes it, starting from the empty field
			// value.
			m_PoolKey = GetStateValue("_PoolKey").ToString();
			return rslt;
		}

		protected override void SaveStateSettings(bool final)
		{
			base.SaveStateSettings(final);
			SaveStateValue("_PoolKey", m_PoolKey);
		}

		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();

			// The node id set lives in session rather than applet state, so it is removed here to
			// let a later visit start with only Root.
			if (VContext.Session != null && VContext.Session["htTreeNodeIds"] != null)
				VContext.Session.Remove("htTreeNodeIds");

			ClearStateValue("CurrentPage");
			ClearStateValue("CurrentAction");
			ClearStateValue("CurrentGrid");
			ClearStateValue("_PoolKey");
		}

		#endregion
		
		#region "Public functions for Tree View Web Client-side callbacks"

		/// <summary>
		/// Loads the child nodes of the currently selected node
		/// </summary>
		/// <returns>Success if loaded with no exceptions otherwise an InternalError with exception detail</returns>
		public Result RefreshNodeRule()
		{
			// ActionNodeId is the node the client acted on. Without a tree selection, nothing is
			// loaded and NoDataFound is returned.
			TreeSelectionState ts = GetControlValue(IDC_RESOURCEPOOL_TREE) as TreeSelectionState;

			if (ts != null)
				return LoadChildNodes(ts.ActionNodeId);

			return Result.NoDataFound;
		}

		/// <summary>
		/// Loads the child nodes of the specified node
		/// </summary>
		/// <returns>Success if loaded with no exceptions otherwise an InternalError with exception detail</returns>
		public Result RefreshNodeRule(string sNodeId)
		{
			return LoadChildNodes(sNodeId);
		}

		/// <summary>
		/// Updates the info panel of the currently selected node
		/// </summary>
		/// <returns>Success if loaded with no exceptions otherwise an InternalError with exception detail</returns>
		public Result OnClickNodeRule()
		{
			Result rslt = Result.Success;

			TreeSelectionState ts = GetControlValue(IDC_RESOURCEPOOL_TREE) as TreeSelectionState;
			if (ts != null)
			{
				rslt = UpdateInfoPanel(ts.ActionNodeId);
			}

			return rslt;
		}

		#endregion

		#region "Protected functions for Talking between Applet and Page"

		protected override Result AddGridRows(GridState grid)
		{			
			Result rslt = Result.Success; 
			// The tree is only refreshed when the base add succeeded.
			rslt = base.AddGridRows(grid);
			if (rslt.IsSuccess)
			{
				switch (grid.Bind)
				{
					case m_EMPTYPES:
						// After rows are added to a pool-type grid, the matching category node is
						// rebuilt so new pools appear in the tree. Grids with other bindings fall
						// through with no tree refresh.
						rslt += LoadEmployeePoolNodes(IDS_NODE_EMP);
						break;
					case m_FEQTYPES:
						rslt += LoadFEQPoolNodes(IDS_NODE_FEQ);
						break;
					case m_PEQTYPES:
						rslt += LoadPEQPoolNodes(IDS_NODE_PEQ);
						break;
					case m_VEHTYPES:
						rslt += LoadVehiclePoolNodes(IDS_NODE_VEH);
						break;
				}
			}

			return rslt;			
		}

		protected override Result DeleteGridRows(GridState gs)
		{
			Result rslt = Result.Success;
			rslt = base.DeleteGridRows(gs);
			if (rslt.IsSuccess)
			{
				switch(gs.Bind)
				{
					// Deleting rows refreshes the tree the same way, so removed pools leave the
					// tree.
					case m_EMPTYPES:
						rslt += LoadEmployeePoolNodes(IDS_NODE_EMP);
						break;
					case m_FEQTYPES:
						rslt += LoadFEQPoolNodes(IDS_NODE_FEQ);
						break;
					case m_PEQTYPES:
						rslt += LoadPEQPoolNodes(IDS_NODE_PEQ);
						break;
					case m_VEHTYPES:
						rslt += LoadVehiclePoolNodes(IDS_NODE_VEH);
						break;
				}
			}
			return rslt;
		}

		#endregion

		#region "Private Methods/Functions"

		private Result UpdateInfoPanel(string sNodeId)
		{
			Result rslt = Result.Success;

			try
			{
				// Node ids follow one scheme: "Root…" for the top, the four exact category ids,
				// and pool ids made of a category prefix plus the pool's PoolTypeKey (for example
				// "ERP.42"). Category ids are matched exactly and pool ids by prefix, so a new
				// category id must not start with any pool prefix.
				if (sNodeId.StartsWith(IDS_NODE_ROOT))
				{
					rslt = SwapView(cs_MainContainer, PagePath + "/BlankDetails.ascx");
				}
				else if (sNodeId == IDS_NODE_EMP)
				{
					// The components fetched from CompList are the same instances the grid
					// controls bind to, which is why they are loaded here before the view is
					// swapped.
					IPoolEmployeeTypeCollection col = (IPoolEmployeeTypeCollection)CompList.GetByID(m_EMPTYPES);
					if (col!=null)
						rslt = col.Load();

					// The result of the collection load is replaced here, so the grid view is
					// swapped in even when the load fails.
					rslt = SwapView(cs_MainContainer, PagePath + "/PoolEmployeeTypeGrid.ascx");
				}
				else if (sNodeId == IDS_NODE_FEQ)
				{
					IPoolFleetEquipmentTypeCollection col = (IPoolFleetEquipmentTypeCollection)CompList.GetByID(m_FEQTYPES);
					if (col!=null)
						rslt = col.Load();

					rslt = SwapView(cs_MainContainer, PagePath + "/PoolFleetEquipmentTypeGrid.ascx");
				}
				else if (sNodeId == IDS_NODE_PEQ)
				{
					IPoolPlantEquipmentTypeCollection col = (IPoolPlantEquipmentTypeCollection)CompList.GetByID(m_PEQTYPES);
					if (col!=null)
						rslt = col.Load();

					rslt = SwapView(cs_MainContainer, PagePath + "/PoolPlantEquipmentTypeGrid.ascx");
				}
				else if (sNodeId == IDS_NODE_VEH)
				{
					IPoolVehicleTypeCollection col = (IPoolVehicleTypeCollection)CompList.GetByID(m_VEHTYPES);
					if (col!=null)
						rslt = col.Load();

					rslt = SwapView(cs_MainContainer, PagePath + "/PoolVehicleTypeGrid.ascx");
				}
				else if (sNodeId.StartsWith(IDS_NODE_EMPPOOL))
				{
					// Everything after the first '.' becomes the current pool key, so "FRP.17"
					// gives "17". This key is kept in state and later read by the OnAdd callbacks
					// and the Reload methods, so adding resources targets whichever pool node was
					// clicked last.
					m_PoolKey = sNodeId.Substring(sNodeId.IndexOf(".")+1);
					IPoolEmployeeType det = (IPoolEmployeeType)CompList.GetByID(m_EMPTYPE);
					if (det!=null)
					{
						// A non-numeric key is passed to Converter.CastToInt as it stands; the
						// details load uses whatever integer that returns.
						det.PoolTypeKey = Converter.CastToInt(m_PoolKey);
						rslt += det.LoadByKey();
					}

					rslt = SwapView(cs_MainContainer, PagePath + "/PoolEmployeeDetails.ascx");
				}
				else if (sNodeId.StartsWith(IDS_NODE_FEQPOOL))
				{
					m_PoolKey = sNodeId.Substring(sNodeId.IndexOf(".")+1);
					IPoolFleetEquipmentType det = (IPoolFleetEquipmentType)CompList.GetByID(m_FEQTYPE);
					if (det!=null)
					{
						det.PoolTypeKey = Converter.CastToInt(m_PoolKey);
						rslt += det.LoadByKey();
					}

					rslt = SwapView(cs_MainContainer, PagePath + "/PoolFleetEquipmentDetails.ascx");
				}
				else if (sNodeId.StartsWith(IDS_NODE_PEQPOOL))
				{
					m_PoolKey = sNodeId.Substring(sNodeId.IndexOf(".")+1);
					IPoolPlantEquipmentType det = (IPoolPlantEquipmentType)CompList.GetByID(m_PEQTYPE);
					if (det!=null)
					{
						det.PoolTypeKey = Converter.CastToInt(m_PoolKey);
						rslt += det.LoadByKey();
					}

					rslt = SwapView(cs_MainContainer, PagePath + "/PoolPlantEquipmentDetails.ascx");
				}
				else if (sNodeId.StartsWith(IDS_NODE_VEHPOOL))
				{
					m_PoolKey = sNodeId.Substring(sNodeId.IndexOf(".")+1);
					IPoolVehicleType det = (IPoolVehicleType)CompList.GetByID(m_VEHTYPE);
					if (det!=null)
					{
						det.PoolTypeKey = Converter.CastToInt(m_PoolKey);
						rslt += det.LoadByKey();
					}

					rslt = SwapView(cs_MainContainer, PagePath + "/PoolVehicleDetails.ascx");
				}
			}
			catch(Exception excp)
			{
				OpenErrorBox(excp);
			}

			return rslt;
		}

		/// <summary>
		/// LoadLocalString fills the message by reference, and it stays empty if nothing is found
		/// for the id.
		/// </summary>
		private String LocalString(String id, params String[] args)
		{
			String LocalMessage = "";
			LoadLocalString(ref LocalMessage, id, args);
			return LocalMessage;
		}

		/// <summary>
		/// Loads the child nodes of the currently selected node
		/// </summary>
		/// <returns>Success if loaded with no exceptions otherwise an InternalError with exception detail</returns>
		public Result LoadChildrenRule()
		{
			Result rslt = Result.Success;

			TreeSelectionState ts = GetControlValue(IDC_RESOURCEPOOL_TREE) as TreeSelectionState;
			if (ts != null)
			{
				rslt = LoadChildNodes(ts.ActionNodeId);
			}
			
			return rslt;
		}		

		/// <summary>
		/// Builds the tree view with categories and sub-categories for the specified node.
		/// A page command is created for each node in the tree and collected in the Command Collection
		/// of the page for execution after the applet completes.
		/// </summary>
		/// <returns>Success with a valid Command Collection or an Error for exceptions</returns>
		public Result LoadChildNodes(string sNodeId)
		{
			Result rslt = Result.Success;

			try
			{
				// Any id starting with "Root" is treated as the root. Pool ids are not handled
				// here, since pool nodes are marked as having no children.
				if (sNodeId.StartsWith(IDS_NODE_ROOT))
				{
					rslt = LoadResourcesNodes(sNodeId);
				}
				else if (sNodeId == IDS_NODE_EMP)
				{
					rslt = LoadEmployeePoolNodes(sNodeId);
				}
				else if (sNodeId == IDS_NODE_FEQ)
				{
					rslt = LoadFEQPoolNodes(sNodeId);
				}
				else if (sNodeId == IDS_NODE_PEQ)
				{
					rslt = LoadPEQPoolNodes(sNodeId);
				}
				else if (sNodeId == IDS_NODE_VEH)
				{
					rslt = LoadVehiclePoolNodes(sNodeId);
				}

			}
			catch (Exception excp)
			{
				OpenErrorBox(excp, VContext.Page);
			}

			return rslt;
		}

		private Result LoadResourcesNodes(string sNodeId)
		{
			Result rslt = Result.Success;
			rslt = ResetNode(sNodeId);
			// The "none" icon marks category nodes, and pool nodes use "page".
			rslt += AddTreeNode(sNodeId, IDS_NODE_EMP, LocalString("Employees"), "none");
			rslt += AddTreeNode(sNodeId, IDS_NODE_FEQ, LocalString("FleetEquipment"), "none");
			rslt += AddTreeNode(sNodeId, IDS_NODE_PEQ, LocalString("PlantEquipment"), "none");
			rslt += AddTreeNode(sNodeId, IDS_NODE_VEH, LocalString("Vehicles"), "none");
			
			return rslt;
		}

		private Result LoadEmployeePoolNodes(string sNodeId)
		{
			Result rslt = Result.Success;
			// The category node is reset before its pools are added again, so a reload replaces
			// the old children instead of adding duplicates.
			rslt = ResetNode(sNodeId);

			// A fresh collection is created instead of using the registered one, so loading the
			// tree leaves the grid's bound collection untouched.
			IPoolEmployeeTypeCollection lst = (IPoolEmployeeTypeCollection)NewComponent("Welririx.ResourcesManager.Scheduling.PoolEmployeeTypeCollection");
			if (lst!=null)
			{
				// rslt is reassigned here, so the reset result only carries through when the
				// component cannot be created.
				rslt = lst.Load();
				if (rslt.IsSuccess)			
				{
					foreach (IPoolEmployeeType pool in lst)
					{
						rslt += AddTreeNode(sNodeId, IDS_NODE_EMPPOOL + pool.PoolTypeKey, pool.PoolID, "page");
						// Marks each pool node as a leaf so the client does not ask for its
						// children.
						rslt += NoMoreTreeNodes(IDS_NODE_EMPPOOL + pool.PoolTypeKey);
					}
				}
			}
			return rslt;
		}

		private Result LoadFEQPoolNodes(string sNodeId)
		{
			Result rslt = Result.Success;
			rslt = ResetNode(sNodeId);

			IPoolFleetEquipmentTypeCollection lst = (IPoolFleetEquipmentTypeCollection)NewComponent("Welririx.ResourcesManager.Scheduling.PoolFleetEquipmentTypeCollection");
			if (lst!=null)
			{
				rslt = lst.Load();
				if (rslt.IsSuccess)			
				{
					foreach (IPoolFleetEquipmentType pool in lst)
					{
						rslt += AddTreeNode(sNodeId, IDS_NODE_FEQPOOL + pool.PoolTypeKey, pool.PoolID, "page");
						rslt += NoMoreTreeNodes(IDS_NODE_FEQPOOL + pool.PoolTypeKey);
					}
				}
			}
			return rslt;
		}

		private Result LoadPEQPoolNodes(string sNodeId)
		{
			Result rslt = Result.Success;
			rslt = ResetNode(sNodeId);

			IPoolPlantEquipmentTypeCollection lst = (IPoolPlantEquipmentTypeCollection)NewComponent("Welririx.ResourcesManager.Scheduling.PoolPlantEquipmentTypeCollection");
			if (lst!=null)
			{
				rslt = lst.Load();
				if (rslt.IsSuccess)			
				{
					foreach (IPoolPlantEquipmentType pool in lst)
					{
						rslt += AddTreeNode(sNodeId, IDS_NODE_PEQPOOL + pool.PoolTypeKey, pool.PoolID, "page");
						rslt += NoMoreTreeNodes(IDS_NODE_PEQPOOL + pool.PoolTypeKey);
					}
				}
			}
			return rslt;
		}

		private Result LoadVehiclePoolNodes(string sNodeId)
		{
			Result rslt = Result.Success;
			rslt = ResetNode(sNodeId);

			IPoolVehicleTypeCollection lst = (IPoolVehicleTypeCollection)NewComponent("Welririx.ResourcesManager.Scheduling.PoolVehicleTypeCollection");
			if (lst!=null)
			{
				rslt = lst.Load();
				if (rslt.IsSuccess)			
				{
					foreach (IPoolVehicleType pool in lst)
					{
						rslt += AddTreeNode(sNodeId, IDS_NODE_VEHPOOL + pool.PoolTypeKey, pool.PoolID, "page");
						rslt += NoMoreTreeNodes(IDS_NODE_VEHPOOL + pool.PoolTypeKey);
					}
				}
			}
			return rslt;
		}

		private Result AddTreeNode(string sNodeId, TreeNodeWeb treenode)
		{
			// Records the id so that a later ResetNode on this node will clear its old children on
			// the client.
			if (!htHasNodeId(treenode.NodeId))
			{
				htAddNodeId(treenode.NodeId);
			}

			// Tree changes are queued as page commands and run on the client after the applet
			// completes, not applied here.
			return VContext.Page.AddCommand(new CmdAddTreeNode(IDC_RESOURCEPOOL_TREE, sNodeId, treenode));
		}

		private Result AddTreeNode(string sNodeId, string sChildNodeId, string sText, string sIcon)
		{
			TreeNodeWeb treenode = new TreeNodeWeb(sChildNodeId, sText);

			treenode.IconUrl = sIcon;
			
			return AddTreeNode(sNodeId, treenode);
		}

		/// <summary>
		/// Session-wide set of node ids already sent to the client tree. Root is seeded so the
		/// first root load can reset it. The entry is removed in CleanUpStateSettings.
		/// </summary>
		private Hashtable htTreeNodeIds()
		{
			Hashtable htIds = VContext.Session["htTreeNodeIds"] as Hashtable;

			if (htIds == null)
			{
				htIds = new Hashtable();

				htIds.Add(IDS_NODE_ROOT, true);
				
				VContext.Session["htTreeNodeIds"] = htIds;
			}

			return htIds;
		}

		private bool htHasNodeId(string sNodeId)
		{
			return (htTreeNodeIds()[sNodeId] != null);
		}

		private void htAddNodeId(string sNodeId)
		{
			// Hashtable.Add throws on a duplicate key, so callers check htHasNodeId first.
			htTreeNodeIds().Add(sNodeId, true);
		}

		private Result NoMoreTreeNodes(string sNodeId)
		{
			return VContext.Page.AddCommand(new CmdNoMoreTreeNodes(IDC_RESOURCEPOOL_TREE, sNodeId));
		}

		/// <summary>
		/// A reset command is only queued for nodes the client already holds. For a node never
		/// sent, NoDataFound is returned, and callers add later results onto it with +=.
		/// </summary>
		private Result ResetNode(string sNodeId)
		{
			if (htHasNodeId(sNodeId))
			{
				return VContext.Page.AddCommand(new CmdResetNode(IDC_RESOURCEPOOL_TREE, sNodeId));
			}

			return Result.NoDataFound;
		}

		#endregion

		#region "Add/Remove Functions for Resource Pools"

		/// <summary>
		/// This function calls a popup applet so the user can select employees to add to a pool.
		/// The popup applet then calls the return function "OnAddEmployee" once it is complete.
		/// </summary>
		/// <returns>Success or failure</returns>
		public Result AddEmployee()
		{
			Result rslt = Result.Success;
			
			// The popup returns a single selected-rows grid to OnAddEmployee as the first
			// argument.
			rslt = CallChildApplet("Welririx.ResourcesManager.Scheduling.EmployeePopupApplet", 
								   new EventDelegate(OnAddEmployee));

			return rslt;
		}

		/// <summary>
		/// This function handles the results from the popup applet EmployeePopupApplet
		/// </summary>
		/// <returns>Success or failure</returns>
		public Result OnAddEmployee(params object[] obj)
		{
			Result rslt = Result.Success;
			ArrayList selected = new ArrayList();
			
			// Callbacks without a GridState first argument, such as a cancelled popup, change
			// nothing and return Success.
			if (obj.Length > 0 && obj[0] is GridState) 
			{
				selected = GetSelectedEmployeeKeys((GridState)obj[0]);

				if (selected != null && selected.Count > 0)
				{
					// GetSelectedEmployeeKeys returns strings; the foreach cast depends on that.
					foreach (string key in selected)		// Loop thru all employees retrieved by the popup
					{
						IPoolEmployee det = (IPoolEmployee)NewComponent("Welririx.ResourcesManager.Scheduling.PoolEmployee");
						if (det!=null)
						{
							det.Employee.EmployeeID = key;
							det.PoolType.PoolTypeKey = Converter.CastToInt(m_PoolKey);

							// rslt is reassigned for each selected key, so the value returned
							// describes the last key processed, not the whole batch.
							rslt = det.Load();

							// Load is expected to succeed with no data when the employee is not
							// yet in the pool. Only then is a row added, so employees already in
							// the pool are skipped silently.
							if (rslt.IsSuccess && rslt.IsNoDataFound)		// If not already associated with pool, add
							{
								// Clear drops any state left by the probing Load, so both keys
								// have to be set again before the insert.
								det.Clear();
								det.Employee.EmployeeID = key;
								det.PoolType.PoolTypeKey = Converter.CastToInt(m_PoolKey);
								// Every new member gets order 1, whatever members the pool already
								// holds.
								det.OrderOfAssignment = 1;
								rslt = det.AddPoolEmployees();
								if (rslt.IsSuccess)
								{									
									// The grid is reloaded after each successful insert, once per
									// added employee rather than once per batch.
									rslt += ReloadEmployeeGrid();
								}
							}
						}
					}	// End for each
				}
			}

			return rslt;
		}

		/// <summary>
		/// This function reloads the Pool Employee Type Grid to insure that the updated Pool Employee is available.
		/// </summary>
		/// <returns>Success or failure</returns>
		public Result ReloadEmployeeGrid(params object[] obj)
		{
			Result rslt = Result.Success;

			// The registered single-pool component is reloaded with the current pool key so that
			// its member grid shows the new rows. UpdateGridStates then pushes the change to the
			// page.
			IPoolEmployeeType det = (IPoolEmployeeType)CompList.GetByID(m_EMPTYPE);
			if (det!=null)
			{
				det.PoolTypeKey = Converter.CastToInt(m_PoolKey);
				rslt+= det.Load();
				if (rslt.IsSuccess)
				{				
					UpdateGridStates();
				}
			}

			return rslt;
		}

		/// <summary>
		/// This function calls a popup applet so the user can select Fleet Equipment to add to a pool.
		/// The popup applet then calls the return function "OnAddFleetEquipment" once it is complete.
		/// </summary>
		/// <returns>Success or failure</returns>
		public Result AddFleetEquipment()
		{
			Result rslt = Result.Success;
			
			// The int category tells the shared asset popup which asset kind to list. The delegate
			// decides which pool table receives the selection.
			rslt = CallChildApplet("Welririx.ResourcesManager.Scheduling.EquipmentAssetPopupApplet", 
								   new EventDelegate(OnAddFleetEquipment),
								   (int)Welririx.AssetManagement.AssetTypeCategory.FleetEquipment);		// Pass value of selected asset category (i.e., plant, fleet, vehicle)

			return rslt;
		}

		/// <summary>
		/// This function handles the results from the popup applet EquipmentAssetPopupApplet
		/// </summary>
		/// <returns>Success or failure</returns>
		public Result OnAddFleetEquipment(params object[] obj)
		{
			Result rslt = Result.Success;
			ArrayList selected = new ArrayList();
			
			if (obj.Length > 0 && obj[0] is GridState) 
			{
				selected = GetSelectedAssetKeys((GridState)obj[0]);

				if (selected != null && selected.Count > 0 )
				{
					// The popup returns asset keys as ints (see GetSelectedAssetKeys); the
					// unboxing cast in the foreach depends on that.
					foreach (int key in selected)		// Loop thru all Assets retrieved by the popup
					{
						IPoolFleetEquipment det = (IPoolFleetEquipment)NewComponent("Welririx.ResourcesManager.Scheduling.PoolFleetEquipment");
						if (det!=null)
						{
							det.PoolType.PoolTypeKey = Converter.CastToInt(m_PoolKey);
							det.Asset.AssetKey = key;

							// Same probe-then-insert rule as for employees: an asset is added only
							// when Load reports success with no data for this pool and asset pair.
							rslt = det.Load();

							if (rslt.IsSuccess && rslt.IsNoDataFound)		// If not already associated with pool, add
							{
								det.Clear();
								det.PoolType.PoolTypeKey = Converter.CastToInt(m_PoolKey);
								det.Asset.AssetKey = key;
								det.OrderOfAssignment = 1;
								rslt = det.AddPoolFleetEquipment();
								if (rslt.IsSuccess)
								{
									rslt += ReloadFleetEquipmentGrid();
								}
							}
						}
					}	// End for each
				}
			}

			return rslt;
		}

		/// <summary>
		/// This function reloads the Fleet Equipment Grid to insure that the updated Fleet Equipment is available.
		/// </summary>
		/// <returns>Success or failure</returns>
		public Result ReloadFleetEquipmentGrid(params object[] obj)
		{
			Result rslt = Result.Success;

			IPoolFleetEquipmentType det = (IPoolFleetEquipmentType)CompList.GetByID(m_FEQTYPE);
			if (det!=null)
			{
				det.PoolTypeKey = Converter.CastToInt(m_PoolKey);
				rslt+= det.Load();
				if (rslt.IsSuccess)
				{				
					UpdateGridStates();
				}
			}

			return rslt;
		}
		
		/// <summary>
		/// This function calls a popup applet so the user can select Plant Equipment to add to a pool.
		/// The popup applet then calls the return function "OnAddPlantEquipment" once it is complete.
		/// </summary>
		/// <returns>Success or failure</returns>
		public Result AddPlantEquipment()
		{
			Result rslt = Result.Success;
			
			rslt = CallChildApplet("Welririx.ResourcesManager.Scheduling.EquipmentAssetPopupApplet", 
								   new EventDelegate(OnAddPlantEquipment),
								   (int)Welririx.AssetManagement.AssetTypeCategory.PlantEquipment);		// Pass value of selected asset category (i.e., plant, fleet, vehicle)

			return rslt;
		}

		/// <summary>
		/// This function handles the results from the popup applet EquipmentAssetPopupApplet
		/// </summary>
		/// <returns>Success or failure</returns>
		public Result OnAddPlantEquipment(params object[] obj)
		{
			Result rslt = Result.Success;
			ArrayList selected = new ArrayList();
			
			if (obj.Length > 0 && obj[0] is GridState) 
			{
				selected = GetSelectedAssetKeys((GridState)obj[0]);

				if (selected != null && selected.Count > 0)
				{
					foreach (int key in selected)		// Loop thru all Assets retrieved by the popup
					{
						IPoolPlantEquipment det = (IPoolPlantEquipment)NewComponent("Welririx.ResourcesManager.Scheduling.PoolPlantEquipment");
						if (det!=null)
						{
							det.PoolType.PoolTypeKey = Converter.CastToInt(m_PoolKey);
							det.Asset.AssetKey = key;

							rslt = det.Load();

							if (rslt.IsSuccess && rslt.IsNoDataFound)		// If not already associated with pool, add
							{
								det.Clear();
								det.PoolType.PoolTypeKey = Converter.CastToInt(m_PoolKey);
								det.Asset.AssetKey = key;
								det.OrderOfAssignment = 1;
								rslt = det.AddPoolPlantEquipment();
								if (rslt.IsSuccess)
								{
									rslt += ReloadPlantEquipmentGrid();
								}
							}
						}
					}	// End for each
				}
			}

			return rslt;
		}

		/// <summary>
		/// This function reloads the Plant Equipment Grid to insure that the updated Plant Equipment is available.
		/// </summary>
		/// <returns>Success or failure</returns>
		public Result ReloadPlantEquipmentGrid(params object[] obj)
		{
			Result rslt = Result.Success;

			IPoolPlantEquipmentType det = (IPoolPlantEquipmentType)CompList.GetByID(m_PEQTYPE);
			if (det!=null)
			{
				det.PoolTypeKey = Converter.CastToInt(m_PoolKey);
				rslt+= det.Load();
				if (rslt.IsSuccess)
				{				
					UpdateGridStates();
				}
			}

			return rslt;
		}

		/// <summary>
		/// This function calls a popup applet so the user can select Vehicles to add to a pool.
		/// The popup applet then calls the return function "OnAddVehicle" once it is complete.
		/// </summary>
		/// <returns>Success or failure</returns>
		public Result AddVehicle()
		{
			Result rslt = Result.Success;
			
			rslt = CallChildApplet("Welririx.ResourcesManager.Scheduling.EquipmentAssetPopupApplet", 
								   new EventDelegate(OnAddVehicle),
								   (int)Welririx.AssetManagement.AssetTypeCategory.Vehicle);		// Pass value of selected asset category (i.e., plant, fleet, vehicle)

			return rslt;
		}

		/// <summary>
		/// This function handles the results from the popup applet EquipmentAssetPopupApplet
		/// </summary>
		/// <returns>Success or failure</returns>
		public Result OnAddVehicle(params object[] obj)
		{
			Result rslt = Result.Success;
			ArrayList selected = new ArrayList();
			
			if (obj.Length > 0 && obj[0] is GridState) 
			{
				selected = GetSelectedAssetKeys((GridState)obj[0]);

				if (selected != null && selected.Count > 0)
				{
					foreach (int key in selected)		// Loop thru all Assets retrieved by the popup
					{
						IPoolVehicle det = (IPoolVehicle)NewComponent("Welririx.ResourcesManager.Scheduling.PoolVehicle");
						if (det!=null)
						{
							det.PoolType.PoolTypeKey = Converter.CastToInt(m_PoolKey);
							det.Asset.AssetKey = key;

							rslt = det.Load();

							if (rslt.IsSuccess && rslt.IsNoDataFound)		// If not already associated with pool, add
							{
								det.Clear();
								det.PoolType.PoolTypeKey = Converter.CastToInt(m_PoolKey);
								det.Asset.AssetKey = key;
								det.OrderOfAssignment = 1;
								rslt = det.AddPoolVehicles();
								if (rslt.IsSuccess)
								{									
									rslt += ReloadVehicleGrid();
								}
							}
						}
					}	// End for each
				}
			}

			return rslt;
		}


		/// <summary>
		/// This function reloads the Vehicle Grid to insure that the updated Vehicle is available.
		/// </summary>
		/// <returns>Success or failure</returns>
		public Result ReloadVehicleGrid(params object[] obj)
		{
			Result rslt = Result.Success;

			IPoolVehicleType det = (IPoolVehicleType)CompList.GetByID(m_VEHTYPE);
			if (det!=null)
			{
				det.PoolTypeKey = Converter.CastToInt(m_PoolKey);
				rslt+= det.Load();
				if (rslt.IsSuccess)
				{				
					UpdateGridStates();
				}
			}

			return rslt;
		}

		/// <summary>
		/// This function retrieves all Asset Keys selected from an Equipment/Vehicle grid in the popup.
		/// </summary>
		/// <returns>Array List of all keys marked as selected</returns>
		public ArrayList GetSelectedAssetKeys(GridState Grid)
		{
			ArrayList keys = new ArrayList();

			if (Grid.SelectedRows.Count > 0)
			{		
				foreach (GridState.GridRow gr in Grid.SelectedRows)
				{
					foreach (GridState.GridCell cell in gr.Cells)
					{
						// find the key and no further go on to next row
						if (cell.Column.ID != null && cell.Column.Bind.EndsWith("AssetKey"))
						{
							keys.Add(int.Parse(cell.Value.ToString()));
							break;
						}
					}

				}
			}
			
			return keys;
		}
	
		/// <summary>
		/// This function retrieves Employee ID selected from an Employee grid in the popup.
		/// </summary>
		/// <returns>Array List of all keys marked as selected</returns>
		public ArrayList GetSelectedEmployeeKeys(GridState Grid)
		{
			ArrayList keys = new ArrayList();

			if (Grid.SelectedRows.Count > 0)
			{		
				foreach (GridState.GridRow gr in Grid.SelectedRows)
				{
					foreach (GridState.GridCell cell in gr.Cells)
					{
						// find the key and no further go on to next row
						if (cell.Column.ID != null && cell.Column.Bind.CompareTo("EmployeeID") == 0)
						{
							keys.Add(cell.Value.ToString());
							break;
						}
					}

				}
			}
			
			return keys;
		}
	
		#endregion
	}
}
