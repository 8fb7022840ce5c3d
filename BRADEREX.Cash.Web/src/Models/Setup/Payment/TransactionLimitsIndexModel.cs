/*
 * Backs the read-only index of transaction limits, keyed by short. The calculated-field config is
 * built from TransactionLimitsFileConfig. The predefined view adds transaction code, validation
 * limit and authorization limit, then ReferenceCurrency as a calculated column from that config,
 * and sorts by transaction code ascending. The quick filter offers a Like match on the transaction
 * code.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;

using MiroLin.BL;
using MiroLin.BL.Localization;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.CalcFields;

using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup.Payment;

namespace BRADEREX.Cash.Web.Models.Setup.Payment
{
    [DisplayEntityName(nameof(TransactionLimits), typeof(SR))]
    public class TransactionLimitsIndexModel : BaseReadOnlyModel<TransactionLimitsVM, short>
    {
        public TransactionLimitsIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters) { }

        protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
        {
            // This is the config type that the calculated column below casts CalcFieldsConfig to.
            return GetCalcFieldsConfig<TransactionLimitsFileConfig, object>();
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            parametersView.AddColumn<TransactionLimits, short>(e => e.TransactionCode.Code);
            parametersView.AddColumn<TransactionLimits, short>(e => e.ValidationLimit);
            parametersView.AddColumn<TransactionLimits, short>(e => e.AuthorizationLimit);

            // ReferenceCurrency is taken from the calc config, not from a TransactionLimits path;
            // a config of another type would reach AddCalcColumn as null through the as cast.
            parametersView.AddCalcColumn<TransactionLimitsFileConfig>(CalcFieldsConfig as TransactionLimitsFileConfig, (TransactionLimitsFileConfig b) => { return b.ReferenceCurrency; });

            // Sorting by the same code shown in the first column lists limits in transaction code
            // order.
            parametersView.AddSorting<TransactionLimits, short>(entity => entity.TransactionCode.Code, OrderDirection.Asc);
        }
        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException(nameof(parametersFilter));
            }

            // Only the transaction code is offered as a quick filter, and its operand starts as an
            // empty string.
            parametersFilter.AddFilter<TransactionLimits, short>(entity => entity.TransactionCode.Code, FilterOperator.Like, "");
        }
    }
}
