/*
 * Extends the CashFlow entity with SEPA payment details and six free-text information fields, and
 * registers that extension with the platform. It sets access rights, the NHibernate table mapping,
 * an AutoMapper copy from bank statement entry details, a validator and a sort order for entity
 * trees. The mapping profile fills the extension from an entry detail and from its Owner. Null
 * source values are skipped, so values already on the target stay. The tree comparer arranges the
 * fields into six ordered groups.
 */
using System.ComponentModel.DataAnnotations;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Cash.BL.Modularity;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MainDataCategoryCash = BRADEREX.Cash.BL.Modularity.MainDataCategoryCash;
using System.Linq.Expressions;
using BRADEREX.GeneralSetup.BL.BankArea;
using MiroLin.Tools;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.EntityTree;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Mapping.ByCode.Impl;
using AutoMapper;
using NHibernate.Validator.Engine;

namespace BRADEREX.Cash.BL.Data
{
    [DisplayResource(typeof (SR))]
    [DisplayEntityName("SepaInfoExt", typeof (SR))]
    [ClassId("6D47A442-8FAB-4797-A5F5-D25009E1AAB7")]
    [EntityCategory(typeof (MainDataCategoryCash), EntityUsage.AllPossible)]
    public class CashFlowWithSepa : EntityExtender<CashFlow, long>, ISepaInfo
    {
        #region implemented SepaInfo
        /// <summary>
        /// The mapping profile reads this value from the entry detail itself, not from its Owner as
        /// it does for the other explicitly mapped fields.
        /// </summary>
        public virtual string             RemittanceInformation             { get; set; }                
        [Display(
        Name = nameof(BRADEREX.GeneralSetup.BL.SR.AccountServicerReference),
        ResourceType = typeof(BRADEREX.GeneralSetup.BL.SR))]
        public virtual string             AccountServicerReference          { get; set; }
        [Display(
        Name = nameof(BRADEREX.GeneralSetup.BL.SR.AccountServicerReference2),
        ResourceType = typeof(BRADEREX.GeneralSetup.BL.SR))]
        public virtual string             AccountServicerReference2         { get; set; }
        /// <summary>
        /// The only property given an explicit column length (500) in the map below; the other
        /// strings use the mapping convention's default.
        /// </summary>
        public virtual string             AdditionalTransactionInfo         { get; set; }
        public virtual string             InstructionId                     { get; set; }
        public virtual string             TransactionId                     { get; set; }
        public virtual string             EndToEndId                        { get; set; }
        public virtual string             MandateId                         { get; set; }
        /// <summary>
        /// Nullable, so an amount that is absent is stored as null rather than zero.
        /// </summary>
        public virtual decimal?           InstructedAmount                  { get; set; }
        public virtual string             InstructedAmountSourceCurrency    { get; set; }      
        public virtual string             DebtorName                        { get; set; }
        public virtual string             DebtorId                          { get; set; }
        public virtual string             DebtorCode                        { get; set; }
        public virtual string             DebtorAccount                     { get; set; }
        public virtual string             DebtorAccountId                   { get; set; }
        public virtual string             UltimateDebtorName                { get; set; }
        public virtual string             UltimateDebtorId                  { get; set; }
        public virtual string             UltimateDebtorCode                { get; set; }      
        public virtual string             CreditorName                      { get; set; }
        public virtual string             CreditorId                        { get; set; }
        public virtual string             CreditorCode                      { get; set; }
        public virtual string             CreditorAccount                   { get; set; }
        public virtual string             UltimateCreditorName              { get; set; }
        public virtual string             UltimateCreditorId                { get; set; }   
        public virtual decimal?           InstructedAmountExchangeRate      { get; set; }
        public virtual string             UltimateCreditorAnyBIC            { get; set; }
        public virtual string             RemittanceInformationRef          { get; set; }
        #endregion

