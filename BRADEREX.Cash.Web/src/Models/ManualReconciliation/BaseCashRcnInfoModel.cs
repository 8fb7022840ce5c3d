/*
 * Builds the reconciliation info for one cash account. The filter value is parsed as the id of an
 * Account2Cash record, and its master account's id, currency, code and decimal count are copied
 * into inherited properties. A discrepancy entry with amount and percentage limits is then
 * appended. Both repositories are resolved from IocContainer on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Helpers;
using MiroLin.Tools;
using MiroLin.BL;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;
using ALRIMEX.Web.Main.Models.ManualReconciliation;

namespace BRADEREX.Cash.Web.Models.ManualReconciliation
{
    public abstract class BaseCashRcnInfoModel<TBnkFlowStat> : RcnInfoModel<TBnkFlowStat, long> where TBnkFlowStat : BnkFlowBaseStatement
    {
        /// <summary>
        /// Evaluated once per closed generic type, it holds the field-name form of the statement's
        /// Account.Id path.
        /// </summary>
        public static string AccPath { get; } =
            ((PropertyPathInfo)((Expression<Func<TBnkFlowStat, long>>)(a => a.Account.Id))).PropertyPath_AsFieldName;

        protected override void InitOneAccInfo(FilterItem filter)
        {
            var account2CashRepository = IocContainer.Get<IRepository<Account2Cash, long>>();
            // long.Parse throws on a non-numeric filter value, and an unknown id returns early
            // with every property untouched.
            var acc2Cash = account2CashRepository.Get(long.Parse(filter.FilterValue));
            if (acc2Cash == null)
            {
                return;
            }

            AccountId = acc2Cash.Master.Id.ToStringInvariant();
            AccountCurrencyId = acc2Cash.Master.Currency.Id;
            AccountCode = acc2Cash.Master.Code;
            DecimalsNumber = acc2Cash.Master.Currency.DecimalsNumber;

            // The list is created only when absent and is then appended to, so each call adds an
            // entry instead of replacing earlier ones.
            Discrepancy = Discrepancy ?? new List<DiscrepancyInfo>();
                        
            var discewpLimit = IocContainer.Get<ICashDiscrepancyLimitRepository>();
            Discrepancy.Add(new DiscrepancyInfo()
                                {
                                    AccountId = AccountId,
                                    AccountCurrencyId = AccountCurrencyId,
                                    DiscrepancyLimitsAmount = discewpLimit.GetByAccountForManual(acc2Cash, false),
                        DiscrepancyLimitsPercentage = discewpLimit.GetByAccountForManual(acc2Cash, true),
                                });
        }
    }
}
