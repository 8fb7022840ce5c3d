/*
 * Defines the stored record for the details of one bank file statement entry: amounts with their
 * currencies and exchange rates, charges, interest, tax, debtor and creditor parties, remittance
 * and return data. An AutoMapper profile fills this entity from a DTSStatementEntryDetails object.
 * An NHibernate by-code mapping binds the entity to its table and sets the creditor address column
 * length. A tree comparer registers one sort group made of the identifier fields inherited from
 * the base class plus every property declared here.
 */
using System;
using NHibernate;
using NHibernate.Validator;
using MiroLin.Tools;
using MiroLin.Tech.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.Data;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL.Localization;
using MiroLin.BL.Security;
using NHibernate.Linq;
using System.Data.Odbc;
using MiroLin.Tech.BL.EntityTree;
using AutoMapper;
using MiroLin.BL.Config;
using System.Data.SqlTypes;
using MiroLin.Tools;
using MiroLin.Tech.BL.ExportImport;
using System.ComponentModel.DataAnnotations;

namespace BRADEREX.GeneralSetup.BL.BankArea
{
    /// <summary>
    /// The generic base is given the statement, entry and details types, so members such as
    /// InstructionId, EndToEndId, DebtorName and Owner come from it and not from this class. All
    /// properties are virtual so that NHibernate can build proxies for the entity.
    /// </summary>
    [DisplayResource (new[] { typeof(SR) })]
    [ClassId("C882A74E-2EDA-4853-9781-1C9740B5119A")]
	public class BnkFileStatementEntryDetails : FileStatementEntryDetailsBase<BnkFileStatement, BnkFileStatementEntry, BnkFileStatementEntryDetails>
    {
        // The NHibernate mapping below reads this constant, so changing its value changes the
        // table the entity is read from and written to.
        public const string TABLE_NAME = "BNKFLSTENT_DTLS";

        // Amounts and rates are nullable, so an amount that is absent stays null and is not stored
        // as zero.
        public virtual decimal? InstructedAmount { get; set; }

        public virtual string InstructedAmountCurrency { get; set; }

        public virtual string InstructedAmountSourceCurrency { get; set; }

        public virtual string InstructedAmountTargetCurrency { get; set; }

        public virtual string InstructedAmountUnitCurrency { get; set; }

        public virtual decimal? InstructedAmountExchangeRate { get; set; }

        // The abbreviated name differs from the source property
        // InstructedAmountExchangeContractId, so AutoMapper's name matching would not fill it. The
        // profile maps it explicitly, and any rename must update that mapping too.
        public virtual string InstructedAmountExchContractId { get; set; }
        public virtual DateTime? InstructedAmountQuotationDate { get; set; }

        public virtual decimal? TransactionAmount { get; set; }

        public virtual string TransactionAmountCurrency { get; set; }

        // Src and Trgt are abbreviations, so this property and the next have explicit mappings
        // from the Source and Target currency fields of the source object.
        public virtual string TransactionAmountSrcCurrency { get; set; }

        public virtual string TransactionAmountTrgtCurrency { get; set; }

        public virtual string TransactionAmountUnitCurrency { get; set; }

        public virtual decimal? TransactionAmountExchangeRate { get; set; }

        public virtual decimal? CounterValueAmount { get; set; }

        public virtual string CounterValueAmountCurrency { get; set; }

        // Like the transaction currencies, the abbreviated source and target names here depend on
        // explicit profile mappings.
        public virtual string CounterValueAmountSrcCurrency { get; set; }

        public virtual string CounterValueAmountTrgtCurrency { get; set; }

        public virtual string CounterValueAmountUnitCurrency { get; set; }

        public virtual decimal? CounterValueAmountExchangeRate { get; set; }

        public virtual string ChargesId { get; set; }

        public virtual string ChargesIssuer { get; set; }

        public virtual string ChargesBearer { get; set; }

        public virtual decimal? ChargesAmount { get; set; }

        public virtual string ChargesAmountCurrency { get; set; }
        // A nullable flag has three states: true, false, and null when no indicator was supplied.
        public virtual bool? ChargesCreditIndicator { get; set; }

        public virtual decimal? InterestAmount { get; set; }

        public virtual string InterestAmountCurrency { get; set; }
        public virtual bool? InterestCreditIndicator { get; set; }

        public virtual decimal? InterestAndTaxAmount { get; set; }

        public virtual string DebtorAddress { get; set; }

