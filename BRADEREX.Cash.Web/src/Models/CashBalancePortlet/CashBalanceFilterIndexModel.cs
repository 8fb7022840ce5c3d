/*
 * Builds the predefined grid view for the cash balance filter list: the constructor hands its
 * arguments to the base filter model, and the override adds the filter's stored columns, two
 * calculated sliding-date columns taken from the calculated-fields config, and sorting by Code.
 */
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Models.Setup;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using System;
using System.Collections.Generic;

namespace BRADEREX.Cash.Web.Models.CashBalancePortlet
{
    public class CashBalanceFilterIndexModel : CashGridFilterIndexModel
    {
        public CashBalanceFilterIndexModel(string entityPathSuffix,
            IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));

            // The direct cast throws InvalidCastException unless CalcFieldsConfig is a
            // CashGridFilterFileConfig.
            var cfg = (CashGridFilterFileConfig)CalcFieldsConfig;

            parametersView.AddColumn<CashGridFilter, long>(entity => entity.Code);
            parametersView.AddColumn<CashGridFilter, long>(entity => entity.IsDefault);
            parametersView.AddColumn<CashGridFilter, long>(entity => entity.DateType);
            parametersView.AddColumn<CashGridFilter, long>(entity => entity.TimeStep);
            // Both sliding dates are defined in the calculated-fields config, not on
            // CashGridFilter, so they go through AddCalcColumn.
            parametersView.AddCalcColumn(cfg, b => b.FromDateSliding);
            parametersView.AddCalcColumn(cfg, b => b.ToDateSliding);
            // The currency column uses the Ccy.Id navigation path.
            parametersView.AddColumn<CashGridFilter, long>(entity => entity.Ccy.Id);
            parametersView.AddColumn<CashGridFilter, long>(entity => entity.IncludeActual);
            parametersView.AddColumn<CashGridFilter, long>(entity => entity.IncludeConfirmed);
            parametersView.AddColumn<CashGridFilter, long>(entity => entity.IncludeOriginal);
            parametersView.AddSorting<CashGridFilter, long>(entity => entity.Code);
        }
    }
}
