/*
 * Builds a read-only list model over payment transfers keyed by long, with default columns taken
 * from the payment calculated-field configuration. The constructor passes its path suffix and
 * context filters straight to the base. GetCalcFieldsConfigFactory supplies the typed config, and
 * FillPredefinedSettingsView reads it back through CalcFieldsConfig.
 */
namespace BRADEREX.Cash.Web.Models.Payment
{
    using System;
    using System.Collections.Generic;
    using MiroLin.Tech.BL.CalcFields;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using BRADEREX.Cash.BL;
    using BRADEREX.Cash.BL.Data.Payment;
    using ALRIMEX.Web.Main.Models.ReadOnlyModel;

    public class PaymentTransferBaseIndexModel : BaseReadOnlyModel<PaymentTransferBase, long>
    {
        public PaymentTransferBaseIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
        {
            // This must stay PaymentCalcFieldsConfig<PaymentTransferBase>, because
            // FillPredefinedSettingsView casts CalcFieldsConfig to exactly that type.
            return GetCalcFieldsConfig<PaymentCalcFieldsConfig<PaymentTransferBase>, object>();
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null) throw new ArgumentNullException("parametersView");
            // This cast throws InvalidCastException if CalcFieldsConfig holds any other config
            // type.
            var calcFieldsConfigTyped = (PaymentCalcFieldsConfig<PaymentTransferBase>)CalcFieldsConfig;

            // Columns are added in this order: transaction number, BankingStatusLoc, lifecycle
            // status and StatusNotes. The banking batch view uses the same order.
            parametersView.AddColumn<PaymentTransferBase, long>(t => t.GeneralInfo.TrnNumber);
            parametersView.AddCalcColumn(calcFieldsConfigTyped, c => c.BankingStatusLoc);
            parametersView.AddColumn<PaymentTransferBase, long>(t => t.LifecycleStatus);
            parametersView.AddCalcColumn(calcFieldsConfigTyped, c => c.StatusNotes);
        }
    }
}
