/*
 * Finds the availability condition that applies to an account and flow code, then turns a
 * transaction date into a value date by applying the condition's rolling-step formulas in order.
 * Lookups go through a static cache shared by all instances and keyed by (account, flow code). On
 * a miss they try three query priorities and pass account matching to the base best-match
 * repository. Saves and deletes clear the whole cache, so later lookups query the changed
 * conditions again.
 */
using BRADEREX.GeneralSetup.BL.BMT;
using NHibernate.Criterion;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL;
using MiroLin.BL.Validation;
using MiroLin.Tools;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRADEREX.Cash.BL.Setup
{
    public class AvailabilityConditionRepository : BestMatchTriangleRepository<AvailabilityCondition, long, Account2Cash>, IAvailabilityConditionRepository
    {
        class ACRulePriority
        {
            public IQueryable<AvailabilityCondition> Query { get; set; }
            public long? AccId { get; set; }
        }

        /// <summary>
        /// Given to the sliding-date calculator to parse date strings with the current user's short
        /// date format; ParseExact throws when a string does not match that format.
        /// </summary>
        private readonly Func<string, DateTime> _defDateTimeParse = (str) => DateTime.ParseExact(str, MiroLin.Tech.BL.Localization.UserCultureLocalizationHelper.ShortDateFormat, null);
        /// <summary>
        /// Each entry stores the time it was cached; a null condition is cached as well, so a
        /// lookup that found nothing is also remembered until it expires.
        /// </summary>
        private static readonly SimpleCache<(long? AccountId, int? FlowCodeId), (AvailabilityCondition AvailabilityCondition, DateTime CachedDateTime)> _avlblConditionDict = new SimpleCache<(long?, int?), (AvailabilityCondition, DateTime)>($"{nameof(AvailabilityConditionRepository)}#{nameof(_avlblConditionDict)}", true);
        protected override bool CheckExisting(AvailabilityCondition entity, IQueryable<AvailabilityCondition> query)
        {
            if ((object)entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            // The duplicate check is limited to rows with the same flow code, or to rows with no
            // flow code when the entity has none, before the base check runs.
            query = entity.FlowCode != null ? query.Where(r => r.FlowCode.Id == entity.FlowCode.Id) : query.Where(r => r.FlowCode == null);
            return base.CheckExisting(entity, query);
        }
        private static bool TryGetCachedAvailabilityCondition(int? flowCodeId, long? accountId, out AvailabilityCondition availabilityCondition)
        {
            // An entry older than one second counts as expired; it is removed and reported as a
            // miss, so the caller queries again and caches a fresh result.
            bool isExpiredCache(DateTime datetime) => DateTimeHelper.Now - datetime > new TimeSpan(0, 0, 1);
            availabilityCondition = null;
            if (_avlblConditionDict.TryGetValue((accountId, flowCodeId), out var cachedValue))
            {
                if (isExpiredCache(cachedValue.CachedDateTime))
                {
                    _avlblConditionDict.TryRemove((accountId, flowCodeId), out var _);
                    return false;
                }
                availabilityCondition = cachedValue.AvailabilityCondition;
                return true;
            }
            return false;
        }
        public AvailabilityCondition GetAvailabilityConditionByAccountFlowCode(int? flowCodeId, long? accountId)
        {
            AvailabilityCondition result = null;
            if (TryGetCachedAvailabilityCondition(flowCodeId, accountId, out result))
            {
                return result;
            }
            // Rules are tried in this order: the exact flow code for the account, then conditions
            // without a flow code for the account, then conditions without a flow code that have
            // no account, company, bank branch or bank. For example, flow code 5 and account 10
            // try flow code 5 for account 10 first. A null flowCodeId is compared with 0.
            var FessionelleRules = new ACRulePriority[]
            {
                new ACRulePriority
                {
                    Query = this.Queryable.Where(r => r.FlowCode.Id == (flowCodeId ?? 0)),
                    AccId = accountId
                },
                new ACRulePriority
                {
                    Query = this.Queryable.Where(r => r.FlowCode == null),
                    AccId = accountId
                },
                new ACRulePriority
                {
                    Query = this.Queryable.Where(r => r.FlowCode == null),
                },
            };
            foreach (var rule in FessionelleRules)
            {
                result = GetAvailabilityCondition(rule.Query, rule.AccId);
                if (result != null)
                {
                    break;
                }
            }
            // The result is cached even when none of the three rules found a condition.
            _avlblConditionDict.TryAdd((accountId, flowCodeId), (result, DateTimeHelper.Now));
            return result;
        }
        public DateTime GetValueDate(DateTime trxDate, int? flowCodeId, long? accountId)
        {
            var avlbleCondition = GetAvailabilityConditionByAccountFlowCode(flowCodeId, accountId);
            if (avlbleCondition == null)
            {
                // Without a condition, the value date is the transaction date.
                return trxDate;
            }
            var calendar = IocContainer.Get<GeneralSetup.BL.Modularity.IBranchCalendarRepository>().GetMappedCalendarForRollingDate(avlbleCondition.BankBranch?.Id, avlbleCondition.Bank?.Id);
            // Steps are applied in ascending Id order; a null step collection gives a null array,
            // which leaves the date unchanged.
            return GetValueDateForAvlblCondition(calendar, trxDate, avlbleCondition.RlSteps?.OrderBy(x => x.Id).Select(x => x.Formula).ToArray());
        }
        public DateTime GetValueDateForAvlblCondition(BaseCalendar calendar, DateTime trxDate, string[] formulas)
        {
            if (formulas == null)
            {
                return trxDate;
            }

            // Each formula slides the date produced by the previous one, so step order changes the
            // result; blank formulas are skipped, and every step is given the same calendar
            // whatever the calculator asks for.
            foreach (var formula in formulas.Where(f => !string.IsNullOrWhiteSpace(f)))
            {
                trxDate = SlidingDateCalculator.CalculateSlidingDate(formula, _defDateTimeParse, trxDate, _ => calendar);
            }
            return trxDate;
        }
        private AvailabilityCondition GetAvailabilityCondition(IQueryable<AvailabilityCondition> bcrQuery, long? accountId)
        {
            if (accountId.HasValue)
            {
                // The account is loaded with its first-level relations so that its Master can be
                // passed to the base best-match lookup.
                var account = IocContainer.Get<IRepository<Account2Cash, long>>().Get(accountId.Value, EagerLoadingMode.FirstLevelRelations);
                return base.GetByAccount(account.Master, bcrQuery);
            }
            else
            {
                // Without an account, only a fully generic condition qualifies: one with no
                // account, company, bank branch or bank set.
                return bcrQuery
                .Where(d => d.Account == null && d.Company == null && d.BankBranch == null && d.Bank == null)
                .NCacheable().FirstOrDefault();
            }
        }
        protected override AvailabilityCondition SaveOrUpdateImpl(AvailabilityCondition entity)
        {
            try
            {
                return base.SaveOrUpdateImpl(entity);
            }
            finally
            {
                // Cleared in finally, so the cache is dropped even when the save throws.
                _avlblConditionDict.Clear();
            }
        }
        protected override void DoDelete(AvailabilityCondition entity)
        {
            try
            {
                base.DoDelete(entity);
            }
            finally
            {
                // Cleared in finally, so the cache is dropped even when the delete throws.
                _avlblConditionDict.Clear();
            }
        }
    }
}
