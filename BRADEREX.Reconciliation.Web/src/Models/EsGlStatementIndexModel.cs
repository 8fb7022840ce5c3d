/*
 * Sets up the grid model for ES bank GL statements on the shared manual-reconciliation base. It
 * hides predefined views 2 and 4 and fills the default view from PointpPredefinedViews. It also
 * applies the base default page size.
 */
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.Web.Models.ManualReconciliation;

using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using System.Collections.Generic;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;

namespace BRADEREX.Reconciliation.Web.Models
{
    public class EsGlStatementIndexModel : MnlRcnEsGlStatementIndexModel<Helpers.ESBnkGlStatement>
    {
        public EsGlStatementIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters) {}

        /// <summary>
        /// Replaces the base set of 2, 3 and 4, so view 3 stays available in this grid.
        /// </summary>
        protected override bool IsViewNonInheritable(long n) => n == 2L || n == 4L;

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView) {
            if (parametersView == null) {
                throw new System.ArgumentNullException(nameof(parametersView));
            }

            // The cast yields null when CalcFieldsConfig is another type, and FillEsGlView then
            // receives null.
            var c = CalcFieldsConfig as GlStatementCalcFieldsConfig<GlStatement>;

            PointpPredefinedViews.FillEsGlView(parametersView, c);

            // Set after FillEsGlView so the view filler cannot overwrite it.
            parametersView.PageSize = DefPageSize();
        }
    }
}
