/*
 * Read-only list model for folders that fills in the predefined columns, sorting and quick filters
 * the base read-only model asks for. The full grid shows id, description, currency id, company
 * code and counterparty code. The lookup view shows only id and description. Both views sort by id
 * ascending, and the lookup filter setup adds nothing.
 */
namespace BRADEREX.GeneralSetup.Web.Models.Folder
{
    using BRADEREX.GeneralSetup.BL;
    using MiroLin.BL;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using ALRIMEX.Web.Main.Models.ReadOnlyModel;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class FolderIndexModel : BaseReadOnlyModel<BL.Folder, string>
    {
        public FolderIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // Each Fill method throws ArgumentNullException on a null settings object before
            // adding anything to it.
            if (parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }

            parametersView.AddColumn<BL.Folder>(entity => entity.Id);
            parametersView.AddColumn<BL.Folder>(entity => entity.Description);
            // Related entities are reached through navigation paths, so this column shows the
            // currency's id rather than the currency itself; company and counterparty show their
            // codes the same way.
            parametersView.AddColumn<BL.Folder>(entity => entity.Currency.Id);
            parametersView.AddColumn<BL.Folder>(entity => entity.Company.Code);
            parametersView.AddColumn<BL.Folder>(entity => entity.Counterparty.Code);
            parametersView.AddSorting<BL.Folder>(entity => entity.Id, OrderDirection.Asc);
        }

        protected override void FillPredefinedSettingsViewLookup(EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }

            parametersView.AddColumn<BL.Folder>(entity => entity.Id);
            parametersView.AddColumn<BL.Folder>(entity => entity.Description);
            parametersView.AddSorting<BL.Folder>(entity => entity.Id, OrderDirection.Asc);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException("parametersFilter");
            }

            // Both quick filters start with an empty value: id uses an exact match and description
            // a contains match.
            parametersFilter.AddFilter<BL.Folder>(entity => entity.Id, FilterOperator.Equal, string.Empty);
            parametersFilter.AddFilter<BL.Folder>(entity => entity.Description, FilterOperator.Contains, string.Empty);
        }

        /// <summary>
        /// Left empty, so the folder lookup gets no predefined filters.
        /// </summary>
        protected override void FillPredefinedSettingsFilterLookup(EntityFilterParameters parametersFilter, EntityViewParameters viewParameters = null)
        {
        }
    }
}
