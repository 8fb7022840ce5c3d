/*
 * Configures the read-only index grid for import errors attached to a bank-file statement link.
 * The constructor only forwards the path suffix and context filters to the base model.
 * GetCalcFieldsConfigFactory supplies the calculated-field config, which
 * FillPredefinedSettingsView later reads back through CalcFieldsConfig to add two calculated
 * columns after the stored Level column.
 */
using BRADEREX.Reconciliation.BL.Data;
using MiroLin.Web.ViewModelConfiguration;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using MiroLin.Tech.BL.EntityProjectionSettings;
using System.Collections.Generic;
using System;
using MiroLin.BL;
using BRADEREX.Reconciliation.Web;
using MiroLin.Tech.BL.CalcFields;
using System.Linq.Expressions;
using BRADEREX.Reconciliation.BL;

namespace BRADEREX.Reconciliation.Web.Models;

public class BnkFileStatementLink2RecImportErrorIndexModel : BaseReadOnlyModel<BnkFileStatementLink2RecImportError, long>
{
	public BnkFileStatementLink2RecImportErrorIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters
		) : base(entityPathSuffix, contextDependentFilters)
	{ }

	protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
	{
		return GetCalcFieldsConfig<BnkFileStatementLink2RecImportErrorCalcConfig, object>(); 
	}

	protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
	{
		if (parametersView == null)
			throw new ArgumentNullException(nameof(parametersView));

		parametersView.AddColumn<BnkFileStatementLink2RecImportError, long>(entity => entity.Level, null);

		// The cast relies on CalcFieldsConfig holding the type built by
		// GetCalcFieldsConfigFactory; any other type would throw InvalidCastException here.
		var calcModel = (BnkFileStatementLink2RecImportErrorCalcConfig)CalcFieldsConfig;
		parametersView.AddCalcColumn(calcModel, c => c.PropertyName); 
		parametersView.AddCalcColumn(calcModel, c => c.Description);
	}
}
