/*
 * Defines the read-only index model for counter-party accounts, which sets the columns, sort keys
 * and quick filters for the main listing and for its lookup variant. The base class calls the
 * protected overrides to fill the view and filter parameter objects. The main view goes through a
 * static internal helper, so other code in the assembly can build the same column set without an
 * instance. Each method throws ArgumentNullException on a null parameters object before it adds
 * anything.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tech.BL.Comments;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
using System.Collections.Generic;

namespace BRADEREX.GeneralSetup.Web.Models.Account
{
    public class CounterPartyAccountIndexModel : BaseReadOnlyModel<BL.CounterPartyAccount, long>
    {
        /// <summary>
        /// Passes the path suffix and the context-dependent filters straight to the base class
        /// unchanged.
        /// </summary>
        public CounterPartyAccountIndexModel(
            string entityPathSuffix,
            IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            FillDefPredefinedSettingsView(parametersView);
        }

        /// <summary>
        /// Adds six account columns that reach through navigation paths such as
        /// Branch.Bank.Country, then two ascending sort keys and a comment-count column.
        /// </summary>
        internal static void FillDefPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }

            parametersView.AddColumn<BL.CounterPartyAccount, long>(entity => entity.Code);
            parametersView.AddColumn<BL.CounterPartyAccount, long>(entity => entity.Description);
            parametersView.AddColumn<BL.CounterPartyAccount, long>(entity => entity.AccOwner.Code);
            parametersView.AddColumn<BL.CounterPartyAccount, long>(entity => entity.Branch.Code);
            parametersView.AddColumn<BL.CounterPartyAccount, long>(entity => entity.Currency.Id);
            parametersView.AddColumn<BL.CounterPartyAccount, long>(entity => entity.Branch.Bank.Country.Description);
            // Sort keys are added with country description first and account code second.
            parametersView.AddSorting<BL.CounterPartyAccount, long>(entity => entity.Branch.Bank.Country.Description, MiroLin.BL.OrderDirection.Asc);
            parametersView.AddSorting<BL.CounterPartyAccount, long>(entity => entity.Code, MiroLin.BL.OrderDirection.Asc);
            // Adds an aggregate column using Count over EntityComment ids rather than an account
            // field, with null for the argument between the expression and the aggregate.
            parametersView.AddColumn<EntityComment, long>(entity => entity.Id, null, MiroLin.BL.AggregateFunction.Count);
        }

        /// <summary>
        /// The lookup shows fewer columns, adding the owner's country id and dropping description,
        /// branch and bank country, and it sorts by code alone.
        /// </summary>
        protected override void FillPredefinedSettingsViewLookup(EntityViewParameters parametersView)
        {
                if (parametersView == null)
                    {
                        throw new ArgumentNullException("parametersView");
                    }

            parametersView.AddColumn<BL.CounterPartyAccount, long>(entity => entity.Code);
            parametersView.AddColumn<BL.CounterPartyAccount, long>(entity => entity.AccOwner.Code);
            parametersView.AddColumn<BL.CounterPartyAccount, long>(entity => entity.AccOwner.Country.Id);
            parametersView.AddColumn<BL.CounterPartyAccount, long>(entity => entity.Currency.Id);
            parametersView.AddSorting<BL.CounterPartyAccount, long>(entity => entity.Code, MiroLin.BL.OrderDirection.Asc);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException("parametersFilter");
            }

            parametersFilter.AddFilter<BL.CounterPartyAccount, long>(entity => entity.Code);
            // Only description gets an explicit Contains operator, and the other three filters use
            // AddFilter's default operator.
            parametersFilter.AddFilter<BL.CounterPartyAccount, long>(entity => entity.Description, MiroLin.BL.FilterOperator.Contains);

            parametersFilter.AddFilter<BL.CounterPartyAccount, long>(entity => entity.AccOwner.Code);
            parametersFilter.AddFilter<BL.CounterPartyAccount, long>(entity => entity.Currency.Id);
        }
    }
}
