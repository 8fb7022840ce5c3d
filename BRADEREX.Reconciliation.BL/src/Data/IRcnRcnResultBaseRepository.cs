using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Reconciliation.BL.Data
{
    /// <summary>The results of bank-to-ledger reconciliation.</summary>
    public interface IRcnRcnResultBaseRepository : IRcnResultBaseRepository<RcnBnkGlResult, BnkStatement, long, RcnBnkGl2Bnk, GlStatement, long, RcnBnkGl2Gl,
        RcnEngineStat, RcnProcess, RcnRule, AccountBalance, AccountBalanceGl, Account2Rec, GlAccount2Rec, BnkStatementOrigin, GlStatementOrigin, RcnBnkGlResultRights>
    {
    }
}
