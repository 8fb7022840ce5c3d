/*
 * Lets the NHibernate LINQ provider turn calls to the Eq extension into an HQL equality, so
 * x.Name.Eq(y) becomes x.Name = y in the generated query.
 */
namespace MiroLin.BL.NhibTune
{
    using NHibernate.Hql.Ast;
    using NHibernate.Linq.Functions;
    using NHibernate.Linq.Visitors;
    using NHibernate.Util;
    using System.Collections.ObjectModel;
    using System.Linq.Expressions;
    using System.Reflection;

    internal class EqualsGenerator : BaseHqlGeneratorForMethod
    {
        public EqualsGenerator()
        {
            SupportedMethods = new[]
            {
                ReflectHelper.GetMethodDefinition(() => ((object) null).Eq(null))
            };
        }

        public override HqlTreeNode BuildHql(MethodInfo method, Expression targetObject, ReadOnlyCollection<Expression> arguments, HqlTreeBuilder treeBuilder, IHqlExpressionVisitor visitor)
        {
            // Eq is a static extension method, so targetObject is null and the two compared values
            // are arguments 0 and 1.
            return treeBuilder.Equality(visitor.Visit(arguments[0]).AsExpression(), visitor.Visit(arguments[1]).AsExpression());
        }
    }
}
