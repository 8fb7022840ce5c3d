/*
 * Defines a predefined bank statement view whose amount column is shown signed according to the
 * IsDebit flag. FillView checks its arguments and adds reconciliation state, a count of linked
 * results, and the account, statement type and value date columns. It then adds IsDebit and Amount
 * and attaches a format expression to the amount column that refers to both by property path. The
 * transaction date, document number and two description columns follow.
 */
using MiroLin.BL;
using System;
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Data;
using MiroLin.BL.DB;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Reconciliation.Web.Models
{
    [ViewApplicability(Id = "14")]
    public class ViewBnkStatementAmountExpression : BasePredefinedView<BnkStatement, EntityViewParameters>
    {
        public ViewBnkStatementAmountExpression(string entityPathSuffix) : base(entityPathSuffix)
        {
        }

        /// <summary>
        /// Unlike the other views, Code is a literal string rather than a resource lookup.
        /// </summary>
        protected override string Code => "Amount by Direction";
        protected override Type CalcFieldsConfigType => typeof(BnkStatementCalcFieldsConfig<BnkStatement>);

        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null) throw new ArgumentNullException("parametersView");
            if (calcFieldsConfig == null) throw new ArgumentNullException("calcFieldsConfig");

            parametersView.AddColumn<BnkStatement, long>(entity => entity.RecState);
            parametersView.AddColumnDetailAggregate<BnkStatement, long, RcnBnkGl2Bnk, long>(entity => entity.Results, detail => detail.Id, SR.RcnResultsCount, AggregateFunction.Count);

            parametersView.AddColumn<BnkStatement, long>(entity => entity.Account.Master.Code, caption: BL.SR.Acc);
            parametersView.AddColumn<BnkStatement, long>(entity => entity.StatementTp.Code);
            parametersView.AddColumn<BnkStatement, long>(entity => entity.ValueDate);

            // Both column parameters are kept because the expression below needs their property
            // paths, so IsDebit has to be added before the format function is built.
            EntityViewColumnParameter signColumn = parametersView.AddColumn<BnkStatement, long>(e => e.IsDebit);
            EntityViewColumnParameter amountColumn = parametersView.AddColumn<BnkStatement, long>(e => e.Amount);

            // The placeholders index the Arguments array: {0} is Amount and {1} is IsDebit, so
            // reordering the array changes the result. Amount 250 with IsDebit true gives 250, and
            // with IsDebit false gives -250, returned as a decimal.
            amountColumn.AddColumnFormatFunction(
                new ColumnFunctionDTO()
                {
                    ColumnFunction = ColumnFunction.Expression,
                    Expression = "IF({1} = true, {0}, {0} * -1)",
                    ReturnType = ColumnFunctionReturnType.Decimal,
                    Arguments = new[]
                    {
                        new FieldExpressionArgument(){ IsField = true, Value = amountColumn.GetPropertyPathInfo()},
                        new FieldExpressionArgument(){ IsField = true, Value = signColumn.GetPropertyPathInfo()}
                    }
                });

            parametersView.AddColumn<BnkStatement, long>(entity => entity.TrnDate);
            parametersView.AddColumn<BnkStatement, long>(entity => entity.DocumentNB);
            parametersView.AddColumn<BnkStatement, long>(entity => entity.Description);
            parametersView.AddColumn<BnkStatement, long>(entity => entity.Description2);
        }
    }
}
