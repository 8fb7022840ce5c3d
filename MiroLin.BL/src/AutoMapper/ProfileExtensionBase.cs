/*
 * Abstract base for profile extensions, which the profile calls to add mapping rules once its base
 * setup is done.
 */
namespace MiroLin.BL.AutoMapper
{
	public abstract class ProfileExtensionBase<TEntity, TId, TDestination, TEntityFunctionalExtension> : IProfileExtension<TEntity, TId, TDestination, TEntityFunctionalExtension> where TEntity : IEntity<TId> where TEntityFunctionalExtension : IEntityFunctionalExtension<TEntity, TId>
	{
		public abstract void OnAfterInitialize(ProfileBase<TEntity, TDestination> profile);
	}
}
