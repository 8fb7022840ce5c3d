/*
 * Defines the index models for two GL balance views: an impact analysis and a balance-by-date
 * listing. Each model picks the data-processing type that produces its rows. It then adds its own
 * leading columns, and for the by-date view a grouping, before calling the base class to add the
 * shared settings. Quick filters work the same way: a filter on account id is added, then the base
 * filters follow.
 */
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.Tech.BL.Data;
using MiroLin.Tech.BL.BalanceEngine;
using ALRIMEX.Web.Main.Models.ReconciliationResult;
using System;
using System.Collections.Generic;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Reconciliation.Web.Models.Data
{
    /// <summary>
    /// Index model for the GL balance analysis view, built on the impact base with the
    /// statement-origin and status type arguments.
    /// </summary>
    [DisplayEntityName("BalanceAnalysisGl", typeof(SR))]
    public class GlBalanceImpactIndexModel : BalanceImpactIndexModelBase<GlBalanceImpactI, GlAccount2Rec, GlStatementBalanceImpactOrigin, ReconciledEntityDefStatus, BalTypeRec>
    {
        public GlBalanceImpactIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : 
            base(entityPathSuffix, contextDependentFilters) { }

        /// <summary>
        /// Rows for this grid come from GlBalanceImpactDataProcessing, not from a plain entity
        /// query.
        /// </summary>
        protected override MiroLin.Tech.BL.Data.IDataProcessing GetDataProcessingFactory()
        {
            return GetDataProcessing<GlBalanceImpactDataProcessing>();
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));

            // Account code and GL type code are added before the base call, so they come before
            // any columns the base adds.
            parametersView.AddColumn<GlBalanceImpactI, Int64>(entity => entity.Acc.Master.Code);
            parametersView.AddColumn<GlBalanceImpactI, Int64>(entity => entity.GlTp.Code);

            base.FillPredefinedSettingsView(parametersView);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
                throw new ArgumentNullException(nameof(parametersFilter));

            // Filters on the account's Id while the column shows Master.Code, so the filter works
            // on the key and not the displayed code.
            parametersFilter.AddFilter<GlBalanceImpactI, Int64>(entity => entity.Acc.Id);

            base.FillPredefinedQuickFilter(parametersFilter);
        }
    }

    /// <summary>
    /// Index model for the GL balance-by-date view, whose rows come from
    /// GlBalanceImpact2DataProcessing.
    /// </summary>
    [DisplayEntityName("BalanceByDateGl", typeof(SR))]
    public class GlBalanceImpact2IndexModel : BalanceImpact2IndexModelBase<GlBalanceImpact2I, GlAccount2Rec, ReconciledEntityDefStatus, BalTypeRec>
    {
        public GlBalanceImpact2IndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : 
            base(entityPathSuffix, contextDependentFilters) { }

        protected override MiroLin.Tech.BL.Data.IDataProcessing GetDataProcessingFactory()
        {
            return GetDataProcessing<GlBalanceImpact2DataProcessing>();
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));

            parametersView.AddColumn<GlBalanceImpact2I, Int64>(entity => entity.Acc.Master.Code);
            // The account code appears as a column and also groups the rows, so each account's
            // balances are collected under one header.
            parametersView.AddGrouping<GlBalanceImpact2I, Int64>(entity => entity.Acc.Master.Code);

            base.FillPredefinedSettingsView(parametersView);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
                throw new ArgumentNullException(nameof(parametersFilter));

            // Same account-id quick filter as the impact view, added before the base filters.
            parametersFilter.AddFilter<GlBalanceImpact2I, Int64>(entity => entity.Acc.Id);

            base.FillPredefinedQuickFilter(parametersFilter);
        }
    }
}
