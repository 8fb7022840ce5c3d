/*
 * Sets up the read-only list model for bank accounts: the main grid with branch, country and a
 * comment count, a shorter lookup grid, and the quick filter fields. The constructor passes its
 * arguments to the base class. Each override throws ArgumentNullException on null and then adds
 * columns, sortings or filters to the parameter object it is given.
 */
using System;
using System.Collections.Generic;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.BL;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tech.BL.Comments;

namespace BRADEREX.GeneralSetup.Web.Models.Account
{
    public class BankAccountIndexModel : BaseReadOnlyModel<BankAccount, long>
    {
        public BankAccountIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters) { }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));

            // Six BankAccount columns; the last one reaches through Branch and Bank to the country
            // description.
            parametersView.AddColumn<BankAccount, long>(entity => entity.Code);
            parametersView.AddColumn<BankAccount, long>(entity => entity.Description);
            parametersView.AddColumn<BankAccount, long>(entity => entity.AccOwner.Code);
            parametersView.AddColumn<BankAccount, long>(entity => entity.Branch.Code);
            parametersView.AddColumn<BankAccount, long>(entity => entity.Currency.Id);
            parametersView.AddColumn<BankAccount, long>(entity => entity.Branch.Bank.Country.Description);

            // Two sortings are added in this order, country description first and then code, both
            // ascending.
            parametersView.AddSorting<BankAccount, long>(entity => entity.Branch.Bank.Country.Description, OrderDirection.Asc);
            parametersView.AddSorting<BankAccount, long>(entity => entity.Code, OrderDirection.Asc);

            // This column is typed on EntityComment, not BankAccount, and counts comment ids
            // through the Count aggregate; it is added after the sortings.
            parametersView.AddColumn<EntityComment, long>(entity => entity.Id, aggregateFunction: AggregateFunction.Count);
        }

        /// <summary>
        /// The lookup grid drops description, branch and country description and shows the owner's
        /// country id.
        /// </summary>
        protected override void FillPredefinedSettingsViewLookup(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));

            parametersView.AddColumn<BankAccount, long>(entity => entity.Code);
            parametersView.AddColumn<BankAccount, long>(entity => entity.AccOwner.Code);
            parametersView.AddColumn<BankAccount, long>(entity => entity.AccOwner.Country.Id);
            parametersView.AddColumn<BankAccount, long>(entity => entity.Currency.Id);

            parametersView.AddSorting<BankAccount, long>(entity => entity.Code, OrderDirection.Asc);
        }

        /// <summary>
        /// Quick filter: Description uses Contains for partial matches, and the other fields use
        /// the default operator.
        /// </summary>
        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
                throw new ArgumentNullException(nameof(parametersFilter));

            parametersFilter.AddFilter<BankAccount, long>(entity => entity.Code);
            parametersFilter.AddFilter<BankAccount, long>(entity => entity.Description, FilterOperator.Contains);
            parametersFilter.AddFilter<BankAccount, long>(entity => entity.AccOwner.Code);
            parametersFilter.AddFilter<BankAccount, long>(entity => entity.Currency.Id);
        }
    }
}
