/*
 * Repository contract for cash discrepancy limits tied to cash accounts.
 */
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Cash.BL.Setup;

public interface ICashDiscrepancyLimitRepository : IBaseDiscrepancyLimitRepository<CashDiscrepancyLimit, Account2Cash, CashDiscrepancyApplicability>
{
}
