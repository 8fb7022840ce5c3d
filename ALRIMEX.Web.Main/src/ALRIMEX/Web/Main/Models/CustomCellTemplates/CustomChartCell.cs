/*
 * Adds one chart series per data cell to a Kendo chart, drawn as a line or a column depending on
 * ChartType. BindColumn reads the value field and the category field from the cell's series data.
 * It builds a client-side template, fills it with Format and optionally swaps the number
 * formatter, then uses that template for both tooltips and labels.
 */
using Kendo.Mvc.UI;
using Kendo.Mvc.UI.Fluent;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using ALRIMEX.Web.Main.Models.CustomCellTemplates.CellTypes;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;

namespace ALRIMEX.Web.Main.Models.CustomCellTemplates
{
    public class CustomChartCell<TModel, TDto> : CustomCell<TModel, TDto>
        where TModel : class
    {
        public CashBalanceChartType ChartType { get; set; }

        public string Format { get; set; }

        public bool ShortenDecimal { get; set; }

		public override void BindColumn(object factory, CustomCell cell, bool percentageDisplaying = false)
		{
			if (cell == null)
			{
				throw new ArgumentNullException(nameof(cell));
			}

			// The cast runs before the factory check, so cell data of another type throws
			// InvalidCastException. A factory that is not a chart series factory only returns,
			// with nothing added.
			var dataCell = (SerieCellData<TModel>)cell.DataUntyped;
			var serie = StaticReflection.GetMemberName(dataCell.Field);
			var category = StaticReflection.GetMemberName(dataCell.Category);
			var chartFactory = factory as ChartSeriesFactory<object>;

			if (chartFactory == null)
			{
				return;
			}

            var template = cell.Builder.GetClientSideTemplate(cell.DataUntyped);

            if (string.IsNullOrEmpty(Format))
            {
                throw new ArgumentNullException(nameof(Format));
            }

            // The template acts as a composite format string whose placeholders receive Format, so
            // Format must be set before binding; null or empty throws.
            template = string.Format(Cult.Inv(), template, Format);

            if (ShortenDecimal)
            {
                // This is plain text replacement: every kendo.toString call becomes a
                // utils.shortenDecimal call with the same arguments.
                template = template.Replace("kendo.toString", "utils.shortenDecimal");
            }

            switch (ChartType)
            {
                // The series name is a Kendo template evaluated per group, so group EUR and a cell
                // named Balance show as EUR (Balance). Only Line sets a smooth line without
                // markers; the default case draws a line in the chart's own style.
                case CashBalanceChartType.Line:
                    chartFactory.Line(serie, category)
                        .Tooltip(x =>
                        {
                            x.Template(template).Visible(true);
                        })
                        .Labels(x =>
                        {
                            x.Template(template).Visible(true);
                        })
                        .Name("#= group.value # (" + cell.LocalizedName() + ")")
                        .Style(ChartLineStyle.Smooth).Markers(false);
                    break;
                case CashBalanceChartType.Column:
                    chartFactory
                        .Column(serie, category: category)
                        .VisibleInLegend(true)
                        .Tooltip(x =>
                        {
                            x.Template(template).Visible(true);
                        })
                        .Labels(x =>
                        {
                            x.Template(template).Visible(true);
                        })
                        .Name("#= group.value # (" + cell.LocalizedName() + ")");
                    break;
                default:
                    chartFactory.Line(serie, category)
                        .Tooltip(x =>
                        {
                            x.Template(template).Visible(true);
                        })
                        .Labels(x =>
                        {
                            x.Template(template).Visible(true);
                        })
                        .Name("#= group.value # (" + cell.LocalizedName() + ")");
                    break;
            }
        }
	}
}
