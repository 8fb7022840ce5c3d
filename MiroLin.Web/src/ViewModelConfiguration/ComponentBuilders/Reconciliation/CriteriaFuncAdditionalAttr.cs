/*
 * Carries an entity type name and a criterion flag as plain settable data, with no behavior.
 */
namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders.Reconciliation
{
    public class CriteriaFuncAdditionalAttr
    {
        public string EntityTypeName
        {
            get;
            set;
        }

        public bool IsCriterion
        {
            get;
            set;
        }
    }
}
