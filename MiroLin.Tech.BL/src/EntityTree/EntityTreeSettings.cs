using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tools;
using NHibernate.Validator.Constraints;

namespace MiroLin.Tech.BL.EntityTree;

/// <summary>Names of a tree item: caption, caption with its parents, and the plain property path.</summary>
public class HieroglyphName
{
	public string UserFriendlyName { get; set; }
	public string HieroglyphNameLong { get; set; }
	public string HieroglyphNameShort { get; set; }
	public string NonHieroglyphName { get; set; }
	public PropertyTypeSymbol PropertyTypeSymbol { get; set; }
}

/// <summary>A property in the entity tree; Value is its property path (and the key of its children in the tree).</summary>
public partial class EntityTreeItem
{
	public string Value { get; set; }
	public Type Type { get; set; }
	public Type SubEntityType { get; set; }
	public EntityTreeItemRelationType RelationType { get; set; }
	public HieroglyphName HieroglyphName { get; set; }
	public string SqlTypeName { get; set; }
	public bool IsValuePropertyPath { get; set; } = true;
	public bool IsHidden { get; set; }
	public bool IsRequired { get; set; }
	public bool IsFromDetail { get; set; }
	public bool IsCalculated { get; set; }
	public CustomCalcColumnViewType CustomCalcColumnViewType { get; set; }
	public string Hint { get; set; }
	/// <summary>The entity type that declares the property.</summary>
	public Type EntityType { get; set; }
	public bool IsOptionalForLookup { get; set; }
	public bool IsUdf { get; set; }
	/// <summary>Position of the item among the selected ones (columns, sortings...) of a setting.</summary>
	public int Order { get; set; }

	private PropertyPathInfo _valuePropPath;
	/// <summary>Value read as a property path, parsed once.</summary>
	public PropertyPathInfo GetValuePropPathCached() => _valuePropPath ??= new PropertyPathInfo(Value);
}

/// <summary>A root of the entity tree: an entity type, and for a back reference the property (Anchor) of that type pointing to the main entity.</summary>
public class EntityTreeRoot
{
	public EntityTreeRoot(Type type, string anchor = null, string keySuffix = null)
	{
		Type = type;
		Anchor = anchor;
		KeySuffix = keySuffix;
	}

	public Type Type { get; }
	public string Anchor { get; }
	public string KeySuffix { get; }

	/// <summary>The key of the root's items: the type, for a back reference its anchor with the anchor as additional value (the root node's id),
	/// which no property path of the type equals (the anchor's own path is the key of the anchor's items).</summary>
	public string GetTreeRootKey() =>
		Type.GetFullPropertyPath() + (string.IsNullOrEmpty(Anchor) ? "" : "#" + Anchor + "#" + Anchor) + (KeySuffix == null ? "" : "#" + KeySuffix);
}

/// <summary>Builds the trees of entity properties.</summary>
public static class EntityTreeBuilder
{
	private const int MaxDepth = 3;

	/// <summary>Roots of the entities that point to the type by an indirect reference.</summary>
	public static IReadOnlyList<EntityTreeRoot> GetEntityIndirectReferenceRoots(Type type) =>
		MappingConvention.GetOneToManyEntitiesTypesWithAnchors(type).Where(t => MappingConvention.IsIndirectReference(t.Key))
			.Select(t => new EntityTreeRoot(t.Key, t.Value)).ToList();

	/// <summary>The tree of the type's properties (and their entities' properties), keyed by root key and property path.</summary>
	public static Dictionary<string, List<EntityTreeItem>> GetEntityTreeListItemsCached(Type type) => _cached(type);

	/// <summary>All the items of the type's tree in one list.</summary>
	public static IReadOnlyList<EntityTreeItem> GetEntityListItemsFull(Type type) => _cached(type).Values.SelectMany(v => v).ToList();

	private static readonly Func<Type, Dictionary<string, List<EntityTreeItem>>> _cached =
		CacheHelper.MemoizeGlobal<Type, Dictionary<string, List<EntityTreeItem>>>(t => Build(new[] { new EntityTreeRoot(t) }, true));

	internal static Dictionary<string, List<EntityTreeItem>> Build(IEnumerable<EntityTreeRoot> roots, bool withCollections)
	{
		var tree = new Dictionary<string, List<EntityTreeItem>>();
		foreach (var root in roots)
			AddNode(tree, root.GetTreeRootKey(), root.Type, root.Type, "", withCollections, 0);
		return tree;
	}

