/*
 * Declares a hook that adds rules to an NHibernate Validator rule list.
 */
using NHibernate.Validator.Engine;

namespace ALRIMEX.Web.Main.Models.Validation
{
    public interface ICustomValidatorProvider
    {
        void AddRules(RuleEmitterList<IRuleArgs> list);
    }
}