        public virtual string DebtorId { get; set; }

        public virtual string DebtorCode { get; set; }

        public virtual string DebtorAccountId { get; set; }

        public virtual string UltimateDebtorAddress { get; set; }

        public virtual string UltimateDebtorId { get; set; }

        public virtual string UltimateDebtorCode { get; set; }

        // This is the only column the NHibernate mapping gives an explicit length (500).
        // DebtorAddress and the other strings keep whatever length the mapping otherwise applies.
        public virtual string CreditorAddress { get; set; }

        public virtual string CreditorId { get; set; }

        public virtual string CreditorCode { get; set; }

        public virtual string CreditorAccountId { get; set; }

        public virtual string UltimateCreditorAddress { get; set; }

        public virtual string UltimateCreditorAnyBIC { get; set; }

        public virtual string UltimateCreditorId { get; set; }

        public virtual string UltimateCreditorCode { get; set; }

        public virtual string PurposeCode { get; set; }

        public virtual string RemittanceInformation { get; set; }

        public virtual string RemittanceInformationRef { get; set; }

        public virtual decimal? TaxAmount { get; set; }

        public virtual string TaxType { get; set; }

        public virtual decimal? TaxRate { get; set; }

        public virtual decimal? TaxBaseAmount { get; set; }

        public virtual decimal? TaxTotalAmount { get; set; }

        public virtual string ReturnInformationCode { get; set; }

        public virtual string ReturnInformationAnyBIC { get; set; }

        public virtual string ReturnInformationReasonCode { get; set; }
    }

    /// <summary>
    /// Registers the AutoMapper conversion from the incoming statement detail object to the
    /// persisted entity.
    /// </summary>
    public class BnkFileStatementEntryDetailsProfile : Profile
    {
        public BnkFileStatementEntryDetailsProfile()
        {
            // Id and Owner are ignored, so mapping onto an existing entity leaves its persistence
            // identity and parent reference unchanged. Properties whose names match on both sides
            // are copied by convention, and only the five abbreviated names need the explicit
            // MapFrom calls.
            CreateMap<DTSStatementEntryDetails, BnkFileStatementEntryDetails>()
                .ForMember(m => m.Id, o => o.Ignore())
                .ForMember(m => m.Owner, o => o.Ignore())
                .ForMember(m => m.InstructedAmountExchContractId, o => o.MapFrom(s => s.InstructedAmountExchangeContractId))
                .ForMember(m => m.CounterValueAmountSrcCurrency, o => o.MapFrom(s => s.CounterValueAmountSourceCurrency))
                .ForMember(m => m.CounterValueAmountTrgtCurrency, o => o.MapFrom(s => s.CounterValueAmountTargetCurrency))
                .ForMember(m => m.TransactionAmountSrcCurrency, o => o.MapFrom(s => s.TransactionAmountSourceCurrency))
                .ForMember(m => m.TransactionAmountTrgtCurrency, o => o.MapFrom(s => s.TransactionAmountTargetCurrency));
        }
    }

    /// <summary>
    /// The by-code NHibernate mapping for the entity. It declares the table and one column
    /// override.
    /// </summary>
    public class BnkFileStatementEntryDetailsNhibMap : ClassMapping<BnkFileStatementEntryDetails>
    {
        public BnkFileStatementEntryDetailsNhibMap()
        {
            // Uses the shared constant so the table name is defined in one place.
            this.TableName(BnkFileStatementEntryDetails.TABLE_NAME);
            // Limits the creditor address column to 500 characters. Longer values would exceed the
            // column.
            Property(entdtls => entdtls.CreditorAddress, map =>
            {
                map.Length(500);
            });
        }
    }

