/*
 * Untyped repository contract for loading, querying, saving, deleting, cloning and validating
 * entities. Many members come in pairs, one for a plain entity object and one for an
 * IEntityWithExtenders bundle, often with single and batch forms.
 */
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Engine;
using NHibernate.Metadata;
using NHibernate.Tuple.Entity;
using MiroLin.BL.Extensions;
using MiroLin.BL.UDF;
using MiroLin.Tools;
using System;
using System.Collections;
using System.Collections.Generic;
using static MiroLin.BL.Extensions.ReflectionHelper;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace MiroLin.BL
{
	public interface IRepository
	{
		/// <summary>
		/// Defaults to EagerLoadingMode.None, which is bit 1, not zero.
		/// </summary>
		object Get(object id, EagerLoadingMode eagerLoading = EagerLoadingMode.None);
		IReadOnlyList<IEntity> GetByIds(IReadOnlyCollection<object> ids);
		object GetProxy(object id);
		object ReGet(object entity);

		IEnumerable GetAll();
		/// <summary>
		/// Non-generic, so query elements come back as untyped objects.
		/// </summary>
		IQueryable Queryable { get; }
		object Update(object entity);
		void Update(IEnumerable entities);
		void Delete(object entity);
		void Delete(IEnumerable entities);
		void DeleteWOExtendersNoAudit(IEnumerable entities);
		void DeleteWithExtendersNoAudit(IEnumerable entitiesWithExtenders);
		object CreateNewTemplate();
		object CreateEmptyEntity();
		object Clone(object entity);

		IEntityWithExtenders Clone(IEntityWithExtenders entityWithExtenders);

		IEntityWithExtenders GetWithExtenders(object id, EagerLoadingMode eagerLoading = EagerLoadingMode.None);
		/// <summary>
		/// Overload for several ids, returning an untyped list.
		/// </summary>
		IList GetWithExtenders(IReadOnlyCollection<object> id, EagerLoadingMode eagerLoading = EagerLoadingMode.None);
		IEnumerable<object> DoToFuterLoads();

		bool ValidationDisabled { get; set; }

		void Validate(IEntityWithExtenders entityWithExtenders);

		IReadOnlyCollection<IValidationResult> ValidateEntity(object entity);

		IReadOnlyCollection<IValidationResult> ValidateEntityWithExtenders(IEntityWithExtenders entityWithExtenders);

		void ValidateWithExtenders(IEntityWithExtenders entityWithExtenders);
		void Update(IEntityWithExtenders entityWithExtenders);
		void Update(IEnumerable<IEntityWithExtenders> entitiesWithExtenders);
		void Delete(IEntityWithExtenders entityWithExtenders);
		void Delete(IEnumerable<IEntityWithExtenders> entitiesWithExtenders);

		IEntityWithExtenders CreateNewTemplateWithAllExtenders(bool isWoExtendersInitialization = false);
		IEntityWithExtenders CreateNewByTemplateWithAllExtenders(int templateId);

		object SaveOrUpdateImpl(object entity);
		void CopyBasedOnNhibClassMapping(object from, object to);
	}

	public interface IEntityContextRepository
	{
		bool HasContext(Type entityType);
	}

	/// <summary>
	/// TEntity is contravariant, so a notificator written for a base entity type can be used where
	/// one for a derived type is expected, e.g. one for Base serves as one for Derived with the
	/// same key type.
	/// </summary>
	public interface IEntityRepositoryUpdateNotificator<in TEntity, TKey> where TEntity : IEntity<TKey>
	{
		Action<TEntity> OnInsert { get; }
		Action<TEntity> OnUpdate { get; }
	}
}