	private static void AddNode(Dictionary<string, List<EntityTreeItem>> tree, string key, Type rootType, Type type, string prefix, bool withCollections, int depth)
	{
		var items = new List<EntityTreeItem>();
		tree[key] = items;
		foreach (var p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
		{
			if (!p.CanRead || p.GetIndexParameters().Length > 0 || MappingConvention.IsMemberNotMapped(p) || EntityTreeHelper.IsExcludedFromTreeAlways(p, p.Name)) continue;
			var (isCollection, itemType) = MappingConvention.IsCollectionAndItemsType(p.PropertyType);
			var isEntity = typeof(IEntity).IsAssignableFrom(isCollection ? itemType : p.PropertyType);
			if (isCollection && (!withCollections || !isEntity)) continue;
			var path = prefix + p.Name;
			var ppi = PropertyPathInfo.TryCreatePropertyPathInfo(rootType, path);
			if (ppi is null) continue;
			var caption = LocalizationHelper.GetPropertyCaption(ppi, out var shortCaption) ?? p.Name;
			var item = new EntityTreeItem
			{
				Value = ppi.ToString(),
				Type = isCollection ? itemType : p.PropertyType,
				EntityType = type,
				SubEntityType = isEntity ? (isCollection ? itemType : p.PropertyType) : null,
				RelationType = isCollection ? EntityTreeItemRelationType.OneToMany : isEntity ? EntityTreeItemRelationType.ManyToOne : EntityTreeItemRelationType.Property,
				HieroglyphName = new HieroglyphName
				{
					UserFriendlyName = shortCaption ?? caption,
					HieroglyphNameShort = shortCaption ?? caption,
					HieroglyphNameLong = LocalizationHelper.GetPropertyCaption(ppi, true) ?? caption,
					NonHieroglyphName = path
				},
				IsRequired = p.IsDefined(typeof(NotNullAttribute), true),
				IsFromDetail = ppi.IsFromDetail,
				IsCalculated = ppi.IsCalculated
			};
			items.Add(item);
			if (isEntity && depth + 1 < MaxDepth && !tree.ContainsKey(item.Value))
				AddNode(tree, item.Value, rootType, item.SubEntityType, path + ".", withCollections, depth + 1);
		}
	}
}

public static class EntityTreeItemListExtensions
{
	/// <summary>The header of the column on the path, from its tree item: the caption with its parents' captions (the header's tooltip) and
	/// the item's caption; default when the column has a caption of its own or the path is not in the list.</summary>
	public static (string Title, string Caption) GetColumnTitleAndTagForPath(this IReadOnlyList<EntityTreeItem> items, string propertyPath, string caption)
	{
		if (!string.IsNullOrEmpty(caption)) return default;
		var name = items.FirstOrDefault(i => i.Value == propertyPath)?.HieroglyphName;
		return name == null ? default : (name.HieroglyphNameLong, name.UserFriendlyName);
	}
}

/// <summary>The tree offered for one kind of setting (filter, columns, ...): its roots and their items.</summary>
public abstract class BaseEntityTreeSettings
{
	private IReadOnlyList<EntityTreeRoot> _roots;
	private Dictionary<string, List<EntityTreeItem>> _items;

	protected BaseEntityTreeSettings(Type entityType, bool includeOneToMany = false)
	{
		EntityType = entityType ?? throw new ArgumentNullException(nameof(entityType));
		IncludeOneToMany = includeOneToMany;
	}

	public Type EntityType { get; }
	public bool IncludeOneToMany { get; }

	/// <summary>Whether collections of the entities appear in the tree.</summary>
	protected virtual bool WithCollections => false;

	public IReadOnlyList<EntityTreeRoot> EntityRootTypes => _roots ??= GetRoots().ToList();

	public Dictionary<string, List<EntityTreeItem>> EntityTreeListItems => _items ??= EntityTreeBuilder.Build(EntityRootTypes, WithCollections);

	/// <summary>The entity, its extenders and, with IncludeOneToMany, the entities pointing to it.</summary>
	protected virtual IEnumerable<EntityTreeRoot> GetRoots()
	{
		yield return new EntityTreeRoot(EntityType);
		foreach (var ext in MappingConvention.GetExtendesTypes(EntityType))
			yield return new EntityTreeRoot(ext);
		if (IncludeOneToMany)
			foreach (var r in MappingConvention.GetOneToManyEntitiesTypesWithAnchors(EntityType))
				yield return new EntityTreeRoot(r.Key, r.Value);
	}
}

public class FilterEntityTreeSettings : BaseEntityTreeSettings
{
	public FilterEntityTreeSettings(Type entityType, bool includeOneToMany = false) : base(entityType, includeOneToMany) { }
	protected override bool WithCollections => true;
}

public class ColumnEntityTreeSettings : BaseEntityTreeSettings
{
	public ColumnEntityTreeSettings(Type entityType) : base(entityType) { }
}

public class GroupingEntityTreeSettings : BaseEntityTreeSettings
{
	public GroupingEntityTreeSettings(Type entityType) : base(entityType) { }
}

public class SortingEntityTreeSettings : BaseEntityTreeSettings
{
	public SortingEntityTreeSettings(Type entityType) : base(entityType) { }
}

public class ConditionEntityTreeSettings : BaseEntityTreeSettings
{
	public ConditionEntityTreeSettings(Type entityType) : base(entityType) { }
	protected override bool WithCollections => true;
}

public class FilterValOnPropEntityTreeSettings : BaseEntityTreeSettings
{
	public FilterValOnPropEntityTreeSettings(Type entityType) : base(entityType) { }
}

public class PropertiesEntityTreeSettings : BaseEntityTreeSettings
{
	public PropertiesEntityTreeSettings(Type entityType) : base(entityType) { }
	protected override IEnumerable<EntityTreeRoot> GetRoots() { yield return new EntityTreeRoot(EntityType); }
}

public class PropertiesWithExtEntityTreeSettings : BaseEntityTreeSettings
{
	public PropertiesWithExtEntityTreeSettings(Type entityType) : base(entityType) { }
}

public class DetailEntityTreeSettings : BaseEntityTreeSettings
{
	public DetailEntityTreeSettings(Type entityType) : base(entityType) { }
	protected override bool WithCollections => true;
}

/// <summary>Tree for import/export structures: the entity (Import), with its lookups (ImportWithLookups), or with the entities pointing to it (Export).</summary>
public class StructureEntityTreeSettings : BaseEntityTreeSettings
{
	public StructureEntityTreeSettings(Type entityType, EntityTreeRootCategory rootCategory)
		: base(entityType, rootCategory.HasFlag(EntityTreeRootCategory.Export)) { RootCategory = rootCategory; }

	public EntityTreeRootCategory RootCategory { get; }
}
