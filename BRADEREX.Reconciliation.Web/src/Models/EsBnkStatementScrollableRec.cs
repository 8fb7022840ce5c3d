/*
 * Defines two predefined bank statement grid layouts for the ES index model that differ only in
 * their paging settings. Each overrides FillView, which checks both arguments, casts the
 * calc-field config to the type named by CalcFieldsConfigType, sets paging options and then
 * registers columns on the parameters object one call at a time. The scrollable variant disables
 * paging and turns on forever scroll with PageSize 15. The fixed variant sets only PageSize 15.
 * Column list, aggregates and totals are identical in both, so a column change usually has to be
 * made in both FillView bodies.
 */
using System;
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Data;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Reconciliation.Web.Models
{
    [ViewApplicability(Id = "12")]
    public class ViewEsBnkStatementScrollableRec : BasePredefinedView<BnkStatement, EntityViewParameters>
    {
        public ViewEsBnkStatementScrollableRec(string entityPathSuffix) : base(entityPathSuffix)
        {
        }

        /// <summary>
        /// Appending "_ES" to the shared SR.Scrollable text gives this view a code distinct from
        /// any view whose code is SR.Scrollable alone.
        /// </summary>
        protected override string Code => SR.Scrollable + "_ES";
        public override Type IndexModelType => typeof(EsBnkStatementIndexModel);

        protected override Type CalcFieldsConfigType => typeof(BnkStatementCalcFieldsConfig<BnkStatement>);

        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null) throw new ArgumentNullException("parametersView");
            if (calcFieldsConfig == null) throw new ArgumentNullException("calcFieldsConfig");

            // The cast succeeds only when the caller passes the config type declared by
            // CalcFieldsConfigType; any other ICalcFieldsConfig throws InvalidCastException here,
            // after the null checks have already run.
            var calcFields = (BnkStatementCalcFieldsConfig<BnkStatement>)calcFieldsConfig;

            // PagingDisabled and ForeverScroll are set together; the fixed view below sets neither
            // of them and keeps only PageSize.
            parametersView.PagingDisabled = true;
            parametersView.ForeverScroll = true;
            parametersView.PageSize = 15;

            parametersView.AddColumn<BnkStatement, long>(entity => entity.Account.Master.Code);
            parametersView.AddColumn<BnkStatement, long>(entity => entity.StatementTp.Code);

            // WithTotal is chained onto the counter-value amount column only; the transaction
            // amount column below has no total.
            parametersView.AddCalcColumn(calcFields, c => c.CntrvAmountFormatted).WithTotal();
            parametersView.AddColumn<BnkStatement, long>(entity => entity.ValueDate);

            parametersView.AddCalcColumn(calcFields, c => c.TrnAmountFormatted);

            parametersView.AddColumn<BnkStatement, long>(entity => entity.TrnDate);

            parametersView.AddColumn<BnkStatement, long>(entity => entity.DocumentNB);
            parametersView.AddColumn<BnkStatement, long>(entity => entity.ChequeNB);

            parametersView.AddColumn<BnkStatement, long>(entity => entity.Description);

            // Both aggregates range over the statement's Results detail rows: the first counts
            // their Ids, the second takes the latest run start time under the CreateDateTime
            // caption. For three results whose runs started at 09:00, 10:00 and 11:30, the columns
            // show 3 and 11:30.
            parametersView.AddColumnDetailAggregate<BnkStatement, long, RcnBnkGl2Bnk, long>(entity => entity.Results, detail => detail.Id, SR.RcnResultsCount, AggregateFunction.Count);
            parametersView.AddColumnDetailAggregate<BnkStatement, long, RcnBnkGl2Bnk, long>(entity => entity.Results, detail => detail.Result.Run.StartDateTime, BL.SR.CreateDateTime, AggregateFunction.Max);

            // Counts BnkStatementComment Ids and passes null as the caption argument, unlike the
            // detail aggregates above, which pass explicit resource captions.
            parametersView.AddColumn<BnkStatementComment, long>(entity => entity.Id, null, AggregateFunction.Count);
        }
    }


    /// <summary>
    /// Same columns, totals and aggregates as the scrollable view; only the paging setup in
    /// FillView differs.
    /// </summary>
    [ViewApplicability(Id = "13")]
    public class ViewEsBnkStatementFixed : BasePredefinedView<BnkStatement, EntityViewParameters>
    {
        public ViewEsBnkStatementFixed(string entityPathSuffix) : base(entityPathSuffix)
        {
        }

        protected override string Code => SR.Fixed + "_ES";
        public override Type IndexModelType => typeof(EsBnkStatementIndexModel);

        protected override Type CalcFieldsConfigType => typeof(BnkStatementCalcFieldsConfig<BnkStatement>);

        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null) throw new ArgumentNullException("parametersView");
            if (calcFieldsConfig == null) throw new ArgumentNullException("calcFieldsConfig");

            var calcFields = (BnkStatementCalcFieldsConfig<BnkStatement>)calcFieldsConfig;

            // Unlike the scrollable view, the paging flags are left untouched and only PageSize is
            // set.
            parametersView.PageSize = 15;

            parametersView.AddColumn<BnkStatement, long>(entity => entity.Account.Master.Code);
            parametersView.AddColumn<BnkStatement, long>(entity => entity.StatementTp.Code);

            parametersView.AddCalcColumn(calcFields, c => c.CntrvAmountFormatted).WithTotal();
            parametersView.AddColumn<BnkStatement, long>(entity => entity.ValueDate);

            parametersView.AddCalcColumn(calcFields, c => c.TrnAmountFormatted);

            parametersView.AddColumn<BnkStatement, long>(entity => entity.TrnDate);

            parametersView.AddColumn<BnkStatement, long>(entity => entity.DocumentNB);
            parametersView.AddColumn<BnkStatement, long>(entity => entity.ChequeNB);

            parametersView.AddColumn<BnkStatement, long>(entity => entity.Description);

            parametersView.AddColumnDetailAggregate<BnkStatement, long, RcnBnkGl2Bnk, long>(entity => entity.Results, detail => detail.Id, SR.RcnResultsCount, AggregateFunction.Count);
            parametersView.AddColumnDetailAggregate<BnkStatement, long, RcnBnkGl2Bnk, long>(entity => entity.Results, detail => detail.Result.Run.StartDateTime, BL.SR.CreateDateTime, AggregateFunction.Max);

            parametersView.AddColumn<BnkStatementComment, long>(entity => entity.Id, null, AggregateFunction.Count);
        }
    }
}
