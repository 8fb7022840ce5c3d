/*
 * Builds a predefined read-only grid of bank statement lines that shows the data imported from
 * bank files next to the statement's own fields. The base view is given the path suffix, the view
 * code from the SR.BankFileDetails resource, and the calculated-fields config type. It then calls
 * FillView with a config instance of that type. FillView turns on best-fit widths and frozen
 * columns, replaces paging with continuous scrolling, registers the columns in call order, and
 * sorts by transaction date.
 */
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Data;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.BL;
using System;
using System.Linq;
using CalcFields = MiroLin.Tech.BL.CalcFields;

namespace BRADEREX.Reconciliation.Web.Models
{
    /// <summary>
    /// The applicability Id is "6" here, while the two manual-reconciliation views use "11" and
    /// "10".
    /// </summary>
    [ViewApplicabilityAttribute( Id = "6" ) ]
    public class ViewBnkStatementBankFileDetails : BasePredefinedView<BnkStatement, EntityViewParameters>
    {
        public ViewBnkStatementBankFileDetails( string entityPathSuffix ) : base( entityPathSuffix )
        {
        }



        protected override string Code
        {
            get
            {
                return SR.BankFileDetails;
            }
        }

        /// <summary>
        /// FillView casts its config argument to this same generic type, so the two must stay in
        /// step; a config of any other type makes that cast throw InvalidCastException.
        /// </summary>
        protected override Type CalcFieldsConfigType
        {
            get
            {
                return typeof( BnkStatementCalcFieldsConfig<BnkStatement> );
            }
        }

