/*
 * Computes authorization limits from bank contract terms valid on a date, converting them into a
 * target currency through the injected rate service. GetAuthLimitByAutoCshPoolTerm resolves one
 * term for a cash pooling term, while GetAuthLimitByCPWFilter builds one result per grid period
 * through GetAuthLimitByAccs, which adds up GetAuthLimit over the accounts. When no reference
 * currency or quotation place is available, a limit is returned unconverted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL.BankAccountAnalysis;
using BRADEREX.Cash.BL.Data.CPW;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BMT;
using BRADEREX.GeneralSetup.BL.CurrencyRateBL;
using MiroLin.BL;
using MiroLin.BL.Localization;

namespace BRADEREX.Cash.BL.Setup
{
    public class BankContractTermRepository : BestMatchTriangleEntityWithDateRangeRepository<BankContractTerm, long>, IBankContractTermRepository
    {
        private readonly ICurrencyRateBL _currencyRateBL;

        public BankContractTermRepository(ICurrencyRateBL currencyRateBL)
        {
            _currencyRateBL = currencyRateBL;
        }

        /// <summary>
        /// Returns 0 when no term is found. It returns the raw limit when the term has no currency,
        /// shares the pooling term's currency, or defaults are missing. Otherwise it multiplies by
        /// the average rate taken at the current UTC time, not at date, with a missing rate
        /// counting as 1; for example, 1000 at 1.1 gives 1100.
        /// </summary>
        public decimal GetAuthLimitByAutoCshPoolTerm(AutomaticCashPoolingTerm autoCshPoolTerm, DateTime date)
        {
            if (autoCshPoolTerm == null)
            {
                throw new ArgumentNullException(nameof(autoCshPoolTerm));
            }

            var term = BestMatchTriangleRepositoryHelper<Account2Cash>.GetAllByBMTWithCompanyEntity<AutomaticCashPoolingTerm, BankContractTerm>(autoCshPoolTerm, this.Queryable).GetOnDate(date);
            if (term == null)
            {
                return 0;
            }

            if (term.AuthCurr == null || term.AuthCurr.Id == autoCshPoolTerm.Currency.Id)
            {
                return term.AuthorizationLimit;
            }

            var refCcy = IocContainer.Get<DefaultAreaSetting>().Value?.RefCurrency;
            var qp = IocContainer.Get<DefaultQPSetting>().Value;
            if (refCcy == null || qp == null)
            {
                return term.AuthorizationLimit;
            }

            var rate = _currencyRateBL.GetRate(qp, term.AuthCurr, autoCshPoolTerm.Currency, refCcy, DateTimeHelper.UtcNow);
            var rateValue = rate?.Avg ?? 1;
            return term.AuthorizationLimit * rateValue;
        }
    
        /// <summary>
        /// Produces one entry per period, in order. Entries stay (null, false) when accounts is
        /// null or empty, or when the view type is none of default, Balance or DayPosition.
        /// DayPosition reads each period's own accounts, so its periods must be
        /// CashDayPositionGridPeriod or the cast throws.
        /// </summary>
        public (decimal?, bool)[] GetAuthLimitByCPWFilter(CashGridFilter filter, 
            IReadOnlyCollection<Account2Cash> accounts, IList<ICashGridPeriod> periods)
        {
            if (filter == null)
            {
                throw new ArgumentNullException(nameof(filter));
            }

            if (periods == null)
            {
                throw new ArgumentNullException(nameof(periods));
            }
         
                var result = new (decimal? Value, bool HasNullCurrency)[periods.Count];
                if (accounts != null && accounts.Count > 0)
                {
                    for (var i = 0; i < periods.Count; i++)
                    {
                        if (filter.ViewType == default
                            || filter.ViewType == CashViewType.Balance)
                        {
                            result[i] = GetAuthLimitByAccs(accounts.ToList(), filter, periods[i].EndDate);
                        }
                        else if (filter.ViewType == CashViewType.DayPosition)
                        {
                            var period = (CashDayPositionGridPeriod)periods[i];
                            result[i] = GetAuthLimitByAccs(period.Accounts, filter, periods[i].EndDate);
                        }
                    }
                }

                return result;
        }

        /// <summary>
        /// The sum stays null until some account yields a term, so null means no limit was found,
        /// unlike a genuine 0.
        /// </summary>
        private (decimal?, bool) GetAuthLimitByAccs(IReadOnlyList<Account2Cash> accounts, CashGridFilter filter, DateTime date)
        {
            decimal? limit = null;
            var hasNullCurrency = false;
            foreach (var account in accounts)
            {
                BankContractTerm term = null;
                var bankContractTerms = BestMatchTriangleRepositoryHelper<Account2Cash>.GetAllByAccountBMTWithCompany<BankContractTerm>(
                    this.Queryable.Where(DateRange.GetIntersectPredicate<BankContractTerm>(date)), account.Master);
                // An account whose candidates include a term without Account adds nothing and only
                // raises the flag; otherwise SingleOrDefault throws if several terms match.
                if (bankContractTerms.Any(x => x.Account == null))
                {
                    hasNullCurrency = true;
                }
                else
                {
                    term = bankContractTerms.SingleOrDefault();
                }

                if (term != null)
                {
                    limit = (limit ?? 0) + GetAuthLimit(term, filter, account);
                }
            }
            return (limit, hasNullCurrency);
        }

        /// <summary>
        /// Filter values win over defaults; the source currency falls back to the account's master
        /// currency, and the rate uses filter.Ccy at filter.RateDate.
        /// </summary>
        private decimal GetAuthLimit(BankContractTerm term, CashGridFilter filter, Account2Cash acc)
        {
            var refCcy = filter.RefCcy ?? IocContainer.Get<DefaultAreaSetting>().Value?.RefCurrency;
            var qp = filter.QuotationPlace ?? IocContainer.Get<DefaultQPSetting>().Value;
            if (refCcy == null || qp == null)
            {
                return term.AuthorizationLimit;
            }

            var rate = _currencyRateBL.GetRate(qp, term.AuthCurr ?? acc.Master.Currency, filter.Ccy, refCcy, filter.RateDate);
            var rateValue = rate?.Avg ?? 1;
            return term.AuthorizationLimit * rateValue;
        }
    }
}
