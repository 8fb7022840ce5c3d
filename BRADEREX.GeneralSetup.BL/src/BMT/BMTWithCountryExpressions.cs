/*
 * Country-scoped counterpart of the company predicates. Each method reuses a BMTExpressions
 * predicate and narrows it by requiring Country either to equal the country of the account's
 * branch or to be null.
 */
using System.Linq.Expressions;
using MiroLin.BL;

namespace BRADEREX.GeneralSetup.BL.BMT
{
    public static class BMTWithCountryExpressions<TEntity, TAccount> where TEntity : IBMTWithCountry<TAccount>
        where TAccount : EntityVersioned<long>, IEntityExtender
    {
        public static Expression<System.Func<TEntity, bool>> Account(AccountBaseCompany acc)
        {
            return BMTExpressions<TEntity, TAccount>.Account(acc);
        }

        public static Expression<System.Func<TEntity, bool>> Branch(Account acc)
        {
            // Unlike the company version, Branch adds no Country condition, so branch matches are
            // returned whatever country the entity carries.
            return BMTExpressions<TEntity, TAccount>.Branch(acc);
        }

        public static Expression<System.Func<TEntity, bool>> CountryAndBank(Account acc)
        {
            return BMTExpressions<TEntity, TAccount>.Bank(acc).And(CountryOnly(acc));
        }

        public static Expression<System.Func<TEntity, bool>> Bank(Account acc)
        {
            return BMTExpressions<TEntity, TAccount>.Bank(acc).And(e => e.Country == null);
        }

        public static Expression<System.Func<TEntity, bool>> Country(Account acc)
        {
            return BMTExpressions<TEntity, TAccount>.EmptyAll.And(CountryOnly(acc));
        }

        public static Expression<System.Func<TEntity, bool>> EmptyAll => BMTExpressions<TEntity, TAccount>.EmptyAll.And(e => e.Country == null);

        private static Expression<System.Func<TEntity, bool>> CountryOnly(Account acc)
        {
            // The entity's country is compared with the country of the account's branch, so
            // acc.Branch and its Country must be set when the predicate is evaluated.
            return e => e.Country != null && e.Country.Id == acc.Branch.Country.Id;
        }
    }
}
