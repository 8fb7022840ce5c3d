/*
 * Builds the read-only list model for CorrespondenceType records keyed by short: the base class
 * calls the two overrides to get the default columns, sorting and quick filter. Neither override
 * keeps state, so each call only adds entries to the parameter object it receives.
 */
namespace BRADEREX.AccAuthorization.Web.Models.Setup
{
    using BRADEREX.AccAuthorization.BL.Setup;
    using MiroLin.BL;
    using MiroLin.BL.Localization;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using MiroLin.Web.ViewModelConfiguration;
    using MiroLin.Web.ViewModelConfiguration.Metadata;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
    using ALRIMEX.Web.Main.Models.ReadOnlyModel;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The class name itself is passed with SR, so the display name is looked up under that name.
    /// </summary>
    [DisplayEntityName(nameof(CorrespondenceTypeIndexModel), typeof(SR))]
    public class CorrespondenceTypeIndexModel : BaseReadOnlyModel<CorrespondenceType, short>
    {
        /// <summary>
        /// Both arguments go unchanged to the base class; the model adds no state of its own.
        /// </summary>
        public CorrespondenceTypeIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// Default list of correspondence types: code and description, sorted by code.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // Throws before any column or sorting is added, so a null argument leaves nothing half
            // configured.
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));

            parametersView.AddColumn<CorrespondenceType, short>(entity => entity.Code);
            // The second type argument is short, the same as the base class key, not the type of
            // the column.
            parametersView.AddColumn<CorrespondenceType, short>(entity => entity.Description);

            parametersView.AddSorting<CorrespondenceType, short>(entity => entity.Code);
        }

        /// <summary>
        /// Sets up the quick filter. Both entries start with an empty value, so the list opens
        /// unfiltered.
        /// </summary>
        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            // Throws before the filter is added.
            if (parametersFilter == null)
                throw new ArgumentNullException(nameof(parametersFilter));

            // Code uses Contains.
            parametersFilter.AddFilter<CorrespondenceType, short>(entity => entity.Code, FilterOperator.Contains, "");
        }
    }
}
