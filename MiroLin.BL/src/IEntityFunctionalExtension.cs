namespace MiroLin.BL
{
    /// <summary>
    /// Marks an entity whose mappings are extended by IProfileExtension components.
    /// </summary>
    public interface IEntityFunctionalExtension<TEntity, TId>
    {
    }
}
