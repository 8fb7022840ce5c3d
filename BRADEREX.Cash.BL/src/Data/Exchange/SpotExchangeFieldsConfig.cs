/*
 * Declares three calculated view columns for SpotExchange: spot rate, margin and applied rate,
 * each rendered as six-decimal text in invariant culture. Each column lists the properties it
 * reads as expressions, and its value function receives their values in that same order, with Id
 * at index 0. The constructor builds the columns, and AllConfigs wraps them in a list on first
 * access.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using System.Collections.Generic;
using System.Globalization;
using System.Linq.Expressions;

namespace BRADEREX.Cash.BL.Data.Exchange
{
    public class SpotExchangeFieldsConfig : BaseCalcFieldsConfig<SpotExchange, long, object>
    {
        private IEnumerable<IEntityViewColumnConfig> _allConfigs;

        public IEntityViewColumnConfig SpotRate { get; private set; }
        public IEntityViewColumnConfig Margin { get; private set; }
        public IEntityViewColumnConfig AppliedRate { get; private set; }

        /// <summary>
        /// Built once and cached, so it holds whatever the three properties referenced when first
        /// read.
        /// </summary>
        public override IEnumerable<IEntityViewColumnConfig> AllConfigs => _allConfigs ?? (_allConfigs = new List<IEntityViewColumnConfig>
        {
            SpotRate, Margin, AppliedRate
        });

        public SpotExchangeFieldsConfig()
        {
            InitFields();
        }
        
        private void InitFields()
        {
            #region Расчётные поля
            SpotRate = EntityViewParametersExtensions.GetNewCalcColumn<SpotExchange, long>(
                new Expression<System.Func<SpotExchange, object>>[] {
                    entity => entity.Id,
                    entity => entity.Properties.Margin,
                    entity => entity.Properties.AppliedRate,
                    entity => entity.Properties.QP,
                    entity => entity.Properties.TrnCcy,
                    entity => entity.Participants.CntrvAccount.Master.Currency
                },
                (p, _) => {
                    decimal margin = (decimal)p[1];
                    decimal appliedRate = (decimal)p[2];
                    QuotationPlace qp = (QuotationPlace)p[3];
                    Currency trnCcy = (Currency)p[4];
                    Currency cntrvCcy = (Currency)p[5];
                    // Spot rate is the applied rate less the margin. It is shown as is when the
                    // quotation place lists the transaction currency in CurrenciesFrom or the
                    // Cntrv currency in CurrenciesTo, and inverted otherwise. Example: applied
                    // 1.25 and margin 0.05 give 1.2, or inverted 1/1.2 gives "0.833333". A zero
                    // difference in the inverted case throws DivideByZeroException.
                    decimal rateWithoutMargin = appliedRate - margin;
                    decimal value = qp.CurrenciesFrom.Contains(trnCcy) || qp.CurrenciesTo.Contains(cntrvCcy)
                        ? rateWithoutMargin
                        : 1M / rateWithoutMargin;
                    // F6 with invariant culture always gives a dot separator and exactly six
                    // decimals.
                    return value.ToString("F6", CultureInfo.InvariantCulture);
                },
                nameof(SpotRate),
                SR.SpotRate);

            Margin = EntityViewParametersExtensions.GetNewCalcColumn<SpotExchange, long>(
                new Expression<System.Func<SpotExchange, object>>[] {
                    entity => entity.Id,
                    entity => entity.Properties.Margin
                },
                (p, _) => {
                    // Index 1 matches the second expression, Properties.Margin; index 0 is Id.
                    decimal margin = (decimal)p[1];
                    return margin.ToString("F6", CultureInfo.InvariantCulture);
                },
                nameof(Margin),
                SR.Margin);

            AppliedRate = EntityViewParametersExtensions.GetNewCalcColumn<SpotExchange, long>(
                new Expression<System.Func<SpotExchange, object>>[] {
                    entity => entity.Id,
                    entity => entity.Properties.AppliedRate
                },
                (p, _) => {
                    decimal value = (decimal)p[1];
                    return value.ToString("F6", CultureInfo.InvariantCulture);
                },
                nameof(AppliedRate),
                SR.AppliedRate);
            #endregion
        }
    }
}
