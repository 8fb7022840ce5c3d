using MiroLin.Tech.BL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BMT;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Setup
{
    /// <summary>
    /// Репозиторий доступа к сущности "Описание правила идентификации ставки к сбору".
    /// </summary>
    public class GeneralFeeIdentificationRuleRepository : RepositorySecured<GeneralFeeIdentificationRule, int>, IGeneralFeeIdentificationRuleRepository
    {
        /// <summary>
        /// Получить список правил идентификации комиссии по указанному балансу, коду потока и дате действия.
        /// </summary>
        /// <param name="flowCode">Код потока для правила</param>
        /// <param name="account">Баланс, вносимый в правило</param>
        /// <param name="date">Дата действия комиссии</param>
        /// <returns>Правила идентификации комиссии по указанным параметрам.</returns>
        public IReadOnlyCollection<GeneralFeeIdentificationRule> GetGeneralFeeRule(FlowCode flowCode, Account2Cash account, DateTime date)
        {
            // Both arguments are needed to build the query. Null is rejected before any database
            // access.
            if (flowCode == null)
            {
                throw new ArgumentNullException(nameof(flowCode));
            }

            if (account == null)
            {
                throw new ArgumentNullException(nameof(account));
            }

            // Matching on account, bank and company is done by the best-match helper against the
            // account's master. This filter only narrows the rules by flow code and date. A null
            // date bound is open, so with a date of 10 March, the ranges 1 March to open, open to
            // 31 March, and open to open all match.
            return BestMatchTriangleRepositoryHelper<Account2Cash>.GetAllByAccountBMTWithCompany<GeneralFeeIdentificationRule>(
                Queryable, account.Master, 
                rule => rule.FlowCode.Id == flowCode.Id
                && ((rule.StartDate == null && rule.EndDate == null)
                || (rule.StartDate <= date && date <= rule.EndDate)
                || (date >= rule.StartDate && rule.EndDate == null) 
                || (date <= rule.EndDate && rule.StartDate == null)));
        }

        /// <summary>
        /// Существуют ли правила идентификации комиссии по указанным потокам
        /// </summary>
        /// <param name="flowCodes">Потоки для проверки</param>
        /// <returns>True, если правила существуют</returns>
        public bool IsRulesExist(IEnumerable<FlowCode> flowCodes)
        {
            // Duplicates are removed so the Contains list is shorter before it is translated into
            // the query.
            flowCodes = flowCodes.Distinct();
            return Queryable.Any(x => flowCodes.Contains(x.FlowCode));
        }
    }
}
