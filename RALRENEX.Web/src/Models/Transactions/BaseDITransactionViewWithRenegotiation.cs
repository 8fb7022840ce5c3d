/*
 * Defines a predefined list view over BaseTransactionDI that shows the standard transaction
 * columns plus the renegotiation group. FillView throws on a null parameters object, then appends
 * columns in a fixed order, a count of EntityComment ids and a sort on transaction number. It
 * differs from the line-info view only in that RenegotiationGroup takes the place of the two
 * financial line columns, so it sets no custom captions.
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
    /// <summary>
    /// Id "2" sets this view apart from the line-info view, which carries Id "1".
    /// </summary>
    [ViewApplicability(Id = "2")]
    public class BaseDITransactionViewWithRenegotiation : BasePredefinedView<BaseTransactionDI, EntityViewParameters>
    {
        public BaseDITransactionViewWithRenegotiation(string entityPathSuffix)
            : base(entityPathSuffix)
        {
        }
        /// <summary>
        /// Code is read from the web resources aliased as SRDI; this file declares no alias for the
        /// BL resources.
        /// </summary>
        protected override string Code => SRDI.TrnPredefinedViewWithRenegotiationData;

        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            // A null parametersView throws ArgumentNullException before any column is added.
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            // The eleven common columns keep the order used by the other transaction views, so
            // only the column after them differs.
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
            // RenegotiationGroup is read from the transaction root, not through GeneralInfo or
            // Properties like the columns above.
            parametersView.AddColumn<BaseTransactionDI, long>(entity => entity.RenegotiationGroup);
            // Comments are declared on EntityComment and shown as a count per row through
            // AggregateFunction.Count.
            parametersView.AddColumn<EntityComment, long>(entity => entity.Id, aggregateFunction: AggregateFunction.Count);

            parametersView.AddSorting<BaseTransactionDI, long>(entity => entity.GeneralInfo.TrnNumber);
        }
    }
}
