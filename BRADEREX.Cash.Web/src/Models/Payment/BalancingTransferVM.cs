/*
 * Exposes a BalancingTransfer to the web layer as an editable view model. It inherits the entity,
 * and most transfer fields are pass-through properties that read and write the entity's Properties
 * object, cast to PaymentTransferBaseProperties or TransactionProperties as needed. Other members,
 * such as the direction flags, filter ids, chart model and cash-flow models, exist only on the
 * view model. Initialize copies an entity into this instance with the shared AutoMapper mapper.
 * MapToModel copies the view model back onto Owner, so Owner must already hold the target
 * BalancingTransfer.
 */
using AutoMapper;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Intercompany;
using BRADEREX.Cash.Web.Models.CashFlowsGeneration;
using BRADEREX.Cash.Web.Models.CashGrid;
using BRADEREX.Cash.Web.Models.Intercompany;
using MiroLin.Web.ViewModels;
using System;
using System.Collections.Generic;

namespace BRADEREX.Cash.Web.Models.Payment
{
    public class BalancingTransferVM : BalancingTransfer, IViewModel<BalancingTransfer>, IEditableCashFlowsGeneratorVM, IPaymentTransferBaseVM, IPaymentTransferBaseOriginVM, IIntercoVM, IEntityCreatedByTemplateVM, IVMWithConversion, IEntityWithCurrencyConversionVM
    {
        /// <summary>
        /// MapToModel writes back into this entity. It casts Owner to BalancingTransfer, so any
        /// other entity type makes that call throw InvalidCastException.
        /// </summary>
        public MiroLin.BL.IEntity Owner { get; set; }
        /// <summary>
        /// These flags start true on every new instance, and nothing in this class reads them.
        /// </summary>
        public bool Default { get; set; } = true;
        public bool UseVMValidationOnModelBind { get; set; } = true;
        public bool WithExtenders { get; set; } = true;


        // Begin DropDowns
        public long? DebIDFilterId { get; set; }
        public long? CreIDFilterId { get; set; }
        public Models.Intercompany.IntercoPaymentChartModel ChartModel { get; set; }
        public string[] VirtualAccs { get; set; }
        // End DropDowns

        #region TransferProperties
        public GeneralSetup.BL.QuotationPlace QP { get => ((PaymentTransferBaseProperties)Properties).QP; set => ((PaymentTransferBaseProperties)Properties).QP = value; }
        /// <summary>
        /// These accessors read and write Properties directly, so the value is kept on the entity,
        /// not on the view model. If Properties is not a PaymentTransferBaseProperties, the getter
        /// or setter throws InvalidCastException.
        /// </summary>
        public decimal AppliedRate { get => ((PaymentTransferBaseProperties)Properties).AppliedRate; set => ((PaymentTransferBaseProperties)Properties).AppliedRate = value; }
        public DateTime? RateDate { get => ((PaymentTransferBaseProperties)Properties).RateDate; set => ((PaymentTransferBaseProperties)Properties).RateDate = value; }
        #endregion TransferProperties

        #region CntrvProperties
        public decimal CntrvAmountCre { get => Properties.CntrvAmountCre; set => Properties.CntrvAmountCre = value; }
        /// <summary>
        /// Unlike CntrvAmountCre, this flag and the direction below are kept only on the view
        /// model. They start as false and as TrxDirection's default value.
        /// </summary>
        public bool CntrvIsDebitCre { get; set; }

        public GeneralSetup.BL.TrxDirection CntrvDirectionCre { get; set; }
        #endregion CntrvProperties

        #region CashFlowsGenerator
        public HashSet<CashFlowModel> CashFlowsModel { get; set; }
        #endregion CashFlowsGenerator

        #region TrnPropierties
        /// <summary>
        /// This uses the same Properties object, cast to TransactionProperties this time, so it
        /// must be castable to both types for every accessor here to work.
        /// </summary>
        public decimal TrnAmount { get => ((TransactionProperties)Properties).TrnAmount; set => ((TransactionProperties)Properties).TrnAmount = value; }
        public GeneralSetup.BL.Currency TrnCcy { get => ((TransactionProperties)Properties).TrnCcy; set => ((TransactionProperties)Properties).TrnCcy = value; }
        public DateTime TrnDate { get => ((TransactionProperties)Properties).TrnDate; set => ((TransactionProperties)Properties).TrnDate = value; }
        /// <summary>
        /// This is kept only on the view model and defaults to debit, as do the Cntrv pair below.
        /// The credit-side pair above starts unset.
        /// </summary>
        public bool TrnIsDebit { get; set; } = true;

