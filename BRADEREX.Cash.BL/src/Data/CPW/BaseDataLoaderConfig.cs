/*
 * Immutable set of inputs that the BaseDataLoader constructor copies onto its own properties, so a
 * loader is configured through a single argument. Values are kept exactly as passed, and
 * collections are held by reference, so a later change to a passed list is seen by the loader too.
 */
using System;
using System.Collections.Generic;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.Data.CPW
{
    public class BaseDataLoaderConfig<TStatusEnum> 
        where TStatusEnum : struct, Enum
    {
        /// <summary>
        /// No argument is checked here; BaseDataLoader rejects only a null config.
        /// </summary>
        public BaseDataLoaderConfig(IReadOnlyCollection<Account2Cash> accs, IList<ICashGridPeriod> cols, CashDateType dateType,
            IReadOnlyList<string> codes, IList<TStatusEnum> statuses, 
            IList<CashGridGrouping> groupings, ICurrencyRateProvider rateProvider, int decimalsNumber, RateTypeOptions rateType)
        {
            this.Accounts = accs;
            this.Columns = cols;
            this.DateType = dateType;
            this.Codes = codes;
            this.Statuses = statuses;
            this.Groupings = groupings;
            this.RateProvider = rateProvider;
            this.DecimalsNumber = decimalsNumber;
            this.RateType = rateType;
        }

        public IReadOnlyCollection<Account2Cash> Accounts { get; }

        /// <summary>
        /// Used for date filtering and for converting period index (calculated in data source query) to period object.
        /// </summary>
        public IList<ICashGridPeriod> Columns { get; }

        public CashDateType DateType { get; }

        public IReadOnlyList<string> Codes { get; }

        public IList<TStatusEnum> Statuses { get; }

        public IList<CashGridGrouping> Groupings { get; }

        public ICurrencyRateProvider RateProvider { get; }

        public int DecimalsNumber { get; }

        public RateTypeOptions RateType { get; }
    }
}
