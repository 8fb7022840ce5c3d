/*
 * Lays out the bank create and edit form by assigning each bank property an order, a page and a
 * group. A general page holds the code, description, notes and country. The two timestamps go on
 * the additional-info page. Identifiers, addresses and net addresses go on their own pages through
 * shared item templates. A single running counter numbers the properties across all pages, and
 * each template hands back the counter value it reached.
 */
using MiroLin.Web.ViewModelConfiguration;
using BRADEREX.GeneralSetup.BL;
using System;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.Warnings;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;



namespace BRADEREX.GeneralSetup.Web.Models.Bank
{
    public class BankViewModelConfigurator : EntityWithWarnAndXEyeViewModelConfigurator<BRADEREX.GeneralSetup.BL.Bank, int>
    {
        public override string GetCaptionId(object entity)
        {
            // The caption is taken from the bank's Code.
            return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }

        protected override void InitializeCustomDisplay()
        {
            // The base setup runs first, and the bank-specific definitions follow it.
            base.InitializeCustomDisplay();
            ConfigureProperties();
        }

        private void ConfigureProperties()
        {
            // This single page group holds all three pages, so the general, identifiers and
            // addresses pages are tabs of one form.
            PageGroup pBase = new PageGroup(0, true);
            Page pGeneral = new Page(() => SR.GeneralInfo, 0, true, null);
            PropertyGroup gGeneral = new PropertyGroup(
                () => SR.General,
                new TableLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null),
                null, true, true, null, true, null);
            // The counter gives the general fields 0 to 3 and the two timestamps 4 and 5, so the
            // first item template starts at 6.
            int order = 0;

            Define(e => e.Entity.Code)
                .SetPropertyOrder(order++)
                .SetPageToGroup(pBase, pGeneral)
                .SetGroup(gGeneral);

            Define(e => e.Entity.Description)
                .SetPropertyOrder(order++)
                .SetPageToGroup(pBase, pGeneral)
                .SetGroup(gGeneral);

            Define(e => e.Entity.Notes)
                .SetPropertyOrder(order++)
                .SetKendoEditor()
                .SetPageToGroup(pBase, pGeneral)
                .SetGroup(gGeneral);

            Define(e => e.Entity.Country)
                .SetPropertyOrder(order++)
                .SetPageToGroup(pBase, pGeneral)
                .SetLookupDisplayProperty(new PropertyPathInfo((Expression<Func<BL.Country, string>>)(e => e.Description)))
                .SetGroup(gGeneral);

            // The timestamp is shown only on the insert form and is never editable. The same rule
            // applies to ModificationDateTime below.
            Define(e => e.Entity.CreationDateTime)
                .SetPageToGroup(pBase, AdditionalInfoPage)
                .SetPropertyOrder(order++)
                .SetHiddenInput(!IsForInsert, true)
                .SetDisabled(true, false);

            Define(e => e.Entity.ModificationDateTime)
                .SetPageToGroup(pBase, AdditionalInfoPage)
                .SetPropertyOrder(order++)
                .SetHiddenInput(!IsForInsert, true)
                .SetDisabled(true, false);



            // Name and PartyType are excluded from the form. They are not placed on any page.
            Define(e => e.Entity.Name).SetToSkip(true);

            Define(e => e.Entity.PartyType).SetToSkip(true);



            Page pIdentifiers = new Page(() => SR.Identifiers, 1, false, null);
            // The template defines the identifier item properties starting at the current order
            // and returns the next free value. Reassigning the counter keeps the later templates
            // from reusing numbers.
            order = ItemsTemplates
                .ConfigureOrganizationIdentifier<BRADEREX.GeneralSetup.BL.Bank, int, int>(
                    this,
                    e => e.Entity.Identifiers,
                    order);
            // The collection itself is placed on the identifiers page once its item properties are
            // defined.
            Define(e => e.Entity.Identifiers)
                .SetPageToGroup(pBase, pIdentifiers);



            Page pAddresses = new Page(() => SR.Addresses, 2, false, null);
            // Postal addresses use OrganizationAddressB as their item type. The counter carries on
            // from the identifiers template.
            order = ItemsTemplates
                .ConfigureOrganisationAddress<BRADEREX.GeneralSetup.BL.Bank, int, OrganizationAddressB>(
                    this,
                    e => e.Entity.Addresses,
                    order);
            Define(e => e.Entity.Addresses)
                .SetPageToGroup(pBase, pAddresses);



            order = ItemsTemplates
                .ConfigureNetAddress<BRADEREX.GeneralSetup.BL.Bank, int, long>(
                    this,
                    e => e.Entity.NetAddresses,
                    order);
            // Net addresses share the addresses page with postal addresses rather than getting a
            // page of their own.
            Define(e => e.Entity.NetAddresses)
                .SetPageToGroup(pBase, pAddresses);
        }
    }
}
