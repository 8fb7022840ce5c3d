/*
 * Supplies the default grid layout and quick-filter fields for a read-only list of AttachmentRole
 * records keyed by short. The constructor hands the path suffix and context-dependent filters
 * straight to BaseReadOnlyModel. Each of the two overrides only appends settings to the parameter
 * object it receives, and each throws ArgumentNullException when that object is null.
 */
namespace BRADEREX.GeneralSetup.Web.Models.AttachmentModel
{
    using MiroLin.BL;
    using MiroLin.BL.Localization;
    using MiroLin.Tech.BL.Attachments;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using System;
    using System.Collections.Generic;
    using ALRIMEX.Web.Main.Models.ReadOnlyModel;

    [DisplayEntityName(nameof(AttachmentRole), typeof(SR))]
    public class AttachmentRoleIndexModel : BaseReadOnlyModel<AttachmentRole, short>
    {
        public AttachmentRoleIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters) { }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null) throw new ArgumentNullException(nameof(parametersView));

            // Code and Description are the only columns; Code is also the sort key below.
            parametersView.AddColumn<AttachmentRole, short>(entity => entity.Code);
            parametersView.AddColumn<AttachmentRole, short>(entity => entity.Description);

            // A single sort key is set: ascending by Code.
            parametersView.AddSorting<AttachmentRole, short>(entity => entity.Code, OrderDirection.Asc);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null) throw new ArgumentNullException(nameof(parametersFilter));

            // Code is matched by equality and Description by a contains test; both filters are
            // registered with a blank starting value.
            parametersFilter.AddFilter<AttachmentRole, short>(entity => entity.Code, FilterOperator.Equal, string.Empty);
            parametersFilter.AddFilter<AttachmentRole, short>(entity => entity.Description, FilterOperator.Contains, string.Empty);
        }
    }
}
