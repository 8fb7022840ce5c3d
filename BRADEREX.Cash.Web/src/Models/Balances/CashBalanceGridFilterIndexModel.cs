/*
 * Supplies the predefined view for the cash balance grid filter list. It chooses the filter
 * columns, including two calculated sliding-date columns taken from the calculated-field
 * configuration, and sets the default sort.
 */
namespace BRADEREX.Cash.Web.Models.Balances {
	using System;
	using System.Collections.Generic;
    using BRADEREX.Cash.BL.Setup;
	using BRADEREX.Cash.Web.Models.Setup;
	using MiroLin.BL;
	using MiroLin.Tech.BL.CalcFields;
	using MiroLin.Tech.BL.EntityProjectionSettings;
    using ALRIMEX.Web.Main.Models.FilterGridModel;

	public class CashBalanceGridFilterIndexModel : CashGridFilterIndexModel {
		public CashBalanceGridFilterIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters) {
		}

		/// <summary>
		/// Fills the given view parameters in place, so the caller owns the object and sees the
		/// added columns and sorting afterwards.
		/// </summary>
		protected override void FillPredefinedSettingsView(EntityViewParameters parametersView) {
			#region Contract
			if (parametersView == null) {
				throw new ArgumentNullException(nameof(parametersView));
			}
			#endregion Contract

            #region configs
            // This is an explicit cast, so it throws InvalidCastException if CalcFieldsConfig
            // holds any other config type. A null value passes the cast unchanged.
            var calcFieldsConfig = (CashGridFilterFileConfig)CalcFieldsConfig;
            #endregion configs
            
            parametersView.AddColumn<CashGridFilter, long>(entity => entity.Code);
            parametersView.AddColumn<CashGridFilter, long>(entity => entity.IsDefault);
            parametersView.AddColumn<CashGridFilter, long>(entity => entity.DateType);
            parametersView.AddColumn<CashGridFilter, long>(entity => entity.TimeStep);
            // The sliding from/to dates are added as calculated columns defined in the config, not
            // as mapped entity properties.
            parametersView.AddCalcColumn(calcFieldsConfig, a => a.FromDateSliding);
            parametersView.AddCalcColumn(calcFieldsConfig, a => a.ToDateSliding);
            
            // This adds only the currency's Id through the navigation path, not the whole currency
            // entity.
            parametersView.AddColumn<CashGridFilter, long>(a => a.Ccy.Id);
            parametersView.AddColumn<CashGridFilter, long>(a => a.IncludeActual);
            parametersView.AddColumn<CashGridFilter, long>(a => a.IncludeConfirmed);
            parametersView.AddColumn<CashGridFilter, long>(a => a.IncludeOriginal);
            
            // The default order is by Code, ascending.
            parametersView.AddSorting<CashGridFilter, long>(a => a.Code, OrderDirection.Asc);
		}
	}
}
