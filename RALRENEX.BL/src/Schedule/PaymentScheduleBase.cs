using System;
using System.Collections.Generic;
using BRADEREX.Cash.BL.Data;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using RALRENEX.BL.Setup.Transaction;

namespace RALRENEX.BL.Schedule
{
    /// <summary>
    /// One row of a transaction's payment schedule (table PMNSCH_B): its dates, amounts and rates,
    /// and the cash flows generated for it.
    /// </summary>
    [ClassId("028378D8-B98C-4A20-8157-AC03F8BD5E5A")] // the DI portlets' settings are stored under it (EntityPath)
    [DisplayResource(typeof(SR))]
    public class PaymentScheduleBase : Entity<long>, ITransactionScheduleData
    {
        private ISet<CashFlow> _cashFlows;

        /// <summary>The transaction subcategory, given by the concrete schedule type.</summary>
        public virtual DITransactionSubCategory? TrnType => null;

        public virtual ScheduleItemType ItemType { get; set; }
        public virtual Currency Ccy { get; set; }
        public virtual DateTime TheorDate { get; set; }
        public virtual DateTime MaturityDate { get; set; }
        public virtual DateTime PaymentDate { get; set; }
        public virtual decimal AWP { get; set; }
        public virtual decimal Principal { get; set; }
        public virtual decimal Initial { get; set; }
        public virtual decimal Amortization { get; set; }
        public virtual decimal Interest { get; set; }
        public virtual decimal TheoreticalInterest { get; set; }
        public virtual decimal Fees { get; set; }
        public virtual decimal Taxes { get; set; }
        public virtual decimal MaturityAmount { get; set; }
        public virtual decimal CalcRate { get; set; }
        public virtual decimal InterestRate { get; set; }
        public virtual bool IsInterest { get; set; }
        public virtual bool IsManuallyChanged { get; set; }
        public virtual bool IsRegulatedInterest { get; set; }
        public virtual bool IsEarlyRedemption { get; set; }
        public virtual bool IsCarryForward { get; set; }
        public virtual int GlobalVersion { get; set; }
        public virtual int DaysNumber { get; set; }

        public virtual ISet<CashFlow> CashFlows
        {
            get { return _cashFlows ?? (_cashFlows = new HashSet<CashFlow>()); }
            set { _cashFlows = value; }
        }
    }

    /// <summary>Schedule row data of the short-term transactions.</summary>
    public interface IShortTermScheduleData
    {
    }

    /// <summary>Schedule row of a long-term transaction: it adds the amortization rate and the annuity of the period.</summary>
    [NotEntity]
    public abstract class BaseLongTermSchedule<TSchedule, TEntity> : PaymentScheduleBase<TSchedule, TEntity>, ITransactionScheduleData
        where TSchedule : PaymentScheduleBase<TSchedule, TEntity>
        where TEntity : BRADEREX.Cash.BL.Data.CashFlowsGeneration.CashFlowsGenerator, RALRENEX.BL.Data.Transactions.ITrnWithGlobalSchedule<TSchedule>
    {
        public virtual decimal AmortizationRate { get; set; }
        public virtual decimal Annuity { get; set; }
    }

    public abstract class BaseLongTermTrnScheduleNhibMap<TSchedule, TTrn> : PaymentScheduleBaseNhibMap<TSchedule, TTrn>
        where TSchedule : BaseLongTermSchedule<TSchedule, TTrn>
        where TTrn : BRADEREX.Cash.BL.Data.CashFlowsGeneration.CashFlowsGenerator, RALRENEX.BL.Data.Transactions.ITrnWithGlobalSchedule<TSchedule>
    {
        protected BaseLongTermTrnScheduleNhibMap(string tablePrefix) : base(tablePrefix)
        {
            // Six decimal places, as the base keeps for the interest rate.
            this.Property(entity => entity.AmortizationRate, map => map.Scale(6));
        }
    }

    public abstract class BaseLongTermTrnScheduleValidator<TSchedule, TTrn> : PaymentScheduleBaseValidator<TSchedule, TTrn>
        where TSchedule : BaseLongTermSchedule<TSchedule, TTrn>
        where TTrn : BRADEREX.Cash.BL.Data.CashFlowsGeneration.CashFlowsGenerator, RALRENEX.BL.Data.Transactions.ITrnWithGlobalSchedule<TSchedule>
    {
    }
}
