/*
 * Resolves analysis and reworking intervals for a bank contract term by reading its formulas,
 * contract start and frequency and passing them to the interval calculator. Overloads without a
 * calendar look one up by the term's bank branch and bank ids and delegate to the overload taking
 * a calendar. With a to-date, the proximity formula shifts the given range. Without one, the range
 * is the contract period containing the from-date.
 */
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL.Modularity;
using MiroLin.BL.SlidingDate;
using System;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public class IntervalService : IIntervalService
    {
        private readonly IIntervalCalculator _intervalCalculator;
        private readonly IBranchCalendarRepository _branchCalendareRepo;

        public IntervalService(IIntervalCalculator intervalCalculator, IBranchCalendarRepository branchCalendareRepo)
        {
            _intervalCalculator = intervalCalculator;
            _branchCalendareRepo = branchCalendareRepo;
        }

        /// <summary>
        /// The null check runs before the calendar lookup, so a null term throws
        /// ArgumentNullException rather than failing while reading its ids.
        /// </summary>
        public DateRange GetAnalysisInterval(BankContractTerm bankContractTerm, DateTime fromDate)
        {
            if (bankContractTerm is null) throw new ArgumentNullException(nameof(bankContractTerm));

            // A missing branch or bank passes a null id to the lookup.
            var calendar = _branchCalendareRepo.GetMappedCalendarForRollingDate(bankContractTerm.BankBranch?.Id, bankContractTerm.Bank?.Id);

            return GetAnalysisInterval(bankContractTerm, fromDate, calendar);
        }

        public DateRange GetAnalysisInterval(BankContractTerm bankContractTerm, DateTime fromDate, DateTime toDate)
        {
            if (bankContractTerm is null) throw new ArgumentNullException(nameof(bankContractTerm));

            var calendar = _branchCalendareRepo.GetMappedCalendarForRollingDate(bankContractTerm.BankBranch?.Id, bankContractTerm.Bank?.Id);

            return GetAnalysisInterval(bankContractTerm, fromDate, toDate, calendar);
        }

        /// <summary>
        /// The contract start and frequency play no part here; only the proximity formula shifts
        /// the given range.
        /// </summary>
        public DateRange GetAnalysisInterval(BankContractTerm bankContractTerm, DateTime fromDate, DateTime toDate, BaseCalendar calendar)
        {
            if (bankContractTerm is null) throw new ArgumentNullException(nameof(bankContractTerm));

            var proximityFormula = bankContractTerm.ProximityFormula;

            return _intervalCalculator.CalculateAnalysisInterval(fromDate, toDate, proximityFormula, calendar);
        }

        public DateRange GetAnalysisInterval(BankContractTerm bankContractTerm, DateTime fromDate, BaseCalendar calendar)
        {
            if (bankContractTerm is null) throw new ArgumentNullException(nameof(bankContractTerm));

            var contractStartDate = bankContractTerm.ContractStartDate;
            // An unsupported frequency throws here, before the calculator runs.
            var numberOfMonthsInPeriod = GetNumberOfMonthsInPeriod(bankContractTerm.Frequency);
            var proximityFormula = bankContractTerm.ProximityFormula;

            return _intervalCalculator.CalculateAnalysisInterval(fromDate, contractStartDate, numberOfMonthsInPeriod, proximityFormula, calendar);
        }

        public DateRange GetReworkingBalanceInterval(BankContractTerm bankContractTerm, DateRange analysisInterval)
        {
            if (bankContractTerm is null) throw new ArgumentNullException(nameof(bankContractTerm));

            // The calendar is resolved the same way as for the analysis interval.
            var calendar = _branchCalendareRepo.GetMappedCalendarForRollingDate(bankContractTerm.BankBranch?.Id, bankContractTerm.Bank?.Id);

            return GetReworkingBalanceInterval(bankContractTerm, analysisInterval, calendar);
        }

        public DateRange GetReworkingBalanceInterval(BankContractTerm bankContractTerm, DateRange analysisInterval, BaseCalendar calendar)
        {
            if (bankContractTerm is null) throw new ArgumentNullException(nameof(bankContractTerm));

            var additionalReworkingDaysFormula = bankContractTerm.AdditionalReworkingDaysFormula;

            return _intervalCalculator.CalculateReworkingBalanceInterval(analysisInterval, additionalReworkingDaysFormula, calendar);
        }

        /// <summary>
        /// Every other Frequency value throws ArgumentException, so intervals can only use 1, 3 or
        /// 6 month periods.
        /// </summary>
        private static int GetNumberOfMonthsInPeriod(Frequency frequency)
        {
            switch (frequency)
            {
                case Frequency.Monthly: return 1;
                case Frequency.Quarterly: return 3;
                case Frequency.Biannually: return 6;
                default: throw new ArgumentException("Unknown frequency");
            }
        }
    }
}
