/*
 * Defines the default list view for RcnPrm entities keyed by long. The base model gets a path
 * suffix and context-dependent filters at construction. The two overrides supply BaseReadOnlyModel
 * with the default column set, its sort order and the default quick filter.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Reconciliation.Web.Models
{
    public class RcnParamIndexModel : BaseReadOnlyModel<RcnPrm, long>
    {
        #region Construction                

        public RcnParamIndexModel(string entityPathSuffix,
            IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Adds five columns in display order, with Code first and IsPredefined last, then sorts
        /// ascending by Code. A null parameters object is rejected before anything is added.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException("parametersView");

            parametersView.AddColumn<RcnPrm, long>(entity => entity.Code);
            parametersView.AddColumn<RcnPrm, long>(entity => entity.Name);
            parametersView.AddColumn<RcnPrm, long>(entity => entity.PrmType);
            parametersView.AddColumn<RcnPrm, long>(entity => entity.PropertyPath);

            parametersView.AddColumn<RcnPrm, long>(entity => entity.IsPredefined);

            parametersView.AddSorting<RcnPrm, long>(entity => entity.Code, OrderDirection.Asc);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
                throw new ArgumentNullException("parametersFilter");

            // The quick filter targets Code, and its operator is left at FilterOperator's default
            // value.
            parametersFilter.AddFilter<RcnPrm, long>(entity => entity.Code,
                default(FilterOperator),
                "");
        }

        #endregion
    }
}
