using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BMT;
using MiroLin.BL;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Setup;

public interface ICommissionRuleRepository : IBestMatchTriangleEntityWithDateRangeRepository<CommissionRule, int>
{
    /// <summary>
    /// Возвращает ID комиссиии из Правил начисления комиссий
    /// </summary>
    /// <param name="accId">ID счета</param>
    /// <param name="flowCodeId">ID флоукода</param>
    /// <returns>ID комиссии или 0</returns>
    int TryGetCommissionId(long accId, int flowCodeId);

    /// <summary>
    /// Clears the cached rule lookup, so later TryGetCommissionId calls read the current rules.
    /// </summary>
    void ClearCommissionRuleDictionary();
}
