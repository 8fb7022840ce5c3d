/*
 * A form view model that is itself a PaymentTransfer, so many members simply read and write the
 * entity's Properties, while others such as direction flags, filter ids and format JSON exist only
 * on the view model. Initialize copies an entity into this instance and MapToModel copies it back
 * into Owner, both through the shared mapper. The profiles below decide what those copies carry.
 * Entity-to-VM mapping also fills derived fields and makes sure an occasional counterparty exists.
 * VM-to-entity mapping keeps or clears that counterparty based on IsCreOccPrty.
 */
using AutoMapper;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Helpers;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.Payment;
using BRADEREX.Cash.Web.Models.CashFlowsGeneration;
using BRADEREX.Cash.Web.Models.CashGrid;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.EconomicType;
using BRADEREX.GeneralSetup.Web.Controllers;
using MiroLin.BL;
using MiroLin.BL.NhibTune;
using MiroLin.BL.Serialization;
using MiroLin.Web.ViewModels;
using System;
using System.Collections.Generic;
using System.Web;
namespace BRADEREX.Cash.Web.Models.Payment
{
    public class PaymentTransferVM : PaymentTransfer, IViewModel<PaymentTransfer>, IPaymentTransferPropertiesVM, IPaymentTransferBaseVM, IPaymentTransferBaseOriginVM, IEditableCashFlowsGeneratorVM, IEntityCreatedByTemplateVM, IEntityWithCurrencyConversionVM
    {
        public bool WithExtenders { get; set; } = true;
        public bool UseVMValidationOnModelBind { get; set; } = true;

        public bool Default { get; set; }

        public IEntity Owner { get; set; }

        public long? DebIDFilterId { get; set; }
        public long? CreIDFilterId { get; set; }

        public string FormatJson { get; set; }

        #region interface IPaymentTransferPropertiesBase
        /// <summary>
        /// Pass-through member: the value lives on base.Properties, so Properties must be non-null
        /// before this or any similar accessor is used.
        /// </summary>
        public decimal TrnAmount { get { return base.Properties.TrnAmount; } set { base.Properties.TrnAmount = value; } }
        /// <summary>
        /// Kept on the view model itself with a debit default, unlike the neighbouring pass-through
        /// members.
        /// </summary>
        public bool TrnIsDebit { get; set; } = true;
        public TrxDirection TrnDirection { get; set; } = TrxDirection.Debit;
        public Currency TrnCcy { get { return base.Properties.TrnCcy; } set { base.Properties.TrnCcy = value; } }
        public DateTime TrnDate { get { return base.Properties.TrnDate; } set { base.Properties.TrnDate = value; } }
        public PaymentTransferCashFlowOrigin Origin { get; set; }
        public string CfOriginDescription { get; set; }


        public PaymentTransferOrigin TransactionType { get { return base.Properties.TransactionType; } set { base.Properties.TransactionType = value; } }
        public string TransactionTypeDescription { get; set; }
        public decimal CntrvAmount { get { return base.Properties.CntrvAmount; } set { base.Properties.CntrvAmount = value; } }
        public bool CntrvIsDebit { get; set; } = true;
        public TrxDirection CntrvDirection { get; set; } = TrxDirection.Debit;
        /// <summary>
        /// A string holding only the code, separate from Properties.DbFlBdCd; the entity-to-VM
        /// AfterMap fills it.
        /// </summary>
        public string DbFlBdCd { get; set; }
        public bool DbFlBdCdIsImported { get { return base.Properties.DbFlBdCdIsImported; } set { base.Properties.DbFlBdCdIsImported = value; } }
        #endregion


        #region IPaymentTransferPropertiesVM
        public PaymenttTransferPurposeType Purpose { get { return base.Properties.Purpose; } set { base.Properties.Purpose = value; } }
        public string Reasons { get { return base.Properties.Reasons; } set { base.Properties.Reasons = value; } }
        public EconomicType EconomicType { get; set; }
        public Country Country { get; set; }
        public string Reference { get { return base.Properties.Reference; } set { base.Properties.Reference = value; } }
        public bool InstructionPriority { get { return base.Properties.InstructionPriority; } set { base.Properties.InstructionPriority = value; } }
        public AllocationOfFeesType AllocationOfFees { get { return base.Properties.AllocationOfFees; } set { base.Properties.AllocationOfFees = value; } }
        public Account2Cash FeeAcc { get; set; }
        public BankAccountIdentifierC FeeAccID { get { return base.Properties.FeeAccID; } set { base.Properties.FeeAccID = value; } }
        public long? FeeAccIDFilterId { get; set; }

        public HashSet<CashFlowModel> CashFlowsModel { get; set; }

        public string OccCounterpaty
        {
            get
            {
                // Yields null when there is no occasional counterparty.
                return ((OccasionalCounterParty)CreOccPrty)?.Description;
            }
        }
        public string OccCounterpatyAcc { get { return CreOccPrty?.AccDescription; } }
        public string OccCounterpatyAccId { get { return CreOccPrty?.AccountIdValue; } }
        public QuotationPlace QP { get { return base.Properties.QP; } set { base.Properties.QP = value; } }
        public decimal AppliedRate { get { return base.Properties.AppliedRate; } set { base.Properties.AppliedRate = value; } }
        public DateTime? RateDate { get { return base.Properties.RateDate; } set { base.Properties.RateDate = value; } }

