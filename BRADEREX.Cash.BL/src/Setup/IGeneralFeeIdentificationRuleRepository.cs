using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BMT;
using MiroLin.Tech.BL;
using System;
using System.Collections.Generic;

namespace BRADEREX.Cash.BL.Setup;

public interface IGeneralFeeIdentificationRuleRepository : IRepositoryExtended<GeneralFeeIdentificationRule, int>
{
    /// <summary>
    /// Возвращает все подходящие правила не зависимо от приоритета для указанного флоукода и счета
    /// </summary>
    IReadOnlyCollection<GeneralFeeIdentificationRule> GetGeneralFeeRule(FlowCode flowCode, Account2Cash account, DateTime date);

    /// <summary>
    /// Checks whether any rules exist for the given flow codes.
    /// </summary>
    bool IsRulesExist(IEnumerable<FlowCode> flowCodes);
}
