/*
 * Binds stacked-chart cells in one of two ways. Series data becomes a chart column series. Any
 * other cell data becomes a grid info column. Both paths format values with the client-side
 * chartCellTemplate function and pass DecimalsCount to it, so the chart and the table show the
 * same precision.
 */
using Kendo.Mvc.UI.Fluent;
using MiroLin.BL;
using MiroLin.Tools;
using ALRIMEX.Web.Main.Models.CustomCellTemplates.CellTypes;
using System;

namespace ALRIMEX.Web.Main.Models.CustomCellTemplates
{
	public class StackedCustomChartCell<TModel, TDto> : CustomCell<TModel, TDto>
		where TModel : class
	{
		public int DecimalsCount { get; set; }

		public override void BindColumn(object factory, CustomCell cell, bool percentageDisplaying = false)
		{
			if (factory == null)
			{
				throw new ArgumentNullException(nameof(factory));
			}

			if (cell == null)
			{
				throw new ArgumentNullException(nameof(cell));
			}

			var dataCell = cell.DataUntyped as SerieCellData<TModel>;

			if (dataCell == null)
			{
				BindInfoColumn(factory, cell);
				return;
			}

			var serie = StaticReflection.GetMemberName(dataCell.Field);
			var category = StaticReflection.GetMemberName(dataCell.Category);
			var chartFactory = (ChartSeriesFactory<object>)factory;

			// Field Amount with DecimalsCount 2 gives chartCellTemplate(data.dataItem.Amount, 2),
			// which reads the value from the data item behind each chart point.
			var template =
				$"#=braderex.moduleData['braderex.diTreasuryPortlet'].instance.chartCellTemplate(data.dataItem" +
				$".{serie}, {StringExtentions.ToStringInvariant(DecimalsCount)})#";

			chartFactory.Column(serie, category: category)
				.VisibleInLegend(true)
				.Tooltip(x =>
				{
					x.Template(template).Visible(true);
				})
				.Labels(x =>
				{
					x.Template(template).Visible(true);
				})
				.Name("(" + cell.LocalizedName() + ")");
		}

		public void BindInfoColumn(object factory, CustomCell cell)
		{
			if (factory == null)
			{
				throw new ArgumentNullException(nameof(factory));
			}

			if (cell == null)
			{
				throw new ArgumentNullException(nameof(cell));
			}

			var gData = (GridColumnFactory<object>)factory;
			var data = (InfoCellData<TModel>)cell.DataUntyped;
			var fieldName = StaticReflection.GetMemberName(data.Field);
			var cellTemplate = GetTempalteForCell(fieldName, DecimalsCount);

			// The server-side template writes nothing, so only the client template renders cell
			// content.
			gData.Template(_ => { })
				.ClientTemplate(cellTemplate)
				.HeaderTemplate(_ => GetTemplateForTreeListHeader(fieldName, cell.LocalizedName()));
		}

		private string GetTempalteForCell(string name, int decimalCount)
		{
			var template = $"#=braderex.moduleData['braderex.diTreasuryPortlet'].instance.chartCellTemplate({name}, {StringExtentions.ToStringInvariant(decimalCount)})#";

			// The Name column stays unwrapped; value columns go inside the amount div.
			if (name == "Name")
			{
				return template;
			}

			return string.Format(Cult.Inv(), "<div class=\"portlet-formatted-amount\">{0}</div>", template);
		}

		internal string GetTemplateForTreeListHeader(string coll, string title)
		{
			switch (coll)
			{
				case "Name":
					// A null argument formats as an empty string, so the Name header gets an empty
					// class. The title is used both as the tooltip attribute and as the visible
					// text.
					return string.Format(Cult.Inv(), "<div class=\"{0}\" title=\"{1}\">{1}</div>", null, title);
				default:
					return string.Format(Cult.Inv(), "<div class=\"{0}\" title=\"{1}\">{1}</div>", "portlet-formatted-amount", title);
			}
		}
	}
}
