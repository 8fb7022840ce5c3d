/*
 * Builds per-day detailed statements for a set of accounts by joining statement rows with that
 * day's cash flows. The public overloads resolve account ids for one or several entities through
 * the account repository and hand them to the private overload. That overload selects cash flows
 * on those accounts that fall within the statements' start and end dates and have an allowed
 * status. It then maps each statement row to a DetailedStatement that carries the day's signed
 * amounts converted to the report currency.
 */
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using Castle.Core;
using MiroLin.BL;
using GS = BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    [Transient]
    public class DetailStatementsConverter : IDetailStatementsConverter
    {
        private readonly IRepository<CashFlow, long> _cashFlowRepo;
        private readonly IAccount2CashRepository _accRepo;
        /// <summary>
        /// Only cash flows whose status is in this set are counted; the factory passes a set to
        /// each converter it creates.
        /// </summary>
        private readonly ISet<CashFlowStatus> _statuses;
        private readonly ICurrencyRateService _currencyRateService;

        public DetailStatementsConverter(IRepository<CashFlow, long> cashFlowRepo
                                         , IAccount2CashRepository accRepo
                                         , ICurrencyRateService currencyRateService
                                         , ISet<CashFlowStatus> statuses)
        {
            _cashFlowRepo = cashFlowRepo;
            _accRepo = accRepo;
            _currencyRateService = currencyRateService;
            _statuses = statuses;
        }

        public IList<DetailedStatement> ConvertToDetailedStatements(Statements statements, ISelectByEntity entity)
        {
            var accountIds = _accRepo.GetByEntity(entity).Select(x => x.Id);

            return ConvertToDetailedStatements(statements, accountIds);
        }

        public IList<DetailedStatement> ConvertToDetailedStatements(Statements statements, IEnumerable<ISelectByEntity> entities)
        {
            var accountIds = _accRepo.GetByEntities(entities).Select(x => x.Id);

            return ConvertToDetailedStatements(statements, accountIds);
        }

        private IList<DetailedStatement> ConvertToDetailedStatements(Statements statements, IEnumerable<long> accountIds)
        {
            if (statements == null)
            {
                throw new System.ArgumentNullException(nameof(statements));
            }

            var fromDate = statements.StartDate;
            var toDate = statements.EndDate;

            // Value dates are bounded inclusively at both ends. The query is only composed here;
            // it runs when CashFlowAmounts is enumerated, once for each enumeration.
            var cashFlows = _cashFlowRepo.Queryable
                                .Where(x => accountIds.Contains(x.Account.Id)
                                            && x.ValueDate >= fromDate && x.ValueDate <= toDate
                                            && _statuses.Contains(x.Status));

            return statements.Select(st => new DetailedStatement
            {
                CashFlowAmounts = cashFlows.Where(cf => cf.ValueDate == st.Date)
                                    .Select(cf => (cf.IsDebit ? -1 : 1) * cf.Amount
                                                  * _currencyRateService.GetToReportCurrencyRate(cf.Account.Master.Currency)),
                Date = st.Date,
                Balance = st.Balance,
                CapitalizedBalance = st.CapitalizedBalance,
                AppliedRate = st.AppliedRate,
                DebitInterest = st.DebitInterest,
                CreditInterest = st.CreditInterest
            }).ToList();
        }
    }
}
