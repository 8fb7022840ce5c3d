using System;
using System.Linq;
using System.Linq.Expressions;
using MiroLin.BL;

namespace MiroLin.Tech.BL.EntityProjectionSettings
{
    /// <summary>Definition of a view by code (predefined views): columns, sortings, groupings, in the order added.</summary>
    public partial class EntityViewParameters
    {
        public virtual EntityViewColumnParameter AddColumn<TEntity, TId>(Expression<Func<TEntity, object>> path, string caption = null,
            AggregateFunction aggregateFunction = AggregateFunction.None, bool isGrouping = false, bool isFrozenColumn = false, bool hidden = false)
            => AddColumn(PropertyPathInfo.New(path), caption, aggregateFunction, isGrouping, isFrozenColumn, hidden);

        public virtual EntityViewColumnParameter AddColumn<TEntity>(Expression<Func<TEntity, object>> path, string caption = null,
            AggregateFunction aggregateFunction = AggregateFunction.None, bool isGrouping = false, bool isFrozenColumn = false, bool hidden = false)
            => AddColumn(PropertyPathInfo.New(path), caption, aggregateFunction, isGrouping, isFrozenColumn, hidden);

        /// <summary>Adds the column of a member of TDerived (the type the base path's value is read as, with its id type TDerivedId), e.g. bE => bE.Master, dE => dE.Branch.Code.</summary>
        public virtual EntityViewColumnParameter AddColumn<TEntity, TId, TDerived, TDerivedId>(Expression<Func<TEntity, object>> basePath, Expression<Func<TDerived, object>> derivedPath,
            string caption = null, AggregateFunction aggregateFunction = AggregateFunction.None, bool isGrouping = false, bool isFrozenColumn = false, bool hidden = false)
            where TEntity : Entity<TId> where TId : IEquatable<TId> where TDerived : Entity<TDerivedId> where TDerivedId : IEquatable<TDerivedId>
            => AddColumn(PropertyPathInfo.Create<TEntity, TId, TDerived, TDerivedId>(basePath, derivedPath), caption, aggregateFunction, isGrouping, isFrozenColumn, hidden);

        /// <summary>Adds the column; a grouping column also becomes the next grouping of the view.</summary>
        public virtual EntityViewColumnParameter AddColumn(PropertyPathInfo path, string caption = null,
            AggregateFunction aggregateFunction = AggregateFunction.None, bool isGrouping = false, bool isFrozenColumn = false, bool hidden = false)
        {
            var column = new EntityViewColumnParameter(path)
            {
                Owner = this, Caption = caption, Order = Columns.Count, Aggregate = aggregateFunction, IsFrozenColumn = isFrozenColumn,
                Modifier = hidden ? ViewColumnModifier.IsHidden : ViewColumnModifier.None
            };
            Columns.Add(column);
            if (isGrouping)
                AddGrouping(path, caption);
            return column;
        }

        /// <summary>Adds the calculated column the config gives (e.g. config => config.AmountFormatted).</summary>
        public virtual EntityViewColumnParameter AddCalcColumn<TConfig>(TConfig config, Func<TConfig, CalcFields.IEntityViewColumnConfig> column, string caption = null, bool hidden = false,
            AggregateFunction aggregateFunction = AggregateFunction.None, ColumnAggregateDisplay aggregateDisplay = ColumnAggregateDisplay.Footer)
        {
            var calc = column(config).Column;
            var added = new EntityViewColumnParameter { PropertyPath = calc.PropertyPath, Owner = this, Caption = caption ?? calc.Caption, Order = Columns.Count,
                Modifier = hidden ? ViewColumnModifier.IsHidden : ViewColumnModifier.None };
            Columns.Add(added);
            // a total of the column (e.g. the footer's sum), as AddAggregate gives
            if (aggregateFunction != AggregateFunction.None)
                added.Aggregates.Add(new EntityViewColumnAggregate { Owner = added, Aggregate = aggregateFunction, Type = ColumnAggregateType.Total, Display = aggregateDisplay });
            return added;
        }

        /// <summary>Adds a calculated column of TConfig for an Excel export, at the given position.</summary>
        public virtual EntityViewColumnParameter AddCalcColumnForExcel<TConfig>(EntityViewColumnParameter column, int order)
        {
            var added = new EntityViewColumnParameter { PropertyPath = column.PropertyPath, Owner = this, Caption = column.Caption, Order = order, Modifier = column.Modifier };
            Columns.Add(added);
            return added;
        }

        public virtual EntityViewColumnForSortParameter AddSorting<TEntity, TId>(Expression<Func<TEntity, object>> path, OrderDirection orderDirection = OrderDirection.Asc)
            => AddSorting(PropertyPathInfo.New(path), orderDirection);

