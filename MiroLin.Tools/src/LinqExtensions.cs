/*
 * Extension helpers over sequences and expression trees. The expression helpers pull a member
 * access out of a lambda, compare member paths, take the method from a call lambda and build
 * property-getter lambdas from dotted names. The sequence helpers run an action per item, walk a
 * tree depth first, drop items whose public fields all match through FieldComparer, and count a
 * non-generic sequence by the cheapest route found.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace MiroLin.Tools
{
    public static class LinqExtensions
    {
        /// <summary>
        /// The member the lambda reads, unwrapping a boxing Convert; null for any other body.
        /// </summary>
        public static MemberExpression ToMemberExpression(this LambdaExpression expression)
        {
            if (expression == null) throw new ArgumentNullException(nameof(expression));
            // A lambda that returns object wraps a value-typed member in Convert, so x => x.Id
            // with an int Id has the body Convert(x.Id), and its operand is used instead.
            return expression.Body as MemberExpression ?? (expression.Body as UnaryExpression)?.Operand as MemberExpression;
        }

        /// <summary>
        /// Same member path (the members' names along the chain), whatever the lambda parameters are called, from the same
        /// root type or from an interface (an interface's path stands for the entity's own, as the editability keys name it).
        /// </summary>
        public static bool AreEqual(this MemberExpression x, MemberExpression y)
        {
            if (x == null || y == null) return x == y;
            if (x.Member.Name != y.Member.Name) return false;
            // Walks both chains upward together, one member name at a time, so x.A.B against y.A.B
            // checks B, then A, then the two roots.
            if (x.Expression is MemberExpression xm) return AreEqual(xm, y.Expression as MemberExpression);
            // At the root, both sides must stop at a non-member expression, such as the parameter,
            // and their types must match or either one must be an interface.
            return !(y.Expression is MemberExpression) && (x.Expression?.Type == y.Expression?.Type
                || x.Expression?.Type.IsInterface == true || y.Expression?.Type.IsInterface == true);
        }

        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
                action(item);
        }

        public static MethodInfo GetMethodInfo(this Expression<Action> expression)
        {
            if (expression == null)
            {
                throw new ArgumentNullException(nameof(expression));
            }

            // Only the outermost call counts, so () => Foo(Bar()) yields Foo.
            if (expression.Body is MethodCallExpression outermostExpression)
            {
                return outermostExpression.Method;
            }

            throw new ArgumentException("Invalid Expression. Expression should consist of a Method call only");
        }

        public static IEnumerable<T> Flatten<T>(this IEnumerable<T> items, Func<T, IEnumerable<T>> getChildren)
        {
            if (items == null)
            {
                throw new ArgumentNullException(nameof(items));
            }

            if (getChildren == null)
            {
                throw new ArgumentNullException(nameof(getChildren));
            }

            // The checks sit outside the local iterator so that bad arguments throw at the call
            // rather than on the first MoveNext.
            return FlattenIterator();

            IEnumerable<T> FlattenIterator()
            {
                // An explicit stack gives depth-first order without recursion. Items are pushed in
                // order, so the last one pushed is yielded first: roots A and B come out B first,
                // then B's children, last child first.
                var stack = new Stack<T>();

                foreach (var child in items)
                {
                    stack.Push(child);
                }

                while (stack.Count > 0)
                {
                    var current = stack.Pop();
                    yield return current;
                    // Children are fetched only after their parent has been yielded, and a null
                    // child list is treated as a leaf.
                    IEnumerable<T> children = getChildren(current);
                    if (children != null)
                    {
                        foreach (var child in children)
                        {
                            stack.Push(child);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates a lambda expression for the specified property.
        /// </summary>
        /// <param name="type">Type object this property belongs to.</param>
        /// <param name="propertyName">Name of the property (may include subproperties).</param>
        /// <returns>Simple or nested property getter expression.</returns>
        /// <remarks>
        /// Based on http://stackoverflow.com/questions/2916744/creating-an-expression-dynamically
        /// and http://stackoverflow.com/questions/5055786/how-do-i-create-a-dynamic-linq-expression-for-subproperties
        /// </remarks>
        public static LambdaExpression CreatePropertyExpression(Type type, string propertyName)
        {
            if (propertyName == null)
            {
                throw new ArgumentNullException("propertyName");
            }

            ParameterExpression param = Expression.Parameter(type, "x");
            Expression body = param;
            // Each dotted segment nests one more access, so "Address.City" gives x =>
            // x.Address.City. An unknown segment makes PropertyOrField throw.
            foreach (string member in propertyName.Split('.'))
            {
                body = Expression.PropertyOrField(body, member);
            }

            return Expression.Lambda(body, param);
        }

        public static IEnumerable<T> WithDistinctAllFields<T>(this IEnumerable<T> source)
        {
            return source.Distinct(new FieldComparer<T>());
        }

        public static int Count(this IEnumerable enm)
        {
            // Non-generic collections report their count directly, without enumerating.
            if (enm is ICollection col)
            {
                return col.Count;
            }

            // is any compatible IEnumerable
            var enmType = Array.Find(enm.GetType().GetInterfaces(),
                x => x.IsGenericType && x.GetGenericTypeDefinition() == typeof(IEnumerable<>));

            if (enmType != null)
            {
                // The lambda only names the Enumerable.Count overload. The element type of the
                // first IEnumerable<T> interface found supplies its generic argument.
                return GenericTools.CallGenericStaticMethod<int>(typeof(Enumerable), () => Enumerable.Count((IEnumerable<object>)null), new Type[] { enmType.GenericTypeArguments[0] }, new object[] { enm });
            }


            // Last route, for sequences with no generic interface: step through every element once
            // and count it.
            var cnt = 0;
            var enu = enm.GetEnumerator();
            while (enu.MoveNext())
            {
                cnt++;
            }

            return cnt;
        }
    }
}
