/*
 * Builds a bank account analysis from a report filter and hands the result to one of three
 * caller-supplied mapping functions. MapModel turns the filter into currency settings, gets a
 * calculator from the factory and configures it. It then picks the calculation from the grouping
 * type and whether a sub-period is set. GeneratePremiums reuses MapModel with only the simple
 * mapping allowed and passes the resulting models, with the filter's premium options, to the
 * premiums service.
 */
using System;
using BRADEREX.Cash.BL.Reporting.Filters;
using BRADEREX.Cash.BL.Setup;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public class BankAccountAnalysisService : IBankAccountAnalysisService
    {
        private readonly IBankAccountAnalysisCalculatorFactory _calcFactory;
        private readonly IAccount2CashRepository _accRepo;
        private readonly IPremiumsService _premiumsService;

        public BankAccountAnalysisService(
            IBankAccountAnalysisCalculatorFactory calcFactory, 
            IAccount2CashRepository accRepo, 
            IPremiumsService premiumsService)
        {
            _calcFactory = calcFactory;
            _accRepo = accRepo;
            _premiumsService = premiumsService;
        }

        /// <summary>
        /// Each mapper is checked for null only on the branch that uses it, so a caller may pass
        /// null for mappers its filter never reaches. For example, Account grouping with
        /// SubPeriod.None needs only mapSimple.
        /// </summary>
        public TResult MapModel<TResult>(
            BankAccountAnalysisRptFilter filter,
            Func<System.Collections.Generic.IEnumerable<BankAccountAnalysisModel>, TResult> mapSimple,
            Func<System.Collections.Generic.IEnumerable<BankAccountAnalysisDividedModel>, TResult> mapDivided,
            Func<BankAccountAnalysisTotalizedModel, TResult> mapTotalized)
        {
            if (filter == null)
                throw new ArgumentNullException(nameof(filter));

            var settings = new CurrencySettings(filter.RptCcy, filter.RefCcy, filter.QuotationPlace, filter.GetRateDate());
            var calculator = _calcFactory.Create(settings);
            // These properties are set on the calculator after creation and before any Calculate
            // call below, so every calculation branch runs with them.
            calculator.CashFlowStatuses = filter.GetCashFlowStatuses();
            calculator.AccountForTerms = filter.AcTrm;
            // When ReworkingProvider is InRelationToContract, the filter's three reworking flags
            // are wrapped in settings; for any other provider the calculator receives null.
            calculator.ReworkingSettings = filter.ReworkingProvider == OptionProvider.InRelationToContract
                ? new ReworkingSettings(filter.ActivateReworking, filter.ActivateAnticipation, filter.IncludeCommissionsToReworking)
                : null;

            // With PeriodProvider InRelationToContract the calculator gets no end date (null);
            // otherwise the filter's ToDate is passed.
            var toDate = filter.PeriodProvider == OptionProvider.InRelationToContract ? (DateTime?)null : filter.ToDate;
            // Any SubPeriod other than None switches the Account and Entity groupings to the
            // divided calculation, which uses the filter's month count.
            var includeSubperiod = filter.SubPeriod != SubPeriod.None;
            var numberofMonthInSubPeriod = filter.GetNumberOfMonthInSubPeriod();
            switch (filter.GroupingType)
            {
                case GroupingType.Account:
                    // Account grouping resolves the filter's entities to their accounts through
                    // the repository and calculates over those accounts, while Entity grouping
                    // passes the entities themselves.
                    var accounts = _accRepo.GetByEntities(filter.GetEntities());
                    if (!includeSubperiod)
                    {
                        if (mapSimple == null)
                            throw new ArgumentNullException(nameof(mapSimple));

                        var countsAnalysis = calculator.Calculate(accounts, filter.FromDate, toDate);
                        return mapSimple(countsAnalysis);
                    }
                    else
                    {
                        if (mapDivided == null)
                            throw new ArgumentNullException(nameof(mapDivided));

                        var divideByPeriodsResult = calculator.CalculateDivided(accounts, filter.FromDate, toDate, numberofMonthInSubPeriod);
                        return mapDivided(divideByPeriodsResult);
                    }
                    
                case GroupingType.Entity:
                    if (!includeSubperiod)
                    {
                        if (mapSimple == null)
                            throw new ArgumentNullException(nameof(mapSimple));

                        var countsAnalysis = calculator.Calculate(filter.GetEntities(), filter.FromDate, toDate);
                        return mapSimple(countsAnalysis);
                    }
                    else
                    {
                        if (mapDivided == null)
                            throw new ArgumentNullException(nameof(mapDivided));
                        var divideByPeriodsResult = calculator.CalculateDivided(filter.GetEntities(), filter.FromDate, toDate, numberofMonthInSubPeriod);
                        return mapDivided(divideByPeriodsResult);
                    }

                // Total grouping ignores the sub-period setting and always uses the totalized
                // calculation.
                case GroupingType.Total:
                    if (mapTotalized == null)
                        throw new ArgumentNullException(nameof(mapTotalized));
                    var counts = calculator.CalculateTotalized(filter.GetEntities(), filter.FromDate, toDate);
                    return mapTotalized(counts);

                default:
                    // Any grouping value not handled above, such as an out-of-range enum value,
                    // ends here.
                    throw new ArgumentException("Unknown grouping type");
            }
        }

        public System.Collections.Generic.IReadOnlyList<Premium> GeneratePremiums(BankAccountAnalysisRptFilter filter)
        {
            // Only the simple path can succeed. The identity mapper returns the models unchanged,
            // while the divided and totalized mappers throw, so a filter with a sub-period or
            // Total grouping raises InvalidOperationException instead of producing premiums. A
            // null filter throws from MapModel before GetPremiumsOptions is reached.
            var data = MapModel(
                filter,
                model => model,
                _ => throw new InvalidOperationException("Premiums calculation is not available for model with sub-periods"),
                _ => throw new InvalidOperationException("Premiums calculation is not available for Total grouping"));
            return _premiumsService.GeneratePremiums(data, filter.GetPremiumsOptions());
        }
    }
}
