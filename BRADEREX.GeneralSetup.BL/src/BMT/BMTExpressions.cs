using System.Linq.Expressions;
using MiroLin.BL;

namespace BRADEREX.GeneralSetup.BL.BMT
{
    /// <summary>The best-match-triangle levels: an entry for the account itself, for its branch (no account), or for its bank (no account, no branch).</summary>
    public static class BMTExpressions<TEntity, TAccount> where TEntity : IBMTEntity<TAccount>
        where TAccount : EntityVersioned<long>, IEntityExtender
    {
        public static Expression<System.Func<TEntity, bool>> EmptyAll => e => e.Account == null && e.BankBranch == null && e.Bank == null;

        public static Expression<System.Func<TEntity, bool>> Account(AccountBaseCompany acc)
        {
            long id = acc.Id;
            return e => e.Account.Id == id;
        }

        public static Expression<System.Func<TEntity, bool>> Branch(Account acc)
        {
            int? branchId = acc.Branch?.Id;
            return e => e.Account == null && e.BankBranch.Id == branchId;
        }

        public static Expression<System.Func<TEntity, bool>> Bank(Account acc)
        {
            int? bankId = acc.Branch?.Bank?.Id;
            return e => e.Account == null && e.BankBranch == null && e.Bank.Id == bankId;
        }
    }
}
