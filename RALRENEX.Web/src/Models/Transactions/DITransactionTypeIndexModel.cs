/*
 * Sets up the default read-only grid for transaction types. The columns are code, description,
 * category and subcategory, plus a count of attached comments, and rows are sorted by code in
 * ascending order. The constructor passes the path suffix and the context-dependent filters
 * straight to the base read-only model. All of the layout is built in FillPredefinedSettingsView.
 */
namespace RALRENEX.Web.Models.Transactions
{
    using MiroLin.BL;
    using MiroLin.Tech.BL.CalcFields;
    using MiroLin.Tech.BL.Comments;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using MiroLin.Web;
    using Microsoft.Extensions.DependencyInjection;
    using RALRENEX.BL.Setup.Transaction;
    using ALRIMEX.Web.Main.Models.ReadOnlyModel;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class DITransactionTypeIndexModel : BaseReadOnlyModel<DITransactionTypeVM, Int32>
    {
        public DITransactionTypeIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }






        #region overrides

        /// <summary>
        /// Fills the predefined view in the order the columns should appear, then adds the single
        /// sort.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException("parametersView");

            parametersView.AddColumn<DITransactionType, Int32>(entity => entity.Code);
            parametersView.AddColumn<DITransactionType, Int32>(entity => entity.Description);
            parametersView.AddColumn<DITransactionType, Int32>(entity => entity.Category);
            parametersView.AddColumn<DITransactionType, Int32>(entity => entity.SubCategory);
            // Counts the ids of the related EntityComment rows, so each transaction type shows how
            // many comments it has rather than a comment id.
            parametersView.AddColumn<EntityComment, Int64>(entity => entity.Id, null, AggregateFunction.Count);

            // Code is the only sort key, so rows with the same code have no further ordering set
            // here.
            parametersView
                .AddSorting<DITransactionType, Int32>(entity => entity.Code, OrderDirection.Asc);
        }



        #endregion
    }
}
