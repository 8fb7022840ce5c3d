/*
 * Builds the term loan view model and the classes that go with it. TermLoanVM extends the loan
 * entity with schedule and payment models, cash-flow state and per-flow account currency fields.
 * Initialize copies an entity into it, and MapToModel copies it back onto Owner through
 * ViewModelHelper.Mapper. The editability and configuration classes only close their generic bases
 * over loan types. The profile adds mappings that build the schedule and payment models from the
 * entity.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Web.ViewModels;
using RALRENEX.BL;
using RALRENEX.BL.Data.Transactions.Term.Investment;
using RALRENEX.BL.Schedule.Term;
using RALRENEX.Web.Models.Schedule;
using RALRENEX.Web.Models.Schedule.Payments;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.Web.Models.CashFlowsGeneration;
using BRADEREX.GeneralSetup.BL;

namespace RALRENEX.Web.Models.Transactions.Term
{
    [DisplayEntityName("TermLoan", typeof (SR))]
    public class TermLoanVM : TermLoan,
        IViewModel<TermLoan>, ITermTransactionVM<TermLoanScheduleModel, TermLoanPaymentModel>,
        ICashFlowsGeneratorVM<TermLoanVM>
    {
        public TermLoanScheduleModel ScheduleModel { get; set; }
        public TermLoanPaymentModel PaymentModel { get; set; }
        public bool UseVMValidationOnModelBind { get; set; }
        /// <summary>
        /// Both flags start as true on a new instance, while the other bool properties start as
        /// false.
        /// </summary>
        public bool WithExtenders { get; set; } = true;
        public bool Default { get; set; } = true;

        #region ICashFlowsGeneratorVM

        public IEntity Owner { get; set; }
        public HashSet<TrnCashFlowVM<TermLoanVM>> TrnCashFlows { get; set; }

        /// <summary>
        /// Reports whether at least one cash flow has Actual status, and an empty set gives false.
        /// TrnCashFlows must be assigned first, since Enumerable.Any throws on a null source.
        /// </summary>
        public bool HasActuals()
        {
            return TrnCashFlows.Any(x => x.Status == CashFlowStatus.Actual);
        }

        public bool InitialFlowIsActual { get; set; }
        public bool AmortizationFlowIsActual { get; set; }
        public Currency FirstRedemptionCcy { get; set; }
        public string SideBPartyType { get; set; }
        public bool ValidateCounterparty { get; set; }
        public string RegulatedDirection { get; set; }
        public bool HasNextVersion { get; set; }
        public bool GenerateFlows { get; set; }

        public decimal FinLineAmount { get; set; }
        public string FinLineCcy { get; set; }
        public decimal TotalRedemptionOP { get; set; }
        public Currency CarryForwardPaymentCcy { get; set; }
        public Currency PrevVersionCcy { get; set; }
        public decimal PrevCcyAmount { get; set; }
        public decimal PrevCcyRegulatedAmount { get; set; }
        public bool PrevTrnIsPrepaid { get; set; }
        public Currency ChangeCcyRegulatedCcy { get; set; }

        /// <summary>
        /// Bank Account and side Internal and Counterparty
        /// </summary>
        #region Bank Account

        public string InitialBnkAccCcy { get; set; }
        public string InterestBnkAccCcy { get; set; }
        public string AmortizationBnkAccCcy { get; set; }
        public string TaxBnkAccCcy { get; set; }
        public string FeeBnkAccCcy { get; set; }
        public string RedemptionBnkAccCcy { get; set; }
        public string PenaltyBnkAccCcy { get; set; }


        #endregion

        #region Internal Entity

        /// <summary>
        /// These repeat the seven flow kinds of the bank account fields (initial, interest,
        /// amortization, tax, fee, redemption and penalty) for the internal entity side, and the
        /// counterparty fields below repeat them again.
        /// </summary>
        public string InitialIntCmpAccCcy { get; set; }
        public string InterestIntCmpAccCcy { get; set; }
        public string AmortizationIntCmpAccCcy { get; set; }
        public string TaxIntCmpAccCcy { get; set; }
        public string FeeIntCmpAccCcy { get; set; }
        public string RedemptionIntCmpAccCcy { get; set; }
        public string PenaltyIntCmpAccCcy { get; set; }


        #endregion

        #region Counterparty

        public string InitialIntCntrAccCcy { get; set; }
        public string InterestIntCntrAccCcy { get; set; }
        public string AmortizationIntCntrAccCcy { get; set; }
        public string TaxIntCntrAccCcy { get; set; }
        public string FeeIntCntrAccCcy { get; set; }
        public string RedemptionIntCntrAccCcy { get; set; }
        public string PenaltyIntCntrAccCcy { get; set; }

        #endregion

        #endregion


        #region Map To Model

        /// <summary>
        /// Copies the entity's fields into this instance. The entity is cast with as, so anything
        /// other than a TermLoan reaches the mapper as null. Owner is not set here.
        /// </summary>
        public void Initialize(IEntity entity)
        {
            ViewModelHelper.Mapper.Map(entity as TermLoan, this);
        }

        /// <summary>
        /// Works in the reverse direction to Initialize: it writes this instance's fields onto
        /// Owner, so Owner must already hold the loan entity that is to receive the edits.
        /// </summary>
        public void MapToModel()
        {
            ViewModelHelper.Mapper.Map(this, Owner as TermLoan);
        }

        #endregion
    }

    public class
        TermLoanVMEditability : TermTrnVMEditability<TermLoan, TermLoanVM, TermLoanSchedule, TermLoanTax, TermLoanFee,
            TermLoanPenalty, TermLoanSetup, TermLoanPayment, TermLoanScheduleModel, TermLoanPaymentModel, TermLoanFileStore>
    {
    }

    public class
        TermLoanConfiguration : LongTermConfigurationVM<TermLoan, TermLoanVM, TermLoanSchedule, TermLoanTax, TermLoanFee,
            TermLoanPenalty, TermLoanSetup, TermLoanPayment, TermLoanScheduleModel, TermLoanPaymentModel, TermLoanFileStore>
    {
    }

    public class
        TermLoanVMProfile : LongTermVMProfile<TermLoan, TermLoanVM, TermLoanSchedule, TermLoanTax, TermLoanFee,
            TermLoanPenalty, TermLoanSetup, TermLoanPayment, TermLoanScheduleModel, TermLoanPaymentModel, TermLoanFileStore>
    {
        public TermLoanVMProfile()
        {
            // Extends the inherited entity-to-VM mapping so that ScheduleModel and PaymentModel
            // are filled by calling ToScheduleModel and ToPaymentModel on the source loan during
            // mapping.
            MapEntitytoVM
                .ForMember(dest => dest.ScheduleModel, opts => opts.MapFrom(src => src.ToScheduleModel()))
                .ForMember(dest => dest.PaymentModel, opts => opts.MapFrom(src => src.ToPaymentModel()));
        }
    }
}
