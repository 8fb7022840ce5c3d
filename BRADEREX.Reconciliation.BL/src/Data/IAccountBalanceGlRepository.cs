using BRADEREX.Reconciliation.BL.Setup;

namespace BRADEREX.Reconciliation.BL.Data
{
    /// <summary>Balances of the ledger accounts reconciled against bank accounts.</summary>
    public interface IAccountBalanceGlRepository : IAccountBalanceBaseRepositoryRec<AccountBalanceGl, GlAccount2Rec, GlStatement, long, BalTypeRec>
    {
    }
}
