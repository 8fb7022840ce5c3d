/*
 * Describes a read-only index of payment transfers keyed by long, supplying the predefined grid
 * columns and quick filters for its base model. GetCalcFieldsConfigFactory produces a
 * PaymentCalcFieldsConfig for PaymentTransfer, and FillPredefinedSettingsView casts
 * CalcFieldsConfig back to that type to add calculated columns. FillPredefinedQuickFilter then
 * adds two filters.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.Setup.Payment;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Warnings;
using MiroLin.Web.ViewModels;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Cash.Web.Models.Payment
{
    public class AuditPaymentTransferIndexModel : BaseReadOnlyModel<PaymentTransfer, long>
    {
        public AuditPaymentTransferIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
        {
            return GetCalcFieldsConfig<PaymentCalcFieldsConfig<PaymentTransfer>, object>();
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new System.ArgumentNullException(nameof(parametersView));

            parametersView.AddColumn((PaymentTransfer entity) => entity.GeneralInfo.TrnNumber);

            parametersView.AddColumn((PaymentTransfer entity) => entity.Properties.TrnDate);
            parametersView.AddColumn((PaymentTransfer entity) => entity.Participants.AccToDb.Master.Code);
            parametersView.AddColumn((PaymentTransfer entity) => entity.Participants.AccToCr.Master.Code);
            parametersView.AddColumn((PaymentTransfer entity) => entity.GeneralInfo.Description);
            parametersView.AddColumn((PaymentTransfer entity) => entity.Properties.TrnAmount);
            parametersView.AddColumn((PaymentTransfer entity) => entity.Properties.TrnCcy.Id);
            // The cast expects CalcFieldsConfig to be a PaymentCalcFieldsConfig<PaymentTransfer>,
            // the type the factory override above requests; any other config type would throw
            // InvalidCastException here.
            var calcFieldsConfigCast = (PaymentCalcFieldsConfig<PaymentTransfer>)CalcFieldsConfig;
            // Calculated columns are added between entity columns, so the banking status follows
            // currency and the status notes follow the lifecycle status in the order of the calls.
            parametersView.AddCalcColumn(calcFieldsConfigCast, c => c.BankingStatusLoc);
            parametersView.AddColumn((PaymentTransfer entity) => entity.LifecycleStatus);
            parametersView.AddCalcColumn(calcFieldsConfigCast, c => c.StatusNotes);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
                throw new System.ArgumentNullException(nameof(parametersFilter));

            // The first filter takes the whole AccToDb reference rather than one of its fields, so
            // it filters by the related entity itself.
            parametersFilter.AddFilter((PaymentTransfer entity) => entity.Participants.AccToDb);
            // Like is used so that the description filter matches by pattern rather than by exact
            // value.
            parametersFilter.AddFilter((PaymentTransfer entity) => entity.GeneralInfo.Description, MiroLin.BL.FilterOperator.Like);
        }
    }
}
