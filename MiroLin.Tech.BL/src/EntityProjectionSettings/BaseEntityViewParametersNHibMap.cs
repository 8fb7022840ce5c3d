namespace MiroLin.Tech.BL.EntityProjectionSettings
{
    /// <summary>Map of a saved view (structure) kept in a table of its own.</summary>
    public abstract class BaseEntityViewParametersNHibMap<T> : EntityProjectionSettingParametersNhibMap<T> where T : BaseEntityViewParameters
    {
        protected BaseEntityViewParametersNHibMap(string tableName) : base(tableName) { }
    }
}
