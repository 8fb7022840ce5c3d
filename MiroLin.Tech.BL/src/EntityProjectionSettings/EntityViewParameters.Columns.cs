using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MiroLin.BL;

namespace MiroLin.Tech.BL.EntityProjectionSettings
{
    /// <summary>What the grid reads of a view: its columns' paths, its sortings, the chart's axis columns, its page size.</summary>
    public partial class EntityViewParameters
    {
        public virtual List<PropertyPathInfo> GetColumnsPathInfo() => Columns.OrderBy(c => c.Order).Select(c => c.GetPropertyPathInfo()).ToList();

        /// <summary>Removes the children (columns, details, sortings, groupings) whose property belongs to an entity of a licence module the licence does not allow.</summary>
        public virtual void RemoveChildsDisabledByLicense<TChild>(Func<EntityViewParameters, ICollection<TChild>> children) where TChild : EntityProjectionSettingParameter
        {
            var license = new Licenses.SXALicense();
            var set = children(this);
            foreach (var child in set.Where(c => license.IsDisabledEntity(c.GetPropertyPathInfo().PropertyEntityType)).ToList())
                set.Remove(child);
        }

        /// <summary>Removes the columns whose property belongs to an entity the current user has no read right on: the entity
        /// holding the property or its component (a transfer's GeneralInfo); an entity without rights of its own (AccountBaseCompany)
        /// is read with the rights of each of its subclasses (Account, IntercoAccount).</summary>
        public virtual void RemoveColsWithoutFunctionalRights()
        {
            var processor = IocContainer.Get<Security.IFunctionalRightProcessor>();
            bool CanRead(Type entityType) => Security.FunctionalRightsContainer.GetFunctionalRightsContainerForEntity(entityType) is { } container
                ? processor.IsRightGranted(container.GetType(), typeof(Security.Rights.ReadRight)).Granted
                : MappingConvention.GetJoinedSubclasses(entityType).All(CanRead);
            foreach (var column in Columns.Where(c => !CanRead(c.GetPropertyPathInfo().PropertyRealEntityType)).ToList())
                Columns.Remove(column);
        }

        /// <summary>The sortings in their order; a sorting without a direction is ascending. A sorting set on a view model
        /// derived from entityType is read on entityType (the type mapped and queried).</summary>
        public virtual IReadOnlyCollection<SortParameterInfo> GetSortingsInfo(Type entityType) =>
            Sortings.OrderBy(s => s.Order)
                .Select(s => new SortParameterInfo(s.GetPropertyPathInfo() is var p && entityType != null && p.RootEntityType.IsSubclassOf(entityType)
                    ? new PropertyPathInfo(entityType, p.PropertyPathFromRoot, p.AdditionalValue) : p, s.OrderDirection == false ? OrderDirection.Desc : OrderDirection.Asc, s.Order))
                .ToList();

        /// <summary>The column (or else grouping) of the chart's category axis (X); null without one.</summary>
        public virtual EntityViewParameterBase CategoryAxisColumn() => AxisColumn(Plot?.CategoryAxis);

        /// <summary>The column (or else grouping) of the chart's series axis (Y); null without one.</summary>
        public virtual EntityViewParameterBase SeriaAxisColumn() => AxisColumn(Plot?.SeriesAxis);

        private EntityViewParameterBase AxisColumn(string path) => path == null ? null :
            (EntityViewParameterBase)Columns.FirstOrDefault(c => string.Equals(c.PropertyPath, path, StringComparison.OrdinalIgnoreCase))
            ?? Groupings.FirstOrDefault(g => string.Equals(g.PropertyPath, path, StringComparison.OrdinalIgnoreCase));

        /// <summary>Adds to the view's column at the path one aggregate per function, of the kind and display given.</summary>
        public virtual void AddAggregate<TEntity, TId>(Expression<Func<TEntity, object>> path, IEnumerable<AggregateFunction> functions,
            ColumnAggregateType type, ColumnAggregateDisplay display)
        {
            string columnPath = PropertyPathInfo.New(path);
            var column = Columns.First(c => string.Equals(c.PropertyPath, columnPath, StringComparison.OrdinalIgnoreCase));
            foreach (var function in functions)
                column.Aggregates.Add(new EntityViewColumnAggregate { Owner = column, Aggregate = function, Type = type, Display = display });
        }

        /// <summary>Adds to the view's column at the path one aggregate per function shown per group (only in the last grouping with showInLastGroup).</summary>
        public virtual void AddGroupingAggregate<TEntity, TId>(Expression<Func<TEntity, object>> path, IEnumerable<AggregateFunction> functions, bool showInLastGroup)
        {
            string columnPath = PropertyPathInfo.New(path);
            var column = Columns.First(c => string.Equals(c.PropertyPath, columnPath, StringComparison.OrdinalIgnoreCase));
            foreach (var function in functions)
                column.Aggregates.Add(new EntityViewColumnAggregate { Owner = column, Aggregate = function, Type = ColumnAggregateType.Grouping,
                    Display = ColumnAggregateDisplay.GroupHeader, ShowInLastGroup = showInLastGroup });
        }

        /// <summary>The columns a calculated column is computed from, loaded for the calculation only.</summary>
        public static IEnumerable<ColumnParameter> GetColumnParameterInfoListForCalculation(PropertyPathInfo calculated) =>
            calculated.PropertiesForCalculation.Select(p => new ColumnParameter(p) { IsForCalculation = true });

        /// <summary>Adds the column (on the entity's id) that holds the multi-row columns of a row.</summary>
        public virtual EntityViewColumnParameter AddMultiRowColumn(Type entityType)
        {
            var column = AddColumn(new PropertyPathInfo(entityType));
            column.IsMultiRowColumn = true;
            return column;
        }

        /// <summary>The rows asked of the server per page.</summary>
        public virtual int GetRealPageSize() => PageSize;

        /// <summary>The rows shown per page (with virtual scrolling, the rows loaded at a time).</summary>
        public virtual int GetVisualPageSize() => PageSize;
    }
}
