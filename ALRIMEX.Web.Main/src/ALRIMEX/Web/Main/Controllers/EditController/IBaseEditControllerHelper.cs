namespace ALRIMEX.Web.Main.Controllers.EditController
{
	using System;
	using System.Linq.Expressions;

	using MiroLin.BL;
	using MiroLin.Web.BatchUpdate;
	using ALRIMEX.Web.Main.Controllers.ReadOnlyController;

	/// <summary>
	/// Full edit contract. It joins deletion with the module-level script setup used by edit views.
	/// </summary>
	public interface IBaseEditControllerHelper<TEntity, TVMEntity, TId> : IBaseDeleteControllerHelper<TEntity, TVMEntity, TId>, IBaseModuleEditControllerHelper<TVMEntity, TId>
		where TEntity : class, IEntity<TId>, new()
		where TVMEntity : Entity<TId>, new()
		where TId : System.IEquatable<TId>
	{
		/// <summary>
		/// Runs the action inside a single transaction, so several updates can succeed or fail
		/// together.
		/// </summary>
		void DoInTransaction(Action action);

		/// <summary>
		/// Uses the same LoadAll default as GetDBEntityWithExtenders.
		/// </summary>
		EntityWithExtenders<TEntity, TId> GetEntityWithExtenders(TId id, EagerLoadingMode eagerLoading = EagerLoadingMode.CascadeDetails | EagerLoadingMode.FirstLevelRelations);

		/// <summary>
		/// A transactional wrapper over EditEntity.
		/// </summary>
		void EditEntityInTransaction(TId id, EntityWithExtenders<TEntity, TId> entityWithExtenders);

		void EditEntity(TId id, EntityWithExtenders<TEntity, TId> entityWithExtenders);

		void UpdateEntity(EntityWithExtenders<TEntity, TId> entityWithExtenders);

		/// <summary>
		/// Клонирование экземпляра сущности с его расширениями
		/// </summary>
		/// <param name="id">id исходного экземпляра</param>
		/// <returns>копия экземпляра в кортеже со списком расширений</returns>
		EntityWithExtenders<TVMEntity, TId> CloneEntity(TId id);

		/// <summary>
		/// Пакетное изменение полей у экземпляра сущности с его расширениями
		/// </summary>
		/// <param name="entity">экземпляр</param>
		/// <param name="model">модель пакетного изменения</param>
		/// <returns>результат пакетного обновления</returns>
		BatchUpdateResult ChangeByBatch(EntityWithExtenders<TVMEntity, TId> entity, BatchUpdateModel<TId> model);

		/// <summary>
		/// Builds an HTML id selector from a property expression. The wildcard and element type
		/// default to empty strings.
		/// </summary>
		string HtmlIdSelector(Expression<Func<TVMEntity, object>> exp, string wildCardSelector = "", string elementType = "");

		/// <summary>
		/// Maps a view-model entity and its extenders back to the business entity type.
		/// </summary>
		EntityWithExtenders<TEntity, TId> GetBusinessEntityWithExtenders(EntityWithExtenders<TVMEntity, TId> vmEntityWithExtenders);
	}
}
