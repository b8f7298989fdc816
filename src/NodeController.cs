using UnityEngine;

/// <summary>
/// One node (row) of an InfiniteScroll: it knows the item number it shows and tells its scroll when it
/// is selected, which raises the scroll's onSelectedNode with that number and this node.
/// </summary>
public class NodeController : MonoBehaviour
{
	/// <summary>The scroll that built this node (set by InfiniteScroll).</summary>
	internal InfiniteScroll scroll;

	/// <summary>The item number the node shows; -1 when it shows none.</summary>
	internal int ItemNo = -1;

	public virtual void UpdateItem(int rowCount)
	{
		ItemNo = rowCount;
	}

	/// <summary>The node leaves the list: it is hidden.</summary>
	public virtual void Deactivate()
	{
		ObjectDeactivate();
	}

	/// <summary>The node forgets the item it showed.</summary>
	public virtual void Reset()
	{
		ItemNo = -1;
	}

	/// <summary>The node was tapped: the scroll raises onSelectedNode(item number, this node).</summary>
	protected void OnNodeSelected()
	{
		InfiniteScroll owner = scroll != null ? scroll : GetComponentInParent<InfiniteScroll>();
		if (owner != null)
		{
			owner.NodeSelected(this);
		}
	}

	/// <summary>行のボタン</summary>
	public void NodeTapped()
	{
		OnNodeSelected();
	}

	public void ObjectActivate()
	{
		gameObject.SetActive(true);
	}

	public void ObjectDeactivate()
	{
		gameObject.SetActive(false);
	}
}
