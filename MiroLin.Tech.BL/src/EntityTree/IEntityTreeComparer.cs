/*
 * Orders entity tree properties by returning, for each PropertyInfo, a sort group and an index
 * within that group.
 */
using System.Reflection;

namespace MiroLin.Tech.BL.EntityTree;

public interface IEntityTreeComparer
{
	(EntityTreeSortGroupType groupType, int index) GetPropertyOrderIndex(PropertyInfo propertyInfo);
}

/// <summary>
/// The generic form lets callers register extra groups that sort before or after the Other group.
/// </summary>
public interface IEntityTreeComparer<TEntity> : IEntityTreeComparer
{
	void AddBeforeOtherGroup(EntityTreeSortGroup<TEntity> group);

	void AddAfterOtherGroup(EntityTreeSortGroup<TEntity> group);
}
