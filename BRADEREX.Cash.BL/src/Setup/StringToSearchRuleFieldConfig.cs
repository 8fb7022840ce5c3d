/*
 * Describes one calculated column for StringToSearchRule, BnkTrnField, which turns the property
 * path stored in BankTrnField into that property's localized caption. The constructor builds the
 * column, and AllConfigs caches a one-element list of it on first read.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.CalcFields;

namespace BRADEREX.Cash.BL.Setup
{
    /// <summary> Класс описывает конфигурацию расчетных полей для StringToSearchRule
	/// </summary>
	public class StringToSearchRuleFieldConfig : BaseCalcFieldsConfig
		<StringToSearchRule, long, object>
    {
        /// <summary>Все поля </summary>
		private IEnumerable<IEntityViewColumnConfig> _allConfigs;

        /// <summary>Расчетное поле для поля банковской транзакции </summary>
		public IEntityViewColumnConfig BnkTrnField { get; private set; }

        /// <summary>Все поля </summary>
		public override IEnumerable<IEntityViewColumnConfig> AllConfigs => _allConfigs ??
			(_allConfigs = new List<IEntityViewColumnConfig>(){ BnkTrnField });

        /// <inheritdoc />
        public StringToSearchRuleFieldConfig()
        {
            InitFields();
        }

        private void InitFields()
        {
	        // Arguments are the single source sub-property, the calculator, the column name, its
	        // localized caption and the result type string.
	        BnkTrnField = CalculatedColumnConfig<StringToSearchRule, long, object>.Create(
		        SubPropertyConfig<StringToSearchRule>.Single(entity => entity.BankTrnField, false),
		        (p, v) =>
		        {
			        // p[0] is the BankTrnField value cast to string; PropertyPathInfo resolves it
			        // to the owning entity type and property name used for the caption lookup.
			        var pathInfo = new PropertyPathInfo((string)p[0]);
			        return LocalizationHelper.GetPropertyCaption(pathInfo.PropertyEntityType, pathInfo.PropertyName);
		        }, "BnkTrnField", SR.BankTrnField, typeof(string));
        }
    }
}
