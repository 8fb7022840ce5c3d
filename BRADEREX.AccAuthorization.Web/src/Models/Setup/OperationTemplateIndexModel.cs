/*
 * Gives one grid layout to every operation-template type. T is constrained to
 * OperationInfoTemplate<TParent>, so the lambdas can reach OperationType, Signature, the limits,
 * Period and Currency whatever the parent type is. Each closed pair of T and TParent gets the same
 * six columns.
 */
using BRADEREX.AccAuthorization.BL.Setup;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using MiroLin.Tech.BL.EntityProjectionSettings;
using System;
using System.Collections.Generic;

namespace BRADEREX.AccAuthorization.Web.Models.Setup
{
    /// <summary>
    /// The operations of a template (T belongs to a TParent): type, signature, limits, period and
    /// currency.
    /// </summary>
    public class OperationTemplateIndexModel<T, TParent> : BaseReadOnlyModel<T, int>
        where T : OperationInfoTemplate<TParent>
    {
        public OperationTemplateIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException("parametersView");

            // Operation type and signature are shown by Code, while the currency below is shown by
            // its Id.
            parametersView.AddColumn<T, int>(entity => entity.OperationType.Code);
            parametersView.AddColumn<T, int>(entity => entity.Signature.Code);
            parametersView.AddColumn<T, int>(entity => entity.LimitMin);
            parametersView.AddColumn<T, int>(entity => entity.LimitMax);
            parametersView.AddColumn<T, int>(entity => entity.Period);
            // No sorting is added here, unlike the other setup grids.
            parametersView.AddColumn<T, int>(entity => entity.Currency.Id);
        }
    }
}
