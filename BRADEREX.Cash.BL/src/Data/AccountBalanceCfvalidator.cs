using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;
using MiroLin.Tools;
using BRADEREX.Cash.BL.Data;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.BalanceEngine;
using static BRADEREX.Cash.BL.SR;

namespace BRADEREX.Cash.BL.Data
{
    /// <summary>
    /// Validor pro AccountBalanceCf.
    /// </summary>
    /// <Project>MOD_MC_CASH</Project>
    /// <CreationTime>5.6.2017 17:36:16</CreationTime>
    public class AccountBalanceCfValidator : AccountBalanceBaseCashValidator<AccountBalanceCf, Account2Cash, CashFlow>
    {
    }
}
