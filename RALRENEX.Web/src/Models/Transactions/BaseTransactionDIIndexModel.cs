/*
 * Provides the read-only index model for BaseTransactionDI entities keyed by long. Construction
 * hands the entity path suffix and the context-dependent filters straight to BaseReadOnlyModel.
 * FillPredefinedSettingsView fills the predefined settings view with the eleven common transaction
 * columns, a count of EntityComment ids and a sort on transaction number. The two predefined views
 * in this namespace start from the same columns and add their own.
 */
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Comments;
using MiroLin.Tech.BL.EntityProjectionSettings;
using RALRENEX.BL.Data.Transactions;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
using System.Collections.Generic;
using SR = RALRENEX.Web.SR;

namespace RALRENEX.Web.Models.Transactions
{
    /// <summary>
    /// The display name key AllTransactions is looked up in typeof(BL.SR), not in the web resources
    /// aliased as SR in this file.
    /// </summary>
    [DisplayEntityName("AllTransactions", typeof(BL.SR))]
    public class BaseTransactionDIIndexModel : BaseReadOnlyModel<BaseTransactionDI, long>
    {
        /// <summary>
        /// contextDependentFilters goes to the base unchanged; this class never reads it.
        /// </summary>
        public BaseTransactionDIIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // A null parametersView throws ArgumentNullException and nothing is added to it.
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            // A column added or removed here changes only this view; the two predefined views list
            // their own copies of the same columns.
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
            // The last column counts EntityComment ids with AggregateFunction.Count instead of
            // listing comment values.
            parametersView.AddColumn<EntityComment, long>(entity => entity.Id, aggregateFunction: AggregateFunction.Count);

            parametersView.AddSorting<BaseTransactionDI, long>(entity => entity.GeneralInfo.TrnNumber);
        }
    }
}
