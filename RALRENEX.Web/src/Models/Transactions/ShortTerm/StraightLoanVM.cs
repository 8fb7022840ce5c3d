/*
 * Holds the editable view model for a straight loan. It derives from the entity itself and adds
 * state used only by the form: the schedule model, the set of transaction cash flows,
 * previous-version currency figures, and the account currency codes for each flow kind across
 * bank, company and counterparty accounts. Initialize copies an entity onto this instance through
 * the shared AutoMapper mapper. MapToModel copies the edited values back onto Owner, so Owner must
 * hold the target StraightLoan before MapToModel is called.
 */
using MiroLin.BL;
using MiroLin.BL.Localization;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.ShortTerm.Financing;
using RALRENEX.Web.Models.Transactions.ShortTerm;
using BRADEREX.Cash.Web.Models.CashFlowsGeneration;
using System.Collections.Generic;
using System;
using System.Linq;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Web.Controllers.AttachmentController;
using RALRENEX.BL.Schedule.ShortTerm;
using RALRENEX.Web.Models.Schedule;
using MiroLin.Web.ViewModels;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using AutoMapper;
using BRADEREX.Cash.BL.Data;
using RALRENEX.BL.Setup.Transaction;

namespace RALRENEX.Web.Models.Transactions.ShortTerm
{
    [DisplayEntityName(nameof(RALRENEX.BL.Data.Transactions.ShortTerm.Financing.StraightLoan), typeof(RALRENEX.BL.SR))]
    public class StraightLoanVM : StraightLoan, IViewModel<StraightLoan>, IShortTermTransactionVM<StraightLoanScheduleModel>,
        ICashFlowsGeneratorVM<StraightLoanVM>
    {
        public bool UseVMValidationOnModelBind { get; set; }

        public IEntity Owner { get; set; }
        /// <summary>
        /// Both flags start as true on each new instance, while the other booleans here default to
        /// false.
        /// </summary>
        public bool Default { get; set; } = true;
        public bool WithExtenders { get; set; } = true;

        public StraightLoanScheduleModel ScheduleModel { get; set; }
        public HashSet<TrnCashFlowVM<StraightLoanVM>> TrnCashFlows { get; set; }

        /// <summary>
        /// Returns true as soon as any cash flow has Actual status and false for an empty set.
        /// Because TrnCashFlows has no default, LINQ Any throws if the set was never assigned.
        /// </summary>
        public bool HasActuals()
        {
            return TrnCashFlows.Any(x => x.Status == CashFlowStatus.Actual);
        }

        public bool InitialFlowIsActual { get; set; }
        public bool AmortizationFlowIsActual { get; set; }
        public DateTime AmortizationPaymentDate { get; set; }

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
        
        /// <summary>
        /// Maps into this existing instance rather than creating a new one. The straight-loan
        /// profile's ScheduleModel rule therefore fills ScheduleModel here from the entity's
        /// ToScheduleModel result.
        /// </summary>
        public void Initialize(IEntity entity)
        {
            ViewModelHelper.Mapper.Map((entity as StraightLoan), this);
        }

        /// <summary>
        /// Runs the mapping in the opposite direction from Initialize: this view model is the
        /// source and Owner is the destination.
        /// </summary>
        public void MapToModel()
        {
            ViewModelHelper.Mapper.Map(this, Owner as StraightLoan);
        }

    }
}
