using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BMT;
using MiroLin.Tech.BL;
using System;
using System.Collections.Generic;

namespace BRADEREX.Cash.BL.Setup;

public interface IFeeOnFeeIdentificationRuleRepository : IRepositoryExtended<FeeOnFeeIdentificationRule, int>
{
    /// <summary>
    /// Get all rules by GeneralFee and account 
    /// </summary>
    /// <param name="fee">GeneralFee</param>
    /// <param name="account">Account</param>
    /// <param name="date">activation date</param>
    /// <returns></returns>
    IReadOnlyCollection<FeeOnFeeIdentificationRule> GetFeeOnFeeRule(GeneralFee fee, Account2Cash account, DateTime date);
}
