/*
 * Supplies the default grid layout and quick-filter fields for a read-only list of AttachmentType
 * records keyed by short. The constructor forwards its arguments to BaseReadOnlyModel unchanged.
 * FillPredefinedSettingsView adds four columns and a sort on Name, and FillPredefinedQuickFilter
 * adds two filters. Each override throws ArgumentNullException on a null parameter object before
 * adding anything.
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

    [DisplayEntityName(nameof(AttachmentType), typeof(SR))]
    public class AttachmentTypeIndexModel : BaseReadOnlyModel<AttachmentType, short>
    {
        public AttachmentTypeIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters) { }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null) throw new ArgumentNullException(nameof(parametersView));

            parametersView.AddColumn<AttachmentType, short>(entity => entity.Name);
            parametersView.AddColumn<AttachmentType, short>(entity => entity.Description);
            parametersView.AddColumn<AttachmentType, short>(entity => entity.Extension);
            parametersView.AddColumn<AttachmentType, short>(entity => entity.IsPredefined);

            // The default order is ascending by Name, which is also the first column.
            parametersView.AddSorting<AttachmentType, short>(entity => entity.Name, OrderDirection.Asc);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null) throw new ArgumentNullException(nameof(parametersFilter));

            // Name uses exact equality, while Description uses a contains test. Extension and
            // IsPredefined are shown as columns but get no quick filter.
            parametersFilter.AddFilter<AttachmentType, short>(entity => entity.Name, FilterOperator.Equal, string.Empty);
            parametersFilter.AddFilter<AttachmentType, short>(entity => entity.Description, FilterOperator.Contains, string.Empty);
        }
    }
}
