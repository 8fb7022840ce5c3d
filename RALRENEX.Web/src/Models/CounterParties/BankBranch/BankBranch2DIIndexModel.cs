/*
 * Sets up the default read-only list for BankBranch2DI records, which are keyed by int.
 * FillPredefinedSettingsView adds the branch's code, description and Domicliation, the parent
 * bank's code and description, and the extension's Notes, sorted by branch code ascending.
 * FillPredefinedQuickFilter adds an exact code filter and a contains description filter. Each
 * method throws ArgumentNullException on a null argument.
 */
namespace RALRENEX.Web.Models.CounterParties.BankBranch
{
    using System;
    using System.Collections.Generic;

    using MiroLin.BL;
    using ALRIMEX.Web.Main.Models.ReadOnlyModel;
    using MiroLin.Tech.BL.EntityProjectionSettings;

    using RALRENEX.BL.Setup.Parties;

    public class BankBranch2DIIndexModel : BaseReadOnlyModel<BankBranch2DI, int>
    {
        public BankBranch2DIIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }

            parametersView.AddColumn<BankBranch2DI, int>(entity => entity.Master.Code);
            parametersView.AddColumn<BankBranch2DI, int>(entity => entity.Master.Description);
            parametersView.AddColumn<BankBranch2DI, int>(entity => entity.Master.Domicliation);
            // The parent bank is reached through Master.Bank, so these two columns describe the
            // bank that owns the branch.
            parametersView.AddColumn<BankBranch2DI, int>(entity => entity.Master.Bank.Code);
            parametersView.AddColumn<BankBranch2DI, int>(entity => entity.Master.Bank.Description);
            // These are this branch extension's own notes, not the parent bank's notes.
            parametersView.AddColumn<BankBranch2DI, int>(entity => entity.Notes);

            parametersView.AddSorting<BankBranch2DI, int>(entity => entity.Master.Code, OrderDirection.Asc);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException("parametersFilter");
            }

            // Code matches exactly and description matches by Contains. Both filters start empty.
            parametersFilter.AddFilter<BankBranch2DI, int>(entity => entity.Master.Code, FilterOperator.Equal, string.Empty);
            parametersFilter.AddFilter<BankBranch2DI, int>(entity => entity.Master.Description, FilterOperator.Contains, string.Empty);
        }
    }
}
