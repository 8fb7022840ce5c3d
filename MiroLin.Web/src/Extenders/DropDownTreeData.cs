/*
 * Node of a drop-down tree with id, caption, sort order and kind, holding a child list and a
 * parent link. AddItem attaches a child and sets its parent. OrderByRecursively sorts the whole
 * subtree in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.Tools;

namespace MiroLin.Web.Extenders
{
  public class DropDownTreeData
  {
    public enum TreeItemTypeEnum { None, Root, Module, Category, Entity, InterfaceGroup }

    public string Id { get; set; }
    public string Text { get; set; }
    public int Order { get; set; }
    public TreeItemTypeEnum ItemType { get; set; }

    private DropDownTreeData _parent;

    private DropDownTreeData()
    {
    }

    public DropDownTreeData(string id, string text, int order, TreeItemTypeEnum itemType, IEnumerable<DropDownTreeData> _items)
    {
      Id = id;
      Text = text;
      Order = order;
      ItemType = itemType;
      // Children passed here are copied into a new list but get no parent link; only AddItem sets
      // _parent.
      items = _items != null ? _items.ToList() : null;
    }
    
    public List<DropDownTreeData> items { get; set; }

    public void SetParent(DropDownTreeData parent)
    {
      _parent = parent;
    }

    public DropDownTreeData GetParent()
    {
      return _parent;
    }

    /// <summary>
    /// Needs items to be non-null, so the node must have been built with a non-null child
    /// collection.
    /// </summary>
    public void AddItem(DropDownTreeData item)
    {
      if (item == null)
      {
        throw new System.ArgumentNullException(nameof(item));
      }

      items.Add(item);
      item.SetParent(this);
    }

    public void OrderByRecursively<TKey>(Func<DropDownTreeData, TKey> keySelector)
    {
      if (items.IsNullOrEmpty())
      {
        return;
      }

      // Text breaks ties between equal keys. The list is replaced by a new sorted one before
      // recursing into each child.
      items = items.OrderBy(keySelector)
                   .ThenBy(x => x.Text)
                   .ToList();
      foreach (var item in items)
      {
        item.OrderByRecursively(keySelector);
      }
    }

    public override string ToString()
    {
      return $"{Text} [{Id}]";
    }
  }
}
