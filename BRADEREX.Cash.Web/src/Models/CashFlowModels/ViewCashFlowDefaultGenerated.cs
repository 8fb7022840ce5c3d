/*
 * Defines a predefined cash flow layout whose code is SR.DefaultGenerated, using
 * CashFlowCalcFieldConfig for calculated columns. FillView adds the same columns, in the same
 * order, as the DI layout in ViewCashFlowDefaultDI, including budget code and the comment count,
 * and then appends three sort entries. Only the sorting separates the two layouts.
 */
using System;
using System.Linq;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

using BRADEREX.Cash.BL.Data;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.Web.Models.CashFlowModels
{
	/// <summary>
	/// Представление CashFlow Default Generated
	/// </summary>
	[ViewApplicability(Id = "12")]
	public class ViewCashFlowDefaultGenerated:BasePredefinedView<CashFlow, EntityViewParameters>
	{
		public ViewCashFlowDefaultGenerated(string entityPathSuffix)
			:base(entityPathSuffix)
		{

		}

		protected override string Code => SR.DefaultGenerated;

		protected override Type CalcFieldsConfigType => typeof(CashFlowCalcFieldConfig);

		protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
		{
			if (parametersView == null)
			{
				throw new ArgumentNullException(nameof(parametersView));
			}
			// Null results when the given config is another type; it is used only by the three
			// AddCalcColumn calls.
			var calcFieldsConfigTemp = calcFieldsConfig as CashFlowCalcFieldConfig;

			parametersView.AddColumn<CashFlow, long>(entity => entity.Status);
			parametersView.AddColumn<CashFlow, long>(entity => entity.Account.Master.Code);
			parametersView.AddColumn<CashFlow, long>(entity => entity.FlowCode.Code);
			parametersView.AddColumn<CashFlow, long>(entity => entity.BudgetCode.Code);

            parametersView.AddCalcColumn(calcFieldsConfigTemp, t => t.TrnAmountFormatted);
			parametersView.AddCalcColumn(calcFieldsConfigTemp, t => t.CntrvAmountFormatted);
			parametersView.AddCalcColumn(calcFieldsConfigTemp, t => t.CcyRate);

			parametersView.AddColumn<CashFlow, long>(entity => entity.TrnDate);
			parametersView.AddColumn<CashFlow, long>(entity => entity.ValueDate);
			parametersView.AddColumn<CashFlow, long>(entity => entity.Description);
			parametersView.AddColumn<CashFlow, long>(entity => entity.Reference);
			parametersView.AddColumn<CashFlow, long>(entity => entity.RecState);
            parametersView.AddColumn<CashFlowComment, long>(entity => entity.Id, aggregateFunction: MiroLin.BL.AggregateFunction.Count);
            // Sort entries follow the column list: transaction date first, then
            // Account.Master.IsInterco, with no direction given for either.
            parametersView.AddSorting<CashFlow, long>(entity => entity.TrnDate);
            parametersView.AddSorting<CashFlow, long>(entity => entity.Account.Master.IsInterco);
            // Only this sort sets a direction; descending on a boolean puts rows with IsDebit true
            // before those with false.
            parametersView.AddSorting<CashFlow, long>(entity => entity.IsDebit, OrderDirection.Desc);
        }

    }

}
