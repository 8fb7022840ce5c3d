/*
 * Adds deletion to the grid helper: GetDBEntityWithExtenders loads an entity with its extenders by
 * id, and TryDeleteEntity takes that tuple and reports success.
 */
namespace ALRIMEX.Web.Main.Controllers.EditController
{
	using MiroLin.BL;
	using ALRIMEX.Web.Main.Controllers.ReadOnlyController;

	public interface IBaseDeleteControllerHelper<TEntity, TVMEntity, TId> : IBaseGridControllerHelper<TVMEntity, TId>
		where TEntity : class, IEntity<TId>, new()
		where TVMEntity : Entity<TId>, new()
		where TId : System.IEquatable<TId>
	{
		/// <summary>
		/// Удаление экземпляра сущности
		/// </summary>
		/// <param name="entityWithExtenders">экземпляр кортежа со списком расширений</param>
		/// <returns>результат удаления</returns>
		bool TryDeleteEntity(EntityWithExtenders<TEntity, TId> entityWithExtenders);

		/// <summary>
		/// The default joins two flags with bitwise OR, so cascade details and first-level
		/// relations are both loaded.
		/// </summary>
		EntityWithExtenders<TEntity, TId> GetDBEntityWithExtenders(TId id, EagerLoadingMode eagerLoading = EagerLoadingMode.CascadeDetails | EagerLoadingMode.FirstLevelRelations);
	}
}
