/*
 * Defines the predefined bank-transaction filter that carries the SR.TransactionsOnHold code.
 * FillFilter rejects a null parameters object, sets that code and adds one condition, which keeps
 * only transactions whose RecState is one of four listed reconciliation states.
 */
using System;
using BRADEREX.Cash.BL.Data;
using MiroLin.Tech.BL.BalanceEngine;
using BRADEREX.GeneralSetup.BL.BankArea;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Cash.Web.Models
{
    [FilterApplicability(Id = "1")]
    public class BankTransactionPredefinedFilters : BasePredefinedFilter<BankTransaction, EntityFilterParameters>
    {
        public BankTransactionPredefinedFilters(string entityPathSuffix) : base(entityPathSuffix)
        {}

        protected override void FillFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
                throw new ArgumentNullException(nameof(parametersFilter));

            parametersFilter.Code = SR.TransactionsOnHold;

            // The {n:d} format writes each enum as its integer value, so the In operand is a
            // comma-separated list of numbers; a RecState not among these four, such as value 2,
            // never passes the filter.
            parametersFilter.AddFilter<BankTransaction, long>(
                entity => entity.RecState,
                FilterOperator.In,
                string.Format("{0:d},{1:d},{2:d},{3:d}",
                    ReconciledEntityState.NotReconciled, // =0
                    ReconciledEntityState.PreReconciled, // =1
                    ReconciledEntityState.PreCanceled, // =3
                    ReconciledEntityState.Canceled) // =4
            );
        }
    }
}
