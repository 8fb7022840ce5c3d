namespace MiroLin.BL
{
    /// <summary>
    /// Marks a component class (not an entity) whose mappings are extended, as IEntityFunctionalExtension does for entities.
    /// </summary>
    public interface IClassFunctionalExtension<T>
    {
    }
}
