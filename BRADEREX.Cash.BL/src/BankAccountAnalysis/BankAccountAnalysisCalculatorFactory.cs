/*
 * Builds bank account analysis calculators for given currency settings. Each Create call first
 * makes one currency rate service from the settings, then passes that same instance to the
 * factories for the interest, commission and contract term services and to the calculator itself,
 * so rate conversions throughout one calculator agree. The balance service factory is passed
 * through unchanged, and the calculator supplies the currency rate service each time it creates a
 * balance service.
 */
using BRADEREX.Cash.BL.Setup;
using System;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public class BankAccountAnalysisCalculatorFactory : IBankAccountAnalysisCalculatorFactory
    {
        private readonly IServiceFactory<ICommissionService> _commissionServiceFactory;
        private readonly IServiceFactory<IBankContractTermService> _bankContractTermServiceFactory;
        private readonly IServiceFactory<IInterestTermService> _interestTermServiceFactory;
        private readonly ICurrencyRateServiceFactory _currencyRateServiceFactory;
        private readonly IBalancesServiceFactory _balanceServiceFactory;

        public BankAccountAnalysisCalculatorFactory(IServiceFactory<IInterestTermService> interestTermServiceFactory,
           IServiceFactory<ICommissionService> commissionServiceFactory,
           IServiceFactory<IBankContractTermService> bankContractTermServiceFactory,
           IBalancesServiceFactory balanceServiceFactory,
           ICurrencyRateServiceFactory currencyRateServiceFactory)
        {
            _interestTermServiceFactory = interestTermServiceFactory;
            _commissionServiceFactory = commissionServiceFactory;
            _bankContractTermServiceFactory = bankContractTermServiceFactory;
            _balanceServiceFactory = balanceServiceFactory;
            _currencyRateServiceFactory = currencyRateServiceFactory;
        }

        /// <summary>
        /// Null settings are rejected before any service is created.
        /// </summary>
        public IBankAccountAnalysisCalculator Create(CurrencySettings settings)
        {
            if (settings == null)
            {
                throw new ArgumentNullException(nameof(settings));
            }

            var currencyRateService = _currencyRateServiceFactory.Create(settings);
            return new BankAccountAnalysisCalculator(_interestTermServiceFactory.Create(currencyRateService),
                _commissionServiceFactory.Create(currencyRateService),
                _bankContractTermServiceFactory.Create(currencyRateService),
                _balanceServiceFactory,
                currencyRateService);
        }
    }

}
