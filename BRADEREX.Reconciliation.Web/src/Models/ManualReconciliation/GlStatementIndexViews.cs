/*
 * Two predefined GlStatement views for manual reconciliation, each picked out by its own
 * ViewApplicabilityAttribute Id and Code. Both report MnlRcnGlStatementIndexModel as their index
 * model. Their FillView methods register the same columns in the same order and differ only in
 * paging: one turns paging off in favour of forever scroll, the other keeps paging. Each casts the
 * calc-fields config to GlStatementCalcFieldsConfig<GlStatement>, the type its
 * CalcFieldsConfigType reports, so that the two formatted-amount calc columns can bind to it.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Data;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Reconciliation.Web.Models.ManualReconciliation
{
	/// <summary>
	/// Its column list duplicates that of ViewMnlRcnGlStatementFixed below, so a column change here
	/// needs the same change there to keep the two views alike.
	/// </summary>
	[ViewApplicabilityAttribute(Id = "10")]
	public class ViewMnlRcnGlStatementScrollableRec : BasePredefinedView<GlStatement, EntityViewParameters>
	{
		public ViewMnlRcnGlStatementScrollableRec(string entityPathSuffix) : base(entityPathSuffix) { }

		protected override string Code
		{
			get { return SR.ScrollableRec; }
		}

		public override Type IndexModelType
		{
			get { return typeof(MnlRcnGlStatementIndexModel); }
		}

		protected override Type CalcFieldsConfigType
		{
			get
			{
				return typeof(GlStatementCalcFieldsConfig<GlStatement>);
			}
		}

		protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
		{
			if (parametersView == null)
			{
				throw new ArgumentNullException("parametersView");
			}

			// Paging is turned off and forever scroll on. PageSize 15 is still set alongside them,
			// the same value the fixed variant pages by.
			parametersView.PagingDisabled = true;
			parametersView.ForeverScroll = true;
			parametersView.PageSize = 15;

			// If the supplied config is not a GlStatementCalcFieldsConfig<GlStatement>, the as
			// cast yields null, and the two AddCalcColumn calls receive that null.
			var c = calcFieldsConfig as GlStatementCalcFieldsConfig<GlStatement>;

			parametersView.AddColumn<GlStatement, long>(entity => entity.GlTp.Code);
			parametersView.AddCalcColumn(c, c1 => c1.CntrvAmountFormatted);
			parametersView.AddColumn<GlStatement, long>(entity => entity.ValueDate);
			parametersView.AddCalcColumn(c, c1 => c1.TrnAmountFormatted);
			parametersView.AddColumn<GlStatement, long>(entity => entity.TrnDate);
			parametersView.AddColumn<GlStatement, long>(entity => entity.DocumentNB);
			parametersView.AddColumn<GlStatement, long>(entity => entity.ChequeNB);
			parametersView.AddColumn<GlStatement, long>(entity => entity.Description);
			// Aggregates over the statement's Results detail collection by counting the detail
			// Ids, captioned SR.RcnResultsCount.
			parametersView.AddColumnDetailAggregate<GlStatement, long, RcnBnkGl2Gl, long>(entity => entity.Results, detail => detail.Id, SR.RcnResultsCount, AggregateFunction.Count);
			// Over the same Results collection, takes the latest Result.Run.StartDateTime, with
			// its caption taken from BL.SR.
			parametersView.AddColumnDetailAggregate<GlStatement, long, RcnBnkGl2Bnk, long>(entity => entity.Results, detail => detail.Result.Run.StartDateTime, BL.SR.CreateDateTime, AggregateFunction.Max);
			// Counts GlStatementComment Ids, with null passed as the caption argument.
			parametersView.AddColumn<GlStatementComment, long>(p => p.Id, null, AggregateFunction.Count);
		}
	}

	/// <summary>
	/// Paged counterpart of ViewMnlRcnGlStatementScrollableRec, with the identical column list and
	/// index model.
	/// </summary>
	[ViewApplicabilityAttribute(Id = "11")]
	public class ViewMnlRcnGlStatementFixed : BasePredefinedView<GlStatement, EntityViewParameters>
	{
		public ViewMnlRcnGlStatementFixed(string entityPathSuffix) : base(entityPathSuffix) { }

		protected override string Code
		{
			// Appending "_Rec" keeps this code distinct from SR.Fixed, which is the code
			// ViewGlStatementFixed returns.
			get { return SR.Fixed + "_Rec"; }
		}

		public override Type IndexModelType
		{
			get { return typeof(MnlRcnGlStatementIndexModel); }
		}

		protected override Type CalcFieldsConfigType
		{
			get
			{
				return typeof(GlStatementCalcFieldsConfig<GlStatement>);
			}
		}

		protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
		{
			if (parametersView == null)
			{
				throw new ArgumentNullException("parametersView");
			}

			// Only the page size is set here. PagingDisabled and ForeverScroll are left as the
			// parameters already hold them, and that is what separates this view from the
			// scrollable one.
			parametersView.PageSize = 15;

			var c = calcFieldsConfig as GlStatementCalcFieldsConfig<GlStatement>;

			parametersView.AddColumn<GlStatement, long>(entity => entity.GlTp.Code);
			parametersView.AddCalcColumn(c, c1 => c1.CntrvAmountFormatted);
			parametersView.AddColumn<GlStatement, long>(entity => entity.ValueDate);
			parametersView.AddCalcColumn(c, c1 => c1.TrnAmountFormatted);
			parametersView.AddColumn<GlStatement, long>(entity => entity.TrnDate);
			parametersView.AddColumn<GlStatement, long>(entity => entity.DocumentNB);
			parametersView.AddColumn<GlStatement, long>(entity => entity.ChequeNB);
			parametersView.AddColumn<GlStatement, long>(entity => entity.Description);
			parametersView.AddColumnDetailAggregate<GlStatement, long, RcnBnkGl2Gl, long>(entity => entity.Results, detail => detail.Id, SR.RcnResultsCount, AggregateFunction.Count);
			parametersView.AddColumnDetailAggregate<GlStatement, long, RcnBnkGl2Bnk, long>(entity => entity.Results, detail => detail.Result.Run.StartDateTime, BL.SR.CreateDateTime, AggregateFunction.Max);
			parametersView.AddColumn<GlStatementComment, long>(p => p.Id, null, AggregateFunction.Count);
		}
	}
}
