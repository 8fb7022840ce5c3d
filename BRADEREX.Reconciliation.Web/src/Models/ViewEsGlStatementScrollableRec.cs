/*
 * Defines a general-ledger statement view, applicable under id "12". Its columns, totals and
 * Results aggregates are in the same order as ViewEsGlStatementFixed. It differs in three ways:
 * paging is turned off with endless scrolling on, the code uses SR.Scrollable, and the final count
 * is taken over GlStatementComment Id rather than the statement Id. Like the fixed view, it plugs
 * into EsGlStatementIndexModel and uses GlStatementCalcFieldsConfig for its formatted amount
 * columns.
 */
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Data;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Reconciliation.Web.Models
{
	[ViewApplicability(Id = "12")]
	public class ViewEsGlStatementScrollableRec : BasePredefinedView<GlStatement, EntityViewParameters>
	{
		public ViewEsGlStatementScrollableRec(string entityPathSuffix) : base(entityPathSuffix) { }

		protected override string Code => SR.Scrollable + @"_ES";

		public override System.Type IndexModelType => typeof(EsGlStatementIndexModel);

		protected override System.Type CalcFieldsConfigType => typeof(GlStatementCalcFieldsConfig<GlStatement>);

		protected override void FillView(EntityViewParameters parametersView, MiroLin.Tech.BL.CalcFields.ICalcFieldsConfig calcFieldsConfig)
		{
			if(parametersView == null) throw new System.ArgumentNullException(nameof(parametersView));

			// The config is cast before any settings are applied. A mismatched type yields null
			// here.
			var config = calcFieldsConfig as GlStatementCalcFieldsConfig<GlStatement>;

			// Paging is disabled and endless scrolling enabled together. The page size of 15 is
			// still set, matching the fixed view.
			parametersView.PagingDisabled = true;
			parametersView.ForeverScroll = true;
			parametersView.PageSize = 15;

			parametersView.AddColumn<GlStatement, long>(entity => entity.Account.Master.Code);
			parametersView.AddColumn<GlStatement, long>(entity => entity.GlTp.Code);
			parametersView.AddCalcColumn(config, c => c.CntrvAmountFormatted).WithTotal();
			parametersView.AddColumn<GlStatement, long>(entity => entity.ValueDate);
			parametersView.AddCalcColumn(config, c => c.TrnAmountFormatted).WithTotal();
			parametersView.AddColumn<GlStatement, long>(entity => entity.TrnDate);
			parametersView.AddColumn<GlStatement, long>(entity => entity.DocumentNB);
			parametersView.AddColumn<GlStatement, long>(entity => entity.ChequeNB);
			parametersView.AddColumn<GlStatement, long>(entity => entity.Description);
			// A count of RcnBnkGl2Gl links, followed by the latest run start time reached through
			// the Results links.
			parametersView.AddColumnDetailAggregate<GlStatement, long, RcnBnkGl2Gl, long>(entity => entity.Results, detail => detail.Id, SR.RcnResultsCount, AggregateFunction.Count);
			parametersView.AddColumnDetailAggregate<GlStatement, long, RcnBnkGl2Bnk, long>(entity => entity.Results, detail => detail.Result.Run.StartDateTime, BRADEREX.Reconciliation.BL.SR.CreateDateTime, AggregateFunction.Max);

			// Counts comment Ids instead of statement Ids, which is where this view's last column
			// departs from the fixed view.
			parametersView.AddColumn<GlStatementComment, long>(p => p.Id, null, AggregateFunction.Count);

		}

	}
}