        /// <summary>
        /// Not part of ISepaInfo; these six are copied one to one from the statement entry's Owner
        /// by the mapping profile.
        /// </summary>
        [Display(
        Name = nameof(BRADEREX.GeneralSetup.BL.SR.AdditionalInformation1),
        ResourceType = typeof(BRADEREX.GeneralSetup.BL.SR))]
        public virtual string             AdditionalInformation1            { get; set; }
        [Display(
        Name = nameof(BRADEREX.GeneralSetup.BL.SR.AdditionalInformation2),
        ResourceType = typeof(BRADEREX.GeneralSetup.BL.SR))]
        public virtual string             AdditionalInformation2            { get; set; }
        [Display(
        Name = nameof(BRADEREX.GeneralSetup.BL.SR.AdditionalInformation3),
        ResourceType = typeof(BRADEREX.GeneralSetup.BL.SR))]
        public virtual string             AdditionalInformation3            { get; set; }
        [Display(
        Name = nameof(BRADEREX.GeneralSetup.BL.SR.AdditionalInformation4),
        ResourceType = typeof(BRADEREX.GeneralSetup.BL.SR))]
        public virtual string             AdditionalInformation4            { get; set; }
        [Display(
        Name = nameof(BRADEREX.GeneralSetup.BL.SR.AdditionalInformation5),
        ResourceType = typeof(BRADEREX.GeneralSetup.BL.SR))]
        public virtual string             AdditionalInformation5            { get; set; }
        [Display(
        Name = nameof(BRADEREX.GeneralSetup.BL.SR.AdditionalInformation6),
        ResourceType = typeof(BRADEREX.GeneralSetup.BL.SR))]
        public virtual string             AdditionalInformation6            { get; set; }
    }
    /// <summary>
    /// Governs access to the extension through its repository, using the same rights set as
    /// CashFlow.
    /// </summary>
    public class CashFlowWithSepaRightDef : RepositoryFunctionalRightDef<CashFlowWithSepa, long, CashFlowWithSepaRepository, CashFlowRights>
    {
    }

    public class CashFlowWithSepaExtNhibMap : EntityExtenderNhibMap<CashFlowWithSepa, CashFlow, long>
    {
        public CashFlowWithSepaExtNhibMap()
        {
            // The extension lives in its own table, apart from the CashFlow table it extends.
            MappingConvention.TableName<CashFlowWithSepa>(this, "CSHFL_SP");

            Property<string>(
                csflsp => csflsp.AdditionalTransactionInfo,
                (map) =>
                {
                    // Values longer than 500 characters do not fit this column.
                    map.Length(500);
                });
        }
    }

    public class SepaInfoAutoMapperProfile : Profile
    {
        public SepaInfoAutoMapperProfile()
        {
            // Id, Master and Ver are ignored so that a copy never overwrites the target's
            // identity, its link to the owning CashFlow or its version. ISepaInfo members that are
            // not listed here, such as InstructionId, are filled by AutoMapper's same-name
            // convention.
            CreateMap<BnkFileStatementEntryDetails, CashFlowWithSepa>()
                        .ForMember(dest => dest.Id, opt => opt.Ignore())
                        .ForMember(dest => dest.Master, opt => opt.Ignore())
                        .ForMember(dest => dest.Ver, opt => opt.Ignore())
                        .ForMember(dest => dest.RemittanceInformation, opt => opt.MapFrom(s => s.RemittanceInformation))
                        .ForMember(dest => dest.AccountServicerReference, opt => opt.MapFrom(s => s.Owner.AccountServicerReference))
                        .ForMember(dest => dest.AccountServicerReference2, opt => opt.MapFrom(s => s.Owner.AccountServicerReference2))
                        .ForMember(dest => dest.AdditionalTransactionInfo, opt => opt.MapFrom(s => s.Owner.AdditionalTransactionInfo))
                        .ForMember(dest => dest.AdditionalInformation1, opt => opt.MapFrom(s => s.Owner.AdditionalInformation1))
                        .ForMember(dest => dest.AdditionalInformation2, opt => opt.MapFrom(s => s.Owner.AdditionalInformation2))
                        .ForMember(dest => dest.AdditionalInformation3, opt => opt.MapFrom(s => s.Owner.AdditionalInformation3))
                        .ForMember(dest => dest.AdditionalInformation4, opt => opt.MapFrom(s => s.Owner.AdditionalInformation4))
                        .ForMember(dest => dest.AdditionalInformation5, opt => opt.MapFrom(s => s.Owner.AdditionalInformation5))
                        .ForMember(dest => dest.AdditionalInformation6, opt => opt.MapFrom(s => s.Owner.AdditionalInformation6))
                        .ForAllMembers(o =>
                        {
                            // Applies to every member: the resolved source value is assigned only
                            // when it is not null. For example, if Owner.AdditionalInformation3 is
                            // null, the target's AdditionalInformation3 keeps its earlier value
                            // instead of being cleared. AutoMapper's null-safe MapFrom expressions
                            // also resolve to null when Owner itself is null, so those members are
                            // skipped as well.
                            o.Condition((_, __, value) => value != null);
                        });
        }
    }

