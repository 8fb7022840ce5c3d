/*
 * Defines a predefined bank statement view that shows the GL types each statement is linked to.
 * FillView checks its arguments, casts the calc-field config, enables best-fit widths and frozen
 * columns, disables paging and turns on forever scroll. It then adds the columns and, last, an
 * ascending sort on transaction date. The comment count, reconciliation state, company, account
 * and statement type columns are passed isFrozenColumn. The linked GL types and counter-value
 * amount calc columns carry totals.
 */
using System;
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Data;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Reconciliation.Web.Models
{
    [ViewApplicability(Id = "15")]
    public class ViewBnkStatementWithGlTypes : BasePredefinedView<BnkStatement, EntityViewParameters>
    {
        public ViewBnkStatementWithGlTypes(string entityPathSuffix) : base(entityPathSuffix)
        {
        }

        protected override string Code => SR.PredefView_LinkedGlTypes;
        protected override Type CalcFieldsConfigType => typeof(BnkStatementCalcFieldsConfig<BnkStatement>);

        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null) throw new ArgumentNullException("parametersView");
            if (calcFieldsConfig == null) throw new ArgumentNullException("calcFieldsConfig");
            var calcFields = (BnkStatementCalcFieldsConfig<BnkStatement>)calcFieldsConfig;

            parametersView.ColumnsWidthBestFit = true;
            parametersView.AllowFrozenColumns = true;
            // No PageSize is set here, unlike the ES scrollable view, which pairs these same two
            // flags with a size of 15.
            parametersView.PagingDisabled = true;
            parametersView.ForeverScroll = true;

            parametersView.AddColumn<BnkStatementComment, long>(entity => entity.Id, null, AggregateFunction.Count, isFrozenColumn: true);
            parametersView.AddColumn<BnkStatement, long>(entity => entity.RecState, isFrozenColumn: true);
            // Takes the maximum Activity value across the runs of the statement's Results; for
            // runs with Activity values 2 and 5 the column shows 5.
            parametersView.AddColumnDetailAggregate<BnkStatement, long, RcnBnkGl2Bnk, long>(entity => entity.Results, detail => detail.Result.Run.Activity, BL.SR.ReconciliationResultActivity, AggregateFunction.Max);
            // Company is read from the account master's owner code, while the next column reads
            // the master's own code. Each is given its own resource caption.
            parametersView.AddColumn<BnkStatement, long>(entity => entity.Account.Master.AccOwner.Code, 
                caption: BL.SR.Company, isFrozenColumn: true);
            parametersView.AddColumn<BnkStatement, long>(entity => entity.Account.Master.Code, 
                caption: BL.SR.Account, isFrozenColumn: true);
            parametersView.AddColumn<BnkStatement, long>(entity => entity.StatementTp.Code, isFrozenColumn: true);
            // LinkedGlTypes comes from the cast calc-field config, so this column depends on that
            // config exposing the member. WithTotal is chained onto it as well as onto the
            // counter-value amount.
            parametersView.AddCalcColumn(calcFields, c => c.LinkedGlTypes).WithTotal();
            parametersView.AddColumn<BnkStatement, long>(entity => entity.TrnDate);
            parametersView.AddColumn<BnkStatement, long>(entity => entity.ValueDate);
            parametersView.AddCalcColumn(calcFields, c => c.CntrvAmountFormatted).WithTotal();
            parametersView.AddColumn<BnkStatement, long>(entity => entity.Description);
            parametersView.AddColumn<BnkStatement, long>(entity => entity.ChequeNB);
            parametersView.AddColumn<BnkStatement, long>(entity => entity.DocumentNB);

            // The sort is registered after all columns and orders rows by TrnDate ascending.
            parametersView.AddSorting<BnkStatement, long>(t => t.TrnDate, OrderDirection.Asc);
        }
    }
}
