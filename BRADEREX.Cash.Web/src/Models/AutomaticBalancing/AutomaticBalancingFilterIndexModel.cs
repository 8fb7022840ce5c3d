/*
 * Supplies view models for automatic balancing screens: a flat transfer record, a helper that
 * builds grid client templates for that record's properties, and a read-only index model for
 * balancing filters. The index model passes its entity path suffix and context-dependent filters
 * straight to its base. Its overrides supply a calc-fields config, the predefined columns and
 * sorting, and a quick filter. FillPredefinedSettingsView casts CalcFieldsConfig to the type
 * returned by GetCalcFieldsConfigFactory, so the two must stay in step.
 */
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.Payment;
using BRADEREX.Cash.Web.Models.CashGrid;
using FastEnumUtility;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace BRADEREX.Cash.Web.Models.AutomaticBalancing
{
    /// <summary>
    /// Flat record of one transfer: debit and credit accounts, each as a string plus an id, with
    /// amounts, currency, dates, rate, routing data and its cash flows.
    /// </summary>
    public class BalancingTransferDTO
    {
        public long Id { get; set;}
        public string TrnCode { get; set; }
        public string TrnNumber { get; set; }
        public string Reference { get; set; }

        public string AccToDb { get; set; }
        public long DebID { get; set; }

        public string AccToCr { get; set; }
        public long CreID { get; set; }

        public decimal TrnAmount { get; set; }
        public string TrnCcy { get; set; }
        public DateTime TrnDate { get; set; }
        public decimal CntrvAmount { get; set; }
        public decimal CntrvAmountCre { get; set; }
        public string QP { get; set; }
        /// <summary>
        /// Nullable, unlike TrnDate, so a transfer may have no rate date.
        /// </summary>
        public DateTime? RateDate { get; set; }
        public decimal AppliedRate { get; set; }

        public string Description { get; set; }

        public string Reasons { get; set; }

        public TreasuryPurposeType Purpose { get; set; }

        public string EconomicType { get; set; }

        public string Country { get; set; }

        public bool InstructionPriority { get; set; }
        public bool CreateInterco { get; set; }

        public string Route { get; set; }

        public string VirtualRoute { get; set; }

        public List<CashFlowModel> Flows { get; set; }
    }

    /// <summary>
    /// Builds column client templates for BalancingTransferDTO properties.
    /// </summary>
    public class BalancingTransferGridModel
    {
        /// <summary>
        /// Each grid model instance creates and keeps its own helper.
        /// </summary>
        private readonly BaseGridModelHelper _gridModelHelper = new BaseGridModelHelper();

        public string GetColumnClientTemplate(string name, Type type)
        {
            // The name is passed twice, with the DTO type between, and modifier and show mode are
            // fixed, so only name and type vary the result.
            return this._gridModelHelper.GetValueClientTemplateStr(
                name, type, typeof(BalancingTransferDTO), name,
                ViewColumnModifier.None,
                GridShowMode.Grid);
        }
    }
    public class AutomaticBalancingFilterIndexModel : BaseReadOnlyModel<AutomaticBalancingFilter, long>
    {
        public AutomaticBalancingFilterIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// The config type chosen here is the one FillPredefinedSettingsView casts CalcFieldsConfig
        /// back to.
        /// </summary>
        protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
        {
            return GetCalcFieldsConfig<AutomaticBalancingFilterFieldsConfig, object>();
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }
            // Throws InvalidCastException if CalcFieldsConfig is of any other type.
            var calcFields = (AutomaticBalancingFilterFieldsConfig)this.CalcFieldsConfig;

            parametersView.AddColumn<AutomaticBalancingFilter, long>(entity => entity.Code);
            parametersView.AddColumn<AutomaticBalancingFilter, long>(entity => entity.IsDefault);
            // The sliding from and to dates are calculated fields, so they are added through the
            // config, not the entity.
            parametersView.AddCalcColumn(calcFields, config => config.FromDateSliding);
            parametersView.AddCalcColumn(calcFields, config => config.ToDateSliding);
            // Currency is shown by its Id, read through the Currency property.
            parametersView.AddColumn<AutomaticBalancingFilter, long>(entity => entity.Currency.Id);
            // Rows are ordered by Code ascending by default.
            parametersView.AddSorting<AutomaticBalancingFilter, long>(entity => entity.Code, OrderDirection.Asc);

        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException("parametersFilter");
            }
            // Quick filter on Code with the Contains operator, given an empty string as its value.
            parametersFilter.AddFilter<AutomaticBalancingFilter, long>(entity => entity.Code, FilterOperator.Contains, "");
        }
    }
}
