/*
 * Defines the flow settings attached to a transaction type as NHibernate components. An abstract
 * generic base holds the interest debit and credit flows plus an availability flag, and two
 * subclasses add bank and intercompany flow slots typed by their own flow data. The generic map
 * gives the two interest flows their column prefixes, and the bank map's constructor runs after it
 * to add prefixes for the bank-specific flows, so one bank component carries both sets.
 */
using BRADEREX.Cash.BL.Setup.Transaction;
using NHibernate.Linq;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator.Constraints;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;

namespace RALRENEX.BL.Setup.Transaction
{
#pragma warning disable 693

    /// <summary>
    /// The TFlowData constraint lets each subclass fix its flow data kind once and inherit the
    /// interest pair in that kind.
    /// </summary>
    [DisplayResource(typeof(SR))]
    public abstract class TrnTypeFlows<TFlowData> : Cmp
        where TFlowData : FlowData
    {
        /// <summary>
        /// Typed by TFlowData, so a bank component holds BankFlowData here and an intercompany
        /// component holds IntercoFlowData.
        /// </summary>
        public virtual TFlowData InterestsDebit { get; set; }

        public virtual TFlowData InterestsCredit { get; set; }

        public virtual bool AvailabilityCondition { get; set; }
    }

    /// <summary>
    /// The constructor is protected, so only a concrete map for a given flow type can be built from
    /// this.
    /// </summary>
    public class BaseTrnTypeFlowsNHibMap<TTrnTypeFlows, TFlowData> : ComponentMapping<TTrnTypeFlows>
        where TTrnTypeFlows : TrnTypeFlows<TFlowData>
        where TFlowData : FlowData
    {
        protected BaseTrnTypeFlowsNHibMap()
        {
            // Each flow property is mapped under a short column prefix. Renaming a prefix changes
            // the database columns it maps to.
            this.BasePropName(t => t.InterestsDebit, "INTDB");
            this.BasePropName(t => t.InterestsCredit, "INTCR");
        }
    }
#pragma warning restore 693

    /// <summary>
    /// Bank variant with one slot per flow kind, while the intercompany variant splits most kinds
    /// into credit and debit.
    /// </summary>
    [DisplayResource(typeof(SR))]
    public class TrnTypeBankFlows : TrnTypeFlows<BankFlowData>
    {

        public virtual BankFlowData Initial { get; set; }

        public virtual BankFlowData Amortization { get; set; }

        public virtual BankFlowData Tax { get; set; }

        public virtual BankFlowData Fee { get; set; }

        public virtual BankFlowData Redemption { get; set; }

        public virtual BankFlowData Penalty { get; set; }

        public virtual BankFlowData Rent { get; set; }
        
        public virtual BankFlowData Charges { get; set; }
        
        public virtual BankFlowData Taxes { get; set; }

        public virtual BankFlowData IndemnityOfCancellation { get; set; }

        public virtual BankFlowData PenaltyML { get; set; }

        public virtual BankFlowData GuaranteePayment { get; set; }

        public virtual BankFlowData GuaranteeRepayment { get; set; }

        public virtual BankFlowData Residual { get; set; }
    }

    public class TrnTypeBankFlowsNHibMap : BaseTrnTypeFlowsNHibMap<TrnTypeBankFlows, BankFlowData>
    {
        /// <summary>
        /// The protected base constructor runs first, so the INTDB and INTCR prefixes are already
        /// set when these lines add the bank-specific ones.
        /// </summary>
        public TrnTypeBankFlowsNHibMap()
        {
            // Tax and Fee have no prefix mapped here. Only the properties listed get the short
            // column names.
            this.BasePropName(t => t.Initial, "INI");
            this.BasePropName(t => t.Amortization, "AMR");
            this.BasePropName(t => t.Redemption, "RDM");
            this.BasePropName(t => t.Penalty, "PNL");
            this.BasePropName(t => t.Rent, "RNT");
            this.BasePropName(t => t.Charges, "CHS");
            this.BasePropName(t => t.Taxes, "TXS");
            this.BasePropName(t => t.IndemnityOfCancellation, "IOC");
            this.BasePropName(t => t.PenaltyML, "PML");
            this.BasePropName(t => t.GuaranteePayment, "GRP");
            this.BasePropName(t => t.GuaranteeRepayment, "GRR");
            this.BasePropName(t => t.Residual, "RSD");
        }
    }

    /// <summary>
    /// Each flow kind gets separate credit and debit slots, matching the interest debit and credit
    /// pair inherited from the base.
    /// </summary>
    [DisplayResource(typeof(SR))]
    public class TrnTypeIntercoFlows : TrnTypeFlows<IntercoFlowData>
    {

        public virtual IntercoFlowData InitialCredit { get; set; }

        public virtual IntercoFlowData InitialDebit { get; set; }

        public virtual IntercoFlowData AmortizationCredit { get; set; }

        public virtual IntercoFlowData AmortizationDebit { get; set; }

        public virtual IntercoFlowData TaxCredit { get; set; }

        public virtual IntercoFlowData TaxDebit { get; set; }

        public virtual IntercoFlowData FeeCredit { get; set; }

        public virtual IntercoFlowData FeeDebit { get; set; }

        public virtual IntercoFlowData RedemptionCredit { get; set; }

        public virtual IntercoFlowData RedemptionDebit { get; set; }

        public virtual IntercoFlowData PenaltyCredit { get; set; }

        public virtual IntercoFlowData PenaltyDebit { get; set; }
    }
}