    public class CashFlowWithSepaValidator : EntityExtenderValidator<CashFlowWithSepa, CashFlow,long>
    {
        public CashFlowWithSepaValidator()
        {
            // Accepts every instance; the extension adds no validation rules of its own.
            ValidateInstance.By((_, __) => true);
        }
    }

    public class CashFlowWithSepaTreeComparer : EntityTreeComparer<CashFlowWithSepa>
    {
        /// <summary>
        /// Each group is registered with AddBeforeOtherGroup in this sequence: booking text,
        /// additional information, SEPA identifiers, instructed amount, debtor, then creditor.
        /// Inside a group, properties are listed in the order they are added.
        /// </summary>
        protected override void Init()
        {
            // Booking-text fields: transaction info, both servicer references, and remittance
            // information with its reference.
            var bookingtext = new EntityTreeSortGroup<CashFlowWithSepa>();
            bookingtext.AddProperty(e => e.AdditionalTransactionInfo);
            bookingtext.AddProperty(e => e.AccountServicerReference);
            bookingtext.AddProperty(e => e.AccountServicerReference2);
            bookingtext.AddProperty(e => e.RemittanceInformation);
            bookingtext.AddProperty(e => e.RemittanceInformationRef);
            AddBeforeOtherGroup(bookingtext);
            
            var additionalinfo = new EntityTreeSortGroup<CashFlowWithSepa>();
            additionalinfo.AddProperty(e => e.AdditionalInformation1);
            additionalinfo.AddProperty(e => e.AdditionalInformation2);
            additionalinfo.AddProperty(e => e.AdditionalInformation3);
            additionalinfo.AddProperty(e => e.AdditionalInformation4);
            additionalinfo.AddProperty(e => e.AdditionalInformation5);
            additionalinfo.AddProperty(e => e.AdditionalInformation6);
            AddBeforeOtherGroup(additionalinfo);

            var sepa1 = new EntityTreeSortGroup<CashFlowWithSepa>();
            sepa1.AddProperty(e => e.InstructionId);
            sepa1.AddProperty(e => e.TransactionId);
            sepa1.AddProperty(e => e.EndToEndId);
            sepa1.AddProperty(e => e.MandateId);
            AddBeforeOtherGroup(sepa1);

            // The instructed amount is kept together with its exchange rate and source currency.
            var sepaAmount = new EntityTreeSortGroup<CashFlowWithSepa>();
            sepaAmount.AddProperty(e => e.InstructedAmount);
            sepaAmount.AddProperty(e => e.InstructedAmountExchangeRate);
            sepaAmount.AddProperty(e => e.InstructedAmountSourceCurrency);
            AddBeforeOtherGroup(sepaAmount);

            // Debtor fields: code, name, identifier and account first, then the ultimate debtor's
            // code, name and identifier.
            var sepa2 = new EntityTreeSortGroup<CashFlowWithSepa>();
            sepa2.AddProperty(e => e.DebtorCode);
            sepa2.AddProperty(e => e.DebtorName);
            sepa2.AddProperty(e => e.DebtorId);
            sepa2.AddProperty(e => e.DebtorAccount);
            sepa2.AddProperty(e => e.DebtorAccountId);
            sepa2.AddProperty(e => e.UltimateDebtorCode);
            sepa2.AddProperty(e => e.UltimateDebtorName);
            sepa2.AddProperty(e => e.UltimateDebtorId);
            AddBeforeOtherGroup(sepa2);

            // Creditor fields, including the ultimate creditor's BIC, which sits in this group
            // rather than with the SEPA identifiers.
            var sepa3 = new EntityTreeSortGroup<CashFlowWithSepa>();
            sepa3.AddProperty(e => e.CreditorCode);
            sepa3.AddProperty(e => e.CreditorName);
            sepa3.AddProperty(e => e.CreditorId);
            sepa3.AddProperty(e => e.CreditorAccount);
            sepa3.AddProperty(e => e.UltimateCreditorAnyBIC);
            sepa3.AddProperty(e => e.UltimateCreditorName);
            sepa3.AddProperty(e => e.UltimateCreditorId);
            AddBeforeOtherGroup(sepa3);
        }
    }
}
