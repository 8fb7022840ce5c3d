/*
 * Views whose default settings are filled by a callback the caller passes to Init.
 */
using System;
using MiroLin.BL;

namespace MiroLin.Tech.BL.EntityProjectionSettings;

public interface IDynamicPredefinedView
{
	void Init(Action<EntityViewParameters> fillDefSettingsAct);
}

/// <summary>
/// The generic form adds an Init overload whose callback receives the concrete TViewParameters,
/// which must have a parameterless constructor.
/// </summary>
public interface IDynamicPredefinedView<TEntity, TId, out TViewParameters> : IDynamicPredefinedView
	where TEntity : Entity<TId>
	where TId : IEquatable<TId>
	where TViewParameters : EntityViewParameters, new()
{
	void Init(Action<TViewParameters> fillDefSettingsAct);
}
