/*
 * Finds and checks discrepancy limits for accounts. Each lookup filters limits by how they are
 * used and by currency, then lets BestMatchTriangleRepositoryHelper choose the limit that best
 * fits the account and its company. Lookup results are kept in an in-memory cache, and every save
 * or delete empties that cache. Fixed amounts in another currency are converted into the account
 * currency. Manual reconciliation merges these limits with the limits from the account's
 * correspondence rule.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BMT;
using BRADEREX.Reconciliation.BL.Data.CorrespondenceTable;
using BRADEREX.Reconciliation.BL.Helpers;

using MiroLin.BL;
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Reconciliation.BL.Setup
{
	/// <summary>
	/// Репозиторий для запросов к лимитам по ошибкам
	/// </summary>
	public class DiscrepancyLimitRepository : BaseDiscrepancyLimitRepository<DiscrepancyLimit, Account2Rec, DiscrepancyApplicability>, IDiscrepancyLimitRepository
	{
		/// <summary>
		/// Проверяет существонает ли уже указанный лимит
		/// </summary>
		public override bool CheckExisting(DiscrepancyLimit limit)
		{
			var currencyId = string.Empty;
			if (limit != null)
				currencyId = limit.Currency?.Id;

			// Only limits in the same currency as the given limit are candidates. The helper then
			// decides whether one of them takes the same place as the given limit.
			IQueryable<DiscrepancyLimit> query = Queryable.Where(e => e.Currency.Id == currencyId).NCacheable();
			return BestMatchTriangleRepositoryHelper<Account2Rec>.CheckExistingBMTWithCompany<DiscrepancyLimit, short>(limit, query);
		}

		/// <summary>
		/// Получить настройку лимита по счету
		/// </summary>
		public override DiscrepancyLimit GetDiscrepancyLimitByAccount(Account2Rec acc, DiscrepancyApplicability toUseIn, bool? isPercentage = null)
		{
			if (acc == null)
				return null;

			// The key holds the account object, the usage flags and the percentage filter. A call
			// with a different filter gets its own entry.
			var cacheKey = (acc, toUseIn, isPercentage);
			if (_cache.TryGetValue(cacheKey, out var res))
				return res;

			// ApplicableIn must contain every flag set in toUseIn. A limit with no currency
			// matches an account in any currency.
			Expression<Func<DiscrepancyLimit, bool>> expression = d => (d.ApplicableIn & toUseIn) == toUseIn &&
																															(d.Currency == null || d.Currency.Id == acc.Master.Currency.Id);

			if (isPercentage.HasValue)
				expression = expression.CombineANDIdExpression<DiscrepancyLimit>(d => d.IsPercentage == isPercentage);

			IQueryable<DiscrepancyLimit> query = Queryable.Where(expression).NCacheable();

			res = BestMatchTriangleRepositoryHelper<Account2Rec>.GetByAccountBMTWithCompany(query, acc.Master);
			// A null result is cached too, so a missing limit is not queried again until the next
			// save or delete.
			_cache.Add(cacheKey, res);
			return res;
		}

		/// <summary>
		/// Получить настройку лимита по счету
		/// </summary>
		public override decimal GetDiscrepancyLimitByAccount(Account2Rec acc, DiscrepancyApplicability toUseIn, out bool isPercentage, DateTime recDate)
		{
			if (acc == null)
			{
				isPercentage = false;
				return decimal.Zero;
			}

			// No percentage filter is passed here, so the best-matching limit of either kind is
			// used.
			var limit = GetDiscrepancyLimitByAccount(acc, toUseIn);
			if (limit == null)
			{
				isPercentage = false;
				return decimal.Zero;
			}

			isPercentage = limit.IsPercentage;
			// A percentage is returned unchanged. A fixed amount is returned as stored only when
			// its currency equals the account currency, and is converted at recDate otherwise.
			if (isPercentage || acc.Master.Currency == limit.Currency)
				return limit.Amount;

			return GetConvertedAmount(acc, limit.Amount, limit.Currency, recDate);
		}

		/// <summary>
		/// Проверить, что суммы по системе и по банку не превышают лимит
		/// </summary>
		public override bool IsSumDiscrepancyInLimit(Account2Rec acc, decimal sum1, decimal sum2)
		{
			// dl holds percentage limits and dlA fixed amounts. The largest of each is used.
			var dl = GetByAccountForManual(acc, true);
			var dlA = GetByAccountForManual(acc, false);

			if (dl.Count == 0 && dlA.Count == 0)
				return true;

			var magAmount = dl.Count != 0 ? dl.Max() : decimal.Zero;
			var percantageAmount = dlA.Count != 0 ? dlA.Max() : decimal.Zero;

			// Example: sum1 1000, sum2 990, percentage limit 2 gives difference 10 against 2 ×
			// 1000 / 100 = 20, so the sums are within the limit. For an opposite-direction
			// account, sum1 1000 and sum2 -990 give -1000 + 990 = -10, which is the same check.
			var difference = RcnInfoHelper.IsOppositeDirectionByAccount(acc) ? sum1 * -1 - sum2 : sum1 - sum2;
			var res = Math.Abs(difference) <= magAmount * Math.Abs(sum1) / 100;
			// Passing either the fixed-amount limit or the percentage limit is enough; the
			// absolute difference is compared, so the sign does not matter.
			return Math.Abs(difference) <= percantageAmount || res;
		}

		/// <summary>
		/// Взять настройку лимита по счету для ручной сверки
		/// </summary>
		public override IReadOnlyCollection<decimal> GetByAccountForManual(Account2Rec acc, bool isPercentage)
		{
			if (acc == null)
				return Array.Empty<decimal>();

			// The HashSet keeps each amount only once, so equal limits from different sources
			// appear once.
			var result = new HashSet<decimal>();

			// The correspondence rule's entries come first. Entries with the other percentage flag
			// or a zero amount are skipped.
			var twoGlCor = IocContainer.Get<Data.CorrespondenceTable.IBtc2GlCorrespondenceIdentificRuleRepository>().GetCorrespondenceRule(acc, true)?.Correspondence?.Correspondences;
			var filtered = twoGlCor?.Where(r => r.DiscrIsPercentage == isPercentage && r.DiscrAmount != decimal.Zero);

			var filteredCors = filtered?.ToList();
			if (filteredCors != null)
			{
				foreach (var cor in filteredCors)
				{
					// Fixed amounts in a foreign currency are converted at the current date's
					// rate, and percentages are never converted.
					if (!cor.DiscrIsPercentage && cor.DiscrCurrency != acc.Master.Currency)
						result.Add(GetConvertedAmount(acc, cor.DiscrAmount, cor.DiscrCurrency, DateTime.Now));
					else
						result.Add(cor.DiscrAmount);
				}
			}

			// The manual-reconciliation limit from the limit table is added to the correspondence
			// amounts. With no such limit, only the correspondence amounts are returned.
			var dl = GetDiscrepancyLimitByAccount(acc, DiscrepancyApplicability.ManualRec, isPercentage);
			if (dl == null)
				return result;
			if (!dl.IsPercentage && acc.Master.Currency != dl.Currency)
				result.Add(GetConvertedAmount(acc, dl.Amount, dl.Currency, DateTime.Now));
			else
				result.Add(dl.Amount);

			return result;
		}

		/// <summary>
		/// Конвертировать из одной валюты в другую 
		/// по счёту и по указанной дате
		/// </summary>
		private static decimal GetConvertedAmount(Account2Rec acc, decimal amount, Currency curFrom, DateTime rateDate)
		{
			// The quote runs from curFrom into the account currency with the credit rate
			// direction.
			CurrencyRateQuote rate = CurrencyRateQuoteHelper.GetQuote(acc.Master, curFrom?.Id, acc.Master.Currency.Id, RateDirection.Credit, rateDate, null);
			// Rounded to two decimals away from zero, so 10.005 becomes 10.01.
			return Math.Round(amount * rate.CalcRate, 2, MidpointRounding.AwayFromZero);
		}

		private readonly Dictionary<(Account2Rec acc, DiscrepancyApplicability toUseIn, bool? isPercentage), DiscrepancyLimit> _cache = new Dictionary<(Account2Rec acc, DiscrepancyApplicability toUseIn, bool? isPercentage), DiscrepancyLimit>();
		protected override DiscrepancyLimit SaveOrUpdateImpl(DiscrepancyLimit entity)
		{
			// Any change to a limit can change which limit fits an account best, so all cached
			// lookups are dropped.
			_cache.Clear();
			return base.SaveOrUpdateImpl(entity);
		}

		protected override void DoDelete(DiscrepancyLimit entity)
		{
			_cache.Clear();
			base.DoDelete(entity);
		}

	}
}
