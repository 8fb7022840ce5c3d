/*
 * Configures the read-only list of import reject reasons, whose two columns, PropertyName and
 * Description, are calculated fields. The two factory overrides supply the calc-field config and
 * the data processing. The view setup reads the config back through CalcFieldsConfig to declare
 * those columns.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.Data;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.ExportImport;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Administration.Web.Models.ExportImport
{
	public class ImportRejectReasonIndexModel : BaseReadOnlyModel<ImportRejectReason, long>
	{
		public ImportRejectReasonIndexModel(
			string entityPathSuffix,
			IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
			: base(entityPathSuffix, contextDependentFilters)
		{
		}

		protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
		{
			return GetCalcFieldsConfig<ImportRejectReasonCalcConfig, object>();
		}

		protected override IDataProcessing GetDataProcessingFactory()
		{
			return GetDataProcessing<ImportRejectReasonDataProcessing>();
		}

		protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
		{
			if (parametersView == null)
			{
				throw new ArgumentNullException(nameof(parametersView));
			}

			// The cast relies on GetCalcFieldsConfigFactory returning an
			// ImportRejectReasonCalcConfig. Any other type would give null here.
			var config = this.CalcFieldsConfig as ImportRejectReasonCalcConfig;

			parametersView.AddCalcColumn(
				config,
				x => x.PropertyName);

			parametersView.AddCalcColumn(
				config,
				x => x.Description);
		}
	}
}
