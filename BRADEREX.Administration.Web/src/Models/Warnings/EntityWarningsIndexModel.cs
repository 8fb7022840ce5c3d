/*
 * Sets up the read-only list view of entity warnings, where each row is keyed by a long. The
 * constructor passes the path suffix and the context filters on to the base read-only model. The
 * model supplies the warnings calc-field configuration. It also builds the predefined view with a
 * calculated entity-name column followed by the warning column.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using BRADEREX.Administration.Web.ViewModels.Warnings;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Warnings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using MiroLin.Web.ViewModels;
using JetBrains.Annotations;

namespace BRADEREX.Administration.Web.Models.Warnings
{

	public class EntityWarningsIndexModel : BaseReadOnlyModel<EntityWarningsVM, long>
	{

		public EntityWarningsIndexModel([NotNull, Description("Суффикс для метода с предустановленным представлением")] string entityPathSuffix,  [NotNull] IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
			: base(entityPathSuffix, contextDependentFilters)
		{ }

		#region Overrides of BaseIndexEntityModel<TEntityVM,TKey,TIndexModel,TEditModel>

		/// <summary>
		/// Supplies the calc-field configuration that FillPredefinedSettingsView later reads
		/// through CalcFieldsConfig.
		/// </summary>
		protected override MiroLin.Tech.BL.CalcFields.ICalcFieldsConfig GetCalcFieldsConfigFactory()
		{return this.GetCalcFieldsConfig<EntityWarningsCalcFieldsConfig, object>();}
 

		protected override void FillPredefinedSettingsView([NotNull] EntityViewParameters parametersView)
		{
			if (parametersView == null)
				throw new ArgumentNullException("parametersView");

			// The as cast gives null instead of throwing when CalcFieldsConfig is some other
			// configuration type.
			var calcFieldsConfig = CalcFieldsConfig as EntityWarningsCalcFieldsConfig;
			// The columns appear in the order they are added, so entity name comes before the
			// warning.
			parametersView.AddCalcColumn(calcFieldsConfig,  c => c.EntityName);
			parametersView.AddColumn<EntityWarning, long>(entity => entity.Warning);

		}

		#endregion Overrides of BaseIndexEntityModel<TEntityVM,TKey,TIndexModel,TEditModel>
	}
}
