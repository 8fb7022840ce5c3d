/*
 * Account repository contract adding the IsCompUsedInRec check for an account.
 */
using MiroLin.BL;

namespace BRADEREX.Reconciliation.BL.Setup
{
    public interface IAccount2RecRepository : IRepository<Account2Rec, long>
    {
        bool IsCompUsedInRec(Account2Rec acc2rec);
    }
}
