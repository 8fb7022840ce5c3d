/*
 * Defines a read-only list model for RcnStatsByDateFilter records keyed by long; its override
 * fills a supplied view-parameters object with eight columns and one sort on Code.
 */
namespace BRADEREX.Reconciliation.Web.Models.RcnStatsByDatePortlet
{
    using System;
    using System.Collections.Generic;
    using BRADEREX.Reconciliation.BL.Data.Portlets;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using ALRIMEX.Web.Main.Models.ReadOnlyModel;

    public class RcnStatsByDateFilterIndexModel : BaseReadOnlyModel<RcnStatsByDateFilter, long>
    {
        /// <summary>
        /// Hands the path suffix and context-dependent filters unchanged to the base model; no
        /// state is added here.
        /// </summary>
        public RcnStatsByDateFilterIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
         : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // A null view throws ArgumentNullException before any column is added, so nothing is
            // half-filled.
            if (parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }

            parametersView.AddColumn<RcnStatsByDateFilter, long>(entity => entity.Code);
            parametersView.AddColumn<RcnStatsByDateFilter, long>(entity => entity.IsDefault);
            // Reads Code through the Profile navigation property, not from the filter itself.
            parametersView.AddColumn<RcnStatsByDateFilter, long>(entity => entity.Profile.Code);
            parametersView.AddColumn<RcnStatsByDateFilter, long>(entity => entity.DateFilterType);
            parametersView.AddColumn<RcnStatsByDateFilter, long>(entity => entity.DateStep);
            parametersView.AddColumn<RcnStatsByDateFilter, long>(entity => entity.DateFrom);
            parametersView.AddColumn<RcnStatsByDateFilter, long>(entity => entity.DateTo);
            parametersView.AddColumn<RcnStatsByDateFilter, long>(entity => entity.DefaultView);

            // Code is the only sort registered here.
            parametersView.AddSorting<RcnStatsByDateFilter, long>(entity => entity.Code);
        }
    }
}
