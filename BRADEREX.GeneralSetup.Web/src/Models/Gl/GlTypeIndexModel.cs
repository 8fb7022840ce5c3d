/*
 * Sets up the read-only list of GL types, which have short ids. The constructor hands its path
 * suffix and context filters to the base model. The two overrides then fill the view and
 * quick-filter parameter objects they are given, and each throws on a null object before adding
 * anything.
 */
namespace BRADEREX.GeneralSetup.Web.Models.Gl
{
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;

    using BRADEREX.GeneralSetup.BL;
    using BRADEREX.GeneralSetup.Web.Models.GroupsBase;

    using MiroLin.BL;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using ALRIMEX.Web.Main.Models.ReadOnlyModel;

    /// <summary>
    /// Read-only list of GL types with Code and Description columns, sorted by Code.
    /// </summary>
    public class GlTypeIndexModel : BaseReadOnlyModel<GlType, short>
    {
        /// <summary>
        /// The constructor does no checks of its own and passes both arguments straight to the
        /// base.
        /// </summary>
        public GlTypeIndexModel(
            string entityPathSuffix,
            IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            // Columns appear in the order added, Code then Description. Unlike
            // GlAccountIndexModel, this class overrides no separate lookup view setup.
            parametersView.AddColumn<GlType, short>(entity => entity.Code);
            parametersView.AddColumn<GlType, short>(entity => entity.Description);
            parametersView.AddSorting<GlType, short>(entity => entity.Code);
        }

        protected override void FillPredefinedQuickFilter(
            EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException(nameof(parametersFilter));
            }

            // The quick filters mirror the two columns.
            parametersFilter.AddFilter<GlType, short>(entity => entity.Code);

            // Description matches by prefix, while Code uses the default operator.
            parametersFilter.AddFilter<GlType, short>(
                    entity => entity.Description,
                    FilterOperator.Like);
        }
    }
}
