/*
 * Typed view of IEntityWithExtenders whose Entity property is retyped to TEntity.
 */
namespace MiroLin.BL
{
    public interface IEntityWithExtenders<TEntity> : IEntityWithExtenders where TEntity : class, IEntity
    {
        new TEntity Entity { get; set; }
    }
}
