/*
 * Builds the predefined view settings for a grid of cash grid filter records. The constructor only
 * forwards its arguments to the base class. The override fills the supplied view parameters with a
 * fixed sequence of entity columns and two calculated columns, then sorts by code.
 */
using System;
using System.Collections.Generic;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Models.Setup;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Cash.Web.Models.ActualForecastBalances
{
    public class AFBalanceGridFilterIndexModel : CashGridFilterIndexModel
    {
        public AFBalanceGridFilterIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // A null view is rejected up front, so nothing is half-filled.
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));

            // The cast throws if the base configuration is of a different type.
            var calcFieldsConfig = (CashGridFilterFileConfig)CalcFieldsConfig;

            parametersView.AddColumn<CashGridFilter, long>(entity => entity.Code);
            parametersView.AddColumn<CashGridFilter, long>(entity => entity.IsDefault);
            parametersView.AddColumn<CashGridFilter, long>(entity => entity.DateType);
            parametersView.AddColumn<CashGridFilter, long>(entity => entity.TimeStep);
            // The sliding date bounds are read from the calculated-field configuration, not from
            // entity properties.
            parametersView.AddCalcColumn(calcFieldsConfig, (CashGridFilterFileConfig b) => b.FromDateSliding);
            parametersView.AddCalcColumn(calcFieldsConfig, (CashGridFilterFileConfig b) => b.ToDateSliding);
            // Currency is added through its Id, not the whole related entity.
            parametersView.AddColumn<CashGridFilter, long>(entity => entity.Ccy.Id);
            parametersView.AddColumn<CashGridFilter, long>(entity => entity.IncludeActual);
            parametersView.AddColumn<CashGridFilter, long>(entity => entity.IncludeConfirmed);
            parametersView.AddColumn<CashGridFilter, long>(entity => entity.IncludeOriginal);
            // The default ordering is by Code.
            parametersView.AddSorting<CashGridFilter, long>(entity => entity.Code);
        }
    }
}
