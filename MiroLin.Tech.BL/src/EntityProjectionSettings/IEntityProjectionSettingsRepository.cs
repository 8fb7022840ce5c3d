/*
 * Declares two repository contracts for entity projection settings. The generic contract extends
 * the non-generic one and IRepositoryExtended with long ids, so code holding only the base
 * interface can still build the menu query and find the concrete settings type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;

namespace MiroLin.Tech.BL.EntityProjectionSettings;

public interface IEntityProjectionSettingsRepository
{
	/// <summary>
	/// Returns a query, not a list, so callers can still compose it before it runs against the
	/// database.
	/// </summary>
	IQueryable<EntityProjectionSettingParameters> GetTasksForMenu(ISessionHelper ses, long privateProfile, long groupProfile);

	/// <summary>
	/// Lets code that holds only the non-generic interface find which concrete settings type backs
	/// it.
	/// </summary>
	Type GetProjectionSettingsType();
}

/// <summary>
/// The new() constraint lets implementations create parameter instances of the concrete settings
/// type.
/// </summary>
public interface IEntityProjectionSettingsRepository<TEntityProjectionSettingParameters> : IEntityProjectionSettingsRepository, IRepositoryExtended<TEntityProjectionSettingParameters, long>
	where TEntityProjectionSettingParameters : EntityProjectionSettingParameters, new()
{
	IReadOnlyCollection<TEntityProjectionSettingParameters> GetSettingsForCurrentUser();

	IReadOnlyCollection<TEntityProjectionSettingParameters> GetSettingsForCurrentUser(Type entityFilter, string entityPathSuffix);

	IEnumerable<TFilterParameters> GetPredefinedFilters<TEntity, TFilterParameters>(string entityPathSuffix)
		where TEntity : IEntity
		where TFilterParameters : BaseEntityFilterParameters, new();

	void ClearProjectionSettingsQueryCache(bool isCreation = false, long? id = null);
}
