using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BMT;
using MiroLin.BL;
using MiroLin.Tech.BL;

namespace BRADEREX.Cash.BL.Setup;

public interface IBudgetCodeSubstitutionRuleRepository : IBestMatchTriangleRepository<BudgetCodeSubstitutionRule, int, Account2Cash>
{
    /// <summary>
    /// Возвращает BudgetCode, который используется по умолчанию исходя из Правил В-код
    /// </summary>
    /// <param name="cashFlow">Кассовый поток Срабатывания правил</param>
    /// <returns>BudgetCode или null</returns>
    BudgetCode GetDefaultBudgetCode(CashFlow cashFlow);

    /// <summary>
    /// Overload that takes a cash flow wrapped with its extenders.
    /// </summary>
    BudgetCode GetDefaultBudgetCode(EntityWithExtenders<CashFlow, long> cashFlow);
}
