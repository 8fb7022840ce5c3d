/*
 * Holds two predefined cash flow settings. The first is a filter, coded ForecastNotRealised, that
 * keeps only flows whose Status is Original or Confirmed. The second is a flat view of sixteen
 * columns covering interco flag, status, account and owner codes, flow and budget codes, dates,
 * debit flag, both amounts with their currencies, quotation place, reference and record state. The
 * view groups rows by the owner code of the master account. Each fill method works only on the
 * parameters object passed to it and throws on null.
 */
using System;
using System.Linq.Expressions;

using MiroLin.Web.ViewModels;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;

using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data;

namespace BRADEREX.Cash.Web.Models.CashFlowModels
{
    [FilterApplicability(Id = "1")]
    public class FilterCashFlowForecast : BasePredefinedFilter<CashFlow, EntityFilterParameters>
    {
        public FilterCashFlowForecast(string entityPathSuffix) : base(entityPathSuffix, null) { }

        protected override void FillFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException(nameof(parametersFilter));
            }

            parametersFilter.Code = SR.ForecastNotRealised;
            // The d format writes an enum as its underlying integer, so the In operand is the two
            // numeric status values joined by a comma with no space, not their names.
            parametersFilter.AddFilter<CashFlow, long>(
                e => e.Status,
                FilterOperator.In,
                string.Format("{0:d},{1:d}",CashFlowStatus.Original,CashFlowStatus.Confirmed)
            );

        }
    }

    [ViewApplicability(Id = "1")]
    public class ViewCashFlowForExcel : BasePredefinedView<CashFlow, EntityViewParameters>
    {
        public ViewCashFlowForExcel(string entityPathSuffix) : base(entityPathSuffix) { }

        protected override string Code => SR.PredefView_CashFlow4Excel;

        protected override Type CalcFieldsConfigType => typeof(CashFlowCalcFieldConfig);

        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            // Best-fit widths and frozen columns are switched on before the columns are added;
            // unlike the statistic views, this one does not set GridType.
            parametersView.ColumnsWidthBestFit = true;
            parametersView.AllowFrozenColumns = true;

            // Columns are added in this order; AccOwner.Code is both a column here and the
            // grouping key below.
            parametersView.AddColumn<CashFlow, long>(entity => entity.Interco);
            parametersView.AddColumn<CashFlow, long>(entity => entity.Status);
            parametersView.AddColumn<CashFlow, long>(entity => entity.Account.Master.Code);
            parametersView.AddColumn<CashFlow, long>(entity => entity.Account.Master.AccOwner.Code);
            parametersView.AddColumn<CashFlow, long>(entity => entity.FlowCode.Code);
            parametersView.AddColumn<CashFlow, long>(entity => entity.BudgetCode.Code);
            parametersView.AddColumn<CashFlow, long>(entity => entity.TrnDate);
            parametersView.AddColumn<CashFlow, long>(entity => entity.ValueDate);
            parametersView.AddColumn<CashFlow, long>(entity => entity.IsDebit);
            // TrnAmount is followed by TrnCurrency.Id, and Amount by the master account's
            // Currency.Id, so each amount sits next to its own currency.
            parametersView.AddColumn<CashFlow, long>(entity => entity.TrnAmount);
            parametersView.AddColumn<CashFlow, long>(entity => entity.TrnCurrency.Id);
            parametersView.AddColumn<CashFlow, long>(entity => entity.QuotationPlace.Code);
            parametersView.AddColumn<CashFlow, long>(entity => entity.Amount);
            parametersView.AddColumn<CashFlow, long>(entity => entity.Account.Master.Currency.Id);
            parametersView.AddColumn<CashFlow, long>(entity => entity.Reference);
            parametersView.AddColumn<CashFlow, long>(entity => entity.RecState);

            // AddGrouping returns the grouping entry, so its Caption is set in the same statement;
            // the fully qualified name takes the Company text from the BL resource class.
            parametersView.AddGrouping<CashFlow, long>(
                entity => entity.Account.Master.AccOwner.Code,
                false
            ).Caption = BRADEREX.Cash.BL.SR.Company;
        }
    }
}