        public GeneralSetup.BL.TrxDirection TrnDirection { get; set; } = GeneralSetup.BL.TrxDirection.Debit;

        #endregion TrnPropierties

        #region OriginProperties
        public PaymentTransferCashFlowOrigin Origin { get; set; }

        public string CfOriginDescription { get; set; }
        /// <summary>
        /// This accessor reaches Properties without a cast, as do CreateInterco, Purpose, Route and
        /// VirtualRoute, so none of them can throw a cast exception.
        /// </summary>
        public TreasuryZBAOrigin TransactionType { get => Properties.TransactionType; set => Properties.TransactionType = value; }
        public string TransactionTypeDescription { get; set; }
        #endregion OriginProperties

        #region CntrvPropierties
        public decimal CntrvAmount { get => ((TransactionProperties)Properties).CntrvAmount; set => ((TransactionProperties)Properties).CntrvAmount = value; }
        public bool CntrvIsDebit { get; set; } = true;

        public GeneralSetup.BL.TrxDirection CntrvDirection { get; set; } = GeneralSetup.BL.TrxDirection.Debit;
        #endregion CntrvPropierties

        public bool CreateInterco { get => Properties.CreateInterco; set => Properties.CreateInterco = value; }

        public BL.Setup.Payment.TreasuryPurposeType Purpose { get => Properties.Purpose; set => Properties.Purpose = value; }
        public string Reasons { get => ((PaymentTransferBaseProperties)Properties).Reasons; set => ((PaymentTransferBaseProperties)Properties).Reasons = value; }
        public GeneralSetup.BL.EconomicType.EconomicType EconomicType { get; set; }
        public GeneralSetup.BL.Country Country { get; set; }

        #region PropertiesBank
        public string Reference { get => ((PaymentTransferBaseProperties)Properties).Reference; set => ((PaymentTransferBaseProperties)Properties).Reference = value; }
        public bool InstructionPriority { get => ((PaymentTransferBaseProperties)Properties).InstructionPriority; set => ((PaymentTransferBaseProperties)Properties).InstructionPriority = value; }
        public string Route { get => Properties.Route; set => Properties.Route = value; }
        public string VirtualRoute { get => Properties.VirtualRoute; set => Properties.VirtualRoute = value; }
        public BL.Setup.Payment.AllocationOfFeesType AllocationOfFees { get => ((PaymentTransferBaseProperties)Properties).AllocationOfFees; set => ((PaymentTransferBaseProperties)Properties).AllocationOfFees = value; }
        /// <summary>
        /// FeeAcc is stored on the view model, while FeeAccID is written through to Properties.
        /// Setting one does not change the other in this class.
        /// </summary>
        public BL.Setup.Account2Cash FeeAcc { get; set; }
        public GeneralSetup.BL.BankAccountIdentifierC FeeAccID { get => ((PaymentTransferBaseProperties)Properties).FeeAccID; set => ((PaymentTransferBaseProperties)Properties).FeeAccID = value; }
        public long? FeeAccIDFilterId { get; set; }

        #endregion PropertiesBank

        public EntityTemplateIdentificationVM EntityTemplateIdentification { get; set; }

        /// <summary>
        /// The as-cast means an entity that is not a BalancingTransfer reaches the mapper as null
        /// instead of throwing here.
        /// </summary>
        public void Initialize(MiroLin.BL.IEntity entity)
        {
            ViewModelHelper.Mapper.Map(entity as BalancingTransfer, this);
        }

        public void MapToModel()
        {
            // This throws InvalidCastException if Owner is not a BalancingTransfer. The mapper
            // then updates that existing instance in place.
            var entity = (BalancingTransfer)Owner;
            ViewModelHelper.Mapper.Map(this, entity);
        }
    }
}
