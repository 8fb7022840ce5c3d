/*
 * Declares the predefined bank-transaction view labelled SR.PredefView_LinkedFlowCodes. It is
 * built like the discrepancy view but opens with calculated BTCCodeAndLocal and LinkedFlowCodes
 * columns, which are added without any aggregate. FillView then adds plain transaction fields and
 * a count of comments, and only the two formatted amount columns carry footer sums.
 */
using System;
using BRADEREX.Cash.BL.Data;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Cash.Web.Models
{
    [ViewApplicability(Id = "2")]
    public class ViewBankTransactionLinkedFlowCodes : BasePredefinedView<BankTransaction, EntityViewParameters>
    {

        public ViewBankTransactionLinkedFlowCodes(string entityPathSuffix) : base(entityPathSuffix)
        {
        }

        protected override string Code => SR.PredefView_LinkedFlowCodes;

        protected override Type CalcFieldsConfigType => typeof(BankTransactionCalcFieldsConfig<BankTransaction>);

        /// <summary>
        /// Throws ArgumentNullException on a null parameters object, while a config of another type
        /// silently becomes null through the as cast below.
        /// </summary>
        protected override void FillView(
            EntityViewParameters parametersView,
            ICalcFieldsConfig calcFieldsConfig
        )
        {
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));

            var config = calcFieldsConfig as BankTransactionCalcFieldsConfig<BankTransaction>;

            parametersView.AddCalcColumn(
                config,
                con => con.BTCCodeAndLocal
            );

            parametersView.AddCalcColumn(
                config,
                con => con.LinkedFlowCodes
            );

            // CntrvAmountFormatted and TrnAmountFormatted are summed in the footer, exactly as in
            // the discrepancy view.
            parametersView.AddCalcColumn(
                config,
                x => x.CntrvAmountFormatted,
                aggregateFunction: AggregateFunction.Sum,
                aggregateDisplay: ColumnAggregateDisplay.Footer
            );

            parametersView.AddColumn<BankTransaction, long>(
                entity => entity.ValueDate
            );
            
           parametersView.AddCalcColumn(
                config,
                x => x.TrnAmountFormatted,
                aggregateFunction: AggregateFunction.Sum,
                aggregateDisplay: ColumnAggregateDisplay.Footer
            );

            parametersView.AddColumn<BankTransaction, long>(
                entity => entity.TrnDate
            );

            parametersView.AddColumn<BankTransaction, long>(
                entity => entity.Description
            );

            parametersView.AddColumn<BankTransaction, long>(
                entity => entity.ChequeNB
            );

            // Here RecState carries the SR.RcnResultType caption, which the discrepancy view gives
            // to its maximum-of-results column instead.
            parametersView.AddColumn<BankTransaction, long>(
                entity => entity.RecState
                , SR.RcnResultType
            );

            // Counts BankTransactionComment Ids, and unlike the amount columns no footer display
            // is set for this count.
            parametersView.AddColumn<BankTransactionComment, long>(
               entity => entity.Id
               , aggregateFunction: AggregateFunction.Count
            );
        }

    }
}
