/*
 * Configures the calculated AmountIFormatted column shown in bank-account balance views. The
 * constructor builds that column once from the balance's amount, debit flag and account currency,
 * using the cash direction converter taken from the IoC container. The column list and the custom
 * display settings are built lazily on first access and kept in private fields, so both read
 * AmountIFormatted only after the constructor has set it.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.BL.Direction;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.Data.BalanceFiles
{
    public class AccountBalanceBnkFileConfig : BaseCalcFieldsConfig<AccountBalanceBnk, long, object>
    {
        public IEntityViewColumnConfig AmountIFormatted { get; private set; }

        public override IEnumerable<IEntityViewColumnConfig> AllConfigs
        {
            get
            {
                // The list is built on first access and then returned unchanged, holding just the
                // formatted amount column.
                return _allConfigs ?? (_allConfigs = new List<IEntityViewColumnConfig> 
                { 
                    AmountIFormatted 
                });
            }
        }

        public override IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> GetCustomDisplaySettingsForCalcProperties()
        {
            // Keys the formatted-decimal CSS settings to the calculated column's property path, so
            // that column is displayed as a formatted decimal.
            return _customCssForCalcProperties ?? ( _customCssForCalcProperties = new Dictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings>
            {
                [AmountIFormatted.Column.GetPropertyPathInfo()] = 
                    EntityViewColumnCustomDisplaySettingsHelper.FormattedDecimalCssSettings
            });
        }

        public AccountBalanceBnkFileConfig()
        {
            InitFields();
        }

        #region Privates
        void InitFields()
        {

            // The converter is resolved once per config instance and used to display the amount by
            // its debit flag.
            ICashDirectionConverter cashDirConv = IocContainer.Get<ICashDirectionConverter>();


            AmountIFormatted = BRADEREX.GeneralSetup.BL.Extensions.EntityViewParamsExtensions.GetAmountFormattedColumnConfig <AccountBalanceBnk, long>
                (entity => entity.AmountI,
                 entity => entity.IsDebitI,
                 entity => entity.Acc.Master.Currency,
                 nameof(AmountIFormatted),
                 MiroLin.Tech.BL.SR.AmountI,
                 cashDirConv);

        }

        #endregion
        
        private IEnumerable<IEntityViewColumnConfig> _allConfigs;

        private IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> _customCssForCalcProperties;
    }
}
