/*
 * Holds a reference to an entity; the generic form uses new to hide Entity with a TEntity-typed
 * property.
 */
namespace MiroLin.BL
{
	public interface ISpecificEntityIndirectReference
	{
		object Entity { get; set; }
	}
	public interface ISpecificEntityIndirectReference<TEntity> : ISpecificEntityIndirectReference where TEntity : class, IEntity
	{
		new TEntity Entity { get; set; }
	}
}
