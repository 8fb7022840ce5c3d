/*
 * Builds the one calculated display column for AccountBalanceCf rows, a formatted AmountI, and
 * hands it to the calc-field framework. The constructor runs InitFields, which resolves the
 * direction converter and creates the column config. AllConfigs and
 * GetCustomDisplaySettingsForCalcProperties then each build their collection from that column on
 * first access and cache it in a field. Both therefore need InitFields to have run first, which
 * the constructor ensures.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using BRADEREX.Cash.BL.Data;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.GeneralSetup.BL.Extensions;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using static BRADEREX.Cash.BL.SR;
using MiroLin.BL.Direction;
using MiroLin.Tech.BL;

namespace BRADEREX.Cash.BL.Data
{
    /// <summary>
    /// Konfigurace pro AccountBalanceCf.
    /// </summary>
    /// <Project>MOD_MC_CASH</Project>
    /// <CreationTime>5.6.2017 17:36:16</CreationTime>
    public class AccountBalanceCfFileConfig : BaseCalcFieldsConfig<AccountBalanceCf, long, object>
    {
        /// <summary>
        /// Set only in InitFields. It shows AmountI with its direction taken from IsDebitI and its
        /// currency from the account's master.
        /// </summary>
        public IEntityViewColumnConfig AmountIFormatted { get; private set; }



        /// <summary>
        /// Stays null until AllConfigs is first read, then keeps the list built at that moment.
        /// </summary>
        private IEnumerable<IEntityViewColumnConfig> _allConfigs = null;

        public override IEnumerable<IEntityViewColumnConfig> AllConfigs => _allConfigs ??
                                                                           (_allConfigs = new List<IEntityViewColumnConfig>
                                                                           {
                                                                               AmountIFormatted,
                                                                           });


        private IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> _customCssForCalcProperties;
        /// <summary>
        /// The dictionary is keyed by the column's property path, so the column must already exist,
        /// or building the key throws NullReferenceException.
        /// </summary>
        public override IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> GetCustomDisplaySettingsForCalcProperties()
        {
            return _customCssForCalcProperties ?? (_customCssForCalcProperties = new Dictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings>
            {
                [AmountIFormatted.Column.GetPropertyPathInfo()] = EntityViewColumnCustomDisplaySettingsHelper.FormattedDecimalCssSettings,
            });
        }


        public AccountBalanceCfFileConfig()
        {
            InitFields();
        }

        private void InitFields()
        {
            // The converter is resolved from the IoC container once per config instance, when the
            // instance is constructed.
            var converter = IocContainer.Get<ICashDirectionConverter>();
            // The arguments are, in order: the amount selector, the debit-flag selector, the path
            // to the currency (Acc.Master.Currency), the column name, a caption from
            // MiroLin.Tech.BL.SR rather than the module's own SR, and the converter.
            AmountIFormatted = EntityViewParamsExtensions
                               .GetAmountFormattedColumnConfig<AccountBalanceCf, long>(
                                   entity => entity.AmountI,
                                   dir => dir.IsDebitI,
                                   currency => currency.Acc.Master.Currency, "AmountIFormatted", MiroLin.Tech.BL.SR.AmountI,
                                   converter);

        }
    }
}
