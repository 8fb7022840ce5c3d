using System;
using MiroLin.BL;
using MiroLin.BL.EntityTemplates;

namespace MiroLin.Tech.BL.EntityTemplates;

/// <summary>
/// A user's template of entities of type TEntity: applied to an entity and built from one.
/// </summary>
public interface IEntityTemplate<TEntity, TId> : IEntityTemplate, IEntityTemplateBase<TEntity, TId>
	where TEntity : class, IEntity<TId>
	where TId : IEquatable<TId>
{
}
