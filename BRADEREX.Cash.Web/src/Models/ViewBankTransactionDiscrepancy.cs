/*
 * Declares the predefined bank-transaction view labelled SR.PredefView_BankTransactionDiscrepancy.
 * FillView adds plain columns from the transaction and its linked account, and calculated columns
 * taken from BankTransactionCalcFieldsConfig. It also adds a maximum over the linked
 * reconciliation results and a count of comments. The four calculated discrepancy and amount
 * columns each show their sum in the footer.
 */
using System;
using BRADEREX.Cash.BL.Data;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Cash.Web.Models
{
    [ViewApplicability(Id = "1")]
    public class ViewBankTransactionDiscrepancy : BasePredefinedView<BankTransaction, EntityViewParameters>
    {

        public ViewBankTransactionDiscrepancy(string entityPathSuffix) : base(entityPathSuffix)
        {
        }

        protected override string Code => SR.PredefView_BankTransactionDiscrepancy;

        /// <summary>
        /// Names the calculated-fields config type, which FillView expects the config it receives
        /// to match.
        /// </summary>
        protected override Type CalcFieldsConfigType => typeof(BankTransactionCalcFieldsConfig<BankTransaction>);

        protected override void FillView(
            EntityViewParameters parametersView,
            ICalcFieldsConfig calcFieldsConfig
        )
        {
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));

            // The as cast yields null when the supplied config is of another type, and that null
            // is then what every AddCalcColumn call below receives.
            var config = calcFieldsConfig as BankTransactionCalcFieldsConfig<BankTransaction>;

            // The account code is read through Account.Master, so this column walks two references
            // out from the transaction.
            parametersView.AddColumn<BankTransaction, long>(
                entity => entity.Account.Master.Code
            );

            parametersView.AddCalcColumn(
                config,
                con => con.DiscrepancyByValueDate,
                aggregateFunction: AggregateFunction.Sum,
                aggregateDisplay: ColumnAggregateDisplay.Footer
                );

            parametersView.AddCalcColumn(
                config,
                con => con.CommissionDiscrepancy,
                aggregateFunction: AggregateFunction.Sum,
                aggregateDisplay: ColumnAggregateDisplay.Footer
                );

            // BTC is shown by its Code, while BTCLocal is shown as stored on the transaction.
            parametersView.AddColumn<BankTransaction, long>(
                entity => entity.BTC.Code
            );
            
            parametersView.AddColumn<BankTransaction, long>(
                                entity => entity.BTCLocal
            );
    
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
                entity => entity.ChequeNB
            );

            parametersView.AddColumn<BankTransaction, long>(
                entity => entity.Description
            );

            // Across the transaction's Results details, this shows the largest Result.ResTp under
            // the SR.RcnResultType caption, so a transaction with several results still shows a
            // single value.
            parametersView.AddColumnDetailAggregate<BankTransaction, long, RcnBnkFlow2Bnk, long>(
                entity => entity.Results,
                detail => detail.Result.ResTp,
                SR.RcnResultType, AggregateFunction.Max
            );
            
            parametersView.AddColumn<BankTransaction, long>(
                entity => entity.RecState
            );

            // Counts BankTransactionComment Ids rather than adding a field of the transaction
            // itself.
            parametersView.AddColumn<BankTransactionComment, long>(
               entity => entity.Id
               , aggregateFunction: AggregateFunction.Count
            );
        }
    }
}