        public virtual EntityViewColumnForSortParameter AddSorting<TEntity>(Expression<Func<TEntity, object>> path, OrderDirection orderDirection = OrderDirection.Asc)
            => AddSorting(PropertyPathInfo.New(path), orderDirection);

        public virtual EntityViewColumnForSortParameter AddSorting<TEntity, TId, TDerived, TDerivedId>(Expression<Func<TEntity, object>> basePath, Expression<Func<TDerived, object>> derivedPath, OrderDirection orderDirection = OrderDirection.Asc)
            where TEntity : Entity<TId> where TId : IEquatable<TId> where TDerived : Entity<TDerivedId> where TDerivedId : IEquatable<TDerivedId>
            => AddSorting(PropertyPathInfo.Create<TEntity, TId, TDerived, TDerivedId>(basePath, derivedPath), orderDirection);

        public virtual EntityViewColumnForSortParameter AddSorting(PropertyPathInfo path, OrderDirection orderDirection = OrderDirection.Asc)
        {
            var sorting = new EntityViewColumnForSortParameter { PropertyPath = (string)path, Owner = this, Order = Sortings.Count, OrderDirection = orderDirection == OrderDirection.Asc };
            Sortings.Add(sorting);
            return sorting;
        }

        /// <summary>Adds the detail collection; layoutId is the saved view the detail grid opens with.</summary>
        public virtual EntityViewDetailParameter AddDetail<TEntity, TId>(Expression<Func<TEntity, object>> path, long? layoutId = null)
        {
            var detail = new EntityViewDetailParameter { PropertyPath = (string)PropertyPathInfo.New(path), Owner = this, Order = Details.Count, LayoutId = layoutId };
            Details.Add(detail);
            return detail;
        }

        /// <summary>
        /// Adds as detail the entities of TDetail whose member (detailEntity => detailEntity.Master) is the row's entity: its
        /// path is rooted at TDetail; layoutId is the saved view the detail grid opens with.
        /// </summary>
        public virtual EntityViewDetailParameter AddDetailMember<TEntity, TId, TDetail, TDetailId>(Expression<Func<TEntity, TDetail, object>> member, long? layoutId = null)
        {
            var path = PropertyPathInfo.New<TDetail>(Expression.Lambda<Func<TDetail, object>>(member.Body, member.Parameters[1]));
            var detail = new EntityViewDetailParameter { PropertyPath = (string)path, Owner = this, Order = Details.Count, LayoutId = layoutId };
            Details.Add(detail);
            return detail;
        }

        /// <summary>Adds the column aggregating (function) a member of a detail collection, e.g. the count of a group's accounts.</summary>
        public virtual EntityViewColumnParameter AddColumnDetailAggregate<TEntity, TId, TDetail, TDetailId>(Expression<Func<TEntity, object>> detailPath,
            Expression<Func<TDetail, object>> member, string caption, AggregateFunction aggregateFunction)
            => AddColumn(new PropertyPathInfo(PropertyPathInfo.New(detailPath).PropertyPathWithRoot + "." + PropertyPathInfo.New(member).PropertyPathFromRoot), caption, aggregateFunction);

        /// <summary>
        /// Adds the column aggregating (function) a member of the entities of TDetail whose key member (detailEntity =>
        /// detailEntity.Account) is the row's entity, e.g. the count of an account's statements: the member's path with the
        /// key member as its additional value.
        /// </summary>
        public virtual EntityViewColumnParameter AddColumnKeyMemberAggregate<TEntity, TId, TDetail, TDetailId>(Expression<Func<TEntity, TDetail, object>> keyMember,
            Expression<Func<TDetail, object>> member, string caption, AggregateFunction aggregateFunction)
        {
            var key = PropertyPathInfo.New<TDetail>(Expression.Lambda<Func<TDetail, object>>(keyMember.Body, keyMember.Parameters[1]));
            return AddColumn(new PropertyPathInfo(member, key.PropertyPathFromRoot), caption, aggregateFunction);
        }

        /// <summary>Adds a chart of the value (aggregated) over the category axis, one series per value of seriesAxis when given.</summary>
        public virtual EntityViewChartParameters AddChart<TEntity>(SeriaType seriaType, Expression<Func<TEntity, object>> valueAxis, Expression<Func<TEntity, object>> categoryAxis,
            Expression<Func<TEntity, object>> seriesAxis = null, AggregateFunction aggregateFunction = AggregateFunction.None, ChartDisplayType chartDisplayType = ChartDisplayType.Show)
            => AddChart(seriaType, PropertyPathInfo.New(valueAxis), PropertyPathInfo.New(categoryAxis), seriesAxis == null ? null : PropertyPathInfo.New(seriesAxis), aggregateFunction, chartDisplayType);

