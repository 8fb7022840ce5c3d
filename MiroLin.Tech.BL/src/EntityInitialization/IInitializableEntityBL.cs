using MiroLin.BL;

namespace MiroLin.Tech.BL.EntityInitialization
{
    /// <summary>
    /// Contravariant in T; isEntityTransient is a nullable flag that defaults to null.
    /// </summary>
    public interface IInitializableEntityBL<in T, TId>
        where T : IEntity<TId>
    {
        void Initialize(T entity, bool? isEntityTransient = default);
    }
}
