using BRADEREX.Cash.BL.Data;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BMT;
using MiroLin.Tech.BL;
using MiroLin.Tools;
using System;
using System.Collections.Generic;

namespace BRADEREX.Cash.BL.Setup;

public interface IBreakdownRuleRepository : IBestMatchTriangleRepository<BreakdownRule, int, Account2Cash>
{
    /// <summary>
    /// Генерирует каш-флоу для разбития транзакции на основе существующей Правило разбивки.
    /// </summary>
    /// <param name="account"></param>
    /// <param name="amount">Сумма транзакции</param>
    /// <param name="date">Дата транзакции</param>
    /// <param name="rule">Правило разбивки</param>
    /// <returns>Список каш флоу</returns>
    IReadOnlyList<CashFlow> GenerateCashFlows(BreakdownRule rule, Account2Cash account, decimal amount,
        DateTime date, FlowCode flowCode, Currency currency);

    /// <summary>
    /// Returns every rule matching the account and flow code, not just one.
    /// </summary>
    IReadOnlyCollection<BreakdownRule> GetAllByAccountAndFlowCode(Account2Cash account, FlowCode flowCode);
}
