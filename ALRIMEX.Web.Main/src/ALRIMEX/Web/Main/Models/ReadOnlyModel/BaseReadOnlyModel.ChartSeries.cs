/*
 * Turns the plot settings of the current task view into Kendo chart series and a category axis.
 * ConfigureChartSeriesDynamic walks every chart of the plot and builds one series per chart. For
 * each it works out the value and category fields, a display name and a client tooltip template,
 * then calls the Kendo builder method that matches the chart's series type.
 * ConfigureChartCategoryDynamic titles and formats the shared category axis. For default-type
 * plots it also sets where each value axis crosses it, based on how many data rows are bound.
 */
using AutoMapper;
using Kendo.Mvc.UI.Fluent;
using MiroLin;
using MiroLin.BL;
using MiroLin.BL.DB;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using NHibernate;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Text;
using System.Web.Mvc;

namespace ALRIMEX.Web.Main.Models.ReadOnlyModel
{
    /// <summary>
    /// Модель для грида и карточки
    /// </summary>
    /// <typeparam name="TEntity">Тип сущности</typeparam>
    /// <typeparam name="TId">Тип идентификатора сущности</typeparam>
    public partial class BaseReadOnlyModel<TEntity, TId> : BaseGridModel, IPredefinedSettings, IGridInitializer, IColumnsConfig
        where TEntity : IEntity<TId>
        where TId : IEquatable<TId>
    {
        #region Grid/Chart predefined

        /// <summary>
        /// Returns quietly when the view has no plot. The null check on series comes after that
        /// return, so a null factory only throws when a plot exists.
        /// </summary>
        public override void ConfigureChartSeriesDynamic(ChartSeriesFactory<object> series)
        {
            if (TaskConfigurationView.Plot == null)
                return;

            if (series == null)
                throw new ArgumentNullException(nameof(series));

            // Declared outside the loop but reassigned for each chart before use, so each series
            // reads only its own chart's aggregate.
            AggregateFunction? aggregateFunction = null;
            // Для всех серий в диаграмме
            foreach (EntityViewChartParameters chart in TaskConfigurationView.Plot.Charts)
            {
                bool shorten = chart.ShortenDecimal;
                // Only the value part of tooltips can be shortened; category values are always
                // formatted with no modifier.
                ViewColumnModifier valueModifier = shorten ? ViewColumnModifier.ShortenDecimal : ViewColumnModifier.None;

                PropertyPathInfo valuePathInfo = chart.ValueAxis_Info;
                PropertyPathInfo categoryPathInfo = TaskConfigurationView.Plot.CategoryAxis_Info;
                // The category column type, like the value type below, picks how the client
                // template formats the value.
                Type categoryPropertyType = TaskConfigurationView.CategoryAxisColumn().GetColumnType();

                // The type is taken from the value path together with the chart's aggregate, with
                // no field expression passed.
                Type valuePropertyType = EntityExtenderHelperEx.GetColumnType(valuePathInfo,
                    chart.Aggregate, (FieldExpression)null);
                
                string caption = GetChartAxisCaption(valuePathInfo);

                aggregateFunction = chart.Aggregate;
                // The series name is the axis caption followed by the localized caption of the
                // aggregate in brackets, for example "Amount (<caption of Sum>)".
                string name = caption + " (" + LocalizationHelper.GetEnumElementCaption(aggregateFunction) + ")";

                string tooltipTemplate;
                // Для графиков из сводных таблиц
                string value;
                string categoryField;
                // Pivot data items expose fixed fields, so the series binds to "value" and "name"
                // and the tooltip prints the pivot group value instead of a formatted template.
                if (UsePivotGridDataForChart())
                {
                    tooltipTemplate = "#= group.value #";
                    value = "value";
                    categoryField = "name";
                }
                else
                {
                    // The value field name comes from both the path and the aggregate; the same
                    // name is used below as the value axis name for every series that calls Axis.
                    value = GetValuePathName(valuePathInfo, chart.Aggregate);
                    categoryField = TaskConfigurationView.CategoryAxisColumn().GetColumnName();
                    // Pooled builder, created lazily, handed back in the finally block even if
                    // building a template throws.
                    Lazy<StringBuilder> sb = PooledStringBuilder.GetLazy(512);
                    try
                    {
                        // When the plot splits data by a series axis, the tooltip starts with the
                        // series name on its own line.
                        if (TaskConfigurationView.Plot?.SeriesAxis_Info is not null)
                        {
                            sb.Value.AppendLine(GetUniversalFormat("series.name"));
                        }

                        switch (chart.SeriaType)
                        {
                            // Scatter and polar points carry an x/y pair, so the tooltip reads
                            // value.x, formatted as the category, then " = ", then value.y,
                            // formatted as the value.
                            case SeriaType.Scatter:
                            case SeriaType.PolarLine:
                            case SeriaType.PolarArea:
                            case SeriaType.PolarScatter:
                            case SeriaType.ScatterLine:

                                sb.Value.AppendLine(
                                    GetValueClientTemplateStr(
                                        "value.x",
                                        categoryPathInfo,
                                        ViewColumnModifier.None,
                                        categoryPropertyType));
                                sb.Value.AppendLine(" = ");
                                sb.Value.AppendLine(
                                    GetValueClientTemplateStr(
                                        "value.y",
                                        valuePathInfo,
                                        valueModifier,
                                        valuePropertyType));
                                tooltipTemplate = sb.Value.ToString();
                                break;
                            // Pie, donut and funnel tooltips use a separate pooled builder,
                            // released by GetStringAndRelease. They list category and value with
                            // no " = " separator and then add the slice share.
                            case SeriaType.Pie:
                            case SeriaType.Donut:
                            case SeriaType.Funnel:

                                var tooltipSb = PooledStringBuilder.Get(512);
                                tooltipSb.AppendLine(
                                    GetValueClientTemplateStr(
                                        "category",
                                        categoryPathInfo,
                                        ViewColumnModifier.None,
                                        categoryPropertyType));
                                tooltipSb.AppendLine(
                                    GetValueClientTemplateStr(
                                        "value",
                                        valuePathInfo,
                                        valueModifier,
                                        valuePropertyType));
                                // Kendo template expression that prints the point's percentage
                                // field with the P (percent) format, for example 0.25 shown as 25
                                // %.
                                tooltipSb.AppendLine(" (#= kendo.format('{0:P}', percentage) #)");
                                tooltipTemplate = PooledStringBuilder.GetStringAndRelease(tooltipSb);
                                break;
                            // All other series types get a "category = value" tooltip with the
                            // same formatting rules as above.
                            default:
                                sb.Value.AppendLine(
                                    GetValueClientTemplateStr(
                                        "category",
                                        categoryPathInfo,
                                        ViewColumnModifier.None,
                                        categoryPropertyType));
                                sb.Value.AppendLine(" = ");
                                sb.Value.AppendLine(
                                    GetValueClientTemplateStr(
                                        "value",
                                        valuePathInfo,
                                        valueModifier,
                                        valuePropertyType));
                                tooltipTemplate = sb.Value.ToString();
                                break;
                        }
                    }
                    finally
                    {
                        PooledStringBuilder.Free(sb);
                    }
                }

                // Chooses the Kendo series builder from the chart's series type; a type with no
                // case here adds no series for that chart.
                switch (chart.SeriaType)
                {
                    case SeriaType.Line:

                        // Axis(value) binds the series to the value axis whose name equals the
                        // value field, so charts with different value fields can sit on separate
                        // axes.
                        var line = series.Line(value, categoryField)
                            .Axis(value)
                            .Tooltip(x => x.Template(tooltipTemplate).Visible(true))
                            .Style(chart.ChartLineType)
                            .Color(chart.Color)
                            .Name(name);
                        break;
                    case SeriaType.Bar:
                        var column = series.Column(value, null, categoryField)
                            .Axis(value)
                            .Tooltip(x => x.Template(tooltipTemplate).Visible(true))
                            .Color(chart.Color)
                            .Name(name);
                        break;
                    case SeriaType.Column:
                        var bar = series.Bar(value, null, categoryField)
                            .Axis(value)
                            .Tooltip(x => x.Template(tooltipTemplate).Visible(true))
                            .Color(chart.Color)
                            .Name(name);
                        break;
                    case SeriaType.Area:
                        // For area series the line style is applied to the area's outline through
                        // the Line sub-builder.
                        var area = series.Area(value, categoryField)
                            .Axis(value)
                            .Tooltip(x => x.Template(tooltipTemplate).Visible(true))
                            .Color(chart.Color)
                            .Line(l => l.Style(chart.ChartLineType))
                            .Name(name);
                        break;
                    case SeriaType.Scatter:
                        // XY series take the x field first, so the category field becomes x and
                        // the value field becomes y, matching the value.x / value.y tooltip.
                        var scatter = series.Scatter(categoryField, value)
                            .Axis(value)
                            .Tooltip(x => x.Template(tooltipTemplate).Visible(true))
                            .Color(chart.Color)
                            .Name(name);
                        break;
                    #region Additional
                    case SeriaType.ScatterLine:
                        var scatterLine = series.ScatterLine(categoryField, value)
                            .Axis(value)
                            .Tooltip(x => x.Template(tooltipTemplate).Visible(true))
                            .Color(chart.Color)
                            .Name(name);
                        break;
                    case SeriaType.PolarLine:
                        // Polar line series also take the chart's line style, as the plain line
                        // series do.
                        var polarLine = series.PolarLine(categoryField, value)
                            .Axis(value)
                            .Tooltip(x => x.Template(tooltipTemplate).Visible(true))
                            .Style(chart.ChartLineType)
                            .Color(chart.Color)
                            .Name(name);
                        break;
                    case SeriaType.PolarArea:
                        var polarArea = series.PolarArea(categoryField, value)
                            .Axis(value)
                            .Tooltip(x => x.Template(tooltipTemplate).Visible(true))
                            .Color(chart.Color)
                            .Line(l => l.Style(chart.ChartLineType))
                            .Name(name);
                        break;
                    case SeriaType.PolarScatter:
                        var polarScatter = series.PolarScatter(categoryField, value)
                            .Axis(value)
                            .Tooltip(x => x.Template(tooltipTemplate).Visible(true))
                            .Color(chart.Color)
                            .Name(name);
                        break;
                    case SeriaType.RadarLine:
                        // Radar series take a value field only and no Axis call; their category
                        // comes from the category axis.
                        var radarLine = series.RadarLine(value)
                            .Tooltip(x => x.Template(tooltipTemplate).Visible(true))
                            .Style(chart.ChartLineType)
                            .Name(name);
                        // Client-side aggregation is added only when an aggregate is set and the
                        // view does not group on the server.
                        if (aggregateFunction.HasValue && (TaskConfigurationView.ServerGrouping == false))
                            radarLine.Aggregate(ConvertToChartAggregate((AggregateFunction)aggregateFunction));
                        break;
                    case SeriaType.RadarArea:
                        var radarArea = series.RadarArea(value)
                            .Tooltip(x => x.Template(tooltipTemplate).Visible(true))
                            .Name(name)
                            .Line(l => l.Style(chart.ChartLineType));
                        if (aggregateFunction.HasValue && (TaskConfigurationView.ServerGrouping == false))
                            radarArea.Aggregate(ConvertToChartAggregate((AggregateFunction)aggregateFunction));
                        break;
                    case SeriaType.RadarColumn:
                        var radarColumn = series.RadarColumn(value)
                            .Name(name)
                            .Tooltip(x => x.Template(tooltipTemplate).Visible(true));
                        if (aggregateFunction.HasValue && (TaskConfigurationView.ServerGrouping == false))
                            radarColumn.Aggregate(ConvertToChartAggregate((AggregateFunction)aggregateFunction));
                        break;
                    case SeriaType.Waterfall:
                        // Waterfall series get only a name and, under the same rule as the radar
                        // series, an aggregate; no axis or tooltip template is attached.
                        var waterfall = series.Waterfall(value).Name(name);
                        if (aggregateFunction.HasValue && (TaskConfigurationView.ServerGrouping == false))
                            waterfall.Aggregate(ConvertToChartAggregate((AggregateFunction)aggregateFunction));
                        break;
                    case SeriaType.WaterfallHorizontal:
                        var horizontalWaterfall = series.HorizontalWaterfall(value).Name(name);
                        if (aggregateFunction.HasValue && (TaskConfigurationView.ServerGrouping == false))
                            horizontalWaterfall.Aggregate(ConvertToChartAggregate((AggregateFunction)aggregateFunction));
                        break;
                    #endregion
                    case SeriaType.Donut:
                        
                        // Donut and pie series are bound to the value field and to the category
                        // field, which names the slices.
                        var donut = series.Donut(value, categoryField);
                        donut.Field(value)
                            .Tooltip(x => x.Template(tooltipTemplate).Visible(true))
                            .Name(name);
                        
                        break;
                    case SeriaType.Pie:
                        
                        var pie = series.Pie(value, categoryField);
                        pie.Field(value)
                            .Tooltip(x => x.Template(tooltipTemplate).Visible(true))
                            .Name(name);
                        
                        break;
                    case SeriaType.Funnel:
                        
                        var funnel = series.Funnel(value);
                        // Funnel series bind only the value field and use a neck ratio of 10.
                        funnel.Name(name).NeckRatio(10).Tooltip(x => x.Template(tooltipTemplate).Visible(true));
                        break;
                }


            }
        }

        /// <summary>
        /// Sets up the shared category axis. It skips the axis when there is no plot or no category
        /// axis, when any chart's series type is in _xyCharts, or when loading is deferred and the
        /// chart is not bound on the server.
        /// </summary>
        public override void ConfigureChartCategoryDynamic(ChartCategoryAxisBuilder<object> category)
        {
            EntityViewPlot plot = TaskConfigurationView.Plot;
            if (plot == null || plot.Charts.Any(x => _xyCharts.Contains(x.SeriaType))
                || TaskConfigurationView.Plot.CategoryAxis == null
                || (DeferredLoad && !IsChartServerBind()))
                return;

            // Checked only after the early exits, so a null builder is tolerated whenever the axis
            // is skipped.
            if (category == null)
                throw new ArgumentNullException(nameof(category));

            Type propertyType = TaskConfigurationView.CategoryAxisColumn().GetColumnType();

            PropertyPathInfo categoryPropPathInfo = TaskConfigurationView.Plot.CategoryAxis_Info;
            string caption = GetChartAxisCaption(categoryPropPathInfo);

            // The axis name is the localized caption of the entity type and its title is the
            // caption of the category path; labels rotate automatically.
            category
                .Name(LocalizationHelper.GetEntityCaption(EntityType))
                .Title(caption)
                .Labels(l => l.Visible(IsLabelVisible()).Rotation("auto"));

            // Guid category values get no labels at all.
            if (propertyType == typeof(Guid))
            {
                category.Labels(l => l.Visible(false));
            }
            else if (propertyType == typeof(DateTime) || propertyType == typeof(DateTime?))
            {
                // Date categories use a date axis with one base unit per step and at most PageSize
                // date groups, and their labels are formatted from the category property type.
                category
                    .Date()
                    .MaxDateGroups(TaskConfigurationView.PageSize)
                    .BaseUnitStep(1)
                    .Labels(
                        l => l.Template(GetValueClientTemplateStr(
                                "value",
                                categoryPropPathInfo,
                                ViewColumnModifier.None,
                                propertyType))
                            .Visible(IsLabelVisible())
                            .Rotation("auto"));
            }

            // Axis crossing values are set only for plots of the default chart type.
            if (TaskConfigurationView.Plot.ChartType != ChartType.Default)
                return;

            int seriaCount = TaskConfigurationView.Plot.Charts.Count;

            // The row count comes from chart data when the chart is bound on the server, otherwise
            // from the grid data.
            int count = IsChartServerBind() ? ChartData.Count() : GridData.Count();

            double[] values = new double[seriaCount];
            for (int i = 0; i < seriaCount; i++)
            {
                // Even-numbered value axes cross the category axis at 0 and odd-numbered ones at
                // the row count. For 3 charts and 20 rows this gives [0, 20, 0], putting alternate
                // value axes on opposite sides.
                values[i] = i % 2 == 0 ? 0 : count;
            }

            // Kendo applies the i-th crossing value to the i-th value axis.
            category.AxisCrossingValue(values);
        }

        #endregion
    }
}
