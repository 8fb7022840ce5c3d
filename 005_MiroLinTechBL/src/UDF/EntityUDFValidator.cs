using MiroLin.BL;
using NHibernate.Validator.Cfg.Loquacious;

namespace MiroLin.Tech.BL.UDF
{
    /// <summary>Validation of an entity's user-defined field values (the module validators derive from it).</summary>
    public class EntityUDFValidator<TUdf, TEntity, TId> : ValidationDef<TUdf>
        where TUdf : EntityUDF<TEntity, TId> where TEntity : class, IEntity<TId>
    {
    }
}
