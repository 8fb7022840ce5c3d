/*
 * Defines two calculated display columns for import-error records. Each column reads one string
 * property of the entity and tries to localize it, falling back to the stored text if localization
 * throws. The Description column returns that text directly, while the PropertyName column passes
 * it through EntityViewParameters.GetJsonValue. The constructor builds both columns, and
 * AllConfigs then returns them as one cached list.
 */
using System;
using System.Collections.Generic;
using MiroLin.Tools;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Cash.BL.Data
{
    public class BnkFileStatementLink2CashImportErrorCalcConfig : BaseCalcFieldsConfig<BnkFileStatementLink2CashImportError, long, object>
    {
        public IEntityViewColumnConfig Description { get; private set; }
        public IEntityViewColumnConfig PropertyName { get; private set; }

        /// <summary>
        /// The list is built on first access and reused afterwards. The constructor runs InitFields
        /// before anything can read this property, so both entries are already set when the list is
        /// made.
        /// </summary>
        public override IEnumerable<IEntityViewColumnConfig> AllConfigs => _allConfigs ?? 
                                                                           (_allConfigs = new List<IEntityViewColumnConfig> { Description, PropertyName });
        private IEnumerable<IEntityViewColumnConfig> _allConfigs;

        public BnkFileStatementLink2CashImportErrorCalcConfig()
        {
            InitFields();
        }

        private void InitFields()
        {
            Description = CalculatedColumnConfig<BnkFileStatementLink2CashImportError, long, object>.Create(
                new[] { new SubPropertyConfig<BnkFileStatementLink2CashImportError>(t => t.Description, true) }, 
                (p, _) =>
                {
                    // p[0] holds the value of the single sub-property declared above. The as-cast
                    // yields null if that value is not a string.
                    var value = p[0] as string;

                    try
                    {
                        return LocalizationHelper.CalculatedLocalizedString.TryLocalize(value);
                    }
                    catch (Exception)
                    {
                        return value;
                    }
                }, 
                "DescriptionDisplay",
                SR.Description,
                typeof(string))
                .SetIsSortable();

            PropertyName = CalculatedColumnConfig<BnkFileStatementLink2CashImportError, long, object>.Create(
                new[] { new SubPropertyConfig<BnkFileStatementLink2CashImportError>(t => t.PropertyName, true) },
                (p, _) => 
                {
                    var value = p[0] as string;

                    string valueDisplay;

                    try
                    {
                        valueDisplay = LocalizationHelper.CalculatedLocalizedString.TryLocalize(value);
                    }
                    catch
                    {
                        valueDisplay = value;
                    }

                    // The display text is passed twice: once as the value and once as the only
                    // element of the array.
                    return EntityViewParameters.GetJsonValue(valueDisplay, new []{ valueDisplay });
                },
                "PropertyNameDisplay",
                SR.PropertyName,
                typeof(string))
                .SetIsSortable();
        }
    }
}
