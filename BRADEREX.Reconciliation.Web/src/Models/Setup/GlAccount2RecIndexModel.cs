/*
 * Read-only list model for GlAccount2Rec records that supplies three pieces: the calculated-field
 * configuration, a default column layout and an empty quick-filter set. All the columns and
 * filters point at fields of the master account.
 */
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
using System.Collections.Generic;

namespace BRADEREX.Reconciliation.Web.Models.Setup
{
	public class GlAccount2RecIndexModel : BaseReadOnlyModel<GlAccount2Rec, long>
	{
		public GlAccount2RecIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
			: base(entityPathSuffix, contextDependentFilters) { }

		/// <summary>
		/// Builds the config from GlAccount2RecCalcFieldConfig together with
		/// GlAccount2RecCalcFieldData, so the calculated fields receive balances and rates in that
		/// data class.
		/// </summary>
		protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
		{
			return GetCalcFieldsConfig<GlAccount2RecCalcFieldConfig, GlAccount2RecCalcFieldData>();
		}

		protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
		{
			if (parametersView == null) throw new ArgumentNullException(nameof(parametersView));

			// Five default columns, with code, GL number, currency id, owner code and description
			// shown in that order, and the rows sorted by master code.
			parametersView.AddColumn<GlAccount2Rec, long>(entity => entity.Master.Code);
			parametersView.AddColumn<GlAccount2Rec, long>(entity => entity.Master.GlNumber);
			parametersView.AddColumn<GlAccount2Rec, long>(entity => entity.Master.Currency.Id);
			parametersView.AddColumn<GlAccount2Rec, long>(entity => entity.Master.AccOwner.Code);
			parametersView.AddColumn<GlAccount2Rec, long>(entity => entity.Master.Description);
			parametersView.AddSorting<GlAccount2Rec, long>(entity => entity.Master.Code);
		}

		protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
		{
			if (parametersFilter == null) throw new ArgumentNullException(nameof(parametersFilter));

			// Every quick filter starts with an empty value. Code, GL number and currency use
			// exact matching, while owner code and description use Like matching.
			parametersFilter.AddFilter<GlAccount2Rec, long>(entity => entity.Master.Code, FilterOperator.Equal, string.Empty);
			parametersFilter.AddFilter<GlAccount2Rec, long>(entity => entity.Master.GlNumber, FilterOperator.Equal, string.Empty);
			parametersFilter.AddFilter<GlAccount2Rec, long>(entity => entity.Master.Currency, FilterOperator.Equal, string.Empty);
			parametersFilter.AddFilter<GlAccount2Rec, long>(entity => entity.Master.AccOwner.Code, FilterOperator.Like, string.Empty);
			parametersFilter.AddFilter<GlAccount2Rec, long>(entity => entity.Master.Description, FilterOperator.Like, string.Empty);
		}
	}
}
