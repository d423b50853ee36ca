// Stand-in for the host platform (not part of the scheduling module): the tree control and its client commands.
using System;
using System.Collections.Generic;

namespace Welririx.UI.Web.Controls
{
	/// <summary>A node sent to the client tree.</summary>
	public class TreeNodeWeb
	{
		public TreeNodeWeb(string nodeId, string text)
		{
			NodeId = nodeId;
			Text = text;
		}

		public string NodeId { get; private set; }
		public string Text { get; set; }
		public string IconUrl { get; set; }
	}

	/// <summary>What the client posts for a tree: the node acted on.</summary>
	public class TreeSelectionState
	{
		public string ActionNodeId { get; set; }
	}

	/// <summary>Client tree; its root node is "Root".</summary>
	public class Tree : System.Web.UI.WebControls.WebControl, IValueControl
	{
		/// <summary>A node as the client holds it.</summary>
		public class Node
		{
			public TreeNodeWeb Data;
			public Node Parent;
			public readonly List<Node> Children = new List<Node>();
			public bool NoMoreChildren;
		}

		private readonly Node m_Root = new Node { Data = new TreeNodeWeb("Root", "Root") };
		private readonly TreeSelectionState m_State = new TreeSelectionState();

		public Node Root { get { return m_Root; } }
		public TreeSelectionState State { get { return m_State; } }
		public object PostedValue { get { return m_State; } }
		public void SetClientValue(string value) { m_State.ActionNodeId = value; }

		public Node Find(string nodeId)
		{
			return Find(m_Root, nodeId);
		}

		private static Node Find(Node node, string nodeId)
		{
			if (node.Data.NodeId == nodeId) return node;
			foreach (Node child in node.Children)
			{
				Node found = Find(child, nodeId);
				if (found != null) return found;
			}
			return null;
		}
	}

	/// <summary>Adds a child node under a parent on the client.</summary>
	public class CmdAddTreeNode : PageCommand
	{
		private readonly string m_TreeId;
		private readonly string m_ParentId;
		private readonly TreeNodeWeb m_Node;

		public CmdAddTreeNode(string treeId, string parentNodeId, TreeNodeWeb node)
		{
			m_TreeId = treeId;
			m_ParentId = parentNodeId;
			m_Node = node;
		}

		public override void Apply(Func<string, System.Web.UI.Control> find)
		{
			Tree tree = find(m_TreeId) as Tree;
			Tree.Node parent = tree == null ? null : tree.Find(m_ParentId);
			if (parent != null) parent.Children.Add(new Tree.Node { Data = m_Node, Parent = parent });
		}
	}

	/// <summary>Removes all children of a node on the client.</summary>
	public class CmdResetNode : PageCommand
	{
		private readonly string m_TreeId;
		private readonly string m_NodeId;

		public CmdResetNode(string treeId, string nodeId)
		{
			m_TreeId = treeId;
			m_NodeId = nodeId;
		}

		public override void Apply(Func<string, System.Web.UI.Control> find)
		{
			Tree tree = find(m_TreeId) as Tree;
			Tree.Node node = tree == null ? null : tree.Find(m_NodeId);
			if (node != null)
			{
				node.Children.Clear();
				node.NoMoreChildren = false;
			}
		}
	}

	/// <summary>Marks a node as fully loaded on the client.</summary>
	public class CmdNoMoreTreeNodes : PageCommand
	{
		private readonly string m_TreeId;
		private readonly string m_NodeId;

		public CmdNoMoreTreeNodes(string treeId, string nodeId)
		{
			m_TreeId = treeId;
			m_NodeId = nodeId;
		}

		public override void Apply(Func<string, System.Web.UI.Control> find)
		{
			Tree tree = find(m_TreeId) as Tree;
			Tree.Node node = tree == null ? null : tree.Find(m_NodeId);
			if (node != null) node.NoMoreChildren = true;
		}
	}
}
