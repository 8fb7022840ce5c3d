/*
 * Builds the read-only list of ImportReject2SBy rows, each shown through its Master reject record.
 * The model supplies its own calc-field config and data-processing class. The predefined view then
 * adds a calculated entity-name column, a count of the master's reasons, the state and both
 * timestamps, and the reasons as a detail. The quick filter targets the structure the reject used,
 * and the settings filter keeps only three reject states on top of whatever the base adds.
 */
using System;
using System.Collections.Generic;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.Data;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using IocContainer = MiroLin.BL.IocContainer;
using SR = BRADEREX.GeneralSetup.BL.SR;

namespace BRADEREX.GeneralSetup.Web.Models.ImportExport
{
    public class ImportReject2SByIndexModel : BaseReadOnlyModel<ImportReject2SBy, long>
    {
        public ImportReject2SByIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) 
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// Supplies the calc-field configuration that FillPredefinedSettingsView later reads back
        /// through CalcFieldsConfig.
        /// </summary>
        protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
        {
            return GetCalcFieldsConfig<ImportReject2SByFileConfig, object>();
        }

        protected override IDataProcessing GetDataProcessingFactory()
        {
            return GetDataProcessing<ImportReject2SByDataProcessing>();
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            // The cast depends on GetCalcFieldsConfigFactory having returned an
            // ImportReject2SByFileConfig. The null-forgiving operator only silences the nullable
            // warning and does no runtime check.
            parametersView.AddCalcColumn((CalcFieldsConfig as ImportReject2SByFileConfig)!, (t)=>t.EntityName);
            // Counts by Id across Master.Reasons, the same collection that is added as the detail
            // below.
            parametersView.AddColumnDetailAggregate<ImportReject2SBy, long, ImportRejectReason, long>(entity => entity.Master.Reasons, reason => reason.Id, SR.ReasonsCount, AggregateFunction.Count);
            parametersView.AddColumn<ImportReject2SBy, long>(entity => entity.Master.State);
            parametersView.AddColumn<ImportReject2SBy, long>(entity => entity.Master.CreationDateTime);
            parametersView.AddColumn<ImportReject2SBy, long>(entity => entity.Master.ModificationDateTime);

            parametersView.AddDetail<ImportReject2SBy, long>(entity => entity.Master.Reasons);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException(nameof(parametersFilter));
            }

            // Filters on the used structure's path and code, both with exact Equal matching and an
            // empty starting value.
            parametersFilter.AddFilter<ImportReject2SBy, long>(entity=> entity.Master.UsedStructure.EntityPath, FilterOperator.Equal, "");
            parametersFilter.AddFilter<ImportReject2SBy, long>(entity=> entity.Master.UsedStructure.Code, FilterOperator.Equal, "");
        }

        protected override void FillPredefinedSettingsFilter(EntityFilterParameters parameters, EntityViewParameters? viewParameters = null)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException(nameof(parameters));
            }

            // The base filters are applied first, and the state restriction is then appended to
            // them.
            base.FillPredefinedSettingsFilter(parameters, viewParameters);
            // The value is a comma-separated list of the enum string values for Imported,
            // ImportedWithEdit and New, matched with In, so rejects in any other state are left
            // out of the list.
            parameters.AddFilter<ImportReject2SBy, long>(entity => entity.Master.State, FilterOperator.In, $"{RejectState.Imported.ToStringEnumVal()},{RejectState.ImportedWithEdit.ToStringEnumVal()},{RejectState.New.ToStringEnumVal()}");
        }
    }
}
