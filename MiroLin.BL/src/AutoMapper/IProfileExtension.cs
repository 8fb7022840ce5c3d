/*
 * Receives a ProfileBase for TEntity and TDestination through OnAfterInitialize; the contravariant
 * extension type parameter appears only in the constraints.
 */
namespace MiroLin.BL.AutoMapper
{
	public interface IProfileExtension<TEntity, TId, TDestination, in TEntityFunctionalExtension>
		where TEntity : IEntity<TId>
		where TEntityFunctionalExtension : IEntityFunctionalExtension<TEntity, TId>
	{
		void OnAfterInitialize(ProfileBase<TEntity, TDestination> profile);
	}
}
