using System;
using System.Collections;
using System.Linq;
using System.Linq.Expressions;

using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Resources;
using Welririx.AssetManagement;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.ResourcesManager.Scheduling
{

	/// <summary>
	/// ManageUsageGroupsApplet is the Welririx Applet to manage Usage Groups.
	/// </summary>
	public class ManageUsageGroupsApplet : VisualApplet
	{
		#region Constants

		/// <summary>
		/// Default page to be opened.
		/// </summary>
		private const string cs_DefaultPage  = "ManageUsageGroups.aspx";

		/// <summary>
		/// Main container.
		/// </summary>
		private const string cs_MainContainer = "uccDetails";

		/// <summary> 
		/// Usage Group type object
		/// </summary>
		private const string m_UGTYPE = "UsageGroupType";

		/// <summary> 
		/// Usage Group Types Collection
		/// </summary>
		private const string m_UGTYPES = "UsageGroupTypes";

		/// <summary> 
		/// Collection Concept Name: Usage Groups Employees
		/// </summary>
		private const string m_UGEMPS = "UsageGroupEmployees";

		/// <summary> 
		/// Collection Concept Name: Usage Groups FleetEquipments
		/// </summary>
		private const string m_UGFEQS = "UsageGroupFleetEquipments";

		/// <summary> 
		/// Collection Concept Name: Usage Groups PlantEquipments
		/// </summary>
		private const string m_UGPEQS = "UsageGroupPlantEquipments";

		/// <summary> 
		/// Collection Concept Name: Usage Groups Vehicles
		/// </summary>
		private const string m_UGVEHS = "UsageGroupVehicles";

		/// <summary>
		/// ID of the usage group tree control.
		/// </summary>
		private const string IDC_USAGEGROUP_TREE = "trUsageGroups";
		#endregion

		#region Node Types for the Tree
		//............................................................setup nodes
		/// <summary>Node tag for the root node.</summary>
		private const string IDS_NODE_ROOT= "Root";
		/// <summary>Node tag for the Group nodes.</summary>
		private const string IDS_NODE_GROUP= "UG."; //Don't remove the dot!
		/// <summary>Node tag for the Group Employee nodes.</summary>
		private const string IDS_NODE_EMP = "EMP.";  //Don't remove the dot!
		/// <summary>Node tag for the Group Fleet Equipment nodes.</summary>
		private const string IDS_NODE_FEQ= "FEQ."; //Don't remove the dot!
		/// <summary>Node tag for the Group Plant Equipment nodes.</summary>
		private const string IDS_NODE_PEQ= "PEQ."; //Don't remove the dot!
		/// <summary>Node tag for the Group Vehicle nodes.</summary>
		private const string IDS_NODE_VEH = "VEH.";  //Don't remove the dot!
		#endregion

		#region Properties
		/// <summary> The usage group of the current node. </summary>
		private string m_GroupKey = "";

		/// <summary>
		/// Method to retrieve the URL for the applet.
		/// </summary>
		/// <value>the URL</value>
		override protected string PageUrl
		{
			get {return PagePath + "/" + cs_DefaultPage;}
		}

		/// <summary>
		/// Attribute used to hold the callpage web control ID.
		/// </summary>
		protected string SessionPopupSource {
			get
			{ return this.VContext.InstanceId+"_SOURCE"; }
		}
		#endregion

		#region Initialize View

		/// <summary>
		/// Initialize view(s).
		/// </summary>
		/// <returns>Result.Success or Result.Failure</returns>
		public override Result InitView()
		{
			// Store current page to state
			SaveStateValue("CurrentPage", cs_DefaultPage);

			return SetViewPage(PageUrl);
		}
		#endregion

		#region Set defaults

		/// <summary>
		/// Set the default values.
		/// </summary>
		/// <returns>Result.Success or Failure</returns>
		protected override Result SetDefaultValues()
		{
			Result result = base.SetDefaultValues();

			if (result.IsSuccess)
			{
				CompList.Add("Welririx.ResourcesManager.Scheduling.UsageGroupType", m_UGTYPE);
				CompList.Add("Welririx.ResourcesManager.Scheduling.UsageGroupTypeCollection", m_UGTYPES);
				CompList.Add("Welririx.ResourcesManager.Scheduling.UsageGroupEmployeeCollection", m_UGEMPS);
				CompList.Add("Welririx.ResourcesManager.Scheduling.UsageGroupFleetEquipmentCollection", m_UGFEQS);
				CompList.Add("Welririx.ResourcesManager.Scheduling.UsageGroupPlantEquipmentCollection", m_UGPEQS);
				CompList.Add("Welririx.ResourcesManager.Scheduling.UsageGroupVehicleCollection", m_UGVEHS);
			}

			return result;
		}
		#endregion

		#region Initial Load

		/// <summary>
		/// Initial load when MainForm opens.
		/// </summary>
		/// <returns>Result.Success or Failure</returns>
		protected override Result InitialLoad()
		{
			Result	result = Result.Success;
			string sCurPage = (string) GetStateValue("CurrentPage");

			if (sCurPage != null)
			{
				if (sCurPage.Equals(cs_DefaultPage))
				{
					result = LoadChildNodes(IDS_NODE_ROOT);
				} // cs_DefaultPage
			}

			return result;
		}
		#endregion

		#region State Management

		/// <summary>
		/// Retrieve and set state values for this applet.
		/// </summary>
		/// <returns>Result.Success or a Failure</returns>
		protected override Result RetrieveStateSettings()
		{
			Welririx.Core.Result result = base.RetrieveStateSettings();

			// Assumes "_GroupKey" was saved earlier by SaveStateSettings; ToString on a missing
			// value would throw.
			m_GroupKey = GetStateValue("_GroupKey").ToString();

			return result;
		}

		/// <summary>
		/// Save state hook.
		/// </summary>
		/// <param name="final"></param>
		protected override void SaveStateSettings(bool final)
		{
			base.SaveStateSettings(final);
			SaveStateValue("_GroupKey", m_GroupKey);
		}

		/// <summary>
		/// Cleanup state hook.
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
			
			// The node ID set is dropped with the applet so a later instance starts from only the
			// root.
			if ((this.VContext.Session != null) && 
				(this.VContext.Session["htTreeNodeIds"] != null))
			{
				this.VContext.Session.Remove("htTreeNodeIds");
			}

			ClearStateValue("CurrentPage");
			ClearStateValue("CurrentAction");
			ClearStateValue("CurrentGrid");
			ClearStateValue("_GroupKey");
		}

		#endregion

		#region Refresh Rule

		/// <summary>
		/// Refreshes the current node.
		/// </summary>
		/// <returns>Result.Success or Failure</returns>
		public Result RefreshNodeRule()
		{
			TreeSelectionState oTreeState = GetControlValue(IDC_USAGEGROUP_TREE) as TreeSelectionState;
			if (oTreeState != null)
				return LoadChildNodes(oTreeState.ActionNodeId);
			else
				return Result.NoDataFound;
		}

		/// <summary>
		/// Refreshes the specified node.
		/// </summary>
		/// <returns>Result.Success or Failure</returns>
		public Result RefreshNodeRule(string sNodeId)
		{
			return LoadChildNodes(sNodeId);
		}
		#endregion

		#region OnClick Rule

		/// <summary>
		/// OnClick Event Handler.  
		/// </summary>
		/// <returns></returns>
		public Result OnClickNodeRule() 
		{
			Result result = Result.Success;

			TreeSelectionState oTreeState = GetControlValue(IDC_USAGEGROUP_TREE) as TreeSelectionState;

			if (oTreeState != null)
			{
				result = UpdateInfoPanel(oTreeState.ActionNodeId);
			}

			return result;
		}

		/// <summary>
		/// This function updates the properties panel on the right to the 
		/// selected node.
		/// </summary>
		/// <param name="sNodeId"></param>
		/// <returns></returns>
		private Result UpdateInfoPanel(string sNodeId)
		{

			Result result = Result.Success;

			try
			{
				// The group key is everything after the first dot, so "UG.42", "EMP.42" and
				// "VEH.42" all give "42"; a root click gives "Root" because IndexOf returns -1 and
				// the substring starts at 0.
				m_GroupKey = sNodeId.Substring(sNodeId.IndexOf(".") + 1);

				// Clicked on Root Node
				if (sNodeId.StartsWith(IDS_NODE_ROOT))
				{
					// A root click reloads the group collection, shows the groups grid and
					// rebuilds the top level so new or renamed groups appear.
					IUsageGroupTypeCollection ugtypes = (IUsageGroupTypeCollection)CompList.GetByID(m_UGTYPES);
					if (ugtypes != null)
					{
						result = ugtypes.Load();
					}
					// Each assignment overwrites the previous result, so only the outcome of
					// LoadChildNodes is returned from this branch.
					result = SwapView(cs_MainContainer, PagePath + "/UsageGroupsGrid.ascx");
					result = LoadChildNodes(IDS_NODE_ROOT);
				}

				// Clicked on Usage Group Node
				else if (sNodeId.StartsWith(IDS_NODE_GROUP))
				{
					IUsageGroupType ugtype = (IUsageGroupType)CompList.GetByID(m_UGTYPE);
					if (ugtype != null)
					{   
						// CastToInt turns the key text taken from the node ID into the group key;
						// the details view is swapped in only when a record was actually found.
						ugtype.UsageGroupKey = Converter.CastToInt(m_GroupKey);
						result = ugtype.LoadByKey();

						if (result.IsSuccess && !result.IsNoDataFound)
						{
							result = SwapView(cs_MainContainer, PagePath + "/UsageGroupDetails.ascx");
						}
					}	
				}

				// Clicked on Group Employee Node
				else if (sNodeId.StartsWith(IDS_NODE_EMP))
				{
					// Member nodes load the collection for the group key taken from their own ID,
					// so the grid always matches the clicked group, not an earlier one.
					IUsageGroupEmployeeCollection ugemps = (IUsageGroupEmployeeCollection)CompList.GetByID(m_UGEMPS);
					if (ugemps != null)
					{
						ugemps.UsageGroup = Converter.CastToInt(m_GroupKey);
						result += ugemps.Load();
						result += SwapView(cs_MainContainer, PagePath + "/UsageGroupEmployees.ascx");
					}
				}
				// Clicked on Group Fleet Equipment Node
				else if (sNodeId.StartsWith(IDS_NODE_FEQ))
				{
					IUsageGroupFleetEquipmentCollection ugfeqs = (IUsageGroupFleetEquipmentCollection)CompList.GetByID(m_UGFEQS);
					if (ugfeqs != null)
					{
						ugfeqs.UsageGroup = Converter.CastToInt(m_GroupKey);
						result += ugfeqs.Load();
						result += SwapView(cs_MainContainer, PagePath + "/UsageGroupFleetEquipments.ascx");
					}
				}
				// Clicked on Group Plant Equipment Node
				else if (sNodeId.StartsWith(IDS_NODE_PEQ))
				{
					IUsageGroupPlantEquipmentCollection ugpeqs = (IUsageGroupPlantEquipmentCollection)CompList.GetByID(m_UGPEQS);
					if (ugpeqs != null)
					{
						ugpeqs.UsageGroup = Converter.CastToInt(m_GroupKey);
						result += ugpeqs.Load();
						result += SwapView(cs_MainContainer, PagePath + "/UsageGroupPlantEquipments.ascx");
					}
				}
				// Clicked on Group Vehicle Node
				else if (sNodeId.StartsWith(IDS_NODE_VEH))
				{
					IUsageGroupVehicleCollection ugvehs = (IUsageGroupVehicleCollection)CompList.GetByID(m_UGVEHS);
					if (ugvehs != null)
					{
						ugvehs.UsageGroup = Converter.CastToInt(m_GroupKey);
						result += ugvehs.Load();
						result += SwapView(cs_MainContainer, PagePath + "/UsageGroupVehicles.ascx");
					}
				}
			}
			catch (Exception e)
			{
				// Errors are shown in a message box instead of being thrown, and the result
				// collected up to that point is returned.
				OpenErrorBox(e);
			}
			return result;
		}

		/// <summary>
		/// Returns message for the given key.
		/// </summary>
		/// <param name="id"></param>
		/// <param name="args"></param>
		/// <returns>message</returns>
		private string LocalString(string id, params string[] args)
		{
			string s = "";
			LoadLocalString(ref s, id, args);
			return s;
		}
		#endregion

		#region Load Children Rules

		/// <summary>
		/// Ruleset that is fired when we expand a node.
		/// </summary>
		/// <returns>Result.Success or a Failure</returns>
		public Result LoadChildrenRule()
		{
			Result result = Result.Success;
			TreeSelectionState oTreeState = GetControlValue(IDC_USAGEGROUP_TREE) 
				as TreeSelectionState;

			if (oTreeState != null)
			{
				result = LoadChildNodes(oTreeState.ActionNodeId);
			}
			return result;
		}

		/// <summary>
		/// Determines which child nodes to load.
		/// </summary>
		/// <param name="sNodeId">The id of the parent node</param>
		/// <returns>Result.Success or Failure</returns>
		public Result LoadChildNodes(string sNodeId)
		{
			Result result = Result.Success;

			try 
			{
				// Root Node -- Load the usage groups
				if (sNodeId.StartsWith(IDS_NODE_ROOT)) 
				{
					result = LoadUsageGroupNodes(sNodeId);
				}
				// Group Node -- Load the employee, equipment and vehicle nodes
				else if (sNodeId.StartsWith(IDS_NODE_GROUP)) 
				{
					result = LoadUsageGroupSubNodes(sNodeId);
				}
			} 
			catch(Exception e) 
			{
				VisualApplet.OpenErrorBox(e, VContext.Page);
			}
			
			return result;
		}

		/// <summary>
		/// This function loads the Usage Groups List.
		/// </summary>
		/// <param name="sNodeId"></param>
		/// <returns></returns>
		private Result LoadUsageGroupNodes(string sNodeId)
		{

			// The old children are cleared before the groups are added again, so a refresh does
			// not duplicate them; a node never recorded returns NoDataFound here, which the next
			// load then combines with.
			Result result = ResetNode(sNodeId);

			IUsageGroupTypeCollection ugs = (IUsageGroupTypeCollection)NewComponent("Welririx.ResourcesManager.Scheduling.UsageGroupTypeCollection");
			if (ugs != null)
			{
				result += ugs.Load<IUsageGroupType>();

				// Groups are sorted by their display ID so the tree order does not depend on the
				// order the collection loads in.
				foreach(IUsageGroupType grp in ugs.Cast<IUsageGroupType>().ToList().OrderBy( a => a.GroupID))
				{	
					AddUsageGroupNode(grp, sNodeId);
				}
			}
			return result;
		}

		/// <summary>
		/// This function will add the treenode for an usage group.
		/// </summary>
		/// <param name="oGrp"></param>
		/// <param name="sNodeId"></param>
		/// <returns></returns>
		private Result AddUsageGroupNode(IUsageGroupType oGrp, string sNodeId)
		{
			// A group node ID is "UG." plus the numeric key, e.g. "UG.42", which is what
			// UpdateInfoPanel and LoadUsageGroupSubNodes parse back.
			string  ugId = IDS_NODE_GROUP + oGrp.UsageGroupKey;
			string	ugName = oGrp.GroupID;
			TreeNodeWeb treenode = new TreeNodeWeb(ugId, ugName);

			treenode.IconUrl = "page";


			return AddTreeNode(sNodeId, treenode);
		}

		/// <summary>
		/// This functions loads the employee, fleet equipment, plant equipment
		/// and vehicle nodes specific to a usage group.
		/// </summary>
		/// <param name="sNodeId"></param>
		/// <returns></returns>
		private Result LoadUsageGroupSubNodes(string sNodeId)
		{
			Result result = Result.Success;

			result = ResetNode(sNodeId);

			// The four category nodes reuse the group key with their own prefix, e.g. "EMP.42" and
			// "FEQ.42", so a click on them can recover the group.
			string groupKey = sNodeId.Substring(sNodeId.IndexOf(".") + 1);

			result += AddTreeNode(sNodeId, IDS_NODE_EMP + groupKey, LocalString("Employees"),"none");
			// Category nodes have no children in the tree, so each is marked as fully loaded right
			// after it is added to stop the tree asking to expand it.
			result += NoMoreTreeNodes(IDS_NODE_EMP + groupKey);
			result += AddTreeNode(sNodeId, IDS_NODE_FEQ + groupKey, LocalString("FleetEquipment"), "none");
			result += NoMoreTreeNodes(IDS_NODE_FEQ + groupKey);
			result += AddTreeNode(sNodeId, IDS_NODE_PEQ + groupKey, LocalString("PlantEquipment"), "none");
			result += NoMoreTreeNodes(IDS_NODE_PEQ + groupKey);
			result += AddTreeNode(sNodeId, IDS_NODE_VEH + groupKey, LocalString("Vehicles"), "none");
			result += NoMoreTreeNodes(IDS_NODE_VEH + groupKey);

			return result;
		}

		/// <summary>
		/// This function creates a new tree node given parameters for the 
		/// tree node object.
		/// </summary>
		/// <param name="sNodeId"></param>
		/// <param name="treenode"></param>
		/// <returns></returns>
		private Result AddTreeNode(string sNodeId, TreeNodeWeb treenode)
		{   
			// The check keeps Hashtable.Add from throwing on an ID already recorded; the add
			// command is still sent, as ResetNode clears the node's children first.
			if (!htHasNodeId(treenode.NodeId))
			{
				htAddNodeId(treenode.NodeId);
			}

			return VContext.Page.AddCommand(new CmdAddTreeNode(IDC_USAGEGROUP_TREE, 
				sNodeId, treenode));
		}

		/// <summary>
		/// This function creates a treenode object and calls the function to
		/// add it to the tree menu.
		/// </summary>
		/// <param name="sNodeId"></param>
		/// <param name="sChildNodeId"></param>
		/// <param name="sText"></param>
		/// <param name="sIcon"></param>
		/// <returns></returns>
		private Result AddTreeNode(string sNodeId, string sChildNodeId, 
			string sText, string sIcon)
		{
			TreeNodeWeb node = new TreeNodeWeb(sChildNodeId, sText);

			node.IconUrl = sIcon;

			return AddTreeNode(sNodeId, node);
		}

		/// <summary>
		/// This control stores all the tree nodes we've already created.  These
		/// are needed so that we only add nodes on the very first click but 
		/// we add new nodes as time goes on.
		/// </summary>
		/// <returns></returns>
		private Hashtable htTreeNodeIds()
		{
			// The set of created node IDs lives in session, so it persists across postbacks and is
			// removed in CleanUpStateSettings; the root is recorded from the start so it can
			// always be reset.
			Hashtable ht = this.VContext.Session["htTreeNodeIds"] as Hashtable;

			if (ht == null)
			{
				ht = new System.Collections.Hashtable();
				ht.Add(IDS_NODE_ROOT, true);
				this.VContext.Session["htTreeNodeIds"] = ht;
			}
			return ht;
		}

		/// <summary>
		/// This function allows us to know if the node already exists and thereby
		/// ready to be expanded.
		/// </summary>
		/// <param name="sNodeId"></param>
		/// <returns></returns>
		private bool htHasNodeId(string sNodeId)
		{
			return htTreeNodeIds()[sNodeId] != null;
		}

		/// <summary>
		/// This function records the node as already created.
		/// </summary>
		/// <param name="sNodeId"></param>
		private void htAddNodeId(string sNodeId)
		{
			htTreeNodeIds().Add(sNodeId, true);
		}

		/// <summary>
		/// This function fires the event so that we don't expand the node anymore.
		/// sNodeId is the key to the last level you have added..
		/// </summary>
		/// <param name="sNodeId"></param>
		/// <returns></returns>
		private Result NoMoreTreeNodes(string sNodeId)
		{
			return VContext.Page.AddCommand(new CmdNoMoreTreeNodes(IDC_USAGEGROUP_TREE,
				sNodeId));
		}

		/// <summary>
		/// This function resets the tree. aka clears all the child nodes.
		/// </summary>
		/// <param name="sNodeId"></param>
		/// <returns></returns>
		private Result ResetNode(string sNodeId)
		{
			// Only nodes recorded as created get a reset command; a node never sent to the tree
			// has no children to clear.
			if (htHasNodeId(sNodeId))
			{
				return VContext.Page.AddCommand(new CmdResetNode(IDC_USAGEGROUP_TREE, sNodeId));
			}

			return Result.NoDataFound;
		}
		#endregion

		#region Add Members

		#region Add Employees
		/// <summary>
		/// OnClick event for the add button on the employees grid.  Opens the 
		/// EmployeePopupApplet
		/// </summary>
		/// <returns>Result object's success or failure</returns>
		public Result AddEmployee() 
		{
			Result result = Result.Success;

			result = CallChildApplet("Welririx.ResourcesManager.Scheduling.EmployeePopupApplet",
				new Welririx.UI.Web.Events.EventDelegate(OnAddEmployee),
				new object[]{});

			return result;
		}

		/// <summary>
		/// Event fired from the html button for add employee which adds new
		/// records to the employees view.  
		/// It inserts a record that links the employee key to the 
		/// usage group key.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public Result OnAddEmployee(params object[] obj)
		{
			Result result = Result.Success;
	
			ArrayList obKeys = new ArrayList();

			// The picker returns its grid state as the first argument; any other return, such as a
			// closed picker, adds nothing.
			if (obj.Length > 0 && obj[0] is GridState)
			{
				obKeys = GetSelectedEmployeeKeys((GridState)obj[0]);
				if (obKeys != null && obKeys.Count > 0)
				{
					foreach (string obKey in obKeys)
					{
						IUsageGroupEmployee ugemp = (IUsageGroupEmployee)NewComponent("Welririx.ResourcesManager.Scheduling.UsageGroupEmployee");
						if (ugemp != null)
						{
							ugemp.EmployeeID.EmployeeID = obKey;
							ugemp.UsageGroup.UsageGroupKey = Converter.CastToInt(m_GroupKey);
		
							// Loading by employee and group acts as a duplicate check: NoDataFound
							// means the link does not exist yet and may be inserted, anything
							// found shows a duplicate message.
							result = ugemp.Load();

							if (result.IsSuccess)
							{
								if (result.IsNoDataFound)
								{
									// Clear resets the component after the failed lookup, so both
									// keys have to be set again before inserting.
									ugemp.Clear();
									ugemp.UsageGroup.UsageGroupKey = Converter.CastToInt(m_GroupKey);
									ugemp.EmployeeID.EmployeeID = obKey;
									// if employee only has one job class, use it as default
									if (ugemp.EmployeeID.JobClassifications.Count == 1)
									{
										// An employee with exactly one job class gets it as the
										// default; with none or several, the job class is left for
										// the job class popup.
										ugemp.JobClass = ((IJobClassification)(ugemp.EmployeeID.JobClassifications[0])).JobClassification;
									}

									result = ugemp.AddGroupEmployee();
		
									if (result.IsSuccess)
									{
										// The grid reloads after each insert, so with several
										// selections it reloads once per added row; result holds
										// only the outcome of the last key.
										result += ReloadEmployeeGrid();
									}
								}
								else
								{
									string sMsg = "DuplicateEmployee";
									LoadLocalString(ref sMsg, sMsg);

									OpenMessageBox(sMsg);
								}
							}
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// This function reloads the grid control 
		/// for Group Employees. 
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public Result ReloadEmployeeGrid(params object[] obj)
		{
			Result result = Result.Success;

			IUsageGroupEmployeeCollection ugemps = 
				(IUsageGroupEmployeeCollection)CompList.GetByID(m_UGEMPS);
			if (ugemps != null)
			{
				ugemps.UsageGroup = Converter.CastToInt(m_GroupKey);
				result += ugemps.Load();
	
				if (result.IsSuccess)
				{
					UpdateGridStates();
				}
			}
	
			return result;
		}
		
		#region JobClassPopup
					
		/// <summary>
		/// This function is called by the html control button for job class on 
		/// the employee grid.
		/// This function opens the JobClassForEmployeePopupApplet.
		/// </summary>
		/// <returns>Result.Success or a Failure</returns>
		public Result OnPopupJobClass()
		{
			Result result = Result.Success;

			string EmployeeID = "";

			// The ID of the control that opened the popup is kept in session, so the chosen job
			// class is written back to that same control when the popup returns.
			VContext.Session[SessionPopupSource] = VContext.SourceID;

			// get selected employee
			GridState oGrid = (GridState)GetControlValueContaining("gEmployees");
			if (oGrid != null)
				EmployeeID = oGrid.EditorKey.ToString();

			result = CallChildApplet("Welririx.Resources.JobClassForEmployeePopupApplet",
				new Welririx.UI.Web.Events.EventDelegate(ReturnFromJobClass),
				new object[]{EmployeeID});

			return result;
		}
		
		/// <summary>
		/// This function is being called from a popup applet closure.
		/// This is called by the Welririx Applet and handled by the HTML control.
		/// </summary>
		/// <param name="obj">Arguments list</param>
		public Result ReturnFromJobClass(params object[] obj)
		{
			Result result = Result.Success;

			// The session entry is removed before use, so a second return without a new popup does
			// nothing.
			if (VContext.Session[SessionPopupSource] != null) 
			{
				string ID = (string)VContext.Session[SessionPopupSource];

				VContext.Session.Remove(SessionPopupSource);

				if (obj != null && obj.Length > 0 && 
					obj[0] is GridState)
				{
					GridState grid = obj[0] as GridState;
					string key = grid.SelectedKey.ToString();

					SetControlValue(ID, key);
				}
			}

			return result;
		}
		#endregion JobClassPopup
		#endregion

		#region Add Fleet Equipment

		/// <summary>
		/// OnClick event for the add button on the fleet equipment grid. 
		/// Opens the EquipmentAssetPopupApplet
		/// </summary>
		/// <returns>Result object's success or failure</returns>
		public Result AddFleetEquipment() 
		{
			Result result = Result.Success;

			// The asset type argument is what makes the shared picker list fleet, plant or vehicle
			// assets.
			result = CallChildApplet(NameSpace + ".EquipmentAssetPopupApplet",
				new Welririx.UI.Web.Events.EventDelegate(OnAddFleetEquipment),
				new object[]{(int)AssetTypes.Fleet});

			return result;
		}

		/// <summary>		
		///Event fired from the html button for add fleet equipment which adds 
		/// new records to the fleet equipments view.  
		/// It inserts a record that links the asset key to the 
		/// usage group key.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns>Result.Success or a Failure</returns>
		public Result OnAddFleetEquipment(params object[] obj)
		{
			Result result = Result.Success;
	
			ArrayList obKeys = new ArrayList();

			if (obj.Length > 0 && obj[0] is GridState)
			{
				obKeys = GetSelectedAssetKeys((GridState)obj[0]);
				if (obKeys != null && obKeys.Count > 0)
				{
					// The asset picker keys arrive as ints from GetSelectedAssetKeys; the foreach
					// casts each entry back to int.
					foreach (int obKey in obKeys)
					{
						IUsageGroupFleetEquipment ugfe = (IUsageGroupFleetEquipment)NewComponent("Welririx.ResourcesManager.Scheduling.UsageGroupFleetEquipment");
						if (ugfe != null)
						{
							ugfe.UsageGroup.UsageGroupKey = Converter.CastToInt(m_GroupKey);
							ugfe.Asset.AssetKey = obKey;

							// As with employees, an existing group and asset link is reported as a
							// duplicate and not inserted again.
							result = ugfe.Load();

							if (result.IsSuccess)
							{
								if (result.IsNoDataFound)
								{
									ugfe.Clear();
									ugfe.UsageGroup.UsageGroupKey = Converter.CastToInt(m_GroupKey);
									ugfe.Asset.AssetKey = obKey;

									result = ugfe.AddGroupFleetEquipment();
		
									if (result.IsSuccess)
									{
										result += ReloadFleetEquipmentGrid();
									}
								}
								else
								{
									string sMsg = "DuplicateFleetEquipment";
									LoadLocalString(ref sMsg, sMsg);

									OpenMessageBox(sMsg);
								}
							}
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// This function reloads the grid control for Group Fleet Equipment. 
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public Result ReloadFleetEquipmentGrid(params object[] obj)
		{
			Result result = Result.Success;

			IUsageGroupFleetEquipmentCollection ugfes = 
				(IUsageGroupFleetEquipmentCollection)CompList.GetByID(m_UGFEQS);
			if (ugfes != null)
			{
				ugfes.UsageGroup = Converter.CastToInt(m_GroupKey);
				result += ugfes.Load();

				if (result.IsSuccess)
				{
					UpdateGridStates();
				}
			}

			return result;
		}
		#endregion

		#region Add Plant Equipment

		/// <summary>
		/// OnClick event for the add button on the plant equipment grid. Opens 
		/// the EquipmentAssetPopupApplet
		/// </summary>
		/// <returns>Result object's success or failure</returns>
		public Result AddPlantEquipment() 
		{
			Result result = Result.Success;

			result = CallChildApplet(NameSpace + ".EquipmentAssetPopupApplet",
				new Welririx.UI.Web.Events.EventDelegate(OnAddPlantEquipment),
				new object[]{(int)AssetTypes.Plant});

			return result;
		}

		/// <summary>
		/// Event fired from the html button for add plant equipment which adds 
		/// new records to the plant equipments view.  
		/// It inserts a record that links the asset key to the 
		/// usage group key.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns>Result.Success or a Failure</returns>
		public Result OnAddPlantEquipment(params object[] obj)
		{
			Result result = Result.Success;
	
			ArrayList obKeys = new ArrayList();

			if (obj.Length > 0 && obj[0] is GridState)
			{
				obKeys = GetSelectedAssetKeys((GridState)obj[0]);
				if (obKeys != null && obKeys.Count > 0)
				{
					foreach (int obKey in obKeys)
					{
						IUsageGroupPlantEquipment ugpe = (IUsageGroupPlantEquipment)NewComponent("Welririx.ResourcesManager.Scheduling.UsageGroupPlantEquipment");
						if (ugpe != null)
						{
							ugpe.UsageGroup.UsageGroupKey = Converter.CastToInt(m_GroupKey);
							ugpe.Asset.AssetKey = obKey;

							result = ugpe.Load();

							if (result.IsSuccess)
							{
								if (result.IsNoDataFound)
								{
									ugpe.Clear();
									ugpe.UsageGroup.UsageGroupKey = Converter.CastToInt(m_GroupKey);
									ugpe.Asset.AssetKey = obKey;

									result = ugpe.AddGroupPlantEquipment();
		
									if (result.IsSuccess)
									{
										result += ReloadPlantEquipmentGrid();
									}
								}
								else
								{
									string sMsg = "DuplicatePlantEquipment";
									LoadLocalString(ref sMsg, sMsg);

									OpenMessageBox(sMsg);
								}
							}
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// This function reloads the grid control for Group Plant Equipment. 
		/// </summary>
		/// <param name="obj"></param>
		/// <returns>Result.Success or a Failure</returns>
		public Result ReloadPlantEquipmentGrid(params object[] obj)
		{
			Result result = Result.Success;

			IUsageGroupPlantEquipmentCollection ugpes = 
				(IUsageGroupPlantEquipmentCollection)CompList.GetByID(m_UGPEQS);
			if (ugpes != null)
			{
				ugpes.UsageGroup = Converter.CastToInt(m_GroupKey);
				result += ugpes.Load();

				if (result.IsSuccess)
				{
					UpdateGridStates();
				}
			}

			return result;
		}
		#endregion

		#region Add Vehicle

		/// <summary>
		/// OnClick event for the add button on the vehicle grid. Opens the 
		/// EquipmentAssetPopupApplet
		/// </summary>
		/// <returns>Result object's success or failure</returns>
		public Result AddVehicle() 
		{
			Result result = Result.Success;

			result = CallChildApplet(NameSpace + ".EquipmentAssetPopupApplet",
				new Welririx.UI.Web.Events.EventDelegate(OnAddVehicle),
				new object[]{(int)AssetTypes.Vehicles});

			return result;
		}

		/// <summary>
		/// Event fired from the html button for add vehicle which adds 
		/// new records to the vehicles view.  
		/// It inserts a record that links the asset key to the 
		/// usage group key.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public Result OnAddVehicle(params object[] obj)
		{
			Result result = Result.Success;
	
			ArrayList obKeys = new ArrayList();

			if (obj.Length > 0 && obj[0] is GridState)
			{
				obKeys = GetSelectedAssetKeys((GridState)obj[0]);
				if (obKeys != null && obKeys.Count > 0)
				{
					foreach (int obKey in obKeys)
					{
						IUsageGroupVehicle ugv = (IUsageGroupVehicle)NewComponent("Welririx.ResourcesManager.Scheduling.UsageGroupVehicle");
						if (ugv != null)
						{
							ugv.UsageGroup.UsageGroupKey = Converter.CastToInt(m_GroupKey);
							ugv.Asset.AssetKey = obKey;

							result = ugv.Load();

							if (result.IsSuccess)
							{
								if (result.IsNoDataFound)
								{
									ugv.Clear();
									ugv.UsageGroup.UsageGroupKey = Converter.CastToInt(m_GroupKey);
									ugv.Asset.AssetKey = obKey;

									result = ugv.AddGroupVehicle();
		
									if (result.IsSuccess)
									{
										result += ReloadVehicleGrid();
									}
								}
								else
								{
									string sMsg = "DuplicateVehicle";
									LoadLocalString(ref sMsg, sMsg);

									OpenMessageBox(sMsg);
								}
							}
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// This function reloads the grid control for Group Vehicles. 
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public Result ReloadVehicleGrid(params object[] obj)
		{
			Result result = Result.Success;

			IUsageGroupVehicleCollection ugvs = 
				(IUsageGroupVehicleCollection)CompList.GetByID(m_UGVEHS);
			if (ugvs != null)
			{
				ugvs.UsageGroup = Converter.CastToInt(m_GroupKey);
				result += ugvs.Load();

				if (result.IsSuccess)
				{
					UpdateGridStates();
				}
			}

			return result;
		}
		#endregion
		#endregion

		#region Get Selected Keys
		/// <summary>
		/// Helper method for getting the asset key values of the selected rows.
		/// </summary>
		/// <param name="Grid">GridState object</param>
		/// <returns>List of asset keys</returns>
		public ArrayList GetSelectedAssetKeys(GridState Grid)
		{
			ArrayList keys = new ArrayList();
			if(Grid.SelectedRows.Count > 0)
			{
				foreach(GridState.GridRow row in Grid.SelectedRows)
				{
					foreach(GridState.GridCell cell in row.Cells)
					{
						if(cell.Column.ID != null)
						{
							// The first cell whose bound field ends in "AssetKey" gives the row's
							// key; int.Parse throws if that cell is empty or not numeric.
							if(cell.Column.Bind.EndsWith("AssetKey"))
							{
								keys.Add(int.Parse(cell.Value.ToString()));
								break;
							}
						}
					}
				}
			}
			return keys;
		}

		/// <summary>
		/// Helper method for getting the employee ids of the selected rows.
		/// </summary>
		/// <param name="Grid">GridState object</param>
		/// <returns>List of employee IDs</returns>
		public ArrayList GetSelectedEmployeeKeys(GridState Grid)
		{
			ArrayList keys = new ArrayList();
			if(Grid.SelectedRows.Count > 0)
			{
				foreach(GridState.GridRow row in Grid.SelectedRows)
				{
					foreach(GridState.GridCell cell in row.Cells)
					{
						if(cell.Column.ID != null)
						{
							// Only a cell bound exactly to "EmployeeID" counts, case-sensitive as
							// CompareTo is here; a row without one adds no key.
							if(cell.Column.Bind.CompareTo("EmployeeID") == 0)
							{
								keys.Add(cell.Value.ToString());
								break;
							}
						}
					}
				}
			}
			return keys;
		}
		#endregion
	}
}
