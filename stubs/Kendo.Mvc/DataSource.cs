// Stand-in for Kendo.Mvc: data-source request/result, filter and sort descriptors, the request model binder
// (Kendo's "sort"/"filter" query format) and ToDataSourceResult, which really filters, sorts and pages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Mvc;
using Kendo.Mvc.UI;

namespace Kendo.Mvc
{
    /// <summary>
    /// Turns Kendo grid request parameters into a request object and applies it to a sequence. The
    /// model binder reads page, page size, sort and filter values, and the serializer parses the
    /// sort and filter strings into descriptors. ToDataSourceResult then builds LINQ expressions
    /// from those descriptors to filter, count, sort and page the rows. Grouping and aggregates are
    /// handled nowhere in this stub, unlike the real library.
    /// </summary>
    public interface IFilterDescriptor { Expression CreateFilterExpression(Expression instance); }
    public enum FilterCompositionLogicalOperator { And, Or }
    public enum FilterOperator { IsLessThan, IsLessThanOrEqualTo, IsEqualTo, IsNotEqualTo, IsGreaterThanOrEqualTo, IsGreaterThan, StartsWith, EndsWith, Contains, IsContainedIn, DoesNotContain, IsNull, IsNotNull, IsEmpty, IsNotEmpty }

    public class SortDescriptor
    {
        public SortDescriptor() { }
        public SortDescriptor(string member, ListSortDirection direction) { Member = member; SortDirection = direction; }
        public string Member { get; set; }
        public ListSortDirection SortDirection { get; set; }
    }

    public class FilterDescriptor : IFilterDescriptor
    {
        public FilterDescriptor() { }
        public FilterDescriptor(string member, FilterOperator op, object value) { Member = member; Operator = op; Value = value; }
        public string Member { get; set; }
        public FilterOperator Operator { get; set; }
        public object Value { get; set; }
        public Type MemberType { get; set; }

        public Expression CreateFilterExpression(Expression instance)
        {
            var m = Member.Split('.').Aggregate(instance, Expression.PropertyOrField);
            var t = Nullable.GetUnderlyingType(m.Type) ?? m.Type;
            if (Operator == FilterOperator.IsNull || Operator == FilterOperator.IsNotNull)
            {
                var nul = Expression.Equal(Expression.Convert(m, typeof(object)), Expression.Constant(null));
                return Operator == FilterOperator.IsNull ? nul : (Expression)Expression.Not(nul);
            }
            if (t == typeof(string))
            {
                var s = Expression.Coalesce(m, Expression.Constant(""));
                var low = Expression.Call(s, "ToLower", null);
                var v = Expression.Constant((Convert.ToString(Value, CultureInfo.InvariantCulture) ?? "").ToLower());
                switch (Operator)
                {
                    case FilterOperator.StartsWith: return Expression.Call(low, "StartsWith", null, v);
                    case FilterOperator.EndsWith: return Expression.Call(low, "EndsWith", null, v);
                    case FilterOperator.Contains: return Expression.Call(low, "Contains", null, v);
                    case FilterOperator.DoesNotContain: return Expression.Not(Expression.Call(low, "Contains", null, v));
                    case FilterOperator.IsContainedIn: return Expression.Call(v, "Contains", null, low);
                    case FilterOperator.IsEmpty: return Expression.Equal(s, Expression.Constant(""));
                    case FilterOperator.IsNotEmpty: return Expression.NotEqual(s, Expression.Constant(""));
                }
                var cmp = Expression.Call(typeof(string), "Compare", null, low, v);
                return Compare(cmp, Expression.Constant(0));
            }
            object val = Value == null ? null : t.IsEnum ? Enum.Parse(t, Value.ToString(), true) : t == typeof(Guid) ? Guid.Parse(Value.ToString()) : Convert.ChangeType(Value, t, CultureInfo.InvariantCulture);
            return Compare(m, Expression.Constant(val, m.Type));
        }

        private Expression Compare(Expression l, Expression r)
        {
            switch (Operator)
            {
                case FilterOperator.IsLessThan: return Expression.LessThan(l, r);
                case FilterOperator.IsLessThanOrEqualTo: return Expression.LessThanOrEqual(l, r);
                case FilterOperator.IsGreaterThan: return Expression.GreaterThan(l, r);
                case FilterOperator.IsGreaterThanOrEqualTo: return Expression.GreaterThanOrEqual(l, r);
                case FilterOperator.IsNotEqualTo: return Expression.NotEqual(l, r);
                default: return Expression.Equal(l, r);
            }
        }
    }

    public class CompositeFilterDescriptor : IFilterDescriptor
    {
        public FilterCompositionLogicalOperator LogicalOperator { get; set; }
        public IList<IFilterDescriptor> FilterDescriptors { get; set; } = new List<IFilterDescriptor>();

