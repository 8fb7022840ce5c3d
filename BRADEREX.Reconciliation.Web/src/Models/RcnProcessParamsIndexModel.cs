/*
 * Sets up a read-only grid of reconciliation process parameters with a Description column and a
 * detail member of linked jobs. The column-filtering hook compares each column's property path
 * with a static path for ReconciliationDateFormula. It turns filtering off for that column and
 * passes every other column on to the base setup.
 */
using System;
using System.Collections.Generic;

using Kendo.Mvc.UI.Fluent;

using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Reconciliation.Web.Models
{
    public class RcnProcessParamsIndexModel : BaseReadOnlyModel<RcnProcessParamsVM, long>
    {
        public RcnProcessParamsIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null) throw new ArgumentNullException("parametersView");

            parametersView.AddColumn<BL.Setup.RcnProcessParams, long>(entity => entity.Description);
            // Adds RcnProcess2Job rows as a detail member, reached through their ProcessPms
            // property, with 0 as the last argument.
            parametersView.AddDetailMember<BL.Setup.RcnProcessParams, long, BL.Setup.RcnProcess2Job, long>((masterEntity, detailEntity) => detailEntity.ProcessPms, 0);
        }

        /// <summary>
        /// Built once, as a static field, so every instance and the filtering hook compare against
        /// the same path object.
        /// </summary>
        public static readonly PropertyPathInfo _reconciliationDateFormulaPPI = PropertyPathInfo.New<BL.Setup.RcnProcessParams>(e => e.ReconciliationDateFormula);

        protected override void ConfigureColumnFiltering(GridBoundColumnBuilder<object> colBuilder, PropertyPathInfo propertyPath, PropertyPathInfo replacedPpi, bool isColumnExpression, AggregateFunction aggregate, Type columnType)
        {
            if (colBuilder == null)
            {
                throw new ArgumentNullException("colBuilder");
            }

            // A matching column gets filtering disabled.
            if (propertyPath == _reconciliationDateFormulaPPI)
            {
                colBuilder.Filterable(f => f.Enabled(false));
                // Returning here keeps the base method from setting up filtering for this column.
                return;
            }

            // All other columns keep the default filtering setup.
            base.ConfigureColumnFiltering(colBuilder, propertyPath, replacedPpi, isColumnExpression, aggregate, columnType);
        }
    }
}
