/*
 * Defines the read-only list model for CashRcnResultStatsFilter entities keyed by long. The
 * constructor passes the path suffix and the context-dependent filters unchanged to the base
 * model. The single override fills the predefined view with five columns and one ascending sort on
 * Code.
 */
using BRADEREX.Cash.BL.Data.Portlets.Reconciliation;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
using System.Collections.Generic;

namespace BRADEREX.Cash.Web.Models.CashRcnResultStatsPortlet
{

    #region CashRcnResultStatsIndexModel.cs

    public class CashRcnResultStatsFilterIndexModel : BaseReadOnlyModel<CashRcnResultStatsFilter, long>
    {
        public CashRcnResultStatsFilterIndexModel(String entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// Receives the view parameters to populate. Each column is registered in call order, and
        /// the Profile.Code column reaches through the Profile navigation property.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // A null view is rejected before any column is added, so no partial configuration is
            // applied.
            if (parametersView == null) throw new ArgumentNullException("parametersView");
            parametersView.AddColumn<CashRcnResultStatsFilter, long>(entity => entity.Code);
            parametersView.AddColumn<CashRcnResultStatsFilter, long>(entity => entity.IsDefault);
            parametersView.AddColumn<CashRcnResultStatsFilter, long>(entity => entity.Profile.Code);
            parametersView.AddColumn<CashRcnResultStatsFilter, long>(entity => entity.DateFilterType);
            parametersView.AddColumn<CashRcnResultStatsFilter, long>(entity => entity.DefaultView);
            // Rows are ordered by Code, smallest first.
            parametersView.AddSorting<CashRcnResultStatsFilter, long>(entity => entity.Code, OrderDirection.Asc);
        }
    }

    #endregion

}
