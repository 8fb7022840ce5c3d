/*
 * A term borrowing view model that is itself the TermBorrowing entity, plus state used only by the
 * form: schedule and payment grid models, cash flow rows, regulation flags, previous-version
 * values for cancellation, and per-account currency codes. Initialize copies an entity onto this
 * instance through the shared AutoMapper mapper, and MapToModel copies the values back onto Owner.
 * Owner must therefore hold the target TermBorrowing before MapToModel runs.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using BRADEREX.Cash.Web.Models.CashFlowsGeneration;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Web.ViewModels;
using RALRENEX.BL;
using RALRENEX.BL.Data.Transactions.Term.Financing;
using RALRENEX.BL.Schedule.Term;
using RALRENEX.Web.Models.Schedule;
using RALRENEX.Web.Models.Schedule.Payments;

namespace RALRENEX.Web.Models.Transactions.Term
{
    [DisplayEntityName("TermBorrowing", typeof(RALRENEX.BL.SR))]
    public class TermBorrowingVM :
        TermBorrowing, IViewModel<TermBorrowing>, ITermTransactionVM<TermBorrowingScheduleModel, TermBorrowingPaymentModel>,
        ITransactionWithAccounts, ICashFlowsGeneratorVM<TermBorrowingVM>
    {
        /// <summary>
        /// Schedule grid model of the type that TransactionWebExtensions.ToScheduleModel builds
        /// from a TermBorrowing.
        /// </summary>
        public TermBorrowingScheduleModel ScheduleModel { get; set; }
        
        public TermBorrowingPaymentModel PaymentModel { get; set; }

        public bool UseVMValidationOnModelBind { get; set; }

        public IEntity Owner { get; set; }

        #region ICashFlowsGeneratorVM<TermBorrowingVM> Members

        /// <summary>
        /// Must be assigned before HasActuals is called, because Enumerable.Any throws on a null
        /// source.
        /// </summary>
        public HashSet<TrnCashFlowVM<TermBorrowingVM>> TrnCashFlows { get; set; }

        /// <summary>
        /// Returns true when at least one cash flow row has Actual status; an empty set gives
        /// false.
        /// </summary>
        public bool HasActuals()
        {
            return TrnCashFlows.Any(x => x.Status == BRADEREX.Cash.BL.Data.CashFlowStatus.Actual);
        }

        public bool InitialFlowIsActual { get; set; }

        public bool AmortizationFlowIsActual { get; set; }

        public Currency FirstRedemptionCcy { get; set; }

        public string SideBPartyType { get; set; }

        public bool ValidateCounterparty { get; set; }

        #endregion ICashFlowsGeneratorVM<TermBorrowingVM> Members

        #region Regulations

        public string RegulatedDirection { get; set; }

        public bool HasNextVersion { get; set; }

        public bool GenerateFlows { get; set; }

        #endregion Regulations

        /// <summary>
        /// Starts as true on every new instance unless it is assigned later.
        /// </summary>
        public bool Default { get; set; } = true;

        /// <summary>
        /// Also starts as true.
        /// </summary>
        public bool WithExtenders { get; set; } = true;

        public decimal FinLineAmount { get; set; }

        public string FinLineCcy { get; set; }

        public decimal TotalRedemptionOP { get; set; }

        public Currency CarryForwardPaymentCcy { get; set; }



        #region Cancellation Vm props

        public Currency PrevVersionCcy { get; set; }

        public decimal PrevCcyAmount { get; set; }

        public decimal PrevCcyRegulatedAmount { get; set; }

        public bool PrevTrnIsPrepaid { get; set; }

        public Currency ChangeCcyRegulatedCcy { get; set; }
        #endregion

        #region Accounts
        
        /// <summary>
        /// Account currency codes are held as strings. Each of the three account groups below has
        /// one code per flow kind: initial, interest, amortization, tax, fee, redemption and
        /// penalty.
        /// </summary>
        public string InitialBnkAccCcy { get; set; }

        public string InterestBnkAccCcy { get; set; }

        public string AmortizationBnkAccCcy { get; set; }

        public string TaxBnkAccCcy { get; set; }
        
        public string FeeBnkAccCcy { get; set; }
        
        public string RedemptionBnkAccCcy { get; set; }
        
        public string PenaltyBnkAccCcy { get; set; }

        public string InitialIntCmpAccCcy { get; set; }
        

        public string InterestIntCmpAccCcy { get; set; }
        

        public string AmortizationIntCmpAccCcy { get; set; }
        
        public string TaxIntCmpAccCcy { get; set; }
        
        public string FeeIntCmpAccCcy { get; set; }
        
        public string RedemptionIntCmpAccCcy { get; set; }
        
        public string PenaltyIntCmpAccCcy { get; set; }

        public string InitialIntCntrAccCcy { get; set; }

        public string InterestIntCntrAccCcy { get; set; }
        
        public string AmortizationIntCntrAccCcy { get; set; }
        
        public string TaxIntCntrAccCcy { get; set; }
        
        public string FeeIntCntrAccCcy { get; set; }
       
        public string RedemptionIntCntrAccCcy { get; set; }
        
        public string PenaltyIntCntrAccCcy { get; set; }
        #endregion Accounts

        #region Imrt

        public void Initialize(IEntity entity)
        {
            // The as-cast yields null when entity is not a TermBorrowing. The mapping fills this
            // existing instance in place rather than creating a new view model.
            ViewModelHelper.Mapper.Map<TermBorrowing, TermBorrowingVM>(entity as TermBorrowing, this);
        }

        public void MapToModel()
        {
            // Writes form values back onto the entity held in Owner. Owner must already be a
            // TermBorrowing, since the as-cast gives null otherwise.
            ViewModelHelper.Mapper.Map<TermBorrowingVM, TermBorrowing>(this, Owner as TermBorrowing);
        }

        #endregion Imrt
    }
}
