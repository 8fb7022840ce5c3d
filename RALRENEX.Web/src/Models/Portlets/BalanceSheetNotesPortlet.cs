/*
 * Defines a predefined grid view for balance sheet notes and a model that shows that data either
 * as a tree list or as a chart. The view's FillView writes its Code onto a
 * BalanceSheetNotesStructure and replaces the structure's columns with nine fixed fields. The
 * model passes its data, columns and paging values straight to its base and picks its partial view
 * name from UseChart.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;

using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using RALRENEX.BL.Data.Portlets.BalanceSheetNotes;
using RALRENEX.BL.Schedule;
using ALRIMEX.Web.Main.Models;
using ALRIMEX.Web.Main.Models.CustomCellTemplates;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace RALRENEX.Web.Models.Portlets
{
	[ViewApplicability(Id = "1")]
	public class BalanceSheetNotesReportPredefinedView : BasePredefinedView<PaymentScheduleBase, BalanceSheetNotesStructure>
	{
		public BalanceSheetNotesReportPredefinedView(string entityPathSuffix) : base(entityPathSuffix)
		{
		}

		protected override string Code => "Balance Simple Grid";

		/// <summary>
		/// A null structure raises ArgumentNullException before any field is written, so the
		/// structure is never left half filled.
		/// </summary>
		protected override void FillView(BalanceSheetNotesStructure parametersView, ICalcFieldsConfig calcFieldsConfig)
		{
			if (parametersView == null)
			{
				throw new ArgumentNullException(nameof(parametersView));
			}

			parametersView.Code = Code;
			// The counter starts at 1 and each Create call pre-increments it, so the nine columns
			// are numbered 2 through 10, with TrxNumber as 2 and OpAmount as 10.
			var index = 1;
			// Assigns a new set, discarding any columns the structure already held.
			parametersView.Columns = new HashSet<EntityUnboundStructureField>
			{
				EntityUnboundStructureField.Create(++index, "TrxNumber"),
				EntityUnboundStructureField.Create(++index, "Name"),
				EntityUnboundStructureField.Create(++index, "CompanyCode"),
				EntityUnboundStructureField.Create(++index, "RateValue"),
				EntityUnboundStructureField.Create(++index, "StartDate"),
				EntityUnboundStructureField.Create(++index, "FinalDate"),
				EntityUnboundStructureField.Create(++index, "TrxCurrency"),
				EntityUnboundStructureField.Create(++index, "TrnAmount"),
				EntityUnboundStructureField.Create(++index, "OpAmount"),
			};
		}
	}

	/// <summary>
	/// Модель вьюшки, отображающая tree list и построение диаграммы.
	/// </summary>
	public class BalanceSheetNotesTreeListWithCustomCellsModel : GridWithCustomCellsModel
	{
		public BalanceSheetNotesTreeListWithCustomCellsModel(
			string entityPathSuffix,
			BaseModelContext modelContext,
			object[] data,
			IEnumerable<CustomCell> columns,
			string portletName,
			int total,
			int pageSize,
			int pageNumber) : base(
				entityPathSuffix,
				modelContext,
				data,
				columns,
				portletName,
				total,
				pageSize,
				pageNumber)
		{
		}

		public bool UseChart { get; set; }

		public bool PercentageDisplaying { get; set; }

		/// <summary>
		/// False selects the tree list partial and true selects the chart partial, so a freshly
		/// built model renders as a tree list until UseChart is set.
		/// </summary>
		public override string ViewName => !UseChart
			? "_DiBalanceTreeListWithCustomCell"
			: "_DiBalanceChartWithCustomCell";
	}
}