        public Expression CreateFilterExpression(Expression instance)
        {
            Expression res = null;
            foreach (var f in FilterDescriptors)
            {
                var e = f.CreateFilterExpression(instance);
                res = res == null ? e : LogicalOperator == FilterCompositionLogicalOperator.And ? Expression.AndAlso(res, e) : Expression.OrElse(res, e);
            }
            return res ?? Expression.Constant(true);
        }
    }

    /// <summary>Parses Kendo's request strings: sort "A-asc~B-desc", filter "(A~eq~'x'~and~B~gt~5)".</summary>
    public static class DataSourceDescriptorSerializer
    {
        public static IList<SortDescriptor> DeserializeSorts(string s) =>
            string.IsNullOrEmpty(s) ? new List<SortDescriptor>() : s.Split('~').Select(p => new[] { p.LastIndexOf('-') < 0 ? p : p.Substring(0, p.LastIndexOf('-')), p.Substring(p.LastIndexOf('-') + 1) }).Select(p =>
                new SortDescriptor(p[0], p[1] == "desc" ? ListSortDirection.Descending : ListSortDirection.Ascending)).ToList();

        public static IList<IFilterDescriptor> DeserializeFilters(string s)
        {
            if (string.IsNullOrEmpty(s)) return new List<IFilterDescriptor>();
            var tokens = Tokenize(s); var pos = 0;
            var f = ParseOr(tokens, ref pos);
            return new List<IFilterDescriptor> { f };
        }

        private static readonly Dictionary<string, FilterOperator> Ops = new Dictionary<string, FilterOperator>
        {
            {"eq", FilterOperator.IsEqualTo}, {"neq", FilterOperator.IsNotEqualTo}, {"lt", FilterOperator.IsLessThan}, {"lte", FilterOperator.IsLessThanOrEqualTo},
            {"gt", FilterOperator.IsGreaterThan}, {"gte", FilterOperator.IsGreaterThanOrEqualTo}, {"startswith", FilterOperator.StartsWith}, {"endswith", FilterOperator.EndsWith},
            {"contains", FilterOperator.Contains}, {"doesnotcontain", FilterOperator.DoesNotContain}, {"isnull", FilterOperator.IsNull}, {"isnotnull", FilterOperator.IsNotNull},
            {"isempty", FilterOperator.IsEmpty}, {"isnotempty", FilterOperator.IsNotEmpty}, {"isContainedIn", FilterOperator.IsContainedIn}
        };

        private static List<object> Tokenize(string s)
        {
            var res = new List<object>(); var i = 0;
            while (i < s.Length)
            {
                var c = s[i];
                if (c == '(' || c == ')') { res.Add(c); i++; }
                else if (c == '~') i++;
                else if (c == '\'')
                {
                    var sb = new System.Text.StringBuilder(); i++;
                    while (i < s.Length && !(s[i] == '\'' && (i + 1 >= s.Length || s[i + 1] != '\''))) { if (s[i] == '\'') i++; sb.Append(s[i++]); }
                    i++; res.Add(new Quoted { Text = sb.ToString() });
                }
                else { var j = i; while (j < s.Length && s[j] != '~' && s[j] != '(' && s[j] != ')') j++; res.Add(s.Substring(i, j - i)); i = j; }
            }
            return res;
        }
        private class Quoted { public string Text; }

        private static IFilterDescriptor ParseOr(List<object> t, ref int p) => ParseLogical(t, ref p, "or", FilterCompositionLogicalOperator.Or, ParseAnd);
        private static IFilterDescriptor ParseAnd(List<object> t, ref int p) => ParseLogical(t, ref p, "and", FilterCompositionLogicalOperator.And, ParseAtom);
        private delegate IFilterDescriptor Parser(List<object> t, ref int p);

        private static IFilterDescriptor ParseLogical(List<object> t, ref int p, string word, FilterCompositionLogicalOperator op, Parser next)
        {
            var first = next(t, ref p);
            if (!(p < t.Count && word.Equals(t[p] as string))) return first;
            var comp = new CompositeFilterDescriptor { LogicalOperator = op };
            comp.FilterDescriptors.Add(first);
            while (p < t.Count && word.Equals(t[p] as string)) { p++; comp.FilterDescriptors.Add(next(t, ref p)); }
            return comp;
        }

        private static IFilterDescriptor ParseAtom(List<object> t, ref int p)
        {
            if (t[p] is char c && c == '(') { p++; var inner = ParseOr(t, ref p); p++; return inner; }
            var member = (string)t[p++]; var op = Ops[(string)t[p++]];
            if (op == FilterOperator.IsNull || op == FilterOperator.IsNotNull || op == FilterOperator.IsEmpty || op == FilterOperator.IsNotEmpty)
                return new FilterDescriptor(member, op, null);
            var raw = t[p++];
            object val = raw is Quoted q ? q.Text : ParseValue((string)raw);
            return new FilterDescriptor(member, op, val);
        }

