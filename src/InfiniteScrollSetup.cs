using System;
using UnityEngine;

/// <summary>
/// Base of a list widget that fills the nodes of an InfiniteScroll (on its own object or a parent of the
/// scroll's). The scroll calls OnPostSetupItems once its setup starts (the widget subscribes to the
/// scroll's events there and sizes its content), OnUpdateItem for each node it binds to an item number
/// (through the scroll's onUpdateItem when the widget subscribed, directly otherwise) and
/// OnScrollListUpdate once the nodes are built.
/// </summary>
public abstract class InfiniteScrollSetup : MonoBehaviour
{
	public virtual void OnPostSetupItems()
	{
	}

	public virtual void OnUpdateItem(int itemCount, NodeController node)
	{
	}

	public virtual void OnScrollListUpdate()
	{
	}

	/// <summary>
	/// The node component the list's items carry. The scroll takes it from each copy of its item
	/// prefab (a scene prefab has it already; a blank placeholder prefab yields it). By default the
	/// widget's class name with "Content" replaced by "NodeController" (BannerListContent →
	/// BannerListNodeController), else NodeController; a widget whose nodes are named otherwise
	/// overrides it.
	/// </summary>
	protected internal virtual Type NodeType
	{
		get
		{
			string name = GetType().Name;
			if (name.EndsWith("Content", StringComparison.Ordinal))
			{
				Type type = GetType().Assembly.GetType(name.Substring(0, name.Length - "Content".Length) + "NodeController");
				if (type != null && typeof(NodeController).IsAssignableFrom(type) && !type.IsAbstract)
				{
					return type;
				}
			}
			return typeof(NodeController);
		}
	}
}
