/*
 * Sets which CounterPartyAccount properties take part in export and import, all in the
 * constructor. Four fields of each identifier row and the owner-type field are excluded from
 * browsing. Code and currency, with the currency's Id, are marked required, while the contact and
 * its Id are marked not required. The account owner's own fields and every field of each owner
 * address, including the nested postal address parts, are then included with the Browsable flag
 * and false.
 */
using System.Linq;
using MiroLin.BL;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.ExportImport.Excel;

namespace BRADEREX.GeneralSetup.BL
{
    public class CounterPartyAccountExportImportFields : ExportImportFieldsConfig<CounterPartyAccount>
    {
        public CounterPartyAccountExportImportFields()
        {
            // PropertyPathInfo.Create reaches a member of each element of a collection. Its type
            // arguments are the account, its long key, the element type and the element's long
            // key. The first lambda picks the collection and the second the element member, and
            // the trailing null is passed through as is.
            this.Exclude(PropertyPathInfo.Create<CounterPartyAccount, long, BankAccountIdentifierCP, long>(e => e.Identifiers, i => i.ValueNoCS, null), ImpExpPropExcuded.Browsable);
            this.Exclude(PropertyPathInfo.Create<CounterPartyAccount, long, BankAccountIdentifierCP, long>(e => e.Identifiers, i => i.CSIban, null), ImpExpPropExcuded.Browsable);
            this.Exclude(PropertyPathInfo.Create<CounterPartyAccount, long, BankAccountIdentifierCP, long>(e => e.Identifiers, i => i.CSNational, null), ImpExpPropExcuded.Browsable);
            this.Exclude(PropertyPathInfo.Create<CounterPartyAccount, long, BankAccountIdentifierCP, long>(e => e.Identifiers, i => i.IdentifierGroup, null), ImpExpPropExcuded.Browsable);
            this.Exclude(e => e.AccOwnerType, ImpExpPropExcuded.Browsable);
            this.Required(e => e.Code);
            this.Required(e => e.Currency);
            // Both the Currency reference and its Id are marked, so the nested key path is
            // required as well as the reference itself.
            this.Required(x => x.Currency.Id);
            // Contact and its Id are explicitly marked not required, the opposite of the currency
            // rules above.
            this.NotRequired(e => e.Contact);
            this.NotRequired(e => e.Contact.Id);
            // Owner fields are reached through the AccOwner reference. Each Include passes
            // ImpExpPropExcuded.Browsable with false, the same pair used on every owner and
            // address path below.
            this.Include(e => e.AccOwner.NonResident, ImpExpPropExcuded.Browsable, false);
            this.Include(e => e.AccOwner.Description, ImpExpPropExcuded.Browsable, false);
            this.Include(e => e.AccOwner.Country, ImpExpPropExcuded.Browsable, false);
            this.Include(e => e.AccOwner.Country.Id, ImpExpPropExcuded.Browsable, false);
            this.Include(e => e.AccOwner.Notes, ImpExpPropExcuded.Browsable, false);
            this.Include(e => e.AccOwner.Addresses, ImpExpPropExcuded.Browsable, false);
            // Address paths use OrganizationAddressCP with an int element key, unlike the long key
            // of identifier rows. Main and Comment belong to the address row itself, and the paths
            // after them go into its nested Addr part.
            this.Include(PropertyPathInfo.Create<CounterPartyAccount, long, OrganizationAddressCP, int>(e => e.AccOwner.Addresses, a => a.Main, null), ImpExpPropExcuded.Browsable, false);
            this.Include(PropertyPathInfo.Create<CounterPartyAccount, long, OrganizationAddressCP, int>(e => e.AccOwner.Addresses, a => a.Comment, null), ImpExpPropExcuded.Browsable, false);
            this.Include(PropertyPathInfo.Create<CounterPartyAccount, long, OrganizationAddressCP, int>(e => e.AccOwner.Addresses, a => a.Addr, null), ImpExpPropExcuded.Browsable, false);
            // As with AccOwner.Country above, the country is listed both as the reference and, on
            // the next line, by its Id.
            this.Include(PropertyPathInfo.Create<CounterPartyAccount, long, OrganizationAddressCP, int>(e => e.AccOwner.Addresses, a => a.Addr.Country, null), ImpExpPropExcuded.Browsable, false);
            this.Include(PropertyPathInfo.Create<CounterPartyAccount, long, OrganizationAddressCP, int>(e => e.AccOwner.Addresses, a => a.Addr.Country.Id, null), ImpExpPropExcuded.Browsable, false);
            this.Include(PropertyPathInfo.Create<CounterPartyAccount, long, OrganizationAddressCP, int>(e => e.AccOwner.Addresses, a => a.Addr.Zip, null), ImpExpPropExcuded.Browsable, false);
            this.Include(PropertyPathInfo.Create<CounterPartyAccount, long, OrganizationAddressCP, int>(e => e.AccOwner.Addresses, a => a.Addr.Province, null), ImpExpPropExcuded.Browsable, false);
            this.Include(PropertyPathInfo.Create<CounterPartyAccount, long, OrganizationAddressCP, int>(e => e.AccOwner.Addresses, a => a.Addr.City, null), ImpExpPropExcuded.Browsable, false);
            this.Include(PropertyPathInfo.Create<CounterPartyAccount, long, OrganizationAddressCP, int>(e => e.AccOwner.Addresses, a => a.Addr.Street, null), ImpExpPropExcuded.Browsable, false);
            this.Include(PropertyPathInfo.Create<CounterPartyAccount, long, OrganizationAddressCP, int>(e => e.AccOwner.Addresses, a => a.Addr.Building, null), ImpExpPropExcuded.Browsable, false);
            this.Include(PropertyPathInfo.Create<CounterPartyAccount, long, OrganizationAddressCP, int>(e => e.AccOwner.Addresses, a => a.Addr.Appartment, null), ImpExpPropExcuded.Browsable, false);
            this.Include(PropertyPathInfo.Create<CounterPartyAccount, long, OrganizationAddressCP, int>(e => e.AccOwner.Addresses, a => a.Addr.Line1, null), ImpExpPropExcuded.Browsable, false);
            this.Include(PropertyPathInfo.Create<CounterPartyAccount, long, OrganizationAddressCP, int>(e => e.AccOwner.Addresses, a => a.Addr.Line2, null), ImpExpPropExcuded.Browsable, false);
            this.Include(PropertyPathInfo.Create<CounterPartyAccount, long, OrganizationAddressCP, int>(e => e.AccOwner.Addresses, a => a.Addr.PhoneNumber, null), ImpExpPropExcuded.Browsable, false);
        }
    }
}
