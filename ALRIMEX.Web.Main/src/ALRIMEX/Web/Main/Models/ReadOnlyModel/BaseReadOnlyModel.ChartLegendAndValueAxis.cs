/*
 * Sets up the legend and value axes of the grid model's chart through the Kendo MVC chart
 * builders. The legend sits at the bottom with a shared label template. Legend and axis labels are
 * hidden when the grid is shown as a chart widget. Each configured chart gets one value axis: a
 * date axis for Max or Min over a date property, otherwise a numeric axis. With server binding,
 * the numeric axis bounds come from the loaded rows, which are read by reflection on the
 * aggregated field name.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Mvc;
using Kendo.Mvc;
using Kendo.Mvc.UI;
using Kendo.Mvc.UI.Fluent;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using IEntity = MiroLin.BL.IEntity;

namespace ALRIMEX.Web.Main.Models.ReadOnlyModel
{
    public partial class BaseReadOnlyModel<TEntity, TId> : BaseGridModel, IPredefinedSettings, IGridInitializer, IColumnsConfig
        where TEntity : IEntity<TId>
        where TId : IEquatable<TId>
    {
        public override void ConfigureLegend(ChartLegendBuilder configurator)
        {
            if (configurator == null) throw new ArgumentNullException("configurator");

            configurator
                .Labels(l => l.Template(GetUniversalFormat("text")))
                .Visible(IsLabelVisible())
                .Position(ChartLegendPosition.Bottom);
        }

        private bool IsLabelVisible()
        {
            // Labels show in every show mode except the chart widget.
            return ShowMode != GridShowMode.ChartWidget;
        }

        public override void ConfigureChartValueDynamic(ChartValueAxisFactory<object> value)
        {
            // No axes are added when there is no plot, when any chart's series type is in
            // _xyCharts, or when pivot grid data feeds the chart.
            if (TaskConfigurationView.Plot == null || TaskConfigurationView.Plot.Charts.Any(x => _xyCharts.Contains(x.SeriaType)) || UsePivotGridDataForChart()) return;
            if (value == null) throw new ArgumentNullException("value");

            for (int i = 0; i < TaskConfigurationView.Plot.Charts.Count; i++)
            {
                var c = TaskConfigurationView.Plot.Charts.ElementAt(i);
                var valuePropPathInfo = c.ValueAxis_Info;
                string valueCaption = GetChartAxisCaption(valuePropPathInfo);

                // Only Max and Min keep a date result, so only they get a date axis; other
                // aggregates over dates fall through to a numeric axis.
                if (valuePropPathInfo.PropertyType == typeof(DateTime) || valuePropPathInfo.PropertyType == typeof(DateTime?))
                {
                    if (c.Aggregate == AggregateFunction.Max || c.Aggregate == AggregateFunction.Min)
                    {
                        // The format is wrapped in single quotes because it is spliced into the
                        // client template as a JavaScript string literal.
                        var dateFormatStr = "'" + Helper.Value.ShortDateFormat() + "'";
                        if (MappingConventionChecks.IsDateWithTime(valuePropPathInfo.PropertyEntityType, valuePropPathInfo.PropertyName))
                            dateFormatStr = "'" + Helper.Value.ShortDateFormat() + " " + Helper.Value.ShortTimeFormat() + "'";

                        // A null value renders as a blank label, and any other value is parsed as
                        // a date and formatted on the client.
                        var templateStr = "#= (value == null) ? ' ' :  kendo.toString(kendo.parseDate(new Date(value)), " + dateFormatStr + ") #";
                        value.Date()
                            .Name(GetValuePathName(valuePropPathInfo, c.Aggregate))
                            .Labels(l => l.Template(templateStr).Visible(IsLabelVisible()))
                            .Title(valueCaption);
                        // Skipping the numeric branch keeps each chart to exactly one value axis.
                        continue;
                    }
                }

                var ca = value.Numeric()
                    .Name(GetValuePathName(valuePropPathInfo, c.Aggregate))
                    .Labels(l => l.Template(GetValueClientTemplateStr("value", valuePropPathInfo)).Visible(IsLabelVisible()))
                    .Title(valueCaption);
                // Explicit bounds are set only for server binding, where the rows are already in
                // memory.
                if (IsChartServerBind())
                    ca.Min(GetMinValue(valuePropPathInfo, c.Aggregate)).Max(GetMaxValue(valuePropPathInfo, c.Aggregate));
            }
        }

        private double GetMinValue(PropertyPathInfo ppi, AggregateFunction aggregate)
        {
            double result = 1;
            string fieldName = GetValuePathName(ppi, aggregate);
            // With no rows the result is 1 - 0.1 = 0.9.
            if (!ChartData.Any()) return result - Math.Abs(result * 0.1);
            // The field type is read from the first row only, so every row is treated as having
            // that type.
            Type fieldType = ChartData.FirstOrDefault()?.GetType().GetFieldOrRaise(fieldName).FieldType;

            // Called from the server-bind branch above, this takes the ChartData path.
            if (!IsChartServerBind())
                if (fieldType == typeof(string))
                    result = (double)GridData.Min(x => Double.Parse((string)x.GetType().GetFieldOrRaise(fieldName).GetValue(x)));
                else
                    result = GridData.Min(x => (double)(dynamic)x.GetType().GetFieldOrRaise(fieldName).GetValue(x));
            else
                if (fieldType == typeof(string))
                    result = (double)ChartData.Min(x => Double.Parse((string)x.GetType().GetFieldOrRaise(fieldName).GetValue(x)));
                else
                    result = ChartData.Min(x => (double)(dynamic)x.GetType().GetFieldOrRaise(fieldName).GetValue(x));

            // Lowers the minimum by 10% of its magnitude so the lowest point clears the axis edge:
            // 50 gives 45, and -50 gives -55.
            return result - Math.Abs(result * 0.1);
        }
    }
}
