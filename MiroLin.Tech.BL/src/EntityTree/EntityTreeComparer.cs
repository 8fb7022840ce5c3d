using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace MiroLin.Tech.BL.EntityTree;

public class EntityTreeSortGroup<TEntity>
{
	internal readonly List<string> Properties = new List<string>();

	public void AddProperty(Expression<Func<TEntity, object>> property)
	{
		var body = property.Body is UnaryExpression u ? u.Operand : property.Body;
		string name = ((MemberExpression)body).Member.Name;
		if (!Properties.Contains(name)) Properties.Add(name);
	}
}

/// <summary>Orders the properties of a tree item: groups added before the others, then the rest, then groups added after.</summary>
public abstract class EntityTreeComparer<TEntity> : IEntityTreeComparer<TEntity>
{
	private readonly List<EntityTreeSortGroup<TEntity>> _before = new List<EntityTreeSortGroup<TEntity>>(), _after = new List<EntityTreeSortGroup<TEntity>>();

	protected EntityTreeComparer() { Init(); }

	/// <summary>Adds the groups (overrides call the base first or last to place theirs).</summary>
	protected virtual void Init() { }

	public void AddBeforeOtherGroup(EntityTreeSortGroup<TEntity> group) => _before.Add(group);

	public void AddAfterOtherGroup(EntityTreeSortGroup<TEntity> group) => _after.Add(group);

	public (EntityTreeSortGroupType groupType, int index) GetPropertyOrderIndex(PropertyInfo propertyInfo)
	{
		foreach (var (groups, type) in new[] { (_before, EntityTreeSortGroupType.BeforeOther), (_after, EntityTreeSortGroupType.AfterOther) })
		{
			int offset = 0;
			foreach (var g in groups)
			{
				int i = g.Properties.IndexOf(propertyInfo.Name);
				if (i >= 0) return (type, offset + i);
				offset += g.Properties.Count;
			}
		}
		return (EntityTreeSortGroupType.Other, 0);
	}
}

/// <summary>Marks a collection property whose items the entity tree shows with their details.</summary>
[AttributeUsage(AttributeTargets.Property)]
public class ShowCollectionDetailsAttribute : Attribute
{
}
