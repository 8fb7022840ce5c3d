/*
 * Stores identification rules and answers two questions about them. CheckExisting tells whether
 * another rule already uses the same condition, and GetCorrespondenceRule finds the rule for an
 * account. Both look only at rules whose correspondence has the same IsForArAndMr flag. Saves and
 * deletes always clear the correspondence repository's BTC2Gl dictionary afterwards, even when
 * they fail.
 */
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BMT;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tools;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace BRADEREX.Reconciliation.BL.Data.CorrespondenceTable
{
   
    /// <summary>
    /// Репозиторий для Btc2GlCorrespondenceIdentificRule
    /// </summary>
    public class Btc2GlCorrespondenceIdentificRuleRepository : RepositoryExtended<Btc2GlCorrespondenceIdentificRule, long>, IBtc2GlCorrespondenceIdentificRuleRepository
    {
        /// <summary>
        /// The most specific field that is set decides which rules are compared. For example, a
        /// rule with Bank B and Country C but no account or branch matches only another rule that
        /// also has no account or branch, Bank B and Country C. Excluding its own Id keeps an
        /// edited rule from matching itself.
        /// </summary>
        public bool CheckExisting(Btc2GlCorrespondenceIdentificRule rule)
        {
            if (rule == null) { throw new ArgumentNullException(nameof(rule)); }


            var acc = rule.Account;
            var brn = rule.BankBranch;
            var bnk = rule.Bank;
            var cry = rule.Country;
            // Correspondence is read without a null check, so callers must have set it; the
            // validator requires it.
            var isForManual = rule.Correspondence.IsForArAndMr;
            var ignoreId = rule.Id;
            var isNullCondition = acc == null && brn == null && bnk == null && cry == null;

            Btc2GlCorrespondenceIdentificRule r;
            // When an account is set, any rule on that account clashes, whatever its branch, bank
            // or country.
            if (acc != null)
            {
                r = Queryable.FirstOrDefault(t => t.Id != ignoreId && t.Correspondence.IsForArAndMr == isForManual &&  t.Account.Id == acc.Id);
            }
            else if (brn != null)
            {
                r = Queryable.FirstOrDefault(t => t.Id != ignoreId && t.Correspondence.IsForArAndMr == isForManual && t.Account == null && t.BankBranch.Id == brn.Id);
            }
            else  if (bnk != null && cry!=null)
            {
                r = Queryable.FirstOrDefault(t => t.Id != ignoreId && t.Correspondence.IsForArAndMr == isForManual && t.Account == null && t.BankBranch == null && t.Bank.Id == bnk.Id && t.Country.Id==cry.Id);
            }
            else if (bnk != null)
            {
                r = Queryable.FirstOrDefault(t => t.Id != ignoreId && t.Correspondence.IsForArAndMr == isForManual && t.Account == null && t.BankBranch == null && t.Bank.Id == bnk.Id && t.Country == null);
            }
            else if (cry != null)
            {
                r = Queryable.FirstOrDefault(t => t.Id != ignoreId && t.Correspondence.IsForArAndMr == isForManual && t.Account == null && t.BankBranch == null && t.Bank == null && t.Country.Id == cry.Id);
            }
            else if (isNullCondition)
            {
                r = Queryable.FirstOrDefault(t => t.Id != ignoreId && t.Correspondence.IsForArAndMr == isForManual && t.Account == null && t.BankBranch == null && t.Bank == null && t.Country == null);
            }
            else
            {
                throw new BLException("Invalid condition specified");
            }

            return r != null;
        }

        /// <summary>
        /// A null account throws; otherwise the rules are narrowed by the flag and the helper
        /// chooses among them using the account's Master.
        /// </summary>
        public Btc2GlCorrespondenceIdentificRule GetCorrespondenceRule(Account2Rec acc, bool isForManualRcn)
        {
            if (acc == null)
            {
                throw new ArgumentNullException(nameof(acc));
            }
            return BestMatchTriangleRepositoryHelper<Account2Rec>.GetByAccountBMTWithCountry(Queryable.Where(t => t.Correspondence.IsForArAndMr == isForManualRcn), acc.Master);
        }


        protected override Btc2GlCorrespondenceIdentificRule SaveOrUpdateImpl(Btc2GlCorrespondenceIdentificRule entity)
        {      
            try
            {
                return base.SaveOrUpdateImpl(entity);
            }
            finally
            {
                // Placed in finally so that the dictionary is cleared whether the save succeeds or
                // throws.
                IocContainer.Get<IBtc2GlCorrespondenceRepository>().ClearBTC2GlDictionary();
            }
        }


        protected override void DoDelete(Btc2GlCorrespondenceIdentificRule entity)
        {
            try
            {
                base.DoDelete(entity);
            }
            finally
            {
                // Same clearing as after a save, so that a removed rule is not left behind in the
                // dictionary.
                IocContainer.Get<IBtc2GlCorrespondenceRepository>().ClearBTC2GlDictionary();
            }
        }

    }
}
