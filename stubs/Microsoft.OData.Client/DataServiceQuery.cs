// Stand-in for Microsoft.OData.Client.DataServiceQuery<T>/DataServiceQuerySingle<T>: LINQ over an entity set; Where, OrderBy,
// Skip and Take go to the service as $filter/$orderby/$skip/$top, the rest of the query runs on the answer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Microsoft.OData.Client
{
    public abstract class DataServiceQuery
    {
        internal DataServiceQuery(DataServiceContext context, string path, bool isComposable) { Context = context; Path = path; IsComposable = isComposable; }
        public DataServiceContext Context { get; }
        public bool IsComposable { get; }
        internal string Path { get; }
        internal abstract IList Fetch(string options);
    }

    public class DataServiceQuery<T> : DataServiceQuery, IOrderedQueryable<T>
    {
        internal DataServiceQuery(DataServiceContext context, string path, bool isComposable) : base(context, path, isComposable)
        {
            Expression = System.Linq.Expressions.Expression.Constant(this);
        }

        public Type ElementType => typeof(T);
        public Expression Expression { get; }
        public IQueryProvider Provider => new QueryProvider(this);
        public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)Provider.Execute(Expression)).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        /// <summary>
        /// Gives only the entity-set path, without the base address or query options, whereas the
        /// library's ToString gives the full request URI.
        /// </summary>
        public override string ToString() => Path;

        public string GetKeyPath(string keyString) => Path + "(" + keyString + ")";
        public string GetPath(string nextSegment) => nextSegment == null ? Path : Path + "/" + nextSegment;

        public DataServiceQuery<TElement> CreateFunctionQuery<TElement>(string functionName, bool isComposable, params UriOperationParameter[] parameters) =>
            new DataServiceQuery<TElement>(Context, GetPath(FunctionSegment(functionName, parameters)), isComposable);

        internal static string FunctionSegment(string functionName, UriOperationParameter[] parameters) =>
            functionName + "(" + string.Join(",", parameters.Select(p => p.Name + "=" + ODataLiteral.Format(p.Value))) + ")";

        /// <summary>Adds $expand of the navigation property (a path for nested members).</summary>
        public DataServiceQuery<T> Expand<TTarget>(Expression<Func<T, TTarget>> navigationPropertyAccessor) =>
            new DataServiceQuery<T>(Context, Path, IsComposable) { _expand = Filter.Translate(navigationPropertyAccessor.Body) };

        /// <summary>
        /// Each Expand call, in both forms, returns a fresh query that holds only its own path, so
        /// earlier expands are lost; the library combines every Expand into one $expand list.
        /// </summary>
        public DataServiceQuery<T> Expand(string path) => new DataServiceQuery<T>(Context, Path, IsComposable) { _expand = path };

        private string _expand;

        internal override IList Fetch(string options) =>
            Context.Get<T>(Path + (_expand == null ? options : (options == "" ? "?" : options + "&") + "$expand=" + Uri.EscapeDataString(_expand)));
    }

    public class DataServiceQuerySingle<T>
    {
        public DataServiceQuerySingle(DataServiceContext context, string path) : this(context, path, true) { }
        public DataServiceQuerySingle(DataServiceContext context, string path, bool isComposable) { Context = context; Path = path; IsComposable = isComposable; }
        public DataServiceQuerySingle(DataServiceQuerySingle<T> query) : this(query.Context, query.Path, query.IsComposable) { }

        public DataServiceContext Context { get; }
        public bool IsComposable { get; }
        private string Path { get; }

        public string GetPath(string nextSegment) => nextSegment == null ? Path : Path + "/" + nextSegment;
        public DataServiceQuery<TElement> CreateFunctionQuery<TElement>(string functionName, bool isComposable, params UriOperationParameter[] parameters) =>
            new DataServiceQuery<TElement>(Context, GetPath(DataServiceQuery<T>.FunctionSegment(functionName, parameters)), isComposable);

        public DataServiceQuerySingle<TResult> CastTo<TResult>() => new DataServiceQuerySingle<TResult>(Context, GetPath(Context.ResolveName?.Invoke(typeof(TResult)) ?? typeof(TResult).FullName), IsComposable);
    }

    /// <summary>Sends the leading Where/OrderBy/Skip/Take calls of a query as query options; the remaining operators run in memory.</summary>
    internal sealed class QueryProvider : IQueryProvider
    {
        private readonly DataServiceQuery _root;
        public QueryProvider(DataServiceQuery root) { _root = root; }

        public IQueryable CreateQuery(Expression expression) => (IQueryable)Activator.CreateInstance(typeof(Query<>).MakeGenericType(expression.Type.GetGenericArguments().Last()), this, expression);
        public IQueryable<TElement> CreateQuery<TElement>(Expression expression) => new Query<TElement>(this, expression);
        public TResult Execute<TResult>(Expression expression) => (TResult)Execute(expression);

        public object Execute(Expression expression)
        {
            var local = new Local(this, new List<string>()).Visit(expression);
            return Expression.Lambda(local).Compile().DynamicInvoke();
        }

        private sealed class Query<TElement> : IOrderedQueryable<TElement>
        {
            public Query(QueryProvider provider, Expression expression) { Provider = provider; Expression = expression; }
            public Type ElementType => typeof(TElement);
            public Expression Expression { get; }
            public IQueryProvider Provider { get; }
            public IEnumerator<TElement> GetEnumerator() => ((IEnumerable<TElement>)Provider.Execute(Expression)).GetEnumerator();
            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        }

        /// <summary>Replaces the part of the tree the service can answer by the fetched list.</summary>
        private sealed class Local : ExpressionVisitor
        {
            private readonly QueryProvider _provider;
            private readonly List<string> _options;
            public Local(QueryProvider provider, List<string> options) { _provider = provider; _options = options; }

            protected override Expression VisitMethodCall(MethodCallExpression node)
            {
                var chain = new List<MethodCallExpression>();
                Expression e = node;
                while (e is MethodCallExpression m && m.Method.DeclaringType == typeof(Queryable) && Translatable(m.Method.Name)) { chain.Insert(0, m); e = m.Arguments[0]; }
                if (!(e is ConstantExpression root && root.Value == _provider._root)) return base.VisitMethodCall(node);
                int stage = 0, i = 0;
                var filters = new List<string>(); var order = new List<string>(); string skip = null, top = null;
                for (; i < chain.Count; i++)
                {
                    var m = chain[i]; var name = m.Method.Name;
                    var s = name == "Where" ? 0 : name.StartsWith("OrderBy") ? 1 : name.StartsWith("ThenBy") ? 1 : name == "Skip" ? 2 : 3;
                    if (s < stage || (name.StartsWith("ThenBy") && order.Count == 0) || (name.StartsWith("OrderBy") && order.Count > 0) || (s == stage && s >= 2)) break;
                    string text;
                    // A predicate, key selector or count that cannot be translated ends the part
                    // sent to the service here instead of failing, whereas the library's provider
                    // throws NotSupportedException for it.
                    try
                    {
                        text = s == 0 || s == 1 ? Filter.Translate(((LambdaExpression)((UnaryExpression)m.Arguments[1]).Operand).Body)
                                                : Convert.ToString(Filter.Evaluate(m.Arguments[1]), System.Globalization.CultureInfo.InvariantCulture);
                    }
                    catch (NotSupportedException) { break; }
                    stage = s;
                    if (s == 0) filters.Add("(" + text + ")");
                    else if (s == 1) order.Add(text + (name.EndsWith("Descending") ? " desc" : ""));
                    else if (s == 2) skip = text; else top = text;
                }
                if (filters.Count > 0) _options.Add("$filter=" + Uri.EscapeDataString(string.Join(" and ", filters)));
                if (order.Count > 0) _options.Add("$orderby=" + Uri.EscapeDataString(string.Join(",", order)));
                if (skip != null) _options.Add("$skip=" + skip);
                if (top != null) _options.Add("$top=" + top);
                var list = _provider._root.Fetch(_options.Count == 0 ? "" : "?" + string.Join("&", _options));
                Expression result = Expression.Constant(Queryable.AsQueryable(list));
                result = Expression.Convert(result, typeof(IQueryable<>).MakeGenericType(list.GetType().GetGenericArguments()[0]));
                // Operators past the sent part run in memory over the fetched list. For example,
                // Where(a).OrderBy(b).Where(c) sends $filter and $orderby and applies the second
                // Where locally, because a Where after an ordering stops the chain. The library's
                // provider instead encodes each operator in the URI or throws.
                for (; i < chain.Count; i++) result = Expression.Call(chain[i].Method, new[] { result }.Concat(chain[i].Arguments.Skip(1)));
                return result;
            }

            protected override Expression VisitConstant(ConstantExpression node) =>
                node.Value == _provider._root ? Expression.Constant(Queryable.AsQueryable(_provider._root.Fetch(""))) : node;

            private static bool Translatable(string name) => name == "Where" || name == "OrderBy" || name == "OrderByDescending" || name == "ThenBy" || name == "ThenByDescending" || name == "Skip" || name == "Take";
        }
    }
}
