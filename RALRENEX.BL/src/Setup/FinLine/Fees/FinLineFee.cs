using System;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Attributes;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using NHibernate.Mapping.ByCode.Conformist;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Setup.Accounts;

namespace RALRENEX.BL.Setup.FinLine.Fees
{
    /// <summary>
    /// A fee of a financing line: a one-time or periodic amount, or a percentage of the authorized,
    /// used or unused amount (single rate, or step/level tiers up to a ceiling), from StartDate to EndDate.
    /// </summary>
    [DisplayResource(typeof(SR), typeof(BRADEREX.GeneralSetup.BL.SR))]
    [DisplayEntityName("Fee", typeof(SR))]
    [ClassId("4F1C8D27-3A6B-4E92-B7D0-8E5A1C3F6B29")]
    public class FinLineFee : CmpPsevdoOwned<long, BaseFinancialLine>
    {
        public virtual FinLineFeeType Type { get; set; }
        public virtual FinLineFeeCalculationType CalcType { get; set; }
        public virtual FinLineFeePeriodicity Periodicity { get; set; }
        public virtual DayCountBasis CalcBasis { get; set; }
        public virtual DateTime StartDate { get; set; }
        public virtual DateTime EndDate { get; set; }
        public virtual bool Prepaid { get; set; }
        public virtual bool EndOfMonth { get; set; }

        [AmountForCurrency(nameof(Ccy))]
        public virtual decimal Amount { get; set; }
        public virtual Currency Ccy { get; set; }
        /// <summary>VAT in percent, added to the fee amount.</summary>
        public virtual decimal VAT { get; set; }
        public virtual decimal Minimum { get; set; }
        public virtual decimal Maximum { get; set; }
        /// <summary>Upper bound of the main amount for a step/level tier; 0 marks the default tier.</summary>
        public virtual decimal Ceiling { get; set; }

        public virtual Account2DI Account { get; set; }
        public virtual FlowCode FlowCode { get; set; }
        public virtual BudgetCode BudgetCode { get; set; }
        public virtual QuotationPlace QP { get; set; }
        public virtual decimal AppliedRate { get; set; } = 1.0M;

        /// <summary>The rate quote shown on the card's fee row, as on a transaction's flat fee; not stored.</summary>
        public virtual CurrencyRateQuote RateQuote { get; set; }
        public virtual string RateDirection { get; set; }
        public virtual string RateDate { get; set; }
        public virtual string SpotRate { get; set; }
    }

    public class FinLineFeeNhibMap : ClassMapping<FinLineFee>
    {
        public FinLineFeeNhibMap()
        {
            this.TableName("FNLINE_FS");
            this.Property(x => x.AppliedRate, map => map.Scale(6));
            this.NotMapped(x => x.RateQuote);
            this.NotMapped(x => x.RateDirection);
            this.NotMapped(x => x.RateDate);
            this.NotMapped(x => x.SpotRate);
        }
    }

    public static class FinLineFeePeriodicityExtensions
    {
        /// <summary>The payment periodicity of a fee's periods; a fee without periodicity is paid once.</summary>
        public static TrnPeriodicity GetTrnPeriodicity(this FinLineFeePeriodicity periodicity) =>
            periodicity == FinLineFeePeriodicity.None ? TrnPeriodicity.Bullet : (TrnPeriodicity)periodicity;
    }
}
