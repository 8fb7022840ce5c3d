/*
 * Defines a predefined general-ledger statement view, applicable under id "13", that plugs into
 * EsGlStatementIndexModel and takes its formatted amounts from GlStatementCalcFieldsConfig.
 * FillView sets a page size of 15 without touching the paging flags. It then adds columns in
 * display order, with totals on both formatted amount columns. Two aggregates over the Results
 * detail follow: a count of links and the latest run start time.
 */
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Data;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Reconciliation.Web.Models
{
	[ViewApplicability(Id = "13")]
	public class ViewEsGlStatementFixed : BasePredefinedView<GlStatement, EntityViewParameters>
	{
		public ViewEsGlStatementFixed(string entityPathSuffix) : base(entityPathSuffix) { }

		/// <summary>
		/// The view code is the SR.Fixed resource string with "_ES" appended.
		/// </summary>
		protected override string Code => SR.Fixed + @"_ES";

		public override System.Type IndexModelType => typeof(EsGlStatementIndexModel);

		protected override System.Type CalcFieldsConfigType => typeof(GlStatementCalcFieldsConfig<GlStatement>);

		protected override void FillView(EntityViewParameters parametersView, MiroLin.Tech.BL.CalcFields.ICalcFieldsConfig calcFieldsConfig)
		{
			if(parametersView == null) throw new System.ArgumentNullException(nameof(parametersView));

			parametersView.PageSize = 15;

			parametersView.AddColumn<GlStatement, long>(entity => entity.Account.Master.Code);
			parametersView.AddColumn<GlStatement, long>(entity => entity.GlTp.Code);

			// The as-cast gives null, not an exception, if the supplied config is of another type.
			var config = calcFieldsConfig as GlStatementCalcFieldsConfig<GlStatement>;

			parametersView.AddCalcColumn(config, c => c.CntrvAmountFormatted).WithTotal();
			parametersView.AddColumn<GlStatement, long>(entity => entity.ValueDate);
			parametersView.AddCalcColumn(config, c => c.TrnAmountFormatted).WithTotal();
			parametersView.AddColumn<GlStatement, long>(entity => entity.TrnDate);
			parametersView.AddColumn<GlStatement, long>(entity => entity.DocumentNB);
			parametersView.AddColumn<GlStatement, long>(entity => entity.ChequeNB);
			parametersView.AddColumn<GlStatement, long>(entity => entity.Description);
			// Counts the RcnBnkGl2Gl links in Results.
			parametersView.AddColumnDetailAggregate<GlStatement, long, RcnBnkGl2Gl, long>(entity => entity.Results, detail => detail.Id, SR.RcnResultsCount, AggregateFunction.Count);
			// Takes the Max start time of the runs reached through the Results links, which is the
			// most recent one.
			parametersView.AddColumnDetailAggregate<GlStatement, long, RcnBnkGl2Bnk, long>(entity => entity.Results, detail => detail.Result.Run.StartDateTime, BRADEREX.Reconciliation.BL.SR.CreateDateTime, AggregateFunction.Max);

			// Counts the statement's own Id; this column is added last.
			parametersView.AddColumn<GlStatement, long>(p => p.Id, null, AggregateFunction.Count);

		}

	}
}
