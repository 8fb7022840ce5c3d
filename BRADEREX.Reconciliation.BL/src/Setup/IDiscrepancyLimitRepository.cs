/*
 * Binds the base discrepancy limit repository to this module's limit, account-extension and
 * applicability types.
 */
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Reconciliation.BL.Setup
{
    public interface IDiscrepancyLimitRepository : IBaseDiscrepancyLimitRepository<DiscrepancyLimit, Account2Rec, DiscrepancyApplicability>
    {
    }
}
