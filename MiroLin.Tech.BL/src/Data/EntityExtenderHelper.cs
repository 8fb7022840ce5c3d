using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace MiroLin.Tech.BL.Data
{
    public static class EntityExtenderHelper
    {
        /// <summary>
        /// The rows a data processing made itself (not read again from the database), each wrapped as an entity with
        /// extenders of entityType, as the grids take them; a row's user-defined fields load through the wrapper when read.
        /// The view, the filters and the grouping level are those the rows were made for.
        /// </summary>
        public static IReadOnlyList<object> GetWithExtendersUsingOwnData(Type entityType, EntityViewParameters viewParams, IEnumerable entities,
            IReadOnlyCollection<FilterParameter> additionalFilters, short groupingLevel = 0)
        {
            var idType = entityType.GetInterfaces().First(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEntity<>)).GetGenericArguments()[0];
            var wrapperType = typeof(EntityWithExtenders<,>).MakeGenericType(entityType, idType);
            return entities.Cast<IEntity>().Select(e =>
            {
                var wrapper = (IEntityWithExtenders)Activator.CreateInstance(wrapperType);
                wrapper.Entity = e;
                return (object)wrapper;
            }).ToList();
        }

        private static readonly ConcurrentDictionary<string, Type> _chartRowTypes = new ConcurrentDictionary<string, Type>();
        private static readonly Lazy<ModuleBuilder> _chartRowsModule = new Lazy<ModuleBuilder>(() =>
            AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("ChartRows"), AssemblyBuilderAccess.Run).DefineDynamicModule("ChartRows"));

        /// <summary>
        /// The rows of a server-bound chart: the rows the filter selects (all pages) grouped by the plot's category axis
        /// (and series axis when set), each chart's value aggregated per group. One row per group, ordered by the category,
        /// of a type built here whose public fields are named as the chart reads them: the axis columns' names and the
        /// values' aliases (path and aggregate).
        /// </summary>
        public static IReadOnlyList<object> GetWithExtendersForChart(Type entityType, EntityViewParameters viewParams, EntityFilterParameters filterParams,
            ICalcFieldsConfig calcFieldsConfig)
        {
            var category = viewParams.CategoryAxisColumn();
            var series = viewParams.SeriaAxisColumn();
            var charts = viewParams.Plot.Charts.Select(c => (Info: c.ValueAxis_Info, c.Aggregate, Name: EntityExtenderHelperEx.GenerateColumnAlias(c.ValueAxis_Info, c.Aggregate))).ToList();
            // the rows of the axes' and values' properties, each read from its column's field
            var chartView = new EntityViewParameters { EntitySpecificParameters = viewParams.EntitySpecificParameters };
            var chartColumns = new[] { category, series }.Where(a => a != null).Select(a => a.GetPropertyPathInfo()).Concat(charts.Select(c => c.Info))
                .GroupBy(p => p.PropertyPathWithRoot).ToDictionary(g => g.Key, g => chartView.AddColumn(g.First()).GetColumnName());
            object Value(object row, PropertyPathInfo ppi) => row.GetType().GetField(chartColumns[ppi.PropertyPathWithRoot]).GetValue(row);
            var processing = (IDataProcessing)IocContainer.Get(typeof(DataProcessing<,>).MakeGenericType(entityType, entityType.GetIdType()));
            var entities = processing.GetEntitiesByParameters(entityType, chartView, filterParams, calcFieldsConfig, 1, takeAll: true).result;
            var fields = new[] { category, series }.Where(a => a != null).Select(a => (Name: a.GetColumnName(), Type: a.GetColumnType()))
                .Concat(charts.Select(c => (c.Name, Type: EntityExtenderHelperEx.GetColumnType(c.Info, c.Aggregate, null))))
                .GroupBy(f => f.Name).Select(g => g.First()).ToList();
            var rowType = _chartRowTypes.GetOrAdd(string.Join(";", fields.Select(f => f.Name + ":" + f.Type.AssemblyQualifiedName)), _ =>
            {
                var builder = _chartRowsModule.Value.DefineType("ChartRow" + Guid.NewGuid().ToString("N"), TypeAttributes.Public);
                foreach (var field in fields)
                    builder.DefineField(field.Name, field.Type, FieldAttributes.Public);
                return builder.CreateType();
            });

            void Set(object row, string name, object value)
            {
                var field = rowType.GetField(name);
                var type = Nullable.GetUnderlyingType(field.FieldType) ?? field.FieldType;
                field.SetValue(row, value == null || type.IsInstanceOfType(value) ? value : type == typeof(string) ? value.ToString() : Convert.ChangeType(value, type));
            }

            return entities.GroupBy(e => (Category: Value(e, category.GetPropertyPathInfo()), Series: series == null ? null : Value(e, series.GetPropertyPathInfo())))
                .OrderBy(g => g.Key.Category).ThenBy(g => g.Key.Series)
                .Select(g =>
                {
                    var row = Activator.CreateInstance(rowType);
                    Set(row, category.GetColumnName(), g.Key.Category);
                    if (series != null)
                        Set(row, series.GetColumnName(), g.Key.Series);
                    foreach (var chart in charts)
                    {
                        var values = g.Select(e => Value(e, chart.Info)).Where(v => v != null).ToList();
                        Set(row, chart.Name, chart.Aggregate switch
                        {
                            AggregateFunction.Count => values.Count,
                            AggregateFunction.CountDistinct => values.Distinct().Count(),
                            AggregateFunction.Sum => values.Sum(Convert.ToDecimal),
                            AggregateFunction.Average => values.Count == 0 ? null : values.Average(Convert.ToDecimal),
                            AggregateFunction.Max => values.Max(),
                            AggregateFunction.Min => values.Min(),
                            // The chart's other aggregates take the group's first value, as its client-side aggregate does.
                            _ => values.FirstOrDefault()
                        });
                    }
                    return row;
                }).ToList();
        }
    }
}
