/*
 * Looks up cash pooling terms for an account, bank, company or accounts pool. GetByAccount lets
 * the best-match base search only terms without an accounts pool, then falls back to a term whose
 * pool contains the account. GetByEntity dispatches on the entity's type to a private query. Each
 * query matches that entity and requires the more specific references to be null.
 */
using System;
using System.Linq;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BMT;

namespace BRADEREX.Cash.BL.Setup
{
    public class AutomaticCashPoolingTermRepository
        : BestMatchTriangleRepository<AutomaticCashPoolingTerm, Int64, Account2Cash>, IAutomaticCashPoolingTermRepository
    {
        #region  Public methods

        protected override AutomaticCashPoolingTerm GetByAccount(AccountBaseCompany account, IQueryable<AutomaticCashPoolingTerm> query)
        {
            // Pool-bound terms are filtered out first, so the base matching never sees them. A
            // pool term is considered only when that search finds nothing.
            var res = base.GetByAccount(account, query.Where(x => x.BankAccountsPool == null));

            // This returns the first match in query order when several pools contain the account,
            // because no ordering is applied.
            if (res == null)
                res = query.FirstOrDefault(x => x.BankAccountsPool != null && x.BankAccountsPool.Accounts.Select(y => y.Id).Contains(account.Id));

            return res;
        }

        /// <summary>
        /// The overload is picked by the runtime type, a proxy or subclass by its base class; a type
        /// not listed below reaches the object overload and throws.
        /// </summary>
        public AutomaticCashPoolingTerm GetByEntity<TEntity>(TEntity entity)
        => entity switch
        {
            Bank bank => GetByEntity(bank),
            Company company => GetByEntity(company),
            BankAccountsPool accPool => GetByEntity(accPool),
            _ => GetByEntity((object)entity)
        };

        /// <summary>
        /// Matches a bank-level term, with Account, BankBranch and BankAccountsPool all null.
        /// Company is not tested, so a term with both a bank and a company set can match here.
        /// </summary>
        private AutomaticCashPoolingTerm GetByEntity(Bank bank)
        => Queryable.FirstOrDefault(x => x.Bank.Id == bank.Id
                                         && x.Account == null
                                         && x.BankBranch == null
                                         && x.BankAccountsPool == null
        );

        /// <summary>
        /// Matches a company-level term, which also requires Bank to be null, unlike the bank
        /// query.
        /// </summary>
        private AutomaticCashPoolingTerm GetByEntity(Company company)
        => Queryable.FirstOrDefault(x => x.Company.Id == company.Id
                                         && x.Account == null
                                         && x.BankBranch == null
                                         && x.Bank == null
                                         && x.BankAccountsPool == null
        );

        /// <summary>
        /// Matches a pool-level term, with account, branch, bank and company all null.
        /// </summary>
        private AutomaticCashPoolingTerm GetByEntity(BankAccountsPool accPool)
        => Queryable.FirstOrDefault(x => x.BankAccountsPool.Id == accPool.Id
                                         && x.Account == null
                                         && x.BankBranch == null
                                         && x.Bank == null
                                         && x.Company == null
        );

        /// <summary>
        /// A null entity also reaches this overload through the discard arm, and ent.GetType() then
        /// throws NullReferenceException instead of this ArgumentException.
        /// </summary>
        private AutomaticCashPoolingTerm GetByEntity(object ent)
        => throw new ArgumentException($"Current entity {ent.GetType()} is not supported"); 
        #endregion Public methods


    }
}
