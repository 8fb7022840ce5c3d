/*
 * Builds query predicates for company-scoped rules by taking the shared predicates from
 * BMTExpressions and joining a Company condition to them with And. In each pair, such as
 * CompanyAndBank and Bank, one variant requires Company to match the account owner and the other
 * requires Company to be null, so the two never select the same entity.
 */
using System.Linq.Expressions;
using MiroLin.BL;

namespace BRADEREX.GeneralSetup.BL.BMT
{
    public static class BMTWithCompanyExpressions<TEntity, TAccount> where TEntity : IBMTWithCompany<TAccount>
        where TAccount : EntityVersioned<long>, IEntityExtender
    {
        public static Expression<System.Func<TEntity, bool>> Account(AccountBaseCompany acc)
        {
            // No Company condition is added, so an account-level match ignores the entity's
            // company reference.
            return BMTExpressions<TEntity, TAccount>.Account(acc);
        }

        public static Expression<System.Func<TEntity, bool>> CompanyAndBranch(Account acc)
        {
            return BMTExpressions<TEntity, TAccount>.Branch(acc).And(CompanyOnly(acc));
        }

        public static Expression<System.Func<TEntity, bool>> Branch(Account acc)
        {
            return BMTExpressions<TEntity, TAccount>.Branch(acc).And(e => e.Company == null);
        }

        public static Expression<System.Func<TEntity, bool>> CompanyAndBank(Account acc)
        {
            return BMTExpressions<TEntity, TAccount>.Bank(acc).And(CompanyOnly(acc));
        }

        public static Expression<System.Func<TEntity, bool>> Bank(Account acc)
        {
            return BMTExpressions<TEntity, TAccount>.Bank(acc).And(e => e.Company == null);
        }

        public static Expression<System.Func<TEntity, bool>> Company(AccountBaseCompany acc)
        {
            return BMTExpressions<TEntity, TAccount>.EmptyAll.And(CompanyOnly(acc));
        }

        public static Expression<System.Func<TEntity, bool>> EmptyAll => BMTExpressions<TEntity, TAccount>.EmptyAll.And(e => e.Company == null);

        private static Expression<System.Func<TEntity, bool>> CompanyOnly(AccountBaseCompany acc)
        {
            // The null check comes first so the Id comparison is never evaluated on a missing
            // company. The entity's company is matched against the account owner's Id.
            return e => e.Company != null && e.Company.Id == acc.AccOwner.Id;
        }
    }
}
