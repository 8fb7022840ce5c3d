/*
 * Defines the bond credit view model and the small types that attach it to the shared short-term
 * transaction code. BondCreditVM extends the BondCredit entity with editor state. Initialize fills
 * it from an entity and MapToModel writes it back to Owner, both through the shared mapper.
 * BondCreditVMProfile adds the one mapping rule that is not a plain member copy. The other classes
 * fix generic bases to the bond credit types or name the card view and title.
 */
namespace RALRENEX.Web.Models.Transactions.ShortTerm
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using BRADEREX.Cash.BL.Data;
    using BRADEREX.Cash.BL.Setup;
    using BRADEREX.Cash.Web.Models.CashFlowsGeneration;
    using BRADEREX.GeneralSetup.BL;
    using BRADEREX.GeneralSetup.Web;
    using MiroLin.BL;
    using MiroLin.BL.Localization;
    using MiroLin.Web.Controllers;
    using MiroLin.Web.ViewModels;
    using RALRENEX.BL.Data.Transactions;
    using RALRENEX.BL.Data.Transactions.ShortTerm.Financing;
    using RALRENEX.Web.Models.Schedule;
    using ALRIMEX.Web.Main.Controllers;
    using AttachmentController = ALRIMEX.Web.Main.Controllers.AttachmentController;

    #region BondCreditVM

    /// <summary>
    /// Inherits BondCredit, so the entity's properties are also view model properties; the members
    /// added here hold editor state and have no logic beyond HasActuals and the two mapping calls.
    /// </summary>
    [DisplayEntityName("BondCredit", typeof(BL.SR))]
    public class BondCreditVM : BondCredit, IViewModel<BondCredit>, IShortTermTransactionVM<BondCreditScheduleModel>, ICashFlowsGeneratorVM<BondCreditVM>
    {
        public bool UseVMValidationOnModelBind { get; set; }

        public IEntity Owner { get; set; }

        public BondCreditScheduleModel ScheduleModel { get; set; }

        public HashSet<TrnCashFlowVM<BondCreditVM>> TrnCashFlows { get; set; }

        /// <summary>
        /// True when at least one cash flow has Actual status. An empty set gives false, and a null
        /// TrnCashFlows makes Any throw, so the set must be assigned before this is called.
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

        /// <summary>
        /// This block and the two after it repeat the same seven flow names for BnkAcc, IntCmpAcc
        /// and IntCntrAcc; none of the 21 strings is read or set inside this class.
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
        /// Copies the entity's values onto this existing instance rather than building a new view
        /// model; the as cast turns an entity of any other type into null before it reaches the
        /// mapper.
        /// </summary>
        public void Initialize(IEntity entity)
        {
            ViewModelHelper.Mapper.Map<BondCredit, BondCreditVM>(entity as BondCredit, this);
        }

        /// <summary>
        /// Reverse of Initialize: copies this view model onto the object held in Owner, so Owner
        /// must reference the BondCredit to update; a non-BondCredit Owner becomes a null
        /// destination through the as cast.
        /// </summary>
        public void MapToModel()
        {
            ViewModelHelper.Mapper.Map<BondCreditVM, BondCredit>(this, Owner as BondCredit);
        }

        /// <summary>
        /// Both flags start true on every new instance and stay true unless the mapper or a caller
        /// sets them.
        /// </summary>
        public bool Default { get; set; } = true;

        public bool WithExtenders { get; set; } = true;
    }

    /// <summary>
    /// Adds no members; it only fixes ShortTermVMEditability's generic arguments to the bond credit
    /// entity, view model, schedule, tax, fee, penalty and file store types.
    /// </summary>
    public class BondCreditVMEditability : ShortTermVMEditability<BondCredit,
    BondCreditVM, BL.Schedule.ShortTerm.BondCreditSchedule, BondCreditScheduleModel, BondCreditTax, BondCreditFee,
    BondCreditPenalty, BondCreditFileStore>{}

    #endregion

    #region Configuration

    public class BondCreditConfiguration : ShortTermConfigurationVM<BondCredit,
    BondCreditVM, BL.Schedule.ShortTerm.BondCreditSchedule, BondCreditScheduleModel, BondCreditTax, BondCreditFee,
    BondCreditPenalty, BondCreditFileStore>
    { }

    #endregion

    #region Profile

    public class BondCreditVMProfile : ShortTermVMProfile<BondCredit, BondCreditVM, BondCreditTax,
        BondCreditFee, BondCreditPenalty, BL.Schedule.ShortTerm.BondCreditSchedule, BondCreditScheduleModel, BondCreditFileStore>
    {
        public BondCreditVMProfile()
        {
            // ScheduleModel is not copied by name but computed by calling ToScheduleModel on the
            // source entity each time an entity is mapped to this view model.
            MapEntitytoVM.ForMember(dest => dest.ScheduleModel, opts => opts.MapFrom(src => src.ToScheduleModel()));
        }
    }

    #endregion

    #region MVC Related Classes

    public class BondCreditCardModel : AttachmentController.WithAttachemntsCardModel<BondCreditViewModelConfigurator>
    {
        public override string GetCardName()
        {
            // Returns the shared transaction card view name rather than a bond-credit-specific
            // one.
            return "_CommonTransactionCard";
        }

        public override string GetEntityTitle()
        {
            return BL.SR.BondCredit;
        }
    }
    #endregion
}