        /// <summary>
        /// Adds a chart of a calculated column of TConfig (config => config.CurrentBalance), aggregated over a member of TDerived, the
        /// type the base path's value is read as (bE => bE.Master, dE => dE.Branch.Bank.Code); its line drawn as lineType.
        /// </summary>
        public virtual EntityViewChartParameters AddChart<TConfig, TEntity, TId, TDerived, TDerivedId>(SeriaType seriaType, TConfig config, Func<TConfig, CalcFields.IEntityViewColumnConfig> valueAxis,
            Expression<Func<TEntity, object>> basePath, Expression<Func<TDerived, object>> derivedPath, ChartDisplayType chartDisplayType = ChartDisplayType.Show,
            AggregateFunction seriesSummaryFunction = AggregateFunction.None, ChartLineType labelDisplayType = ChartLineType.Normal)
            where TEntity : Entity<TId> where TId : IEquatable<TId> where TDerived : Entity<TDerivedId> where TDerivedId : IEquatable<TDerivedId>
        {
            var chart = AddChart(seriaType, valueAxis(config).Column.GetPropertyPathInfo(), PropertyPathInfo.Create<TEntity, TId, TDerived, TDerivedId>(basePath, derivedPath),
                null, seriesSummaryFunction, chartDisplayType);
            chart.ChartLineType = labelDisplayType;
            return chart;
        }

        public virtual EntityViewChartParameters AddChart(SeriaType seriaType, PropertyPathInfo valueAxis, PropertyPathInfo categoryAxis, PropertyPathInfo seriesAxis = null,
            AggregateFunction aggregateFunction = AggregateFunction.None, ChartDisplayType chartDisplayType = ChartDisplayType.Show)
        {
            Plot = Plot ?? new EntityViewPlot();
            Plot.CategoryAxis = categoryAxis;
            Plot.SeriesAxis = seriesAxis is null ? null : (string)seriesAxis;
            Plot.ChartDisplayType = chartDisplayType;
            var chart = new EntityViewChartParameters { SeriaType = seriaType, Aggregate = aggregateFunction, ValueAxis = valueAxis };
            Plot.Charts.Add(chart);
            return chart;
        }

        public virtual EntityViewColumnForXGroupParameter AddGrouping<TEntity, TId>(Expression<Func<TEntity, object>> path, string caption = null)
            => AddGrouping(PropertyPathInfo.New(path), caption);

        public virtual EntityViewColumnForXGroupParameter AddGrouping(PropertyPathInfo path, string caption = null)
        {
            var grouping = new EntityViewColumnForXGroupParameter { PropertyPath = (string)path, Owner = this, Caption = caption, Order = Groupings.Count };
            Groupings.Add(grouping);
            return grouping;
        }
    }

    public abstract partial class BaseEntityFilterParameters
    {
        public virtual EntityFilterParameter AddFilter<TEntity, TId>(Expression<Func<TEntity, object>> path, FilterOperator filterOperator = FilterOperator.Equal, string value = null)
            => AddFilter(PropertyPathInfo.New(path), filterOperator, value);

        public virtual EntityFilterParameter AddFilter<TEntity>(Expression<Func<TEntity, object>> path, FilterOperator filterOperator = FilterOperator.Equal, string value = null)
            => AddFilter(PropertyPathInfo.New(path), filterOperator, value);

        public virtual EntityFilterParameter AddFilter<TEntity, TId, TDerived, TDerivedId>(Expression<Func<TEntity, object>> basePath, Expression<Func<TDerived, object>> derivedPath, FilterOperator filterOperator = FilterOperator.Equal, string value = null)
            where TEntity : Entity<TId> where TId : IEquatable<TId> where TDerived : Entity<TDerivedId> where TDerivedId : IEquatable<TDerivedId>
            => AddFilter(PropertyPathInfo.Create<TEntity, TId, TDerived, TDerivedId>(basePath, derivedPath), filterOperator, value);

        /// <summary>Adds the condition on a member of a detail collection (e.g. the account's identifiers whose Main is true).</summary>
        public virtual EntityFilterParameter AddFilterDetail<TEntity, TId, TDetail, TDetailId>(Expression<Func<TEntity, object>> detailPath,
            Expression<Func<TDetail, object>> member, FilterOperator filterOperator, string value)
            => AddFilter(new PropertyPathInfo(PropertyPathInfo.New(detailPath).PropertyPathWithRoot + "." + PropertyPathInfo.New(member).PropertyPathFromRoot), filterOperator, value);

        /// <summary>Adds the condition; valueType is the type the value is read as, the property's type by default.</summary>
        public virtual EntityFilterParameter AddFilter(PropertyPathInfo path, FilterOperator filterOperator = FilterOperator.Equal, string value = null, Type valueType = null)
        {
            var filter = new EntityFilterParameter(path) { Owner = this, Operator = filterOperator, FilterPropertyValue = value, PropertyType = (valueType ?? path.PropertyType)?.ToString() };
            Filters.Add(filter);
            return filter;
        }
    }
}
