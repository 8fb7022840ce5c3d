/*
 * Defines an AutoMapper profile that copies an imported DTS billing statement service into the
 * BillingStatementService entity. The source's ServiceTaxCalculation value decides which source
 * fields fill the host and pricing tax members: method B fields, method D fields for the pricing
 * members only, or null in every other case. Identity, version, parent and timestamp members are
 * ignored so the mapping leaves them untouched. After the member mapping, the tax identification
 * list is rebuilt by mapping each item through the application's global mapper.
 */
using MiroLin.BL;
using AutoMapper;
using MiroLin.Tech.BL.ExportImport;
namespace BRADEREX.GeneralSetup.BL.BankArea
{
    /// <summary>
    /// Manual mapping profile for <see cref="DTSBillingStatementService"/>.
    /// </summary>
    public class BillingStatementServiceProfile: Profile
    {
        /// <summary>
        /// The map is registered when the profile is constructed, and AutoMapper applies it once
        /// the configuration that includes this profile is built.
        /// </summary>
        public BillingStatementServiceProfile()
        {
            // The host charge and host tax members take method B values only. For example, with
            // method D, ServiceChargeHostAmount becomes null while ServiceTaxPricingAmount takes
            // MethodDServiceTaxPriceAmount. The OriginalCharge members are mapped explicitly
            // because source and destination names are spelled differently.
            this.CreateMap<DTSBillingStatementService, BillingStatementService>()
                .ForMember(m => m.Id, o => o.Ignore())
                .ForMember(m => m.Ver, o => o.Ignore())
                .ForMember(m => m.BillingStatement, o => o.Ignore())
                .ForMember(m => m.ServiceChargeHostAmount, o=>o.MapFrom((s, _) => (s.ServiceTaxCalculation == DTSTaxCalculationMethod.B ? s.MethodBServiceChargeHostAmount : default(decimal?))))
                .ForMember(m => m.ServiceChargeHostCurrency, o=>o.MapFrom((s, _) => (s.ServiceTaxCalculation == DTSTaxCalculationMethod.B ? s.MethodBServiceChargeHostCurrency : null)))
                .ForMember(m => m.ServiceChargeHostAmountSign, o=>o.MapFrom((s, _) => (s.ServiceTaxCalculation == DTSTaxCalculationMethod.B ? s.MethodBServiceChargeHostAmountSign : default(bool?))))
                .ForMember(m => m.ServiceTaxHostAmount, o=>o.MapFrom((s, _) => (s.ServiceTaxCalculation == DTSTaxCalculationMethod.B ? s.MethodBServiceTaxHostAmount : default(decimal?))))
                .ForMember(m => m.ServiceTaxHostCurrency, o=>o.MapFrom((s, _) => (s.ServiceTaxCalculation == DTSTaxCalculationMethod.B ? s.MethodBServiceTaxHostCurrency : null)))
                .ForMember(m => m.ServiceTaxHostAmountSign, o=>o.MapFrom((s, _) => (s.ServiceTaxCalculation == DTSTaxCalculationMethod.B ? s.MethodBServiceTaxHostAmountSign : default(bool?))))
                .ForMember(m => m.ServiceTaxPricingAmount, o=>o.MapFrom((s, _) => (s.ServiceTaxCalculation == DTSTaxCalculationMethod.B ? s.MethodBServiceTaxPricingAmount : (s.ServiceTaxCalculation == DTSTaxCalculationMethod.D ? s.MethodDServiceTaxPriceAmount : default(decimal?)))))
                .ForMember(m => m.ServiceTaxPricingCurrency, o=>o.MapFrom((s, _) => (s.ServiceTaxCalculation == DTSTaxCalculationMethod.B ? s.MethodBServiceTaxPricingCurrency : (s.ServiceTaxCalculation == DTSTaxCalculationMethod.D ? s.MethodDServiceTaxPriceCurrency : null))))
                .ForMember(m => m.ServiceTaxPricingAmountSign, o=>o.MapFrom((s, _) => (s.ServiceTaxCalculation == DTSTaxCalculationMethod.B ? s.MethodBServiceTaxPricingAmountSign : (s.ServiceTaxCalculation == DTSTaxCalculationMethod.D ? s.MethodDServiceTaxPriceAmountSign : default(bool?)))))
                .ForMember(m => m.ServiceOriginalChrgPriceAmnt, o => o.MapFrom(s => s.ServiceOriginalChargePriceAmount))
                .ForMember(m => m.ServiceOriginalChrgPriceCurr, o => o.MapFrom(s => s.ServiceOriginalChargePriceCurrency))
                .ForMember(m => m.ServiceOriginalChrgPriceSign, o => o.MapFrom(s => s.ServiceOriginalChargePriceSign))
                .ForMember(m => m.ServiceOrigChrgSettlementAmnt, o => o.MapFrom(s => s.ServiceOriginalChargeSettlementAmount))
                .ForMember(m => m.ServiceOrigChrgSettlementCurr, o => o.MapFrom(s => s.ServiceOriginalChargeSettlementCurrency))
                .ForMember(m => m.ServiceOrigChrgSettlAmntSign, o => o.MapFrom(s => s.ServiceOriginalChargeSettlementAmountSign))
                .ForMember(m => m.TaxIdentification, o=>o.Ignore())
                .ForMember( m => m.CreationDateTime, o => o.Ignore())
                .ForMember( m => m.ModificationDateTime, o => o.Ignore())
                .AfterMap((src, dest) => {
                    // Clearing first means that mapping onto an existing entity replaces its
                    // identifications instead of appending duplicates. Because TaxIdentification
                    // is ignored in the member mapping, only this step fills it, and
                    // dest.TaxIdentification must already be non-null.
                    dest.TaxIdentification.Clear();
                    // Only the list that belongs to the selected method is copied, and a null list
                    // leaves the collection empty.
                    if (src.ServiceTaxCalculation == DTSTaxCalculationMethod.B && src.MethodBTaxIdentification != null)
                    {
                        for (int i = 0; i < src.MethodBTaxIdentification.Count; i++)
                        {
                             // Each item goes through the global mapper from the IoC container
                             // rather than this profile, so a DTSTaxIdentification to
                             // BillingStatementServiceTaxIdentification map must be registered
                             // there. The mapper is fetched again on every iteration.
                             var dtsTaxIdentification = IocContainer.Get<IMapperHelper>().GlobalMapper.Map<MiroLin.Tech.BL.ExportImport.DTSTaxIdentification, BillingStatementServiceTaxIdentification>(src.MethodBTaxIdentification[i]);
                             dest.TaxIdentification.Add(dtsTaxIdentification);
                        }
                    }
                    // ServiceTaxCalculation holds a single value, so at most one of the two copy
                    // loops runs for a given source.
                    if (src.ServiceTaxCalculation == DTSTaxCalculationMethod.D && src.MethodDTaxIdentification != null)
                    {
                        for (int i = 0; i < src.MethodDTaxIdentification.Count; i++)
                        {
                             // Items are added in source order, so the destination list keeps the
                             // same sequence as MethodDTaxIdentification.
                             var dtsTaxIdentification = IocContainer.Get<IMapperHelper>().GlobalMapper.Map<MiroLin.Tech.BL.ExportImport.DTSTaxIdentification, BillingStatementServiceTaxIdentification>(src.MethodDTaxIdentification[i]);
                             dest.TaxIdentification.Add(dtsTaxIdentification);
                        }
                    }
                });
        }
    }
}
