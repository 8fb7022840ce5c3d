/*
 * Sets up the read-only list of AccountOperationType records, keyed by short. One override gives
 * the grid its columns and sort order, and the other gives the quick-filter fields with their
 * match operators.
 */
using BRADEREX.AccAuthorization.BL.Setup;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using MiroLin.Tech.BL.EntityProjectionSettings;
using System;
using System.Collections.Generic;
using MiroLin.BL.Localization;

namespace BRADEREX.AccAuthorization.Web.Models.Setup
{
    /// <summary>
    /// The key is a string literal, not nameof, so renaming the class leaves the SR lookup key as
    /// it is.
    /// </summary>
    [DisplayEntityName("AccountOperationTypeIndexModel", typeof(SR))]
    public class AccountOperationTypeIndexModel : BaseReadOnlyModel<AccountOperationType, short>
    {
        #region Constructors

        /// <summary>
        /// Filters from the caller's context are handed to the base class unchanged.
        /// </summary>
        public AccountOperationTypeIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        #endregion !Constructors

        /// <summary>
        /// Grid shows Code then Description, sorted by Code.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // Throws before any column is added, so a null view never reaches AddColumn.
            if (parametersView == null)
                throw new ArgumentNullException("parametersView");


            // The second type argument is the entity's short key, not the column's type, which is
            // why Description below also uses short.
            parametersView.AddColumn<AccountOperationType, short>(entity => entity.Code);
            parametersView.AddColumn<AccountOperationType, short>(entity => entity.Description);
            parametersView.AddSorting<AccountOperationType, short>(entity => entity.Code);
        }

        /// <summary>
        /// Sets which fields the quick-filter bar offers and how each one is matched.
        /// </summary>
        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            // Same fail-fast check as the view method, done before any filter is registered.
            if (parametersFilter == null)
                throw new ArgumentNullException("parametersFilter");

            // Empty values leave the filters unset; Code matches exactly, Description by prefix.
            parametersFilter.AddFilter<AccountOperationType, short>(entity => entity.Code, MiroLin.BL.FilterOperator.Equal, "");
            parametersFilter.AddFilter<AccountOperationType, short>(entity => entity.Description, MiroLin.BL.FilterOperator.Like, "");
        }
    }
}
