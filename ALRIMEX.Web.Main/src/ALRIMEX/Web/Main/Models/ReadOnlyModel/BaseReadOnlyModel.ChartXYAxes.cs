/*
 * Builds the chart axes and pivot cube dimensions for a read-only grid from the settings in
 * TaskConfigurationView. ConfigureChartXAxisDynamic sets the category axis.
 * ConfigureChartYAxisDynamic adds one value axis for each chart indicator. When IsChartServerBind
 * is true, each numeric value axis gets a fixed range: GetMinValue and GetMaxValue work it out
 * from the loaded rows, which they read by reflection. BindPivotCubeDimensionsDynamic registers
 * the columns that have no aggregates as pivot dimensions.
 */
using System;
using System.Linq;
using Kendo.Mvc.UI;
using Kendo.Mvc.UI.Fluent;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using ALRIMEX.Web.Main.Models.FilterGridModel;

namespace ALRIMEX.Web.Main.Models.ReadOnlyModel
{
    public partial class BaseReadOnlyModel<TEntity, TId> : BaseGridModel, IPredefinedSettings, IGridInitializer, IColumnsConfig
        where TEntity : IEntity<TId>
        where TId : IEquatable<TId>
    {
        /// <summary>
        /// Gets the upper bound of a value axis. It reads the field named by GetValuePathName from
        /// every row by reflection, takes the largest value and adds 10% of its magnitude as
        /// headroom. Rows come from GridData when the chart is not server-bound and from ChartData
        /// otherwise. String fields are parsed with double.Parse in the current culture. Any other
        /// field must hold a boxed double, or the unboxing cast throws.
        /// </summary>
        private double GetMaxValue(PropertyPathInfo ppi, AggregateFunction aggregate)
        {
            double result = 1;
            string fieldName = GetValuePathName(ppi, aggregate);
            if (!ChartData.Any())
            {
                // With no chart rows, the default of 1 gives 1 + 0.1 = 1.1.
                return result + Math.Abs(result * 0.1);
            }
            // The field type comes from the first chart row only, and GetFieldOrRaise is expected
            // to throw if the field is missing.
            var type = ChartData.FirstOrDefault()?.GetType().GetFieldOrRaise(fieldName).FieldType;
            if (!IsChartServerBind())
            {
                if (type == typeof(string))
                {
                    result = (double)GridData.Max(x => double.Parse((string)x.GetType().GetFieldOrRaise(fieldName).GetValue(x)));
                }
                else
                {
                    result = GridData.Max(x =>
                                              (double)x.GetType().GetFieldOrRaise(fieldName).GetValue(x));
                }
            }
            else
            {
                if (type == typeof(string))
                {
                    result = (double)ChartData.Max(x => double.Parse(x.GetType().GetFieldOrRaise(fieldName).GetValue(x)));
                }
                else
                {
                    result = ChartData.Max(x => (double)x.GetType().GetFieldOrRaise(fieldName).GetValue(x));
                }
            }
            // Math.Abs keeps the headroom upward for negative maxima. For example, 50 becomes 55,
            // and -20 becomes -20 + 2 = -18.
            return result + Math.Abs(result * 0.1);
        }

        #region BaseGridModel_Implementation
        public override void ConfigureChartXAxisDynamic(ChartValueAxisFactory<dynamic> value)
        {
            EntityViewPlot plot = TaskConfigurationView.Plot;
            // This returns before the null check, so a null factory is ignored when there is no
            // plot or no XY-type chart.
            if (plot == null || !plot.Charts.Any(x => _xyCharts.Contains(x.SeriaType))) return;
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            var categoryPropPathInfo = TaskConfigurationView.Plot.CategoryAxis_Info;
            var categoryType = TaskConfigurationView.CategoryAxisColumn().GetColumnType();

            var chartCaptions = GetChartAxisCaption(categoryPropPathInfo);

            // DateTime and DateTime? categories get a date axis, and every other type gets a
            // numeric axis. Both use the same label template and caption.
            if (categoryType == typeof(DateTime) || categoryType == typeof(DateTime?))
            {
                value.Date().Labels(l =>
                                    {
                                        l.Template(GetValueClientTemplateStr("value", categoryPropPathInfo,
                                                                             ViewColumnModifier.None, categoryType)).Visible(IsLabelVisible());
                                    }).Title(chartCaptions);
            }
            else
            {
                value.Numeric().Labels(l =>
                                       {
                                           l.Template(GetValueClientTemplateStr("value", categoryPropPathInfo,
                                                                                ViewColumnModifier.None, categoryType)).Visible(IsLabelVisible());
                                       }).Title(chartCaptions);
            }
        }

        public override void ConfigureChartYAxisDynamic(ChartValueAxisFactory<dynamic> value)
        {
            EntityViewPlot plot = TaskConfigurationView.Plot;
            // Unlike the X axis, this also skips configuration when the chart is fed from pivot
            // grid data.
            if (plot == null || !plot.Charts.Any(x => _xyCharts.Contains(x.SeriaType)) || UsePivotGridDataForChart()) return;
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            // Each indicator adds its own axis, named by its value path and aggregate. Two
            // indicators with the same property and aggregate therefore produce axes with the same
            // name.
            for (int i = 0; i < TaskConfigurationView.Plot.Charts.Count; i++)
            {
                var indicator = TaskConfigurationView.Plot.Charts.ElementAt(i);
                PropertyPathInfo valuePropPathInfo = indicator.ValueAxis_Info;
                var chartCaptions = GetChartAxisCaption(valuePropPathInfo);
                if (valuePropPathInfo.PropertyType == typeof(DateTime) || valuePropPathInfo.PropertyType == typeof(DateTime?))
                {
                    // A date property gets a date axis only for Max or Min, because only those
                    // aggregates still yield a date. Any other aggregate on a date, such as Count,
                    // falls through to the numeric axis below.
                    if (indicator.Aggregate == AggregateFunction.Max || indicator.Aggregate == AggregateFunction.Min)
                    {
                        value.Date().Name(GetValuePathName(valuePropPathInfo, indicator.Aggregate))
                             .Labels(l =>
                                     {
                                         l.Template(
                                                    GetValueClientTemplateStr("value", valuePropPathInfo,
                                                                              ViewColumnModifier.None)).Visible(IsLabelVisible());
                                     }).Title(chartCaptions);
                        continue;
                    }
                }

                var numeric = value.Numeric()
                                   .Name(GetValuePathName(valuePropPathInfo, indicator.Aggregate))
                                   .Labels(l =>
                                           {
                                               l.Template(GetValueClientTemplateStr("value", valuePropPathInfo,
                                                                                    ViewColumnModifier.None)).Visible(IsLabelVisible());
                                           }).Title(chartCaptions);
                // A fixed Min and Max is set only for server-bound charts (ChartDisplayType.Show).
                // Otherwise the chart chooses its own range.
                if (IsChartServerBind())
                {
                    numeric.Min(GetMinValue(valuePropPathInfo, indicator.Aggregate))
                           .Max(GetMaxValue(valuePropPathInfo, indicator.Aggregate));
                }
            }
        }

        /// <summary>
        /// Average, Count, Max, Min and Sum map to the chart's own aggregate; any other value maps
        /// to First.
        /// </summary>
        static ChartSeriesAggregate ConvertToChartAggregate(AggregateFunction aggrFunction)
        {
            switch (aggrFunction)
            {
                case AggregateFunction.Average:
                    return ChartSeriesAggregate.Avg;
                case AggregateFunction.Count:
                    return ChartSeriesAggregate.Count;
                case AggregateFunction.Max:
                    return ChartSeriesAggregate.Max;
                case AggregateFunction.Min:
                    return ChartSeriesAggregate.Min;
                case AggregateFunction.Sum:
                    return ChartSeriesAggregate.Sum;
                default:
                    return ChartSeriesAggregate.First;
            }
        }


        /// <summary>
        /// The chart shows only when no grouping is applied, a plot exists and is not hidden, and
        /// the control is a plain Grid.
        /// </summary>
        public override bool IsChartVisible()
        {
            return _groupingLevel == 0 &&
                   TaskConfigurationView.Plot != null && TaskConfigurationView.Plot.ChartDisplayType != ChartDisplayType.Hide &&
                   TaskConfigurationView.GridType == GridControlType.Grid;
        }

        public override bool IsChartServerBind()
        {
            // A null Plot gives null, which does not equal Show, so the result is false.
            return TaskConfigurationView.Plot?.ChartDisplayType == ChartDisplayType.Show;
        }

        public override void BindPivotCubeDimensionsDynamic(
            PivotAjaxDataSourceSchemaCubeDimensionFactory<dynamic> dimensions)
        {
            if (dimensions == null)
            {
                throw new ArgumentNullException(nameof(dimensions));
            }

            // Columns with no aggregate functions become pivot dimensions, added in ascending
            // Order. Aggregated columns are left out of the dimensions.
            var visibleFields =
                TaskConfigurationView.Columns.Where(x => x.GetColumnAggregatesList().Count == 0)
                                     .OrderBy(x => x.Order);
            foreach (EntityViewColumnParameter column in visibleFields)
            {
                string tempCaption;
                // The caption is localized from the entity type and property path, taking the
                // column's aggregate and its own caption into account.
                LocalizationHelper.GetColumnCaption(EntityType, column.GetPropertyPathInfo(), out tempCaption,
                                                    column.Aggregate, column.Caption);
                string columnName = column.GetColumnName();
                // The dimension key is the column name, so it must match the field name in the
                // pivot data source.
                dimensions.Add(columnName).Caption(tempCaption);
            }
        }
        #endregion BaseGridModel_Implementation
    }
}
