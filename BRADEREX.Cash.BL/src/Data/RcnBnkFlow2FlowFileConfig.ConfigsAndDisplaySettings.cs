/*
 * Supplies the column list and the per-column display settings for the two formatted amount
 * columns. Each collection is built on first request and cached in a field. Both read the column
 * properties that the constructor fills in before either can be reached.
 */
using System.Collections.Generic;

namespace BRADEREX.Cash.BL.Data
{
    //partial class, second part created in ...\FlowModule\DB Cash.BL\Data\RcnBnkFlow2\Clss\RcnBnkFlow2ViewConfigClass.cs
    public partial class RcnBnkFlow2FlowFileConfig
    {
        /// <summary>
        /// Cache for AllConfigs; null until the first read, after which the same list instance is
        /// returned.
        /// </summary>
        private IEnumerable<MiroLin.Tech.BL.CalcFields.IEntityViewColumnConfig> _allConfigs;

        private IDictionary<MiroLin.BL.PropertyPathInfo, MiroLin.Tech.BL.EntityProjectionSettings.EntityViewColumnCustomDisplaySettings> _customCssForCalcProperties;

        public override IEnumerable<MiroLin.Tech.BL.CalcFields.IEntityViewColumnConfig> AllConfigs =>
            _allConfigs ?? (_allConfigs = new List<MiroLin.Tech.BL.CalcFields.IEntityViewColumnConfig>
            {
                CntrvAmountFormatted,
                TrnAmountFormatted,
            });

        /// <summary>
        /// Keys come from casting each column's Column to EntityProjectionSettingParameter, which
        /// throws InvalidCastException for any other type. The indexer-style initializer lets a
        /// second equal path overwrite the first instead of throwing. Both columns get the same
        /// formatted-decimal style.
        /// </summary>
        public override IDictionary<MiroLin.BL.PropertyPathInfo, MiroLin.Tech.BL.EntityProjectionSettings.EntityViewColumnCustomDisplaySettings> GetCustomDisplaySettingsForCalcProperties() =>
            _customCssForCalcProperties ?? (_customCssForCalcProperties = new Dictionary<MiroLin.BL.PropertyPathInfo, MiroLin.Tech.BL.EntityProjectionSettings.EntityViewColumnCustomDisplaySettings>
            {
                [((MiroLin.Tech.BL.EntityProjectionSettings.EntityProjectionSettingParameter)CntrvAmountFormatted.Column).GetPropertyPathInfo()] = MiroLin.Tech.BL.EntityProjectionSettings.EntityViewColumnCustomDisplaySettingsHelper.FormattedDecimalCssSettings,
                [((MiroLin.Tech.BL.EntityProjectionSettings.EntityProjectionSettingParameter)TrnAmountFormatted.Column).GetPropertyPathInfo()] = MiroLin.Tech.BL.EntityProjectionSettings.EntityViewColumnCustomDisplaySettingsHelper.FormattedDecimalCssSettings,
            });
    }
}
