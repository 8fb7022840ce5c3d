/*
 * Configures the read-only list of process-to-parameters rows, whose columns come from the related
 * process's code and the row's own Order value. The two Fill overrides each add columns to the
 * settings object they are handed and throw on a null one before touching it.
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
    /// <summary>
    /// Read-only list of processes and their priority.
    /// </summary>
    public class RcnProcess2ParamsIndexModel : BaseReadOnlyModel<RcnProcess2Params, long>
    {
        #region Construction                

        /// <summary>
        /// Passes the path suffix and context-dependent filters straight to the base model and adds
        /// nothing of its own.
        /// </summary>
        public RcnProcess2ParamsIndexModel(string entityPathSuffix,
            IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        #endregion

        #region Protected methods

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException("parametersView");

            // The path goes through the related Process, so the column shows that process's code,
            // not the row's key.
            parametersView.AddColumn<RcnProcess2Params, long>(entity => entity.Process.Code);
            // Unlike the property-grid variant, this view adds no sorting of its own.
            parametersView.AddColumn<RcnProcess2Params, long>(entity => entity.Order);
        }

        /// <summary>
        /// Property-grid variant shows the same columns as the plain list, but sorts them by
        /// ascending Order, so the lowest priority value comes first.
        /// </summary>
        protected override void FillPredefinedSettingsViewPropertyGrid(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException("parametersView");

            // Keep these columns in step with the plain list so both views show the same fields.
            parametersView.AddColumn<RcnProcess2Params, long>(entity => entity.Process.Code);
            parametersView.AddColumn<RcnProcess2Params, long>(entity => entity.Order);

            parametersView.AddSorting<RcnProcess2Params, long>(entity => entity.Order, OrderDirection.Asc);
        }

        #endregion
    }
}
