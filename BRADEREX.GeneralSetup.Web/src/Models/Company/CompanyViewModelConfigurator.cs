/*
 * Sets up the company edit card after the base setup: general fields on page 0 of one page group,
 * audit timestamps on the additional-info page, identifiers on page 1, and postal and net
 * addresses on page 2. One order counter is passed through each ItemsTemplates call, which returns
 * the next free number, so the collection fields are numbered after the general ones.
 */
using MiroLin.Web.ViewModelConfiguration;
using BRADEREX.GeneralSetup.BL;
using System;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace BRADEREX.GeneralSetup.Web.Models.Company
{
    /// <summary>
    /// Edit card of a company, laid out as the bank's: general data, identifiers, addresses and
    /// network addresses on the pages of one page group.
    /// </summary>
    public class CompanyViewModelConfigurator : EntityWithWarnAndXEyeViewModelConfigurator<BRADEREX.GeneralSetup.BL.Company, int>
    {
        public override string GetCaptionId(object entity)
        {
            return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }

        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            PageGroup pBase = new PageGroup(0, true);
            Page pGeneral = new Page(() => SR.GeneralInfo, 0, true, null);
            PropertyGroup gGeneral = new PropertyGroup(
                () => SR.General,
                new TableLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null),
                null, true, true, null, true, null);
            int order = 0;

            // Code uses order without incrementing it and Description uses order++, so both take
            // 0; Country then gets 1, Capital 2, LegalStatus 3, NonResident 4, Notes 5, the two
            // timestamps 6 and 7, and order is 8 afterwards.
            Define(e => e.Entity.Code).SetPropertyOrder(order).SetPageToGroup(pBase, pGeneral).SetGroup(gGeneral);
            Define(e => e.Entity.Description).SetPropertyOrder(order++).SetPageToGroup(pBase, pGeneral).SetGroup(gGeneral);
            Define(e => e.Entity.Country).SetPropertyOrder(order++).SetPageToGroup(pBase, pGeneral)
                .SetLookupDisplayProperty(new PropertyPathInfo((Expression<Func<BL.Country, string>>)(e => e.Description)))
                .SetGroup(gGeneral);
            Define(e => e.Entity.Capital).SetPropertyOrder(order++).SetPageToGroup(pBase, pGeneral).SetGroup(gGeneral);
            Define(e => e.Entity.LegalStatus).SetPropertyOrder(order++).SetPageToGroup(pBase, pGeneral).SetGroup(gGeneral);
            Define(e => e.Entity.NonResident).SetPropertyOrder(order++).SetPageToGroup(pBase, pGeneral).SetGroup(gGeneral);
            Define(e => e.Entity.Notes).SetPropertyOrder(order++).SetKendoEditor().SetPageToGroup(pBase, pGeneral).SetGroup(gGeneral);

            // The timestamps are disabled on the inherited AdditionalInfoPage, and whether they
            // are hidden depends on IsForInsert.
            Define(e => e.Entity.CreationDateTime).SetPageToGroup(pBase, AdditionalInfoPage).SetPropertyOrder(order++)
                .SetHiddenInput(!IsForInsert, true).SetDisabled(true, false);
            Define(e => e.Entity.ModificationDateTime).SetPageToGroup(pBase, AdditionalInfoPage).SetPropertyOrder(order++)
                .SetHiddenInput(!IsForInsert, true).SetDisabled(true, false);

            Define(e => e.Entity.Name).SetToSkip(true);
            Define(e => e.Entity.PartyType).SetToSkip(true);
            Define(e => e.Entity.Files).SetToSkip(true);

            // With order 8 on entry, the identifier collection takes 8, its Main, Type and
            // IdentifierCode columns take 9 to 11, and 12 is returned for the addresses.
            Page pIdentifiers = new Page(() => SR.Identifiers, 1, false, null);
            order = ItemsTemplates.ConfigureOrganizationIdentifier<BRADEREX.GeneralSetup.BL.Company, int, int>(this, e => e.Entity.Identifiers, order);
            Define(e => e.Entity.Identifiers).SetPageToGroup(pBase, pIdentifiers);

            Page pAddresses = new Page(() => SR.Addresses, 2, false, null);
            // Starting at 12, the address collection and its thirteen item fields use 12 to 25, so
            // the net addresses start at 26.
            order = ItemsTemplates.ConfigureOrganisationAddress<BRADEREX.GeneralSetup.BL.Company, int, OrganizationAddressC>(this, e => e.Entity.Addresses, order);
            Define(e => e.Entity.Addresses).SetPageToGroup(pBase, pAddresses);

            order = ItemsTemplates.ConfigureNetAddress<BRADEREX.GeneralSetup.BL.Company, int, long>(this, e => e.Entity.NetAddresses, order);
            // Net addresses get no page of their own and share the Addresses page with the postal
            // addresses.
            Define(e => e.Entity.NetAddresses).SetPageToGroup(pBase, pAddresses);
        }
    }
}
