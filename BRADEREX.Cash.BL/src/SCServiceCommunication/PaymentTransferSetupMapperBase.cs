/*
 * AutoMapper profile that defines a two-way mapping between PaymentTransferBaseSetup and a JSON
 * type TJson derived from PaymentTransferBaseJson. The setup-to-JSON map leaves per-transaction
 * and party identifier fields on the JSON side unset, and it renames the setup's abbreviated
 * properties to the JSON's longer names. The JSON-to-setup map reverses those renames, ignores
 * setup-only fields, and then copies three name fields directly. The constructor registers both
 * maps and keeps their expressions in protected properties, so a subclass constructor, which runs
 * after this one, can chain further member rules onto them.
 */
using AutoMapper;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.SCServiceCommunication
{
    /// <summary>
    /// The constraint on TJson ensures that every JSON member named in the lambdas below exists, so
    /// a subclass only picks the concrete JSON type and may add its own extra rules.
    /// </summary>
    public class PaymentTransferSetupMapperBase<TJson> : Profile where TJson : PaymentTransferBaseJson
    {
        /// <summary>
        /// Holds the configured setup-to-JSON expression so that subclasses can add more ForMember
        /// or AfterMap calls to the same map instead of creating a second map for the same type
        /// pair.
        /// </summary>
        protected IMappingExpression<PaymentTransferBaseSetup, TJson> SetupToJson { get; set; }
        /// <summary>
        /// Holds the reverse expression, for the same reason as SetupToJson.
        /// </summary>
        protected IMappingExpression<TJson, PaymentTransferBaseSetup> JsonToSetup { get; set; }

        public PaymentTransferSetupMapperBase()
        {
            // Each ignored JSON member keeps the value the new TJson instance already has, and
            // configuration validation does not report it as unmapped. Each MapFrom pairs names
            // that differ, for example setup DebtorName goes to JSON DebtorName1 and
            // TrnAmountDecNb goes to TransactionAmountDecimalNb. Members with matching names are
            // mapped by convention.
            SetupToJson = CreateMap<PaymentTransferBaseSetup, TJson>()
                .ForMember(t => t.Transaction, opt => opt.Ignore())
                .ForMember(t => t.TransactionType, opt => opt.Ignore())
                .ForMember(t => t.TransactionAmount, opt => opt.Ignore())
                .ForMember(t => t.TransactionTransfertCurrency, opt => opt.Ignore())
                .ForMember(t => t.TransactionReference, opt => opt.Ignore())
                .ForMember(t => t.TransactionExecutionDate, opt => opt.Ignore())
                .ForMember(t => t.TransactionFeesImputation, opt => opt.Ignore())
                .ForMember(t => t.TransactionReason, opt => opt.Ignore())
                .ForMember(t => t.TransactionIntraCompanyIndicator, opt => opt.Ignore())
                .ForMember(t => t.TransactionUrgentIndicator, opt => opt.Ignore())
                .ForMember(t => t.TransactionFinality, opt => opt.Ignore())
                .ForMember(t => t.DebtorAgentNationalId, opt => opt.Ignore())
                .ForMember(t => t.InitiatingPartyId, opt => opt.Ignore())
                .ForMember(t => t.BeneficiaryId, opt => opt.Ignore())
                .ForMember(t => t.CreditorIdType, opt => opt.Ignore())
                .ForMember(t => t.CreditorId, opt => opt.Ignore())
                .ForMember(t => t.DebtorName1, opt => opt.MapFrom(s => s.DebtorName))
                .ForMember(t => t.InitiatingPartyName, opt => opt.MapFrom(s => s.InitPartyName))
                .ForMember(t => t.InitiatingPartyNationalId, opt => opt.MapFrom(s => s.InitPartyNationalId))
                .ForMember(t => t.InitiatingPartyIdType, opt => opt.MapFrom(s => s.InitPartyIdType))
                .ForMember(t => t.InitiatingPartyPostalCode, opt => opt.MapFrom(s => s.InitPartyPostalCode))
                .ForMember(t => t.InitiatingPartyCountryCode, opt => opt.MapFrom(s => s.InitPartyCountryCode))
                .ForMember(t => t.DebtorAcctCountryCode, opt => opt.MapFrom(s => s.DebAccCountryCode))
                .ForMember(t => t.BeneficiaryCountryCode, opt => opt.MapFrom(s => s.BenCountryCode))
                .ForMember(t => t.TransactionAmountDecimalNb, opt => opt.MapFrom(s => s.TrnAmountDecNb))
                .ForMember(t => t.DebtorNonResidentIndicator, opt => opt.MapFrom(s => s.DebNonResident))
                .ForMember(t => t.CreditorNonResidentIndicator, opt => opt.MapFrom(s => s.CreNonResident))
                .ForMember(t => t.TransactionEconomicReason, opt => opt.MapFrom(s => s.EconomicReason))
                .ForMember(t => t.TransactionEconomicCountry, opt => opt.MapFrom(s => s.EconomicCountry));

            // Mirrors the forward map: every rename above is reversed, for example
            // InitiatingPartyName goes back to InitPartyName. Id, CreditorCode and the other
            // ignored setup members are left as the destination already holds them.
            JsonToSetup = CreateMap<TJson, PaymentTransferBaseSetup>()
                .ForMember(t => t.Id, opt => opt.Ignore())
                .ForMember(t => t.CreditorCode, opt => opt.Ignore())
                .ForMember(t => t.CpCountry, opt => opt.Ignore())
                .ForMember(t => t.NationalIdentifier, opt => opt.Ignore())
                .ForMember(t => t.AccDescription, opt => opt.Ignore())
                .ForMember(t => t.AccBranchCountry, opt => opt.Ignore())
                .ForMember(t => t.Format, opt => opt.Ignore())
                .ForMember(t => t.AccCurrency, opt => opt.Ignore())
                .ForMember(t => t.BeneficiaryIdentifier, opt => opt.Ignore())
                .ForMember(t => t.DebtorName, opt => opt.MapFrom(s => s.DebtorName1))
                .ForMember(t => t.InitPartyName, opt => opt.MapFrom(s => s.InitiatingPartyName))
                .ForMember(t => t.InitPartyNationalId, opt => opt.MapFrom(s => s.InitiatingPartyNationalId))
                .ForMember(t => t.InitPartyIdType, opt => opt.MapFrom(s => s.InitiatingPartyIdType))
                .ForMember(t => t.InitPartyPostalCode, opt => opt.MapFrom(s => s.InitiatingPartyPostalCode))
                .ForMember(t => t.InitPartyCountryCode, opt => opt.MapFrom(s => s.InitiatingPartyCountryCode))
                .ForMember(t => t.DebAccCountryCode, opt => opt.MapFrom(s => s.DebtorAcctCountryCode))
                .ForMember(t => t.BenCountryCode, opt => opt.MapFrom(s => s.BeneficiaryCountryCode))
                .ForMember(t => t.TrnAmountDecNb, opt => opt.MapFrom(s => s.TransactionAmountDecimalNb))
                .ForMember(t => t.DebNonResident, opt => opt.MapFrom(s => s.DebtorNonResidentIndicator))
                .ForMember(t => t.CreNonResident, opt => opt.MapFrom(s => s.CreditorNonResidentIndicator))
                .ForMember(t => t.EconomicReason, opt => opt.MapFrom(s => s.TransactionEconomicReason))
                .ForMember(t => t.EconomicCountry, opt => opt.MapFrom(s => s.TransactionEconomicCountry))
                .AfterMap((json, setup) =>
                {
                    // AfterMap runs after all member mapping, so these direct assignments override
                    // any ForMember rule for BeneficiaryCode, BeneficiaryName or CreditorName,
                    // including rules that a subclass adds through JsonToSetup.
                    setup.BeneficiaryCode = json.BeneficiaryCode;
                    setup.BeneficiaryName = json.BeneficiaryName;
                    setup.CreditorName = json.CreditorName;
                });
        }
    }
}
