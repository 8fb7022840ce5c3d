/*
 * Defines a predefined cash flow layout whose code is SR.DefaultDI and whose calc field config
 * type is CashFlowCalcFieldConfig. FillView receives the parameters object and a calc field
 * config, throws on a null parameters object, and appends entity columns, three calculated columns
 * and a count of CashFlowComment Ids.
 */
using System;

using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

using BRADEREX.Cash.BL.Data;


namespace BRADEREX.Cash.Web.Models.CashFlowModels
{
	/// <summary>
	/// Представление CashFlow DI(Default - Intraday)
	/// </summary>
	[ViewApplicability(Id = "11")]
	public class ViewCashFlowDefaultDI:BasePredefinedView<CashFlow, EntityViewParameters>
	{
		public ViewCashFlowDefaultDI(string entityPathSuffix)
			:base(entityPathSuffix)
		{

		}

		protected override string Code => SR.DefaultDI;

		protected override Type CalcFieldsConfigType => typeof(CashFlowCalcFieldConfig);

		protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
		{
			if (parametersView == null)
			{
				throw new ArgumentNullException(nameof(parametersView));
			}
			// The cast yields null if the given config is not a CashFlowCalcFieldConfig;
			// CalcFieldsConfigType names the type this view expects.
			var calcFieldsConfigTemp = calcFieldsConfig as CashFlowCalcFieldConfig;

			parametersView.AddColumn<CashFlow, long>(entity => entity.Status);
			parametersView.AddColumn<CashFlow, long>(entity => entity.Account.Master.Code);
			parametersView.AddColumn<CashFlow, long>(entity => entity.FlowCode.Code);
			// Budget code is the only column here beyond the main view in CashFlowIndexModel; the
			// rest match that view in the same order.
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
        }
	}


}
