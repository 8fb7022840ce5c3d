/*
 * Binds report cells either as Kendo tree-list columns or as chart column series. The data type of
 * each cell chooses the path. The base class does the binding and asks virtual hooks for value,
 * header and chart templates. Each subclass answers those hooks with HTML wrappers that call a
 * client-side formatting function on the row's field. Some subclasses also override the binding
 * itself.
 */
using Kendo.Mvc.UI.Fluent;
using MiroLin.Tools;
using ALRIMEX.Web.Main.Models.CustomCellTemplates.CellTypes;
using System;

namespace ALRIMEX.Web.Main.Models.CustomCellTemplates
{
	/// <summary>
	/// A hook left at its default gives no value template, a plain header title and no chart
	/// template.
	/// </summary>
	public class BaseCustomTreeListCell<TModel, TDto> : CustomCell<TModel, TDto>
		where TModel : class
	{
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

			// Tree-list cell data adds a column; any other data is taken as series data and bound
			// as a chart column, and BuildChartColumn throws InvalidCastException if it is
			// neither.
			var treeListCell = cell.DataUntyped as TreeListCellData<TModel>;
			if (treeListCell == null)
			{
				BuildChartColumn(factory, cell);
				return;
			}

			var name = StaticReflection.GetMemberName<TModel>(treeListCell.Field);
			var brdFactory = (TreeListColumnFactory<object>)factory;

			var template = GetTemplateForTreeList(name, percentageDisplaying);

			var columnBuilder = brdFactory.Add()
				.Field(name)
				.Filterable(false)
				.Sortable(false);

			// The column whose field is named Name gets a fixed width of 354; every other column
			// keeps Kendo's default width.
			if (name == "Name")
			{
				columnBuilder.Width(354);
			}

			// A null template leaves Kendo's default rendering of the raw field value.
			if (template != null)
			{
				columnBuilder.Template(template);
			}

			columnBuilder.HeaderTemplate(GetTemplateForTreeListHeader(name, cell.LocalizedName()));
		}

		internal virtual string GetTemplateForTreeList(string coll, bool percentageDisplaying = false)
		{
			return null;
		}

		internal virtual string GetTemplateForTreeListHeader(string coll, string title)
		{
			return title;
		}

		/// <summary>
		/// Unlike the tree-list path, the series name has no group prefix, only the localized cell
		/// name in parentheses. The tooltip and label template comes from GetTemplateForChart and
		/// is null unless a subclass overrides it.
		/// </summary>
		protected void BuildChartColumn(object factory, CustomCell cell)
		{
			if (factory == null || cell == null)
			{
				throw new MiroLin.BL.BLException("Both factory & cell are null");
			}

			var serieData = (SerieCellData<TModel>)cell.DataUntyped;
			var series = StaticReflection.GetMemberName(serieData.Field);
			var category = StaticReflection.GetMemberName(serieData.Category);
			var chartFactory = (ChartSeriesFactory<object>)factory;

			var template = GetTemplateForChart(series);

			chartFactory.Column(series, category: category)
				.VisibleInLegend(true)
				.Tooltip(x =>
				{
					x.Visible(true).Template(template);
				})
				.Labels(x =>
				{
					x.Visible(true).Template(template);
				})
				.Name("(" + cell.LocalizedName() + ")");
		}

