/*
 * Defines a non-persisted CashFlow subclass that carries a row index and the bank transactions
 * behind it, together with the calculated-column configuration for views of that type. The
 * configuration builds three columns once, in its constructor. Two columns show the amount in
 * account currency and in transaction currency, each formatted with a debit or credit direction.
 * The third shows the first bank transaction's code with a direction symbol. A direction converter
 * resolved from the IoC container is shared by all three columns. The column list and the custom
 * display settings are built lazily and cached.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.Extensions;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Impl;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using BRADEREX.Cash.BL.Modularity;
using MainDataCategoryCash = BRADEREX.Cash.BL.Modularity.MainDataCategoryCash;
using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.BL.Direction;
using MiroLin.Tools;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator.Engine;

namespace BRADEREX.Cash.BL.Data
{
    [DisplayResource(typeof (SR))]
    [DisplayEntityName(nameof(SR.CashFlow), typeof (SR))]
    [ClassId("6182cd5a-4419-4fca-94d3-f74f5d12fdf8")]
    [EntityCategory(typeof (MainDataCategoryCash), EntityUsage.AllPossible, false)]
    [NonMapped]
    public class RcnByCreationCashFlowExtended : CashFlow
    {
        public int Index { get; set; }

        public IReadOnlyList<BankTransaction> BankTransactions { get; set; }
        /// <summary>
        /// Reads only the first transaction, so BankTransactions must be set and non-empty before
        /// this property or the BTC_CALC column is evaluated.
        /// </summary>
        public BnkStatementType BTCForPreview => BankTransactions[0].BTC;
    }

    public class RcnBnkFlow2FlowFileConfigByCreation : BaseCalcFieldsConfig<RcnByCreationCashFlowExtended, long, object>
    {
        public IEntityViewColumnConfig CntrvAmountFormatted
        {
            get;
            private set;
        }

        public IEntityViewColumnConfig TrnAmountFormatted
        {
            get;
            private set;
        }

        public IEntityViewColumnConfig BTC_CALC { get; private set; }


        private IEnumerable<IEntityViewColumnConfig> _allConfigs;
        /// <summary>
        /// Built on first access and then reused; the constructor has already filled all three
        /// columns by then.
        /// </summary>
        public override IEnumerable<IEntityViewColumnConfig> AllConfigs => _allConfigs ?? (_allConfigs = new List<IEntityViewColumnConfig>
            {
                CntrvAmountFormatted,
                TrnAmountFormatted,
                BTC_CALC
            });

        private IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> _customCssForCalcProperties;

        public override IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> GetCustomDisplaySettingsForCalcProperties()
        {
            // Keys come from each column's property path, reached by casting its Column to
            // EntityProjectionSettingParameter. Only the two amount columns get formatted-decimal
            // CSS; BTC_CALC has no entry.
            return _customCssForCalcProperties ?? (_customCssForCalcProperties = new Dictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings>
                {
                {
                    ((EntityProjectionSettingParameter)CntrvAmountFormatted.Column).GetPropertyPathInfo(),
                    EntityViewColumnCustomDisplaySettingsHelper.FormattedDecimalCssSettings},
                {
                    ((EntityProjectionSettingParameter)TrnAmountFormatted.Column).GetPropertyPathInfo(),
                    EntityViewColumnCustomDisplaySettingsHelper.FormattedDecimalCssSettings
                }
            });
        }

        public RcnBnkFlow2FlowFileConfigByCreation()
        {
            InitFields();
        }

        private void InitFields()
        {
            // Resolved once; the BTC_CALC lambda captures it and uses it on every evaluation.
            ICashDirectionConverter converter = IocContainer.Get<ICashDirectionConverter>();

            
            // Built for CashFlow, since the inherited Amount, IsDebit and account master currency
            // are all it needs.
            CntrvAmountFormatted = (CalculatedColumnConfig<CashFlow, long, object>)
                EntityViewParamsExtensions.GetAmountFormattedColumnConfig<CashFlow, long>(
                    entity => entity.Amount,
                    entity => entity.IsDebit,
                    entity => entity.Account.Master.Currency,
                    nameof (CntrvAmountFormatted),
                    SR.Amount,
                    converter
                );

            // Same formatter as above, but with the transaction amount and transaction currency.
            TrnAmountFormatted = (CalculatedColumnConfig<CashFlow, long, object>)
                EntityViewParamsExtensions.GetAmountFormattedColumnConfig<CashFlow, long>(
                    entity => entity.TrnAmount,
                    entity => entity.IsDebit,
                    entity => entity.TrnCurrency,
                    nameof (TrnAmountFormatted),
                    SR.TrnAmount,
                    converter
                );

            // The two expressions supply the values array passed to the lambda: p[0] is the code
            // and p[1] is the direction.
            this.BTC_CALC = (CalculatedColumnConfig<RcnByCreationCashFlowExtended, long, object>)
                EntityViewParametersExtensions.GetNewCalcColumn<RcnByCreationCashFlowExtended, long>(
                    new Expression<Func<RcnByCreationCashFlowExtended, object>>[]
                    {
                        t => t.BTCForPreview.Code,
                        t => t.BTCForPreview.Direction
                    },
                    (Func<object[], object, object>)((p, _) =>
                    {
                        TrxDirection direction = (TrxDirection)p[1];
                        // Debit maps to true and Credit maps to false; any other direction maps to
                        // null.
                        bool? isDebit = direction == TrxDirection.Debit ? true : direction == TrxDirection.Credit ? false : (bool?)null;
                        // For example, code X with Debit yields "X " followed by the converter's
                        // debit symbol. A direction that is neither Debit nor Credit yields "X "
                        // with a trailing space.
                        return $"{p[0]} {(isDebit.HasValue ? converter.BoolToSymbol(isDebit.Value) : string.Empty)}";
                    }),
                    nameof(BTC_CALC),
                    SR.BTC
                );
                     
        }
    }

}
