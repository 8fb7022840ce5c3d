/*
 * Exposes twelve BRADEREX GeneralSetup entity sets as DataServiceQuery properties, three of them
 * taken from the OData.DTO sub-namespace. Each property creates its query on its first read
 * through CreateQuery and stores it in the private field declared directly beneath it. Later reads
 * return that stored instance. Unlike the Cash-type fields in Container.Fields.cs, these backing
 * fields live in this part next to their properties, so they must not be declared again elsewhere
 * in the partial class.
 */
namespace AlreDor.BL.ODataService.Default
{
    using Microsoft.OData.Client;

    // The BRADEREX setup sets the synchronizer reads and writes ("<type>Set", the service's naming convention).
    public partial class Container
    {
        /// <summary>
        /// On the first read _CurrencySet is null, so ?? evaluates the assignment: CreateQuery
        /// builds a query for the set named "CurrencySet", the field takes it, and that value is
        /// returned. A second read finds the field non-null and returns the same object without
        /// calling CreateQuery.
        /// </summary>
        [OriginalName("CurrencySet")] public DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Currency> CurrencySet => _CurrencySet ?? (_CurrencySet = CreateQuery<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Currency>("CurrencySet"));
        /// <summary>
        /// This is the backing field for CurrencySet. It stays null until the property's first
        /// read; setting it back to null would make the next read build a fresh query.
        /// </summary>
        private DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Currency> _CurrencySet;
        [OriginalName("CountrySet")] public DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Country> CountrySet => _CountrySet ?? (_CountrySet = CreateQuery<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Country>("CountrySet"));
        private DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Country> _CountrySet;
        [OriginalName("BankSet")] public DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Bank> BankSet => _BankSet ?? (_BankSet = CreateQuery<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Bank>("BankSet"));
        private DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Bank> _BankSet;
        /// <summary>
        /// The attribute text, the CreateQuery argument and the property name are the same string
        /// here. When adding a set, keep the first two spelled exactly as the service names the
        /// set, since they are separate literals that the compiler does not check against each
        /// other.
        /// </summary>
        [OriginalName("IdentifierTypeSet")] public DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.IdentifierType> IdentifierTypeSet => _IdentifierTypeSet ?? (_IdentifierTypeSet = CreateQuery<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.IdentifierType>("IdentifierTypeSet"));
        private DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.IdentifierType> _IdentifierTypeSet;
        [OriginalName("NetAddressTypeSet")] public DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.NetAddressType> NetAddressTypeSet => _NetAddressTypeSet ?? (_NetAddressTypeSet = CreateQuery<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.NetAddressType>("NetAddressTypeSet"));
        private DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.NetAddressType> _NetAddressTypeSet;
        [OriginalName("PhoneTypeSet")] public DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.PhoneType> PhoneTypeSet => _PhoneTypeSet ?? (_PhoneTypeSet = CreateQuery<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.PhoneType>("PhoneTypeSet"));
        private DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.PhoneType> _PhoneTypeSet;
        [OriginalName("CountryRegionSet")] public DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CountryRegion> CountryRegionSet => _CountryRegionSet ?? (_CountryRegionSet = CreateQuery<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CountryRegion>("CountryRegionSet"));
        private DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CountryRegion> _CountryRegionSet;
        [OriginalName("AccountFormatSet")] public DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.AccountFormat> AccountFormatSet => _AccountFormatSet ?? (_AccountFormatSet = CreateQuery<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.AccountFormat>("AccountFormatSet"));
        private DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.AccountFormat> _AccountFormatSet;
        [OriginalName("AccountSet")] public DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Account> AccountSet => _AccountSet ?? (_AccountSet = CreateQuery<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Account>("AccountSet"));
        private DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Account> _AccountSet;
        /// <summary>
        /// The DTO sets come from the GeneralSetup.BL.OData.DTO namespace but follow the same
        /// pattern. The set name keeps the Dto suffix, so the query addresses "BankBranchDtoSet",
        /// not "BankBranchSet".
        /// </summary>
        [OriginalName("BankBranchDtoSet")] public DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.OData.DTO.BankBranchDto> BankBranchDtoSet => _BankBranchDtoSet ?? (_BankBranchDtoSet = CreateQuery<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.OData.DTO.BankBranchDto>("BankBranchDtoSet"));
        private DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.OData.DTO.BankBranchDto> _BankBranchDtoSet;
        [OriginalName("BankBranchContactDtoSet")] public DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.OData.DTO.BankBranchContactDto> BankBranchContactDtoSet => _BankBranchContactDtoSet ?? (_BankBranchContactDtoSet = CreateQuery<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.OData.DTO.BankBranchContactDto>("BankBranchContactDtoSet"));
        private DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.OData.DTO.BankBranchContactDto> _BankBranchContactDtoSet;
        /// <summary>
        /// This is the last of the twelve property and field pairs. Each pair is independent of the
        /// others, so adding or removing one changes no other set.
        /// </summary>
        [OriginalName("CompanyDtoSet")] public DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.OData.DTO.CompanyDto> CompanyDtoSet => _CompanyDtoSet ?? (_CompanyDtoSet = CreateQuery<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.OData.DTO.CompanyDto>("CompanyDtoSet"));
        private DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.OData.DTO.CompanyDto> _CompanyDtoSet;
    }
}
