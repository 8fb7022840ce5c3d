/*
 * Configures a read-only listing of import-status portlet filter entities keyed by long. The base
 * model is built from a path suffix and context-dependent filters. The calculated-field config
 * chosen by the factory override is read back through CalcFieldsConfig when the predefined view
 * adds its calculated column. The predefined view shows code, default flag, profile code, period,
 * the calculated entity name, default view and layout id, sorted ascending by code.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.Dashboards.ImportStatusPortlet;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Administration.Web.Models.ImportStatusPortlet
{
    public class ImportStatusPortletFilterIndexModel : BaseReadOnlyModel<ImportStatusPortletFilter, long>
    {
        public ImportStatusPortletFilterIndexModel(string entityPathSuffix,
            IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// Selects ImportStatusPortletFilterFieldsConfig as the calculated-field config; the cast
        /// before the EntityName column in FillPredefinedSettingsView depends on this choice.
        /// </summary>
        protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
        {
            return base.GetCalcFieldsConfig<ImportStatusPortletFilterFieldsConfig, object>();
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // A null view parameter set is rejected before any column or sorting is added.
            if (parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }

            parametersView.AddColumn<ImportStatusPortletFilter, long>(
                entity => entity.Code, null,
                AggregateFunction.None, false, false, false);
            parametersView.AddColumn<ImportStatusPortletFilter, long>(
                entity => entity.IsDefault, null,
                AggregateFunction.None, false, false, false);
            parametersView.AddColumn<ImportStatusPortletFilter, long>(
                entity => entity.Profile.Code, null,
                AggregateFunction.None, false, false, false);
            parametersView.AddColumn<ImportStatusPortletFilter, long>(
                entity => entity.Period, null,
                AggregateFunction.None, false, false, false);
            // The cast assumes CalcFieldsConfig holds the ImportStatusPortletFilterFieldsConfig
            // chosen in GetCalcFieldsConfigFactory; any other config type would throw
            // InvalidCastException here.
            parametersView.AddCalcColumn<ImportStatusPortletFilterFieldsConfig>(
                (ImportStatusPortletFilterFieldsConfig) CalcFieldsConfig,
                b => b.EntityName, null);
            parametersView.AddColumn<ImportStatusPortletFilter, long>(
                entity => entity.DefaultView, null,
                AggregateFunction.None, false, false, false);
            parametersView.AddColumn<ImportStatusPortletFilter, long>(
                entity => entity.LayoutId, null,
                AggregateFunction.None, false, false, false);

            // Ascending order by Code gives the listing a fixed default order when no other
            // sorting is applied.
            parametersView.AddSorting<ImportStatusPortletFilter, long>(
                entity => entity.Code, OrderDirection.Asc);
        }
    }
}
