/*
 * Builds the fixed-page grid of bank statements used for manual reconciliation, showing 15 rows
 * per page. The view code is the SR.Fixed resource plus a suffix. IndexModelType points the view
 * at MnlRcnBnkStatementIndexModel, the same model the scrollable variant uses. FillView registers
 * the duplicate-check fields first, then the standard fields, then counts and dates taken from the
 * linked reconciliation results.
 */
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Data;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.BL;
using System;
using CalcFields = MiroLin.Tech.BL.CalcFields;

namespace BRADEREX.Reconciliation.Web.Models
{
	/// <summary>
	/// The applicability Id is "11"; the scrollable variant with the same columns uses "10".
	/// </summary>
	[ViewApplicabilityAttribute( Id = "11" ) ]
	
    public class ViewMnlRcnBnkStatementFixed : BasePredefinedView<BnkStatement, EntityViewParameters>
    {

        public ViewMnlRcnBnkStatementFixed
		(
				string entityPathSuffix
		)
            : base( entityPathSuffix )
        {
        }

        protected override string Code
        {
            get
            {
                // Appends the literal "_Rec" to the SR.Fixed resource string.
                return SR.Fixed + "_Rec";
            }
        }

		public override Type IndexModelType
		{
			get { return typeof( MnlRcnBnkStatementIndexModel); }
		}
        /// <summary>
        /// Must stay the same type as the cast in FillView, or that cast throws
        /// InvalidCastException.
        /// </summary>
        protected override Type CalcFieldsConfigType
        {
            get
            {
                return typeof( BnkStatementCalcFieldsConfig<BnkStatement> );
            }
        }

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

            var calcFieldsConfigEx = ( BnkStatementCalcFieldsConfig<BnkStatement> )calcFieldsConfig;

            // Only the page size is set; paging is left on, unlike the scrollable variant.
            parametersView.PageSize = 15;


            //
            // Extra fields to check manual duplicates
            //
            parametersView.AddColumn<BnkStatement, long>( m => m.StatementTp.Code );

            parametersView.AddCalcColumn(calcFieldsConfigEx, c => c.CntrvAmountFormatted).WithTotal();


            //
            // Standard fields
            //
            parametersView.AddColumn<BnkStatement, long>( m => m.ValueDate );
            // The transaction amount gets no total, while the counter-value amount above does.
            parametersView.AddCalcColumn(calcFieldsConfigEx, c => c.TrnAmountFormatted);
            parametersView.AddColumn<BnkStatement, long>( m => m.TrnDate );
            parametersView.AddColumn<BnkStatement, long>( m => m.DocumentNB );
            parametersView.AddColumn<BnkStatement, long>( m => m.ChequeNB );
            parametersView.AddColumn<BnkStatement, long>( m => m.Description );

            // Counts the RcnBnkGl2Bnk result rows by Id, so a statement linked to three results
            // shows 3.
            parametersView.AddColumnDetailAggregate<BnkStatement, long, RcnBnkGl2Bnk, long>
            (
                m => m.Results,
                d => d.Id,
                SR.RcnResultsCount,
                AggregateFunction.Count
            );

            // Shows the latest start time of the runs behind the statement's results.
            parametersView.AddColumnDetailAggregate<BnkStatement, long, RcnBnkGl2Bnk, long>
            (
                m => m.Results,
                d => d.Result.Run.StartDateTime,
                BL.SR.CreateDateTime,
                AggregateFunction.Max
            );

            // Per-statement count of BnkStatementComment rows.
            parametersView.AddColumn<BnkStatementComment, long>( m => m.Id, null, AggregateFunction.Count );
        }
    }
}
