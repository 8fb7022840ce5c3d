/*
 * Builds the scrolling variant of the manual-reconciliation grid of bank statements. It has the
 * same code pattern, index model and calculated-fields config type as the fixed-page view.
 * FillView disables paging and turns on ForeverScroll but still sets a page size of 15. It then
 * registers the same columns in the same order as ViewMnlRcnBnkStatementFixed, so the two lists
 * must be edited together if both views are to keep showing the same columns.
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
	/// The applicability Id is "10", next to "11" for the fixed-page variant and "6" for the bank
	/// file details view.
	/// </summary>
	[ViewApplicabilityAttribute( Id = "10" ) ]
	
    public class ViewMnlRcnBnkStatementScrollableRec : BasePredefinedView<BnkStatement, EntityViewParameters>
    {
        public ViewMnlRcnBnkStatementScrollableRec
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
                return SR.ScrollableRec;
            }
        }

		/// <summary>
		/// Shares MnlRcnBnkStatementIndexModel with the fixed-page view.
		/// </summary>
		public override Type IndexModelType
		{
			get { return typeof( MnlRcnBnkStatementIndexModel); }
		}
        /// <summary>
        /// FillView casts the config to exactly this type, so the two must change together.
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

            // A direct cast, so a config of another type throws here.
            var calcFieldsConfigEx = ( BnkStatementCalcFieldsConfig<BnkStatement> )calcFieldsConfig;

            // PageSize is still set to 15 next to the scrolling flags.
            parametersView.PagingDisabled = true;
            parametersView.ForeverScroll = true;
            parametersView.PageSize = 15;


            //
            // Extra fields to check manual duplicates
            //
            parametersView.AddColumn<BnkStatement, long>( m => m.StatementTp.Code );

            // The counter-value amount is the only column here with a total.
            parametersView.AddCalcColumn(calcFieldsConfigEx, c => c.CntrvAmountFormatted).WithTotal();


            //
            // Standard fields
            //
            parametersView.AddColumn<BnkStatement, long>( m => m.ValueDate );
            parametersView.AddCalcColumn(calcFieldsConfigEx, c => c.TrnAmountFormatted);
            parametersView.AddColumn<BnkStatement, long>( m => m.TrnDate );
            parametersView.AddColumn<BnkStatement, long>( m => m.DocumentNB );
            parametersView.AddColumn<BnkStatement, long>( m => m.ChequeNB );
            parametersView.AddColumn<BnkStatement, long>( m => m.Description );

            // Counts linked RcnBnkGl2Bnk results by Id, so two linked results show 2.
            parametersView.AddColumnDetailAggregate<BnkStatement, long, RcnBnkGl2Bnk, long>
            (
                m => m.Results,
                d => d.Id,
                SR.RcnResultsCount,
                AggregateFunction.Count
            );

            // Takes the Max of the result runs' start times, giving the most recent run.
            parametersView.AddColumnDetailAggregate<BnkStatement, long, RcnBnkGl2Bnk, long>
            (
                m => m.Results,
                d => d.Result.Run.StartDateTime,
                BL.SR.CreateDateTime,
                AggregateFunction.Max
            );

            // Counts the statement's comments by BnkStatementComment Id.
            parametersView.AddColumn<BnkStatementComment, long>( m => m.Id, null, AggregateFunction.Count );
        }
    }
}
