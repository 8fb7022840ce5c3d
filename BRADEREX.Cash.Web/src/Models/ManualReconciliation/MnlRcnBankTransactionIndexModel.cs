/*
 * Configures the bank-transaction grid of the manual reconciliation screen. It narrows the
 * inherited filters to entries whose reconciliation state is NotReconciled and sets the columns
 * and page size. The columns follow the same order as the cash-flow grid, so both sides of a match
 * read alike.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;
using MiroLin.Tech.BL.RecEngine.Helpers;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;

namespace BRADEREX.Cash.Web.Models.ManualReconciliation
{
    public class MnlRcnBankTransactionIndexModel : MnlRcnEsBankTransactionIndexModel<Helpers.ManualRcnBnkFlowStatement>
    {
        public MnlRcnBankTransactionIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsFilter(EntityFilterParameters parameters, EntityViewParameters viewParameters = null)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }
            
            // A null argument throws before any base filter is applied. The base filters go in
            // first and the state filter is added on top of them.
            base.FillPredefinedSettingsFilter(parameters, viewParameters);
            // The same state as the cash-flow grid, so both sides show the same entries.
            var allPossibleStatuses = ReconciledEntityState.NotReconciled.ToStringEnumVal();
            // This is an equality test against a single state, so entries in any other state drop
            // out of the grid.
            parameters.AddFilter<BankTransaction, long>(e => e.RecState, FilterOperator.Equal, allPossibleStatuses);
            
        }


        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }
            // The as cast yields null when CalcFieldsConfig is of another type, and the result is
            // passed to each calculated column below.
            var calcFieldsConfig = CalcFieldsConfig as BankTransactionCalcFieldsConfig<BankTransaction>;
            parametersView.PageSize = DefPageSize();



            // Columns are added in display order: code, counter-value amount, value date and
            // transaction amount, then the plain dates, text fields and state.
            parametersView.AddCalcColumn(calcFieldsConfig,
                                         c => c.BTCCodeAndLocal);
            parametersView.AddCalcColumn(calcFieldsConfig,
                                         c => c.CntrvAmountFormatted);
            parametersView.AddColumn<BankTransaction, long>(entity => entity.ValueDate);
            parametersView.AddCalcColumn(calcFieldsConfig, c => c.TrnAmountFormatted);

            parametersView.AddColumn<BankTransaction, long>(entity => entity.TrnDate);
            parametersView.AddColumn<BankTransaction, long>(entity => entity.Description);
            parametersView.AddColumn<BankTransaction, long>(entity => entity.ChequeNB);

            parametersView.AddColumn<BankTransaction, long>(entity => entity.RecState, caption: SR.RcnResultType);
            // Counts comment ids, so the column shows how many comments each transaction has.
            parametersView.AddColumn<BankTransactionComment, long>(entity => entity.Id, aggregateFunction: AggregateFunction.Count);

            
        }
    }
}