		internal virtual string GetTemplateForChart(string coll)
		{
			return null;
		}
	}

	/// <summary>
	/// Formats outstanding-amount columns: rates through percentFormating, AmountPerc through
	/// simplePercentFormating, and amounts through amountFormating with the row's own
	/// DecimalNumbers.
	/// </summary>
	public class CustomOutstandingTreeListCell<TModel, TDto> : BaseCustomTreeListCell<TModel, TDto>
		where TModel : class
	{
		internal override string GetTemplateForTreeList(string coll, bool percentageDisplaying = false)
		{
			switch (coll)
			{
				// The placeholder receives the field name, so the client expression reads that
				// field of the current row, for example amountFormating(TrnAmount,
				// DecimalNumbers).
				case "RatePerc":
					return string.Format(
					Cult.Inv(),
					"<div class=\"portlet-formatted-amount\">#=braderex.moduleData['braderex.diPortletTreeList'].instance.percentFormating({0})#</div>",
					"RatePerc");
				case "AmountPerc":
					return
					"<div class=\"portlet-formatted-amount\">#=braderex.moduleData['braderex.diPortletTreeList'].instance.simplePercentFormating(AmountPerc)#</div>";
				case "InterestToPay":
					return string.Format(
					Cult.Inv(),
					"<div class=\"portlet-formatted-amount\">#=braderex.moduleData['braderex.diPortletTreeList'].instance.amountFormating({0}, DecimalNumbers)#</div>",
					"InterestToPay");
				case "OutstandingAt":
					return string.Format(
					Cult.Inv(),
					"<div class=\"portlet-formatted-amount\">#=braderex.moduleData['braderex.diPortletTreeList'].instance.amountFormating({0}, DecimalNumbers)#</div>",
					"OutstandingAt");
				case "TrnAmount":
					return string.Format(
					Cult.Inv(),
					"<div class=\"portlet-formatted-amount\">#=braderex.moduleData['braderex.diPortletTreeList'].instance.amountFormating({0}, DecimalNumbers)#</div>",
					"TrnAmount");
				case "AverageRate":
					return string.Format(
					Cult.Inv(),
					"<div class=\"portlet-formatted-amount\">#=braderex.moduleData['braderex.diPortletTreeList'].instance.percentFormating({0})#</div>",
					"AverageRate");
				default:
					return null;
			}
		}

		/// <summary>
		/// These headers get the same div class as their values, so a header is styled like the
		/// column it titles.
		/// </summary>
		internal override string GetTemplateForTreeListHeader(string coll, string title)
		{
			switch (coll)
			{
				case "RatePerc":
				case "AmountPerc":
				case "InterestToPay":
				case "OutstandingAt":
				case "TrnAmount":
				case "AverageRate":
					return string.Format(Cult.Inv(), "<div class=\"portlet-formatted-amount\">{0}</div>", title);
				default:
					return title;
			}
		}

		/// <summary>
		/// Only AverageRate is shown as a percent. Every other series uses the decimal count of the
		/// data item behind the point.
		/// </summary>
		internal override string GetTemplateForChart(string coll)
		{
			if (coll == "AverageRate")
			{
				return "#=braderex.moduleData['braderex.diPortletTreeList'].instance.percentFormating(data.value)#";
			}

			return "#=braderex.moduleData['braderex.diPortletTreeList'].instance.amountFormating(data.value, data.dataItem.DecimalNumbers)#";
		}
	}

	/// <summary>
	/// Formats credit-line columns (Authorization, Use, Available) as amounts using the row's
	/// DecimalNumbers.
	/// </summary>
	public class CustomCreditLineTreeListCell<TModel, TDto> : BaseCustomTreeListCell<TModel, TDto>
		where TModel : class
	{
		internal override string GetTemplateForTreeList(string coll, bool percentageDisplaying = false)
		{
			switch (coll)
			{
				case "Authorization":
					return string.Format(
					Cult.Inv(),
					"<div class=\"portlet-formatted-amount\">#=braderex.moduleData['braderex.diPortletTreeList'].instance.amountFormating({0}, DecimalNumbers)#</div>",
					"Authorization");
				case "Use":
					return string.Format(
					Cult.Inv(),
					"<div class=\"portlet-formatted-amount\">#=braderex.moduleData['braderex.diPortletTreeList'].instance.amountFormating({0}, DecimalNumbers)#</div>",
					"Use");
				case "Available":
					return string.Format(
					Cult.Inv(),
					"<div class=\"portlet-formatted-amount\">#=braderex.moduleData['braderex.diPortletTreeList'].instance.amountFormating({0}, DecimalNumbers)#</div>",
					"Available");
				default:
					return null;
			}
		}

		internal override string GetTemplateForTreeListHeader(string coll, string title)
		{
			switch (coll)
			{
				case "Authorization":
				case "Use":
				case "Available":
					return string.Format(Cult.Inv(), "<div class=\"portlet-formatted-amount\">{0}</div>", title);
				default:
					return title;
			}
		}

		/// <summary>
		/// Chart values always use a fixed two decimals, whatever the series is.
		/// </summary>
		internal override string GetTemplateForChart(string coll)
		{
			return "#=braderex.moduleData['braderex.diPortletTreeList'].instance.amountFormating(data.value, 2)#";
		}
	}

	/// <summary>
	/// Binds reconciliation summary columns. The header is a plain Title rather than a header
	/// template, and the Name column is 180 wide.
	/// </summary>
	public class CustomRecSummaryTreeListCell<TModel, TDto> : BaseCustomTreeListCell<TModel, TDto>
		where TModel : class
	{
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

			// This is a direct cast with no chart fallback, so data that is not tree-list data
			// throws InvalidCastException.
			var field = ((TreeListCellData<TModel>)cell.DataUntyped).Field;

			var name = StaticReflection.GetMemberName(field);
			var brdFactory = (TreeListColumnFactory<object>)factory;

			var template = GetTemplateForTreeList(name);
			var columnBuilder = brdFactory.Add()
				.Field(name)
				.Title(cell.LocalizedName())
				.Filterable(false)
				.Sortable(false);

			if (name == "Name")
			{
				columnBuilder.Width(180);
			}

			if (template != null)
			{
				columnBuilder.Template(template);
			}
		}

		/// <summary>
		/// Amounts here go to the recSummaryReport module and also pass the row's IsAgregation flag
		/// to the formatter.
		/// </summary>
		internal override string GetTemplateForTreeList(string coll, bool percentageDisplaying = false)
		{
			switch (coll)
			{
				case "DebitAmount":
					return string.Format(
					Cult.Inv(),
					"<div class=\"portlet-formatted-amount\">#=braderex.moduleData['braderex.recSummaryReport'].instance.amountFormating({0}, DecimalNumbers, IsAgregation)#</div>",
					"DebitAmount");
				case "CreditAmount":
					return string.Format(
					Cult.Inv(),
					"<div class=\"portlet-formatted-amount\">#=braderex.moduleData['braderex.recSummaryReport'].instance.amountFormating({0}, DecimalNumbers, IsAgregation)#</div>",
					"CreditAmount");
				case "DebitBalance":
					return string.Format(
					Cult.Inv(),
					"<div class=\"portlet-formatted-amount\">#=braderex.moduleData['braderex.recSummaryReport'].instance.amountFormating({0}, DecimalNumbers, IsAgregation)#</div>",
					"DebitBalance");
				case "CreditBalance":
					return string.Format(
					Cult.Inv(),
					"<div class=\"portlet-formatted-amount\">#=braderex.moduleData['braderex.recSummaryReport'].instance.amountFormating({0}, DecimalNumbers, IsAgregation)#</div>",
					"CreditBalance");
				case "TheoreticalCreditBalance":
					return string.Format(
					Cult.Inv(),
					"<div class=\"portlet-formatted-amount\">#=braderex.moduleData['braderex.recSummaryReport'].instance.amountFormating({0}, DecimalNumbers, IsAgregation)#</div>",
					"TheoreticalCreditBalance");
				case "TheoreticalDebitBalance":
					return string.Format(
					Cult.Inv(),
					"<div class=\"portlet-formatted-amount\">#=braderex.moduleData['braderex.recSummaryReport'].instance.amountFormating({0}, DecimalNumbers, IsAgregation)#</div>",
					"TheoreticalDebitBalance");
				default:
					return null;
			}
		}

		internal override string GetTemplateForTreeListHeader(string coll, string title)
		{
			switch (coll)
			{
				case "DebitAmount":
				case "CreditAmount":
				case "DebitBalance":
				case "CreditBalance":
				case "TheoreticalCreditBalance":
				case "TheoreticalDebitBalance":
				case "AverageRate":
					return string.Format(Cult.Inv(), "<div class=\"portlet-formatted-amount\">{0}</div>", title);
				default:
					return title;
			}
		}
	}

	/// <summary>
	/// Binds balance-sheet note columns and inherits the chart templates from the outstanding cell.
	/// Its BindColumn follows the base pattern but sets the Name column width to 180.
	/// </summary>
	public class CustomBalanceSheetNotesTreeListCelll<TModel, TDto> : CustomOutstandingTreeListCell<TModel, TDto>
		where TModel : class
	{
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

			var treeListCell = cell.DataUntyped as TreeListCellData<TModel>;
			if (treeListCell == null)
			{
				BuildChartColumn(factory, cell);
				return;
			}

			var name = StaticReflection.GetMemberName(treeListCell.Field);
			var brdFactory = (TreeListColumnFactory<object>)factory;

			var template = GetTemplateForTreeList(name, percentageDisplaying);

			var columnBuilder = brdFactory.Add()
				.Field(name)
				.Filterable(false)
				.Sortable(false);

			if (name == "Name")
			{
				columnBuilder.Width(180);
			}

			if (template != null)
			{
				columnBuilder.Template(template);
			}

			columnBuilder.HeaderTemplate(GetTemplateForTreeListHeader(name, cell.LocalizedName()));
		}

		/// <summary>
		/// All three wrappers are built from the column name up front, and the switch then only
		/// picks one.
		/// </summary>
		internal override string GetTemplateForTreeList(string coll, bool percentageDisplaying = false)
		{
			var amountTemplate = string.Format(
				Cult.Inv(),
				"<div class=\"portlet-formatted-amount\">#=braderex.moduleData['braderex.diPortletTreeList'].instance.amountFormating({0}, DecimalNumbers)#</div>",
				coll);

			var lengthTemplate = string.Format(
				Cult.Inv(),
				"<div class=\"portlet-formatted-amount\">#=braderex.moduleData['braderex.diPortletTreeList'].instance.lengthFormating({0}, 6)#</div>",
				coll);

			var percentageTemplate = string.Format(
					Cult.Inv(),
					"<div class=\"portlet-formatted-amount\">#=braderex.moduleData['braderex.diPortletTreeList'].instance.percentageFormating({0})#</div>",
					coll);

			switch (coll)
			{
				case "TrxAmount":
				case "OPAmount":
					return amountTemplate;
				case "AfterPeriods":
					// The percentageDisplaying flag chooses between percent and amount formatting
					// for AfterPeriods and for the Period columns below.
					return percentageDisplaying ? percentageTemplate : amountTemplate;
				case "Margin":
				case "RateValue":
					// Margin and RateValue go through lengthFormating with a fixed argument of 6.
					return lengthTemplate;
			}

			var subTemplate = percentageDisplaying ? percentageTemplate : amountTemplate;
			// The comparison is ordinal and case-sensitive. Period3 gets the amount or percent
			// template, Periodicity and Name get null, and period3 also gets null.
			return coll.StartsWith("Period", StringComparison.Ordinal) && coll != "Periodicity" ? subTemplate : null;
		}

		internal override string GetTemplateForTreeListHeader(string coll, string title)
		{
			switch (coll)
			{
				case "TrxAmount":
				case "OPAmount":
				case "AfterPeriods":
				case "Margin":
				case "RateValue":
					return string.Format(Cult.Inv(), "<div class=\"portlet-formatted-amount\">{0}</div>", title);
			}

			// This check does not exclude Periodicity, so its header is wrapped even though its
			// value uses the default rendering.
			if (coll.StartsWith("Period", StringComparison.Ordinal))
			{
				return string.Format(Cult.Inv(), "<div class=\"portlet-formatted-amount\">{0}</div>", title);
			}

			return title;
		}
	}
}
