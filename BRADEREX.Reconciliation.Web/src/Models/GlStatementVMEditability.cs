/*
 * Declares the editability class for GlStatementVM and the index model for manually reconciling GL
 * statements. MnlRcnGlStatementIndexModel adds two conditions to the base filter: the statement is
 * not reconciled and its origin is Balancing. It also hides predefined views 3 and 4. The page
 * size is set after the base has filled the default view.
 */
using System;
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;
using System.Collections.Generic;

namespace BRADEREX.Reconciliation.Web.Models
{
    /// <summary>
    /// Uses the shared statement editability rules unchanged, applied to the view model type.
    /// </summary>
    public class GlStatementVMEditability : RcnStatementEditability<GlStatementVM> {}

    public class MnlRcnGlStatementIndexModel : MnlRcnEsGlStatementIndexModel<Helpers.ManualRcnBnkGlStatement>
    {
        public MnlRcnGlStatementIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters) {}

        protected override void FillPredefinedSettingsFilter(EntityFilterParameters parameters, EntityViewParameters viewParameters = null) {
            if (parameters == null) { throw new ArgumentNullException(nameof(parameters)); };

            // The base filters go in first, and the two conditions below are added on top of them.
            base.FillPredefinedSettingsFilter(parameters, viewParameters);

            parameters.AddFilter((GlStatement e) => e.RecState,
                FilterOperator.In, ReconciledEntityState.NotReconciled.ToStringEnumVal()
            );
            // The id is written in invariant culture so the filter value does not depend on the
            // server locale.
            parameters.AddFilter((GlStatement e) => e.Origin.Id, FilterOperator.Equal, StatementOriginRec.Balancing.Id.ToStringInvariant());
        }

        /// <summary>
        /// Unlike the generic base, this keeps view 2 and hides 3 and 4.
        /// </summary>
        protected override bool IsViewNonInheritable(long n) => n == 3L || n == 4L;

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView) {
            if (parametersView == null) {
                throw new System.ArgumentNullException(nameof(parametersView));
            }

            // The base fills the columns first, and the page size is set afterwards so that fill
            // cannot overwrite it.
            base.FillPredefinedSettingsView(parametersView);

            parametersView.PageSize = DefPageSize();
        }
    }
}
