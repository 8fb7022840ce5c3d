// Stand-in for Kendo.Mvc: the data-source and grid/chart/pivot configuration factories that a grid model fills.
// The data-source factories really collect sort, group, filter and aggregate descriptors; the widget settings are kept as given.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Kendo.Mvc.UI;

namespace Kendo.Mvc
{
    public class GroupDescriptor
    {
        public string Member { get; set; }
        public Type MemberType { get; set; }
        public ListSortDirection SortDirection { get; set; }
    }

    public class AggregateDescriptor
    {
        public string Member { get; set; }
        public Type MemberType { get; set; }
        public IList<string> Aggregates { get; } = new List<string>();
    }
}

namespace Kendo.Mvc.UI
{
    public enum ChartSeriesAggregate { Max, Min, Sum, Count, Avg, First }
}

namespace Kendo.Mvc.UI.Fluent
{
    public class DataSourceSortDescriptorFactory<T> where T : class
    {
        public DataSourceSortDescriptorFactory(IList<SortDescriptor> sorts) { Sorts = sorts; }
        public IList<SortDescriptor> Sorts { get; }
        public DataSourceSortDescriptorBuilder<T> Add(string memberName)
        {
            var d = new SortDescriptor(memberName, ListSortDirection.Ascending);
            Sorts.Add(d);
            return new DataSourceSortDescriptorBuilder<T>(d);
        }
    }

    public class DataSourceSortDescriptorBuilder<T> where T : class
    {
        private readonly SortDescriptor _d;
        public DataSourceSortDescriptorBuilder(SortDescriptor d) { _d = d; }
        public void Order(ListSortDirection direction) => _d.SortDirection = direction;
        public void Ascending() => Order(ListSortDirection.Ascending);
        public void Descending() => Order(ListSortDirection.Descending);
    }

    public class DataSourceGroupDescriptorFactory<T> where T : class
    {
        public DataSourceGroupDescriptorFactory(IList<GroupDescriptor> groups) { Groups = groups; }
        public IList<GroupDescriptor> Groups { get; }
        public DataSourceGroupDescriptorFactory<T> Add(string memberName, ListSortDirection direction)
        {
            Groups.Add(new GroupDescriptor { Member = memberName, SortDirection = direction });
            return this;
        }
        public DataSourceGroupDescriptorFactory<T> Add(string memberName, Type memberType, ListSortDirection direction = ListSortDirection.Ascending)
        {
            Groups.Add(new GroupDescriptor { Member = memberName, MemberType = memberType, SortDirection = direction });
            return this;
        }
    }

    public class DataSourceFilterDescriptorFactory<T> where T : class
    {
        public DataSourceFilterDescriptorFactory(IList<IFilterDescriptor> filters) { Filters = filters; }
        public IList<IFilterDescriptor> Filters { get; }
        public void AddRange(IEnumerable<IFilterDescriptor> filters) { foreach (var f in filters) Filters.Add(f); }
    }

    public class DataSourceAggregateDescriptorFactory<T> where T : class
    {
        public DataSourceAggregateDescriptorFactory(IList<AggregateDescriptor> aggregates) { Aggregates = aggregates; }
        public IList<AggregateDescriptor> Aggregates { get; }
        public DataSourceAggregateDescriptorBuilder<T> Add(string memberName, Type memberType)
        {
            var d = new AggregateDescriptor { Member = memberName, MemberType = memberType };
            Aggregates.Add(d);
            return new DataSourceAggregateDescriptorBuilder<T>(d);
        }
    }

    public class DataSourceAggregateDescriptorBuilder<T> where T : class
    {
        private readonly AggregateDescriptor _d;
        public DataSourceAggregateDescriptorBuilder(AggregateDescriptor d) { _d = d; }
        private DataSourceAggregateDescriptorBuilder<T> With(string f) { _d.Aggregates.Add(f); return this; }
        public DataSourceAggregateDescriptorBuilder<T> Average() => With("average");
        public DataSourceAggregateDescriptorBuilder<T> Count() => With("count");
        public DataSourceAggregateDescriptorBuilder<T> Max() => With("max");
        public DataSourceAggregateDescriptorBuilder<T> Min() => With("min");
        public DataSourceAggregateDescriptorBuilder<T> Sum() => With("sum");
    }

    public partial class DataSourceModelDescriptorFactory<T> where T : class
    {
        public string IdMember { get; private set; }
        public IList<string> Fields { get; } = new List<string>();
        public void Id(string memberName) => IdMember = memberName;
        public void Id<TValue>(System.Linq.Expressions.Expression<Func<T, TValue>> expression) => IdMember = System.Web.Mvc.ExpressionHelper.GetExpressionText(expression);
        /// <summary>
        /// The memberType argument is ignored in this stub, which keeps only the member name and an
        /// options entry; Kendo.Mvc records the type on the model field it creates.
        /// </summary>
        public DataSourceModelFieldDescriptorBuilder Field(string memberName, Type memberType)
        {
            Fields.Add(memberName);
            var field = new DataSourceModelFieldDescriptorBuilder();
            FieldOptions[memberName] = field.Options;
            return field;
        }
    }

    /// <summary>Client event handler names by event.</summary>
    public abstract class EventBuilderBase
    {
        public IDictionary<string, string> Handlers { get; } = new Dictionary<string, string>();
    }





    public class GridSelectionSettingsBuilder
    {
        public bool IsEnabled { get; private set; } = true;
        public GridSelectionSettingsBuilder Enabled(bool value) { IsEnabled = value; return this; }
    }

    public partial class GridToolBarCommandFactory<T> where T : class
    {
        public IList<string> Templates { get; } = new List<string>();
        public void Template(string template) => Templates.Add(template);
    }

}
