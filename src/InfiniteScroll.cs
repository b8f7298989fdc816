using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A scroll list that builds its nodes from an item prefab under its content transform. Setup builds one
/// node per item: it copies the prefab for item 0, 1, ... and lets the list's InfiniteScrollSetup fill
/// each; the first node the setup deactivates (an item number past the list's end) ends the list.
/// Nothing is drawn, so no node is recycled while scrolling: every item has its node.
/// </summary>
public class InfiniteScroll : UIBehaviour
{
	/// <summary>Nodes past this many are not built (a guard against a setup that never ends its list).</summary>
	private const int MaxNodeCount = 1000;

	/// <summary>The node template: a prefab or a hidden scene object carrying the node component.</summary>
	[SerializeField]
	private GameObject itemBase;

	/// <summary>The scroll view's content, where the nodes go.</summary>
	[SerializeField]
	private RectTransform content;

	[SerializeField]
	private Direction direction = Direction.Vertical;

	/// <summary>Raised for each node bound to an item number; setups subscribe in OnPostSetupItems.</summary>
	public event Action<int, NodeController> onUpdateItem;

	/// <summary>Raised when a node is selected (its OnNodeSelected), with its item number and the node.</summary>
	public event Action<int, NodeController> onSelectedNode;

	private readonly List<NodeController> nodes = new List<NodeController>();

	/// <summary>The size of one node along the scroll: the item prefab's height (vertical) or width.</summary>
	public float ItemScale
	{
		get
		{
			RectTransform rect = itemBase != null ? itemBase.transform as RectTransform : null;
			if (rect == null)
			{
				return 0f;
			}
			return direction == Direction.Vertical ? rect.rect.height : rect.rect.width;
		}
	}

	/// <summary>
	/// Builds the list afresh: drops the old nodes and handlers, calls the setups' OnPostSetupItems, builds
	/// and fills one node per item, then calls their OnScrollListUpdate.
	/// </summary>
	public void Setup()
	{
		ResetNode();

		InfiniteScrollSetup[] setups = FindSetups();
		if (itemBase == null)
		{
			Debug.LogError("InfiniteScroll " + name + ": no item prefab");
			return;
		}
		// The template itself is never a node.
		itemBase.SetActive(false);

		foreach (InfiniteScrollSetup setup in setups)
		{
			setup.OnPostSetupItems();
		}

		if (setups.Length > 0)
		{
			Type nodeType = setups[0].NodeType;
			for (int itemNo = 0; itemNo < MaxNodeCount; itemNo++)
			{
				NodeController node = CreateNode(nodeType, itemNo);
				if (node == null)
				{
					break;
				}
				UpdateNode(itemNo, node, setups);
				if (!node.gameObject.activeSelf)
				{
					// The setup has no item for this number: the list ends before it.
					nodes.Remove(node);
					Destroy(node.gameObject);
					break;
				}
			}
		}

		foreach (InfiniteScrollSetup setup in setups)
		{
			setup.OnScrollListUpdate();
		}
	}

	/// <summary>Removes every node (Deactivate, Reset, then destroyed) and every onUpdateItem / onSelectedNode handler.</summary>
	public void ResetNode()
	{
		onUpdateItem = null;
		onSelectedNode = null;

		foreach (NodeController node in nodes)
		{
			if (node == null)
			{
				continue;
			}
			node.Reset();
			node.Deactivate();
			node.scroll = null;
			Destroy(node.gameObject);
		}
		nodes.Clear();
	}

	/// <summary>Raises onSelectedNode for a node of this list (NodeController.OnNodeSelected).</summary>
	internal void NodeSelected(NodeController node)
	{
		if (onSelectedNode != null)
		{
			onSelectedNode(node.ItemNo, node);
		}
	}

	/// <summary>The active node showing the item number, or null.</summary>
	internal NodeController GetNode(int itemNo)
	{
		return nodes.Find(node => node != null && node.ItemNo == itemNo && node.gameObject.activeInHierarchy);
	}

	/// <summary>The setups on this object, else on the nearest parent that has any.</summary>
	private InfiniteScrollSetup[] FindSetups()
	{
		for (Transform t = transform; t != null; t = t.parent)
		{
			InfiniteScrollSetup[] found = t.gameObject.GetComponents<InfiniteScrollSetup>();
			if (found.Length > 0)
			{
				return found;
			}
		}
		return new InfiniteScrollSetup[0];
	}

	private NodeController CreateNode(Type nodeType, int itemNo)
	{
		Transform parent = content != null ? (Transform)content : transform;
		GameObject copy = Instantiate(itemBase, parent, false);
		copy.name = itemBase.name + " " + itemNo;
		copy.SetActive(true);

		NodeController node = copy.GetComponent(nodeType) as NodeController;
		if (node == null)
		{
			Debug.LogError("InfiniteScroll " + name + ": the item prefab has no " + nodeType.Name);
			Destroy(copy);
			return null;
		}
		node.scroll = this;

		RectTransform rect = copy.transform as RectTransform;
		if (rect != null)
		{
			float offset = ItemScale * itemNo;
			rect.anchoredPosition = direction == Direction.Vertical ? new Vector2(0f, -offset) : new Vector2(offset, 0f);
		}
		nodes.Add(node);
		return node;
	}

	private void UpdateNode(int itemNo, NodeController node, InfiniteScrollSetup[] setups)
	{
		node.ItemNo = itemNo;
		if (onUpdateItem != null)
		{
			onUpdateItem(itemNo, node);
		}
		else
		{
			foreach (InfiniteScrollSetup setup in setups)
			{
				setup.OnUpdateItem(itemNo, node);
			}
		}
	}
}
