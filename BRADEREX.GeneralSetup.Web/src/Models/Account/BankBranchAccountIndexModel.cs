/*
 * Supplies the predefined grid, lookup and quick-filter settings for read-only listings of bank
 * branch accounts. Each override throws on a null argument and then adds column, sorting or filter
 * entries to the parameters object it receives. The full view and the lookup show different owner
 * columns: the full view shows the owner bank's country description, and the lookup shows the
 * owner's country id. Only the full view adds a comment count.
 */
using BRADEREX.GeneralSetup.BL;
using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.Tech.BL.Comments;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.GeneralSetup.Web.Models.Account
{
    public class BankBranchAccountIndexModel : BaseReadOnlyModel<BankBranchAccount, long>
    {
        public BankBranchAccountIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters) { }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));
            // Columns in the full grid are code, description, owner code, currency id and the
            // owner bank's country description.
            parametersView.AddColumn<BankBranchAccount, long>(entity => entity.Code);
            parametersView.AddColumn<BankBranchAccount, long>(entity => entity.Description);
            parametersView.AddColumn<BankBranchAccount, long>(entity => entity.AccOwner.Code);
            parametersView.AddColumn<BankBranchAccount, long>(entity => entity.Currency.Id);
            parametersView.AddColumn<BankBranchAccount, long>(entity => entity.AccOwner.Bank.Country.Description);
            // Sorting is added by country description first and then by code.
            parametersView.AddSorting<BankBranchAccount, long>(entity => entity.AccOwner.Bank.Country.Description);
            parametersView.AddSorting<BankBranchAccount, long>(entity => entity.Code);
            // Counts EntityComment ids with an aggregate instead of listing them, so this column
            // holds a number rather than comment text.
            parametersView.AddColumn<EntityComment, long>(entity => entity.Id, aggregateFunction: AggregateFunction.Count);
        }

        /// <summary>
        /// The lookup grid is narrower than the main view and is sorted only by code.
        /// </summary>
        protected override void FillPredefinedSettingsViewLookup(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));
            parametersView.AddColumn<BankBranchAccount, long>(entity => entity.Code);
            parametersView.AddColumn<BankBranchAccount, long>(entity => entity.AccOwner.Code);
            // This uses the owner's own Country reference, not the path through AccOwner.Bank that
            // the full view uses.
            parametersView.AddColumn<BankBranchAccount, long>(entity => entity.AccOwner.Country.Id);
            parametersView.AddColumn<BankBranchAccount, long>(entity => entity.Currency.Id);
            parametersView.AddSorting<BankBranchAccount, long>(entity => entity.Code);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
                throw new ArgumentNullException(nameof(parametersFilter));
            // Code, owner code and currency id are matched with Like, and description with
            // Contains.
            parametersFilter.AddFilter<BankBranchAccount, long>(entity => entity.Code, FilterOperator.Like);
            parametersFilter.AddFilter<BankBranchAccount, long>(entity => entity.Description, FilterOperator.Contains);
            parametersFilter.AddFilter<BankBranchAccount, long>(entity => entity.AccOwner.Code,FilterOperator.Like);
            parametersFilter.AddFilter<BankBranchAccount, long>(entity => entity.Currency.Id, FilterOperator.Like);
        }
    }
}
