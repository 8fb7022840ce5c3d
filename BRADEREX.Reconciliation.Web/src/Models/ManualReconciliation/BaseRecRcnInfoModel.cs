/*
 * Builds the account details shown in a reconciliation info panel. InitOneAccInfo reads an account
 * id from a filter value and loads that account in one query, together with its master, currency
 * and GL accounts. It then copies the account's code, id, currency, direction and decimals onto
 * the model and adds one discrepancy-limits entry. AccPath is the property path of the statement's
 * account id, which the derived model uses to recognise the account filter.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Helpers;
using BRADEREX.Reconciliation.BL.Setup;
using BRADEREX.Reconciliation.Web.Helpers;
using MiroLin.BL;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;
using ALRIMEX.Web.Main.Models.ManualReconciliation;

namespace BRADEREX.Reconciliation.Web.Models.ManualReconciliation
{
    public abstract class BaseRecRcnInfoModel<TBnkGlStat> : RcnInfoModel<TBnkGlStat, long>
        where TBnkGlStat : BnkGLBaseStatement
    {
        /// <summary>
        /// ManualRcnInfoModel compares filter paths against this value to leave the account filter
        /// out of the saved UI filters.
        /// </summary>
        public static string AccPath { get; } = PropertyPathInfo.Create<TBnkGlStat, long>(x => x.Account.Id);
        public string GlAccountCodes { get; set; }

        protected override void InitOneAccInfo(FilterItem filter)
        {
            IRepository<Account2Rec, long> repository = IocContainer.Get<IRepository<Account2Rec, long>>();

            // long.Parse has no fallback here, so a non-numeric or empty filter value throws
            // instead of being skipped.
            long fVal = long.Parse(filter.FilterValue);

            // The Fetch and ThenFetch calls eager-load the master, currency, GL accounts and their
            // masters that the assignments below read. AsEnumerable makes FirstOrDefault pick the
            // first item in memory rather than inside the query.
            Account2Rec account = repository.Queryable
                .Where(t => t.Id == fVal)
                .Fetch(t => t.Master).ThenFetch(t=>t.Currency)
                .FetchMany(t => t.GlAccounts).ThenFetch(t => t.Master)
                .NCacheable()
                .AsEnumerable()
                .FirstOrDefault();

            // An unknown id returns early and leaves every account field and the discrepancy list
            // unchanged.
            if (account == null)
                return;

            AccountCode = account.Master.Code;
            AccountId = account.Master.Id.ToStringInvariant();
            AccountCurrencyId = account.Master.Currency.Id;
            // For example, GL master codes "A1" and "B2" give "A1, B2", and an account with no GL
            // accounts gives an empty string.
            GlAccountCodes = string.Join(", ", account.GlAccounts.Select(gl => gl.Master.Code));
            IsOppositeDirection = RcnInfoHelper.IsOppositeDirectionByAccount(account);
            DecimalsNumber = account.Master.Currency.DecimalsNumber;
            // An existing list is kept, so each call appends one more entry rather than replacing
            // earlier ones.
            Discrepancy = Discrepancy ?? new List<ALRIMEX.Web.Main.Models.ManualReconciliation.DiscrepancyInfo>();
            IDiscrepancyLimitRepository discrepancyLimitRepository = IocContainer.Get<IDiscrepancyLimitRepository>();
            // The repository is called twice for the same account: with false to fill the amount
            // limits and with true to fill the percentage limits.
            Discrepancy.Add(new ALRIMEX.Web.Main.Models.ManualReconciliation.DiscrepancyInfo()
            {
                AccountId = AccountId,
                AccountCurrencyId = AccountCurrencyId,
                DiscrepancyLimitsAmount = discrepancyLimitRepository.GetByAccountForManual(account, false),
                DiscrepancyLimitsPercentage = discrepancyLimitRepository.GetByAccountForManual(account, true)
            });
        }
    }
}
