/*
 * Sets up the read-only list of search rules. The columns combine plain entity paths with one
 * calculated column that comes from a StringToSearchRuleFieldConfig. The calculated-field config
 * supplied by GetCalcFieldsConfigFactory is what FillPredefinedSettingsView later reads back
 * through CalcFieldsConfig.
 */
using System;
using System.Collections.Generic;

using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.ViewModelConfiguration;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

using BRADEREX.Cash.BL.Setup;

namespace BRADEREX.Cash.Web.Models
{
	
	public class StringToSearchRuleIndexModel : BaseReadOnlyModel<StringToSearchRule,long>
	{
		public StringToSearchRuleIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
		{
		}

		/// <summary>
		/// Asks for the StringToSearchRuleFieldConfig type here so that CalcFieldsConfig can be
		/// cast to it when the columns are built.
		/// </summary>
		protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
		{
			return GetCalcFieldsConfig<StringToSearchRuleFieldConfig, object>();
		}

		protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
		{
			if (parametersView == null)
			{
				throw new ArgumentNullException("parametersView");
			}

			// The as cast yields null if CalcFieldsConfig is some other type, and that null is
			// then passed to AddCalcColumn.
			var c = CalcFieldsConfig as StringToSearchRuleFieldConfig;
			// The account column shows the code of the account's Master. The branch, bank and
			// company columns each show the code of the referenced entity.
			parametersView.AddColumn<StringToSearchRule, long>(t => t.Account.Master.Code);
			parametersView.AddColumn<StringToSearchRule, long>(t => t.BankBranch.Code);
			parametersView.AddColumn<StringToSearchRule, long>(t => t.Bank.Code);
			parametersView.AddColumn<StringToSearchRule, long>(t => t.Company.Code);
			parametersView.AddCalcColumn(c, t => t.BnkTrnField);
			parametersView.AddColumn<StringToSearchRule, long>(t => t.IsSubstring);
			parametersView.AddColumn<StringToSearchRule, long>(t => t.StartPosition);
		}

	}
}