    /// <summary>
    /// Describes how detail records are ordered when an entity tree is compared, by listing
    /// properties in one sort group.
    /// </summary>
    public class BnkFileStatementEntryDetailsTreeComparer : EntityTreeComparer<BnkFileStatementEntryDetails>
    {
        protected override void Init()
        {
            // The group lists properties in a fixed order. It starts with the inherited
            // identifiers (instruction, end-to-end, transaction, mandate, check number), then
            // covers the amount blocks, charges, parties, interest, tax, purpose, remittance and
            // return data. Every property declared in this class appears here, so a new property
            // takes part only if it is added to this list.
            var group = new EntityTreeSortGroup<BnkFileStatementEntryDetails>();
            group.AddProperty(e => e.InstructionId);
            group.AddProperty(e => e.EndToEndId);
            group.AddProperty(e => e.TransactionId);
            group.AddProperty(e => e.MandateId);
            group.AddProperty(e => e.CheckNumber);
            group.AddProperty(e => e.InstructedAmount);
            group.AddProperty(e => e.InstructedAmountCurrency);
            group.AddProperty(e => e.InstructedAmountSourceCurrency);
            group.AddProperty(e => e.InstructedAmountTargetCurrency);
            group.AddProperty(e => e.InstructedAmountUnitCurrency);
            group.AddProperty(e => e.InstructedAmountExchangeRate);
            group.AddProperty(e => e.InstructedAmountExchContractId);
            group.AddProperty(e => e.InstructedAmountQuotationDate);
            group.AddProperty(e => e.TransactionAmount);
            group.AddProperty(e => e.TransactionAmountCurrency);
            group.AddProperty(e => e.TransactionAmountSrcCurrency);
            group.AddProperty(e => e.TransactionAmountTrgtCurrency);
            group.AddProperty(e => e.TransactionAmountUnitCurrency);
            group.AddProperty(e => e.TransactionAmountExchangeRate);
            group.AddProperty(e => e.CounterValueAmount);
            group.AddProperty(e => e.CounterValueAmountCurrency);
            group.AddProperty(e => e.CounterValueAmountSrcCurrency);
            group.AddProperty(e => e.CounterValueAmountTrgtCurrency);
            group.AddProperty(e => e.CounterValueAmountUnitCurrency);
            group.AddProperty(e => e.CounterValueAmountExchangeRate);
            group.AddProperty(e => e.ChargesAmount);
            group.AddProperty(e => e.ChargesAmountCurrency);
            group.AddProperty(e => e.ChargesCreditIndicator);
            group.AddProperty(e => e.ChargesId);
            group.AddProperty(e => e.ChargesIssuer);
            group.AddProperty(e => e.ChargesBearer);
            // DebtorName, DebtorAccount and the other Name and Account members below are
            // inherited. They sit next to this class's own address, id and code fields for the
            // same party.
            group.AddProperty(e => e.DebtorName);
            group.AddProperty(e => e.DebtorAddress);
            group.AddProperty(e => e.DebtorId);
            group.AddProperty(e => e.DebtorCode);
            group.AddProperty(e => e.DebtorAccount);
            group.AddProperty(e => e.DebtorAccountId);
            group.AddProperty(e => e.UltimateDebtorName);
            group.AddProperty(e => e.UltimateDebtorAddress);
            group.AddProperty(e => e.UltimateDebtorId);
            group.AddProperty(e => e.UltimateDebtorCode);
            group.AddProperty(e => e.CreditorName);
            group.AddProperty(e => e.CreditorAddress);
            group.AddProperty(e => e.CreditorId);
            group.AddProperty(e => e.CreditorCode);
            group.AddProperty(e => e.CreditorAccount);
            group.AddProperty(e => e.CreditorAccountId);
            group.AddProperty(e => e.UltimateCreditorName);
            group.AddProperty(e => e.UltimateCreditorAddress);
            group.AddProperty(e => e.UltimateCreditorAnyBIC);
            group.AddProperty(e => e.UltimateCreditorId);
            group.AddProperty(e => e.UltimateCreditorCode);
            // Interest and tax are listed starting with the combined amount, before the separate
            // interest and tax fields.
            group.AddProperty(e => e.InterestAndTaxAmount);
            group.AddProperty(e => e.InterestAmount);
            group.AddProperty(e => e.InterestAmountCurrency);
            group.AddProperty(e => e.InterestCreditIndicator);
            group.AddProperty(e => e.TaxAmount);
            group.AddProperty(e => e.TaxType);
            group.AddProperty(e => e.TaxRate);
            group.AddProperty(e => e.TaxBaseAmount);
            group.AddProperty(e => e.TaxTotalAmount);
            group.AddProperty(e => e.PurposeCode);
            group.AddProperty(e => e.RemittanceInformation);
            group.AddProperty(e => e.RemittanceInformationRef);
            group.AddProperty(e => e.ReturnInformationCode);
            group.AddProperty(e => e.ReturnInformationAnyBIC);
            group.AddProperty(e => e.ReturnInformationReasonCode);

            // The group is registered through AddBeforeOtherGroup only after all its properties
            // have been added.
            AddBeforeOtherGroup(group);
        }
    }
}