        /// <summary>
        /// Both arguments are checked for null first, so the base class must supply a view
        /// parameters object and a config instance.
        /// </summary>
        protected override void FillView( EntityViewParameters parametersView, CalcFields.ICalcFieldsConfig calcFieldsConfig )
        {
            if( parametersView == null )
            {
                throw new ArgumentNullException( "parametersView" );
            }

            if( calcFieldsConfig == null )
            {
                throw new ArgumentNullException( "calcFieldsConfig" );
            }

            // A direct cast rather than "as", so a wrong config type fails here instead of as a
            // null reference further down.
            var calcFieldsConfigEx = ( BnkStatementCalcFieldsConfig<BnkStatement> )calcFieldsConfig;

            parametersView.ColumnsWidthBestFit = true;
            parametersView.AllowFrozenColumns = true;
            // Paging is switched off and ForeverScroll switched on, where the fixed
            // manual-reconciliation view only sets a page size.
            parametersView.PagingDisabled = true;
            parametersView.ForeverScroll = true;

            // Counts the BnkStatementComment rows by their Id, giving one comment count per
            // statement.
            parametersView.AddColumn<BnkStatementComment, long>( m => m.Id, null, AggregateFunction.Count, false, true );

            parametersView.AddColumn<BnkStatement, long>( m => m.RecState, null, AggregateFunction.None, false, true );

            // Aggregates over the statement's Results detail rows (RcnBnkGl2Bnk) and keeps the Max
            // of Result.Run.Activity, so a statement with results whose activities are 3 and 5
            // shows 5.
            parametersView.AddColumnDetailAggregate<BnkStatement, long, RcnBnkGl2Bnk, long>
            (
                m => m.Results,
                d => d.Result.Run.Activity,
                BL.SR.ReconciliationResultActivity,
                AggregateFunction.Max
            );


            // Company and account both navigate through Account.Master and get explicit resource
            // captions, unlike most columns, which pass only the property path.
            parametersView.AddColumn<BnkStatement, long>( m => m.Account.Master.AccOwner.Code, BL.SR.Company, AggregateFunction.None, false, true );
            parametersView.AddColumn<BnkStatement, long>( m => m.Account.Master.Code, BL.SR.Account, AggregateFunction.None, false, true );
            parametersView.AddColumn<BnkStatement, long>( m => m.StatementTp.Code, null, AggregateFunction.None, false, true );
            parametersView.AddColumn<BnkStatement, long>( m => m.TrnDate );
            parametersView.AddColumn<BnkStatement, long>( m => m.ValueDate );

            // Calculated counter-value amount from the config, with a total.
            parametersView.AddCalcColumn(calcFieldsConfigEx, c => c.CntrvAmountFormatted).WithTotal();
            
            parametersView.AddColumn<BnkStatement, long>( m => m.Description );
            parametersView.AddColumn<BnkStatement, long>( m => m.ChequeNB );
            parametersView.AddColumn<BnkStatement, long>( m => m.DocumentNB );

            // These three columns read from BnkFileEntryDetails.Owner, while the bank file columns
            // after them read from BnkFileEntryDetails itself.
            parametersView.AddColumn<BnkStatement, long>( m => m.BnkFileEntryDetails.Owner.PaymentInformationId );
            parametersView.AddColumn<BnkStatement, long>( m => m.BnkFileEntryDetails.Owner.AccountServicerReference );
            parametersView.AddColumn<BnkStatement, long>( m => m.BnkFileEntryDetails.Owner.AdditionalTransactionInfo );

            parametersView.AddColumn<BnkStatement, long>( m => m.BnkFileEntryDetails.RemittanceInformation );
            parametersView.AddColumn<BnkStatement, long>( m => m.BnkFileEntryDetails.RemittanceInformationRef );

            parametersView.AddColumn<BnkStatement, long>( m => m.BnkFileEntryDetails.EndToEndId );

            parametersView.AddColumn<BnkStatement, long>( m => m.BnkFileEntryDetails.MandateId );

            // The instructed amount and its source currency are shown as stored, not through a
            // formatted calculated column like the counter-value amount.
            parametersView.AddColumn<BnkStatement, long>( m => m.BnkFileEntryDetails.InstructedAmount );
            parametersView.AddColumn<BnkStatement, long>( m => m.BnkFileEntryDetails.InstructedAmountSourceCurrency );

            parametersView.AddColumn<BnkStatement, long>( m => m.BnkFileEntryDetails.DebtorName );
            parametersView.AddColumn<BnkStatement, long>( m => m.BnkFileEntryDetails.DebtorId );
            parametersView.AddColumn<BnkStatement, long>( m => m.BnkFileEntryDetails.DebtorCode );
            parametersView.AddColumn<BnkStatement, long>( m => m.BnkFileEntryDetails.DebtorAccount );
            parametersView.AddColumn<BnkStatement, long>( m => m.BnkFileEntryDetails.DebtorAccountId );

            parametersView.AddColumn<BnkStatement, long>( m => m.BnkFileEntryDetails.UltimateDebtorName );
            parametersView.AddColumn<BnkStatement, long>( m => m.BnkFileEntryDetails.UltimateDebtorId );
            parametersView.AddColumn<BnkStatement, long>( m => m.BnkFileEntryDetails.UltimateDebtorCode );
            
            parametersView.AddColumn<BnkStatement, long>( m => m.BnkFileEntryDetails.CreditorName );
            parametersView.AddColumn<BnkStatement, long>( m => m.BnkFileEntryDetails.CreditorId );
            parametersView.AddColumn<BnkStatement, long>( m => m.BnkFileEntryDetails.CreditorCode );
            parametersView.AddColumn<BnkStatement, long>( m => m.BnkFileEntryDetails.CreditorAccount );

            parametersView.AddColumn<BnkStatement, long>( m => m.BnkFileEntryDetails.UltimateCreditorName );
            parametersView.AddColumn<BnkStatement, long>( m => m.BnkFileEntryDetails.UltimateCreditorId );
            parametersView.AddColumn<BnkStatement, long>( m => m.BnkFileEntryDetails.UltimateCreditorAnyBIC );



            parametersView.AddColumn<BnkStatement, long>( m => m.CreationDateTime );

            // Origin is a calculated column from the same config and also gets WithTotal.
            parametersView.AddCalcColumn(calcFieldsConfigEx, c => c.Origin).WithTotal();
            
            // The only sorting rule is by transaction date.
            parametersView.AddSorting<BnkStatement, long>( m => m.TrnDate );
        }
    }
}
