/*
 * Lets NHibernate LINQ translate a value.In(array) call into an HQL IN over the array.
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

    /// <summary>
    /// Translates value.In(values) into an HQL "value IN (values)" over the parameter list.
    /// </summary>
    internal class InGenerator : BaseHqlGeneratorForMethod
    {
        public InGenerator()
        {
            // The method is taken from a sample call held as an expression tree, so the null
            // arguments are never evaluated.
            SupportedMethods = new[] { ReflectHelper.GetMethodDefinition(() => ((object) null).In((object[]) null)) };
        }

        public override HqlTreeNode BuildHql(MethodInfo method, Expression targetObject, ReadOnlyCollection<Expression> arguments, HqlTreeBuilder treeBuilder, IHqlExpressionVisitor visitor)
        {
            // arguments[0] is the tested value and arguments[1] the list.
            return treeBuilder.In(visitor.Visit(arguments[0]).AsExpression(), visitor.Visit(arguments[1]).AsExpression());
        }
    }
}
