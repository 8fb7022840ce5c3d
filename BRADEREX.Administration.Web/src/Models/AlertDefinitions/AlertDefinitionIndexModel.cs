/*
 * Builds the read-only list view for alert definitions, using AlertDefinitionCalcFields for
 * computed columns. The base class obtains that configuration through GetCalcFieldsConfigFactory,
 * and FillPredefinedSettingsView then lists the code, calculated entity name, cron schedule and
 * delivery type columns, sorted by code.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using JetBrains.Annotations;
using MiroLin.BL;
using MiroLin.Tech.BL.Alerts;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Administration.Web.Models.AlertDefinitions
{
    public class AlertDefinitionIndexModel :
        BaseReadOnlyModel<AlertDefinition, int>
    {
        public AlertDefinitionIndexModel([NotNull] string entityPathSuffix, [NotNull] IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// Supplies the calculated-field configuration that FillPredefinedSettingsView later reads
        /// back through CalcFieldsConfig.
        /// </summary>
        protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
        {
            return GetCalcFieldsConfig<AlertDefinitionCalcFields, object>();
        }

        /// <summary>
        /// Set in the parametersView predefined requests, filters, sorts, aggregates
        /// </summary>
        protected override void FillPredefinedSettingsView([NotNull] EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            // The "as" cast gives the AlertDefinitionCalcFields instance, so AddCalcColumn can
            // name its EntityName member by lambda.
            var calcFields = CalcFieldsConfig as AlertDefinitionCalcFields;

            parametersView.AddColumn<AlertDefinition, int>(entity => entity.Code);
            parametersView.AddCalcColumn(calcFields, c => c.EntityName);
            parametersView.AddColumn<AlertDefinition, int>(entity => entity.Job.CronSchedule);
            parametersView.AddColumn<AlertDefinition, int>(entity => entity.DeliveryType);
            // Rows are sorted by Code, the same value shown in the first column.
            parametersView.AddSorting<AlertDefinition, int>(entity => entity.Code);
        }
    }
}