        public EntityTemplateIdentificationVM EntityTemplateIdentification { get; set; }


        /// <summary>
        /// Maps onto this existing instance rather than a new one, so the entity must be a
        /// PaymentTransfer.
        /// </summary>
        public void Initialize(IEntity entity)
        {
            ViewModelHelper.Mapper.Map<PaymentTransfer, PaymentTransferVM>((PaymentTransfer)entity, this);
        }
        /// <summary>
        /// Owner must already be set to the PaymentTransfer to update; the mapper writes into that
        /// instance.
        /// </summary>
        public void MapToModel()
        {
            var model = (PaymentTransfer)Owner;
            ViewModelHelper.Mapper.Map<PaymentTransferVM, PaymentTransfer>(this, model);
        }
        #endregion



    }
    public class PaymentTransferVMProfile : PaymentTransferBaseProfile<PaymentTransfer, PaymentTransferParticipants, PaymentTransferProperties, PaymentTransferVM>
    {
        public PaymentTransferVMProfile()
        {
            // These members are skipped here because the AfterMap below sets them or they stay as
            // the view model holds them.
            MapEntitytoVM
                 .ForMember(vm => vm.EntityTemplateIdentification, opt => opt.Ignore())
                 .ForMember(vm => vm.DbFlBdCd, opt => opt.Ignore())
                 .ForMember(vm => vm.DbFlBdCdIsImported, opt => opt.Ignore())
                 .ForMember(vm => vm.Purpose, opt => opt.Ignore())
                 .ForMember(vm => vm.TransactionType, opt => opt.Ignore())
                 .ForMember(vm => vm.TransactionTypeDescription, opt => opt.MapFrom(e => e.Properties.TransactionType.Description))
                 .ForMember(vm => vm.FormatJson, opt => opt.Ignore())
                 .AfterMap((e, vm) => {
                     // A missing credit account gives 0 rather than null, e.g. AccToCr null leads
                     // to CreIDFilterId = 0.
                     vm.CreIDFilterId = e.Participants.AccToCr?.Master.Id ?? 0L;

                     // Copied directly onto the view model's Properties, alongside the string code
                     // derived just below.
                     vm.Properties.Origin = e.Properties.Origin;
                     vm.Properties.DbFlBdCd = e.Properties.DbFlBdCd;
                     vm.Properties.DbFlBdCdIsImported = e.Properties.DbFlBdCdIsImported;
                     // Null when the entity has no DbFlBdCd.
                     vm.DbFlBdCd = e.Properties.DbFlBdCd?.Code;


                     // Guarantees the form always has a counterparty to bind, created with fresh
                     // account identifiers.
                     if (vm.CreOccPrty == null)
                     {
                         vm.CreOccPrty = new OccasionalCounterPartyWithAccount();
                         RealAccountControllerHelper.SetNewAccountIdentifiers<OccasionalCounterPartyWithAccount, OccasionalCounterpartyAccountIdentifier>(vm.CreOccPrty);
                     }

                     // UnProxy is needed so the cast applies to the real AccountFormat and not to
                     // an NHibernate proxy.
                     var format = (AccountFormat)vm.CreOccPrty.Format.UnProxy();
                     // A missing format becomes the literal text "null", so the view always
                     // receives valid JSON. Otherwise the format is serialized with camel-case
                     // names and reference loops ignored.
                     vm.FormatJson = format == null ? "null" : JSON.SerializeObject(new AccountFormatModel(format), new Newtonsoft.Json.JsonSerializerSettings { ReferenceLoopHandling = Newtonsoft.Json.ReferenceLoopHandling.Ignore, ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver() });
                 });

            MapVMtoEntity
                .AfterMap((a, e) =>
                {
                    // Flag set and counterparty present: mark it initialized and reapply its
                    // identifier type. Flag set but counterparty null: nothing changes. Flag
                    // cleared: the counterparty is dropped from the entity.
                    if (e.IsCreOccPrty)
                    {
                        if (e.CreOccPrty != null)
                        {
                            e.CreOccPrty.IsInitialized = true;
                            e.CreOccPrty.SetAccountIdentifierType(e.CreOccPrty.AccountIdentifierType);
                            return;
                        }
                    }
                    else
                    {
                        e.CreOccPrty = null;
                    }
                });
        }
    }
    public class PaymentTransferPropertiesProfile : PaymentTransferBasePropertiesProfile<PaymentTransferProperties>
    {
        public PaymentTransferPropertiesProfile()
        {
            // Neither DbFlBdCd member is copied by this properties mapping; entity-to-VM mapping
            // copies them in its AfterMap instead.
            MapProperties
            .ForMember(p => p.DbFlBdCd, opt => opt.Ignore())
            .ForMember(p => p.DbFlBdCdIsImported, opt => opt.Ignore());

        }
    }
}
