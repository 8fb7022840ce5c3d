using MiroLin.BL;
using NHibernate.Validator.Cfg.Loquacious;

namespace MiroLin.Tech.BL.UDF
{
    /// <summary>Validation of an entity's user-defined field values (the module validators derive from it).</summary>
    public class EntityUDFValidator<TUdf, TEntity, TId> : ValidationDef<TUdf>
        where TUdf : EntityUDF<TEntity, TId> where TEntity : class, IEntity<TId>
    {
        public EntityUDFValidator()
        {
            // A value its definition's validation script refuses is not stored.
            ValidateInstance.By((udf, validationContext) =>
            {
                if (string.IsNullOrWhiteSpace(udf.Def.ValidationScript) || (bool)UDFManager.EvalScript(udf.Def, "Validate", udf.Owner, udf.Value)) return true;
                validationContext.AddInvalid($"Error when trying to store {SR.UDF} {udf.Code}: {udf.Value} is refused by its {SR.ValidationScript}.");
                return false;
            });
        }
    }
}
