/*
 * Extends NHibernate's default generator registry so that Eq and the params-array In overload are
 * translated to HQL. GetMethodDefinition yields the generic method definition, so every closed T
 * maps to the same generator.
 */
namespace MiroLin.BL.NhibTune
{
    using NHibernate.Linq.Functions;
    using NHibernate.Util;
    using System.Linq.Expressions;

    internal class LinqToHqlGeneratorsRegistry : DefaultLinqToHqlGeneratorsRegistry
    {
        public LinqToHqlGeneratorsRegistry()
        {
            RegisterGenerator(ReflectHelper.GetMethodDefinition(() => ((object) null).Eq(null)), new EqualsGenerator());
            RegisterGenerator(ReflectHelper.GetMethodDefinition(() => ((object) null).In((object[]) null)), new InGenerator());
        }
    }
}
