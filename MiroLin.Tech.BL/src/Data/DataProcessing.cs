/*
 * Loads one page of list rows for any entity type from view, filter and calculated-column
 * settings. It builds the column set and passes it to the HQL filter loader, with the filters and
 * sortings, then runs the page query under an entity-type security scope. A second query counts
 * all matches. Calculated columns are computed afterwards from the loaded values. Each row is
 * copied into a runtime-emitted type with one public object field per column, and that type is
 * cached per field list.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using MiroLin.BL;
using MiroLin.BL.Security;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using NHibernate.Transform;

namespace MiroLin.Tech.BL.Data
{
    /// <summary>
    /// Ties the untyped processing contract to an entity and id type, with no members of its own.
    /// </summary>
    public interface IDataProcessing<TEntity, TId> : IDataProcessing { }

    /// <summary>
    /// Default list data of TEntity: one page (pageNum from 1) of the view's page size of the rows the filter and the additional
    /// filters select, in the view's sortings. Each row is a projection with one public field per view column, named by the
    /// column's name (its aggregate and aggregate filter applied by the loader, a calculated column computed from its
    /// sub-properties and the data its configuration prepares for the page), with the id as Id and
    /// "&lt;entity type&gt;_Id" (and the version as "_Ver").
    /// </summary>
    public class DataProcessing<TEntity, TId> : IDataProcessing<TEntity, TId> where TEntity : class, IEntity<TId> where TId : IEquatable<TId>
    {
        public virtual Type EntityType => typeof(TEntity);

        /// <summary>
        /// Only entityType's generic twin TEntity drives the query; the parameters groupingLevel,
        /// isForLookup and autocompletePath are passed along but not read in this method.
        /// </summary>
        public virtual (IReadOnlyList<object> DataObjects, int TotalItemsCount) GetEntitiesByParameters(Type entityType, EntityViewParameters viewParams, EntityFilterParameters filterParams, ICalcFieldsConfig calcFieldsConfig, int pageNum, IReadOnlyCollection<FilterParameter> additionalFilters = null, IReadOnlyCollection<AggregateFilterParameters> colsAggregateFilters = null, bool takeAll = false, short groupingLevel = 0, bool includeVerIfPossible = false, bool isForLookup = false, string autocompletePath = null)
        {
            // The saved filter's conditions and the additional ones are combined into one list,
            // which both the page query and the count use.
            var filters = (filterParams?.GetFilterParameters() ?? Enumerable.Empty<FilterParameter>()).Concat(additionalFilters ?? Enumerable.Empty<FilterParameter>()).ToList();
            var sortings = (viewParams?.GetSortingsInfo(typeof(TEntity)) ?? new List<SortParameterInfo>())
                .Select(s => new SortParameter(s.PropertyPathInfo) { Direction = s.Direction }).ToList();
            // Columns with the same name are reduced to the first, because each name becomes one
            // field of the row type and must be unique.
            var viewColumns = (viewParams?.Columns ?? Enumerable.Empty<EntityViewColumnParameter>()).GroupBy(c => c.GetColumnName()).Select(g => g.First()).ToList();
            // A calculated column is matched to its configuration by field name; one without a
            // configuration gets no computed values.
            var calcConfigs = viewColumns.Where(c => c.GetPropertyPathInfo().IsCalculated)
                .Select(c => (Column: c, Config: calcFieldsConfig?.AllConfigs.FirstOrDefault(k => k?.Column.GetPropertyPathInfo().PropertyPath_AsFieldName == c.GetPropertyPathInfo().PropertyPath_AsFieldName)))
                .Where(c => c.Config != null).ToList();
            // The version is selected only when asked for, when the entity implements
            // IEntityVersioned and when its NHibernate metadata is versioned.
            var versioned = includeVerIfPossible && typeof(IEntityVersioned).IsAssignableFrom(typeof(TEntity))
                && IocContainer.Get<ISessionHelper>().SessionFactory.GetClassMetadata(typeof(TEntity))?.IsVersioned == true;

            // the view's columns as the loader selects them (each under its alias), and the properties the calculated ones are computed from
            var columnsInfo = viewColumns.Where(c => !c.GetPropertyPathInfo().IsCalculated && c.GetPropertyPathInfo().IsPropertyMapped())
                .Select(c => new ColumnParameterInfo(c.GetPropertyPathInfo(), c.Aggregate, true, c.IsForCalculation, Alias(c.GetPropertyPathInfo(), c.Aggregate, c.ColumnExpression),
                    AggregateFilters(c, colsAggregateFilters), c.IsForFilter, c.ColumnExpression))
                .Concat(calcConfigs.SelectMany(c => c.Config.Column.GetPropertyPathInfo().PropertiesForCalculation)
                    .Select(p => new ColumnParameterInfo(p, AggregateFunction.None, true, true, Alias(p, AggregateFunction.None, null))))
                .Concat(versioned ? new[] { new ColumnParameterInfo(new PropertyPathInfo(typeof(TEntity), nameof(IEntityVersioned.Ver)), AggregateFunction.None, true, false, VerField) } : new ColumnParameterInfo[0])
                .ToList();
            var columns = new HashSet<ColumnParameter>();
            FilterParameters.InitColumnParametersSet(typeof(TEntity), columnsInfo, new ColumnParameterInfo[0], columns);

            // Without a view the page size is 0, and that turns paging off.
            var size = viewParams?.PageSize ?? 0;
            var loader = IocContainer.Get<MiroLin.BL.Filtering.IFilterHqlDataLoader>().WithMaster(typeof(TEntity)).Column(columns).FilterBy(filters).SortBy(sortings);
            // Paging applies only when not taking all, the size is positive and the view allows
            // paging; pageNum 0 or below is read as page 1.
            if (!(takeAll || size <= 0 || (viewParams?.PagingDisabled ?? false)))
                loader.Page(Math.Max(pageNum, 1)).PageSize(size);
            IList<IDictionary> values;
            // The page query runs inside the security scope returned for the entity type, and that
            // scope ends with the using block.
            using (IocContainer.Get<ISecurityManager>().ExecWithSByFilteredOnlyByType(typeof(TEntity)))
                values = loader.GetQuery().SetResultTransformer(Transformers.AliasToEntityMap).List<IDictionary>();
            // The total counts ids with the same filters but without paging or sorting, so it
            // covers every match, not just the page.
            var total = IocContainer.Get<MiroLin.BL.Filtering.IFilterHqlDataLoader>().WithMaster(typeof(TEntity))
                .Column(new ColumnParameter(PropertyPathInfo.New<TEntity, TId>(e => e.Id))).FilterBy(filters).Count();

            // the calculated columns: the data their configuration prepares from all the page's rows, then each row's value
            var calculated = new Dictionary<string, object[]>();
            if (calcConfigs.Count > 0)
            {
                // One data object is shared by all calculated columns of this call, so whatever a
                // pre-fill stores stays visible to the later columns.
                var data = calcFieldsConfig.GetDataInstance();
                var entityParams = viewParams.EntitySpecificParameters ?? new Dictionary<string, string>();
                foreach (var (column, config) in calcConfigs)
                {
                    var ppi = config.Column.GetPropertyPathInfo();
                    // For each loaded row, the values of the column's calculation properties are
                    // taken in the order the configuration lists them.
                    var subValues = values.Select(v => ppi.PropertiesForCalculation.Select(p => Value(v, p, AggregateFunction.None, null)).ToArray()).ToList();
                    // The pre-fill gets the sub-values of all rows of the page before any row is
                    // computed, so it can prepare data for the page at once.
                    config.PreFillAction?.Invoke(data, subValues, entityParams);
                    // The results are stored by row position, and the row builder below reads them
                    // back with the same index.
                    calculated[column.GetColumnName()] = subValues.Select(s => ppi.CalculationExpression(s, data)).ToArray();
                }
            }

            // For entity type A.B.Order the fixed fields are "Id", "A.B.Order_Id" and
            // "A_B_Order_Id", plus "A_B_Order_Ver" and "A.B.Order_Ver" when versioned. Distinct
            // drops a view column that repeats one of these names.
            var fields = new[] { nameof(IEntity.Id), IdField, IdField.Replace('.', '_') }.Concat(versioned ? new[] { VerField, typeof(TEntity).FullName + "_Ver" } : new string[0])
                .Concat(viewColumns.Select(c => c.GetColumnName())).Distinct().ToList();
            var rowType = RowType(fields);
            var rows = values.Select((v, i) =>
            {
                var row = Activator.CreateInstance(rowType);
                foreach (var field in fields)
                {
                    // A field that is not a view column is an id or a version field. A name ending
                    // in "_Ver" reads the selected version, and any other reads the row's Id.
                    var column = viewColumns.FirstOrDefault(c => c.GetColumnName() == field);
                    rowType.GetField(field).SetValue(row, column == null ? v[field.EndsWith("_Ver") ? VerField : nameof(IEntity.Id)]
                        : calculated.TryGetValue(field, out var calc) ? calc[i]
                        : Value(v, column.GetPropertyPathInfo(), column.Aggregate, column.ColumnExpression));
                }
                return row;
            }).ToList();
            // The total is cast to int, so a count above int.MaxValue would not fit.
            return (rows, (int)total);
        }

        /// <summary>
        /// This is the entity's full type name with "_Id"; it is used only as a row field name,
        /// never as a query alias.
        /// </summary>
        private static string IdField => typeof(TEntity).FullName + "_Id";
        /// <summary>
        /// The version is selected under this alias, with the dots replaced by underscores.
        /// </summary>
        private static string VerField => typeof(TEntity).FullName.Replace('.', '_') + "_Ver";

        /// <summary>The alias a column is selected under (its path as a field name, its aggregate).</summary>
        private static string Alias(PropertyPathInfo ppi, AggregateFunction aggregate, MiroLin.BL.DB.FieldExpression expression) =>
            EntityExtenderHelperEx.GenerateColumnAlias(ppi, aggregate, false, expression);

        /// <summary>A property's value in a loaded row: the entity's own id is the row's Id.</summary>
        private static object Value(IDictionary row, PropertyPathInfo ppi, AggregateFunction aggregate, MiroLin.BL.DB.FieldExpression expression) =>
            ppi == typeof(TEntity).GetFullPropertyPath(true) + "#Id" ? row[nameof(IEntity.Id)] : row[Alias(ppi, aggregate, expression)];

        /// <summary>The conditions of the column's aggregate filter, on the aggregated property's path.</summary>
        private static HashSet<FilterParameter> AggregateFilters(EntityViewColumnParameter column, IReadOnlyCollection<AggregateFilterParameters> colsAggregateFilters)
        {
            // The column's aggregate filter is matched by both the column id and the property
            // path; with no match, or no conditions, the result is null.
            var aggregateFilter = colsAggregateFilters?.FirstOrDefault(f => f.Id == column.Id && f.EntityPath == column.PropertyPath);
            // Each stored condition is copied onto a new FilterParameter built from its property
            // path, with the same operator, negation, value and OR-group settings.
            return aggregateFilter?.Filters == null ? null : new HashSet<FilterParameter>(aggregateFilter.Filters.Select(f => new FilterParameter(new PropertyPathInfo(f.PropertyPath))
            {
                Operator = f.Operator, IsNot = f.IsNot, PropertyValue = f.PropertyValue, IsInOrGroup = f.IsInOrGroup, OrGroupNumber = f.OrGroupNumber, ColumnAliasForValue = f.ColumnAliasForValue
            }));
        }

        /// <summary>
        /// Row types are cached by their field names joined with newlines, so the same field list
        /// in the same order always reuses one type.
        /// </summary>
        private static readonly ConcurrentDictionary<string, Type> _rowTypes = new ConcurrentDictionary<string, Type>();
        /// <summary>
        /// A single run-only dynamic module, created on first use, holds all the emitted row types.
        /// </summary>
        private static readonly Lazy<ModuleBuilder> _rowsModule = new Lazy<ModuleBuilder>(() =>
            AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("GridRows"), AssemblyBuilderAccess.Run).DefineDynamicModule("GridRows"));

        /// <summary>The row type of these fields (each of any value).</summary>
        private static Type RowType(IReadOnlyCollection<string> fields) => _rowTypes.GetOrAdd(string.Join("\n", fields), _ =>
        {
            // GetOrAdd can run this factory more than once for one key under concurrency, and a
            // module rejects two types with the same name, so the Guid keeps every emitted name
            // distinct.
            var builder = _rowsModule.Value.DefineType("GridRow" + Guid.NewGuid().ToString("N"), TypeAttributes.Public);
            foreach (var field in fields)
                builder.DefineField(field, typeof(object), FieldAttributes.Public);
            // CreateType completes the type; after that no fields can be added to it.
            return builder.CreateType();
        });

        (IReadOnlyList<object> result, int totalCount) IDataProcessing.GetEntitiesByParameters(Type entityType, EntityViewParameters viewParams, EntityFilterParameters filterParams, ICalcFieldsConfig calcFieldsConfig, int pageNum, IReadOnlyCollection<FilterParameter> additionalFilters, IReadOnlyCollection<AggregateFilterParameters> colsAggregateFilters, bool takeAll, short groupingLevel, bool includeVerIfPossible, bool isForLookup, string autocompletePath) =>
            GetEntitiesByParameters(entityType, viewParams, filterParams, calcFieldsConfig, pageNum, additionalFilters, colsAggregateFilters, takeAll, groupingLevel, includeVerIfPossible, isForLookup, autocompletePath);
    }
}
