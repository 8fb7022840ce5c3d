/*
 * Term deposits' web side: two predefined grid filters, the view model that extends the
 * TermDeposit entity with card-only fields, the editability and configuration classes taken whole
 * from the short-term bases, the AutoMapper profile and the card model. Initialize copies an
 * entity into the view model through ViewModelHelper.Mapper and MapToModel copies it back onto
 * Owner, so Owner must hold the edited TermDeposit before MapToModel runs. The profile adds one
 * mapping to the short-term one: the card's schedule grid model is built from the entity's own
 * ToScheduleModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.Web.Models.CashFlowsGeneration;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.Controllers.AttachmentController;
using MiroLin.Web.ViewModels;
using ALRIMEX.Web.Main.Controllers.AttachmentController;
using RALRENEX.BL.Data.Transactions.ShortTerm.Investment;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.ShortTerm.Financing;
using RALRENEX.BL.Data.Transactions.ShortTerm;
using RALRENEX.BL.Schedule.ShortTerm;
using RALRENEX.Web.Models.Schedule;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace RALRENEX.Web.Models.Transactions.ShortTerm
{
    [FilterApplicability(Id = "1")]
    public class TermDepositPredefinedFilterToday : DITrnPredefinedFilterToday<TermDeposit>
    {
        public TermDepositPredefinedFilterToday(string entityPathSuffix) : base(entityPathSuffix)
        {
        }
    }

    [FilterApplicability(Id = "2")]
    public class FilterTermDepositOutstandingFlows : DITrnPredefinedFilterOutstandingFlows<TermDeposit, TermDepositSchedule>
    {
        /// <summary>
        /// The filter over term deposits with outstanding flows, reading them from
        /// TermDepositSchedule; the flag true goes unchanged to the shared base filter.
        /// </summary>
        public FilterTermDepositOutstandingFlows(string entityPathSuffix) : base(entityPathSuffix, true)
        {
        }
    }

    [DisplayEntityName("TermDeposit", typeof(RALRENEX.BL.SR))]
    [NonMapped]
    public class TermDepositVM : TermDeposit, IViewModel<TermDeposit>, IShortTermTransactionVM<TermDepositScheduleModel>, ITransactionWithAccounts, ICashFlowsGeneratorVM<TermDepositVM>
    {
        public bool UseVMValidationOnModelBind { get; set; }
        public MiroLin.BL.IEntity Owner { get; set; }
        public RALRENEX.Web.Models.Schedule.TermDepositScheduleModel ScheduleModel { get; set; }

        public HashSet<TrnCashFlowVM<TermDepositVM>> TrnCashFlows { get; set; }

        /// <summary>
        /// Reads only the card's cash flows, not the database: an empty set gives false, and the
        /// set must be assigned first, since Enumerable.Any throws ArgumentNullException on a null
        /// source.
        /// </summary>
        public bool HasActuals()
        {
            return TrnCashFlows.Any(x => x.Status == CashFlowStatus.Actual);
        }

        public bool  InitialFlowIsActual { get; set; }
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
        /// <summary>
        /// The previous version's currency and amounts, held on the card beside the current values
        /// for a renegotiated deal.
        /// </summary>
        public Currency PrevVersionCcy { get; set; }
        public decimal PrevCcyAmount { get; set; }
        public decimal PrevCcyRegulatedAmount { get; set; }
        public bool PrevTrnIsPrepaid { get; set; }
        public Currency ChangeCcyRegulatedCcy { get; set; }
        /// <summary>
        /// Account currencies as text, one per flow kind (initial, interest, amortization, tax,
        /// fee, redemption, penalty) in each of the BnkAcc, IntCmpAcc and IntCntrAcc groups, 21
        /// fields in all.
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

        /// <summary>
        /// Both flags start true, so a view model built without setting them still counts as the
        /// default one with extenders.
        /// </summary>
        public bool Default { get; set; } = true;

        public bool WithExtenders { get; set; } = true;

        /// <summary>
        /// Owner is not set here; the cast with "as" hands the mapper a null source when the entity
        /// is not a TermDeposit.
        /// </summary>
        public void Initialize(MiroLin.BL.IEntity entity)
        {
            ViewModelHelper.Mapper.Map(entity as TermDeposit, this);
        }

        /// <summary>
        /// Writes onto Owner in place, so Owner must already be a TermDeposit; otherwise "as" gives
        /// the mapper a null destination.
        /// </summary>
        public void MapToModel()
        {
            ViewModelHelper.Mapper.Map(this, Owner as TermDeposit);
        }
    }

    public class TermDepositVMEditability : ShortTermVMEditability<TermDeposit, TermDepositVM, TermDepositSchedule,
        TermDepositScheduleModel, TermDepositTax, TermDepositFee, TermDepositPenalty, TermDepositFileStore>
    {
    }

    public class TermDepositConfiguration : ShortTermConfigurationVM<TermDeposit, TermDepositVM, TermDepositSchedule,
        TermDepositScheduleModel, TermDepositTax, TermDepositFee, TermDepositPenalty, TermDepositFileStore>
    {
    }

    public class TermDepositVMProfile : ShortTermVMProfile<TermDeposit, TermDepositVM, TermDepositTax,
        TermDepositFee, TermDepositPenalty, TermDepositSchedule, TermDepositScheduleModel, TermDepositFileStore>
    {
        public TermDepositVMProfile()
        {
            // Only the entity-to-view-model direction gets the schedule model; all other members
            // keep the mappings of ShortTermVMProfile.
            MapEntitytoVM
                .ForMember(dest => dest.ScheduleModel, opts => opts.MapFrom(src => src.ToScheduleModel()));
        }
    }

    public class TermDepositCardModel : WithAttachemntsCardModel<TermDepositViewModelConfigurator>
    {
        /// <summary>
        /// Term deposits use the shared transaction card view rather than a card of their own.
        /// </summary>
        public override string GetCardName()
        {
            return "_CommonTransactionCard";
        }

        public override string GetEntityTitle()
        {
            return BL.SR.TermDeposit;
        }
    }
}
