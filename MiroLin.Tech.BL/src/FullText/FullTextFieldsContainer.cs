namespace MiroLin.Tech.BL.FullText
{
    /// <summary>Declares TEntity as searchable by full text (a module declares one subclass per entity).</summary>
    public abstract class FullTextFieldsContainer<TEntity>
    {
    }
}
