/*
 * Read-only grid model for GL statements. It builds its calculated-field config from
 * GlStatementCalcFieldsConfig and fills the predefined grid view from PointpPredefinedViews. It
 * also registers a fixed set of quick-filter fields. The property-grid view reuses the grid layout
 * for any predefined view id and otherwise lists a fixed set of columns. IsViewNonInheritable is
 * only a hook here, and subclasses use it to decide which predefined views they drop.
 */
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.Web.Models.ManualReconciliation;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
using System.Collections.Generic;
using MiroLin.Tools;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.CalcFields;
using ALRIMEX.Web.Main.Models.FilterGridModel;

namespace BRADEREX.Reconciliation.Web.Models
{
    /// <summary> Performs basic requests to model fields and stores request results </summary>
    public class GlStatementIndexModel<TStatement> : BaseReadOnlyModel<TStatement, long> where TStatement : GlStatement, new()
    {
        public GlStatementIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters) { }

        /// <summary>
        /// The config type is tied to TStatement, so the casts below to
        /// GlStatementCalcFieldsConfig&lt;TStatement&gt; match the object built here.
        /// </summary>
        protected override ICalcFieldsConfig GetCalcFieldsConfigFactory() => GetCalcFieldsConfig<GlStatementCalcFieldsConfig<TStatement>, object>();

        /// <summary>
        /// Returning true for a key marks that predefined view as not passed on to subclasses. By
        /// default that is keys 2, 3 and 4, and subclasses may override the set.
        /// </summary>
        protected virtual bool IsViewNonInheritable(long n) => n == 2 || n == 3 || n == 4;

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView) {
            // A config of any other type makes this null, and FillGridGlView receives null.
            var c = CalcFieldsConfig as GlStatementCalcFieldsConfig<TStatement>;

            PointpPredefinedViews.FillGridGlView(parametersView, c);
        }

        /// <summary>
        /// Each AddFilter call below registers one quick-filter field with the Equal operator and
        /// an empty value. The long type argument is the statement key type.
        /// </summary>
        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter) {
            if (parametersFilter == null) {
                throw new ArgumentNullException(nameof(parametersFilter));
            }

            parametersFilter.AddFilter<GlStatement, long>(entity => (entity).Account.Master.Code, MiroLin.BL.FilterOperator.Equal, "");
            parametersFilter.AddFilter<GlStatement, long>(entity => (entity).Account.Master.GlNumber, MiroLin.BL.FilterOperator.Equal, "");
            parametersFilter.AddFilter<GlStatement, long>(entity => (entity).GlTp.Code, MiroLin.BL.FilterOperator.Equal, "");
            parametersFilter.AddFilter<GlStatement, long>(entity => (entity).TrnDate, MiroLin.BL.FilterOperator.Equal, "");
            parametersFilter.AddFilter<GlStatement, long>(entity => (entity).ValueDate, MiroLin.BL.FilterOperator.Equal, "");
            parametersFilter.AddFilter<GlStatement, long>(entity => (entity).Amount, MiroLin.BL.FilterOperator.Equal, "");
            // Currency is filtered by its Id rather than by a code.
            parametersFilter.AddFilter<GlStatement, long>(entity => (entity).TrnCurrency.Id, MiroLin.BL.FilterOperator.Equal, "");
            parametersFilter.AddFilter<GlStatement, long>(entity => (entity).TrnAmount, MiroLin.BL.FilterOperator.Equal, "");
        }

        protected override void FillPredefinedSettingsViewPropertyGrid(EntityViewParameters parametersView) {
            if (parametersView == null) {
                throw new ArgumentNullException(nameof(parametersView));
            }

            // Any id that names a predefined view gets the same columns as the main grid.
            if (GetPredefinedViews().ContainsKey(parametersView.Id)) {
                FillPredefinedSettingsView(parametersView);
            } else {
                // For other ids the columns run in this order: type, account, value date,
                // formatted counter-value amount, transaction date, formatted transaction amount,
                // description, document and cheque numbers.
                parametersView.AddColumn((GlStatement e) => e.GlTp.Code);
                parametersView.AddColumn((GlStatement e) => e.Account.Master.Code);
                parametersView.AddColumn((GlStatement e) => e.ValueDate);
                // The formatted amounts come from the calculated-field config, not from entity
                // properties.
                parametersView.AddCalcColumn(CalcFieldsConfig as GlStatementCalcFieldsConfig<TStatement>, b => b.CntrvAmountFormatted);
                parametersView.AddColumn((GlStatement e) => e.TrnDate);
                parametersView.AddCalcColumn(CalcFieldsConfig as GlStatementCalcFieldsConfig<TStatement>, b => b.TrnAmountFormatted);
                parametersView.AddColumn((GlStatement e) => e.Description);
                parametersView.AddColumn((GlStatement e) => e.DocumentNB);
                parametersView.AddColumn((GlStatement e) => e.ChequeNB);
            }
        }
    }
}