        private static object ParseValue(string s)
        {
            if (s == "null") return null;
            if (s == "true" || s == "false") return s == "true";
            if (s.StartsWith("datetime'")) return DateTime.Parse(s.Substring(9).TrimEnd('\''), CultureInfo.InvariantCulture);
            return decimal.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out var d) ? (object)d : s;
        }
    }
}

namespace Kendo.Mvc.UI
{
    /// <summary>
    /// Unlike the real DataSourceRequest, this stub has no Groups or Aggregates properties, so the
    /// grouping or aggregate part of a request is lost.
    /// </summary>
    public class DataSourceRequest
    {
        public int Page { get; set; }
        public int PageSize { get; set; }
        public IList<SortDescriptor> Sorts { get; set; } = new List<SortDescriptor>();
        public IList<IFilterDescriptor> Filters { get; set; } = new List<IFilterDescriptor>();
    }

    /// <summary>
    /// Unlike the real DataSourceResult, this stub has no AggregateResults property.
    /// </summary>
    public class DataSourceResult
    {
        public IEnumerable Data { get; set; }
        public int Total { get; set; }
        public object Errors { get; set; }
    }

    public class DataSourceRequestAttribute : CustomModelBinderAttribute
    {
        /// <summary>The request keys are prefixed ("a-page", "a-sort"...) when a page holds several grids.</summary>
        public string Prefix { get; set; }

        public override IModelBinder GetBinder() => new DataSourceRequestModelBinder { Prefix = Prefix };
    }

    public class DataSourceRequestModelBinder : IModelBinder
    {
        public string Prefix { get; set; }

        /// <summary>
        /// Only the page, pageSize, sort and filter keys are read here, while the real binder also
        /// reads the group and aggregate keys.
        /// </summary>
        public object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
        {
            string Get(string key) => bindingContext.ValueProvider.GetValue(string.IsNullOrEmpty(Prefix) ? key : Prefix + "-" + key)?.AttemptedValue;
            var r = new DataSourceRequest();
            if (int.TryParse(Get("page"), out var page)) r.Page = page;
            if (int.TryParse(Get("pageSize"), out var size)) r.PageSize = size;
            r.Sorts = DataSourceDescriptorSerializer.DeserializeSorts(Get("sort"));
            r.Filters = DataSourceDescriptorSerializer.DeserializeFilters(Get("filter"));
            return r;
        }
    }
}

namespace Kendo.Mvc.Extensions
{
    public static class QueryableExtensions
    {
        public static DataSourceResult ToDataSourceResult(this IEnumerable enumerable, DataSourceRequest request) =>
            enumerable.AsQueryable().ToDataSourceResult(request);

        /// <summary>
        /// Rows are never grouped and no aggregates are computed here, whereas the real extension
        /// does both when the request asks for them.
        /// </summary>
        public static DataSourceResult ToDataSourceResult(this IQueryable queryable, DataSourceRequest request)
        {
            var q = queryable; var x = Expression.Parameter(q.ElementType, "x");
            if (request.Filters != null && request.Filters.Count > 0)
            {
                var body = new CompositeFilterDescriptor { FilterDescriptors = request.Filters }.CreateFilterExpression(x);
                q = q.Provider.CreateQuery(Expression.Call(typeof(Queryable), "Where", new[] { q.ElementType }, q.Expression, Expression.Lambda(body, x)));
            }
            var total = (int)q.Provider.Execute(Expression.Call(typeof(Queryable), "Count", new[] { q.ElementType }, q.Expression));
            var first = true;
            foreach (var s in request.Sorts ?? new List<SortDescriptor>())
            {
                var key = s.Member.Split('.').Aggregate((Expression)x, Expression.PropertyOrField);
                var name = (first ? "OrderBy" : "ThenBy") + (s.SortDirection == ListSortDirection.Descending ? "Descending" : "");
                q = q.Provider.CreateQuery(Expression.Call(typeof(Queryable), name, new[] { q.ElementType, key.Type }, q.Expression, Expression.Lambda(key, x)));
                first = false;
            }
            if (request.PageSize > 0)
            {
                var skip = Math.Max(request.Page - 1, 0) * request.PageSize;
                q = q.Provider.CreateQuery(Expression.Call(typeof(Queryable), "Skip", new[] { q.ElementType }, q.Expression, Expression.Constant(skip)));
                q = q.Provider.CreateQuery(Expression.Call(typeof(Queryable), "Take", new[] { q.ElementType }, q.Expression, Expression.Constant(request.PageSize)));
            }
            var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(q.ElementType));
            foreach (var i in q) list.Add(i);
            return new DataSourceResult { Data = list, Total = total };
        }
    }
}
