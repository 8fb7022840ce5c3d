/*
 * Repository for commission rules that finds the rule matching an account and a flow code and
 * remembers each answer in a cache shared across the process. On a cache miss it runs the base
 * best-match search with the account's Master, limited to rules whose FlowCodes contain the given
 * code, and stores the rule id, or -1 when no rule matches. Every save or delete empties the whole
 * cache, even when the operation throws, so later lookups see the change.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Setup
{
    public class CommissionRuleRepository : BestMatchTriangleEntityWithDateRangeRepository<CommissionRule, int>, ICommissionRuleRepository
    {
        /// <summary>
        /// The cache is static and so shared by all repository instances; each key pairs an account
        /// id with a flow code id, and each value is a rule id or -1.
        /// </summary>
        private static readonly SimpleCache<(long accId, int flowCodeId), int> _commissionRuleDict = new SimpleCache<(long accId, int flowCodeId), int>("CommissionRuleRepository#_commissionRuleDict", true);
        /// <summary>
        /// The account repository is held lazily, so it is resolved only when a lookup first misses
        /// the cache.
        /// </summary>
        private readonly Lazy<IRepository<Account2Cash, long>> _lazyAcc2CashRepo;

        private IRepository<Account2Cash, long> _acc2CashRepo => _lazyAcc2CashRepo.Value;

        public CommissionRuleRepository(Lazy<IRepository<Account2Cash, long>> acc2CashRepo)
        {
            _lazyAcc2CashRepo = acc2CashRepo;
        }

        protected override bool CheckExisting(CommissionRule entity, IQueryable<CommissionRule> query)
        {
            // The duplicate check is narrowed to rules for the same commission before the base
            // applies its own conditions.
            query = query.Where(t => t.Commission.Id == entity.Commission.Id);
            return base.CheckExisting(entity, query);
        }

        public int TryGetCommissionId(long accId, int flowCodeId)
        {
            var cacheKey = (accId, flowCodeId);
            if (_commissionRuleDict.TryGetValue(cacheKey, out int result)) return result;
            // A FlowCode with only its Id set is used as the Contains argument.
            var fc = new FlowCode {Id = flowCodeId};
            var acc = _acc2CashRepo.Get(accId);
            var query = Queryable.Where(q=>q.FlowCodes.Contains(fc));
            result = base.GetByAccount(acc.Master, query)?.Id ?? -1;
            // A result of -1 is cached as well, so a repeated lookup with no match does not query
            // again until the cache is cleared.
            _commissionRuleDict.TryAdd(cacheKey, result);
            return result;
        }
        
        public void ClearCommissionRuleDictionary()
        {
            _commissionRuleDict.Clear();
        }

        protected override CommissionRule SaveOrUpdateImpl(CommissionRule entity)
        {
            try
            {
                return base.SaveOrUpdateImpl(entity);
            }
            finally
            {
                ClearCommissionRuleDictionary();
            }
        }

        protected override void DoDelete(CommissionRule entity)
        {
            try
            {
                base.DoDelete(entity);
            }
            finally
            {
                ClearCommissionRuleDictionary();
            }
        }
    }
}
