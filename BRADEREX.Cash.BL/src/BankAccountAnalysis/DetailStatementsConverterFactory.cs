/*
 * Creates DetailStatementsConverter instances for a chosen status set and currency settings. Each
 * Create call builds a fresh currency rate service from the settings, while every converter it
 * makes shares the injected cash flow and account repositories.
 */
using System.Collections.Generic;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using Castle.Core;
using Castle.Core.Internal;
using GS = BRADEREX.GeneralSetup.BL;
using MiroLin.BL;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    [Transient]
    public class DetailStatementsConverterFactory : IDetailStatementsConverterFactory
    {
        private readonly IRepository<CashFlow, long> _cashFlowRepo;
        private readonly ICurrencyRateServiceFactory _currencyRateServiceFactory;
        private readonly IAccount2CashRepository _accRepo;

        public DetailStatementsConverterFactory(IRepository<CashFlow, long> cashFlowRepo
                                                , ICurrencyRateServiceFactory currencyRateServiceFactory
                                                , IAccount2CashRepository accRepo)
        {
            _cashFlowRepo = cashFlowRepo;
            _currencyRateServiceFactory = currencyRateServiceFactory;
            _accRepo = accRepo;
        }

        public IDetailStatementsConverter Create(ISet<CashFlowStatus> statuses, CurrencySettings settings)
        {
            // The rate service is built on each call, so converters created with different
            // settings each use the service made from their own settings.
            ICurrencyRateService currencyRateService = _currencyRateServiceFactory.Create(settings);
            return new DetailStatementsConverter(_cashFlowRepo, _accRepo, currencyRateService, statuses);
        }
    }
}
