/*
 * Defines a predefined list view over BaseTransactionDI that adds the deal's financial line code
 * and description to the standard transaction columns. FillView, the override of the base view's
 * hook, appends the columns in a fixed order, then a count of EntityComment ids, then a sort on
 * transaction number. Only the two financial line columns get explicit captions, built by joining
 * the CreditLine resource with the Code and Description resources.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.Comments;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using RALRENEX.BL.Data.Transactions;
using System;
using SRDI = RALRENEX.Web.SR;

namespace RALRENEX.Web.Models.Transactions
{
    using SR = RALRENEX.BL.SR;

    /// <summary>
    /// Marked with ViewApplicability Id "1", while the renegotiation view in this namespace uses
    /// "2".
    /// </summary>
    [ViewApplicability(Id = "1")]
    public class BaseDITransactionViewWithLineInfo : BasePredefinedView<BaseTransactionDI, EntityViewParameters>
    {
        public BaseDITransactionViewWithLineInfo(string entityPathSuffix)
            : base(entityPathSuffix)
        {
        }
        /// <summary>
        /// Code comes from the web resources aliased as SRDI, because SR inside this namespace is
        /// aliased to RALRENEX.BL.SR.
        /// </summary>
        protected override string Code => SRDI.TrnPredefinedViewWithLineData;

        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            // A null parametersView throws ArgumentNullException before any column is added.
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            string path = SR.CreditLine;
            // The captions join two resource texts with one space: if CreditLine reads "Credit
            // line" and Code reads "Code", parameterCode is "Credit line Code".
            string parameterCode = path + " " + MiroLin.BL.SR.Code;
            string parameterDescription = path + " " +  MiroLin.BL.SR.Description;

            // The first eleven columns are the same, in the same order, as in the index model and
            // the renegotiation view.
            parametersView.AddColumn<BaseTransactionDI, long>(entity => entity.GeneralInfo.TrnNumber);
            parametersView.AddColumn<BaseTransactionDI, long>(entity => entity.GeneralInfo.Type.Code);
            parametersView.AddColumn<BaseTransactionDI, long>(entity => entity.GeneralInfo.Folder.Id);
            parametersView.AddColumn<BaseTransactionDI, long>(entity => entity.GeneralInfo.Portfolio.Id);
            parametersView.AddColumn<BaseTransactionDI, long>(entity => entity.Properties.TrnDate);
            parametersView.AddColumn<BaseTransactionDI, long>(entity => entity.Properties.StartDate);
            parametersView.AddColumn<BaseTransactionDI, long>(entity => entity.Properties.EndDate);
            parametersView.AddColumn<BaseTransactionDI, long>(entity => entity.Participants.Company.Master.Code);
            parametersView.AddColumn<BaseTransactionDI, long>(entity => entity.Participants.Counterparty.Master.Code);
            parametersView.AddColumn<BaseTransactionDI, long>(entity => entity.Properties.TrnCcy.Id);
            parametersView.AddColumn<BaseTransactionDI, long>(entity => entity.Properties.TrnAmount);
            // These two calls are the only ones that pass a caption as the second argument; every
            // other column takes AddColumn's default.
            parametersView.AddColumn<BaseTransactionDI, long>(entity => entity.FinancialLine.FinancialLine.Code, parameterCode);
            parametersView.AddColumn<BaseTransactionDI, long>(entity => entity.FinancialLine.FinancialLine.Description, parameterDescription);
            // The comment column is declared on EntityComment rather than BaseTransactionDI and
            // reduced with AggregateFunction.Count.
            parametersView.AddColumn<EntityComment, long>(entity => entity.Id, aggregateFunction: AggregateFunction.Count);

            // No direction is passed, so whatever AddSorting does by default applies to the
            // transaction number.
            parametersView.AddSorting<BaseTransactionDI, long>(entity => entity.GeneralInfo.TrnNumber);
        }
    }
}
