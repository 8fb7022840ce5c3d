/*
 * Configures the read-only index grid for cash flows of type TCashFlow, keyed by long. It supplies
 * the calc field config and fills three predefined setups on objects the caller passes in: the
 * main column set, a quick filter, and a shorter column set for the property grid. Each filler
 * throws ArgumentNullException on a null argument and otherwise only appends columns or filters to
 * the given parameters object.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using BRADEREX.Cash.BL.Data;

namespace BRADEREX.Cash.Web.Models.CashFlowModels
{
	public class CashFlowIndexModel<TCashFlow>:BaseReadOnlyModel<TCashFlow, long>
		where TCashFlow : CashFlow
	{
		public CashFlowIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
			:base(entityPathSuffix, contextDependentFilters)
		{

		}

        protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
        {
            // Pairs CashFlowCalcFieldConfig with CashFlowCalcFieldData; the view fillers below
            // cast CalcFieldsConfig back to CashFlowCalcFieldConfig, and that cast yields null for
            // any other type.
            return GetCalcFieldsConfig<CashFlowCalcFieldConfig, CashFlowCalcFieldData>();
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
		{
			if (parametersView == null)
			{
				throw new ArgumentNullException(nameof(parametersView));
			}
			var calcFieldsConfigTemp = CalcFieldsConfig as CashFlowCalcFieldConfig;

			parametersView.AddColumn<CashFlow, long>(entity => entity.Status);
			parametersView.AddColumn<CashFlow, long>(entity => entity.Account.Master.Code);
			parametersView.AddColumn<CashFlow, long>(entity => entity.FlowCode.Code);

            // Calculated columns go through AddCalcColumn with the cast config rather than
            // AddColumn, because they come from the calc field config and not from entity paths.
            parametersView.AddCalcColumn(calcFieldsConfigTemp, t => t.TrnAmountFormatted);
			parametersView.AddCalcColumn(calcFieldsConfigTemp, t => t.CntrvAmountFormatted);
			parametersView.AddCalcColumn(calcFieldsConfigTemp, t => t.CcyRate);

			parametersView.AddColumn<CashFlow, long>(entity => entity.TrnDate);
			parametersView.AddColumn<CashFlow, long>(entity => entity.ValueDate);
			parametersView.AddColumn<CashFlow, long>(entity => entity.Description);
			parametersView.AddColumn<CashFlow, long>(entity => entity.Reference);
            // Adds one column built with a custom aggregate over the result types of the
            // reconciliation links in e.Results, titled SR.RcnResultType.
            // left out: this version has no AggregateFunction.Custom
            // parametersView.AddColumnDetailAggregate<CashFlow, long, RcnBnkFlow2Flow, long>(e => e.Results, detail => detail.Result.ResTp, SR.RcnResultType, AggregateFunction.Custom);
            parametersView.AddColumn<CashFlow, long>(entity => entity.RecState);
            // Counts CashFlowComment Ids instead of showing a CashFlow field; the second type
            // argument stays long as in the other columns.
            parametersView.AddColumn<CashFlowComment, long>(entity => entity.Id, aggregateFunction: MiroLin.BL.AggregateFunction.Count);
        }

		protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
		{
			if (parametersFilter == null)
			{
				throw new ArgumentNullException(nameof(parametersFilter));
			}

			// Quick filters cover only the account master code and the flow code.
			parametersFilter.AddFilter<CashFlow, long>(entity => entity.Account.Master.Code);
			parametersFilter.AddFilter<CashFlow, long>(entity => entity.FlowCode.Code);
		}

		protected override void FillPredefinedSettingsViewPropertyGrid(EntityViewParameters parametersView)
		{
			if (parametersView == null)
			{
				throw new ArgumentNullException(nameof(parametersView));
			}
			var calcFieldsConfigTemp = CalcFieldsConfig as CashFlowCalcFieldConfig;

			// A shorter layout than the main view: no status, rate, reference, reconciliation
			// state or comment count, and the dates come before the amounts.
			parametersView.AddColumn<CashFlow, long>(entity => entity.Account.Master.Code);
			parametersView.AddColumn<CashFlow, long>(entity => entity.FlowCode.Code);

			parametersView.AddColumn<CashFlow, long>(entity => entity.TrnDate);
			parametersView.AddColumn<CashFlow, long>(entity => entity.ValueDate);

            parametersView.AddCalcColumn(calcFieldsConfigTemp, t => t.TrnAmountFormatted);
			parametersView.AddCalcColumn(calcFieldsConfigTemp, t => t.CntrvAmountFormatted);
			
			parametersView.AddColumn<CashFlow, long>(entity => entity.Description);
		}
	}
}
