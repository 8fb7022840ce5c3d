/*
 * Configures the counterparty card: the caption is taken from Code, and properties are laid out on
 * four pages of one page group (general info, the additional-info page for timestamps, identifiers
 * and addresses). A single propertyOrder counter runs through ConfigureProperties and is passed
 * into the ItemsTemplates helpers, which return the updated value for the next step.
 * InitializeCustomDisplay runs the base setup before this layout, InitializeActions places the
 * action panel at the top, and a static helper names Code and Description as the identifiers for
 * batch updates.
 */
namespace BRADEREX.GeneralSetup.Web.Models.CounterParty
{
    using BRADEREX.GeneralSetup.BL;
    using MiroLin.BL;
    using MiroLin.Web.ViewModelConfiguration;
    using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
    using MiroLin.Web.Models;
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;

    public class CounterPartyViewModelConfigurator : EntityWithWarnAndXEyeViewModelConfigurator<BRADEREX.GeneralSetup.BL.CounterParty, int>
    {
        public override string GetCaptionId(object entity)
        {
            // The selector reads Code from the wrapped entity, so the card caption is the
            // counterparty code.
            return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }

        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();
            // Runs after the base display setup, so these property settings are applied on top of
            // whatever the base configured.
            ConfigureProperties();
        }

        private void ConfigureProperties()
        {
            // One page group holds every page defined below; the pages differ by their index of 0,
            // 1 and 2.
            PageGroup pageGroup = new PageGroup(0, true);
            Page generalInfoPage = new Page(new Func<string>((() => BRADEREX.GeneralSetup.Web.SR.GeneralInfo)), 0, true, (string) null);
            // Starts at 0 for Code; each pre-increment below gives the next property the next
            // number, so Description gets 1, Notes 2, Country 3 and NonResident 4.
            int propertyOrder = 0;
            PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(Define<string>(e => e.Entity.Code), propertyOrder), pageGroup, generalInfoPage);
            PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(Define<string>(e => e.Entity.Description), ++propertyOrder), pageGroup, generalInfoPage);
            // Notes also gets the Kendo editor on top of its order and page.
            PageGroupPropertyDescriptor.SetPageToGroup(KendoEditorDescriptor.SetKendoEditor(PropertyOrderPropertyDescriptor.SetPropertyOrder(Define<string>(e => e.Entity.Notes), ++propertyOrder)), pageGroup, generalInfoPage);
            // Country is shown as a lookup whose display text is the Country Description.
            LookupDisplayPropertyDescriptor.SetLookupDisplayProperty(PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(Define<Country>(e => e.Entity.Country), ++propertyOrder), pageGroup, generalInfoPage), new PropertyPathInfo((System.Linq.Expressions.Expression<Func<Country, string>>) (e => e.Description)));
            PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(Define<bool>(e => e.Entity.NonResident), ++propertyOrder), pageGroup, generalInfoPage);
            // The postfix increment passes the current value and then advances the counter:
            // CreationDateTime gets 4 and the counter becomes 5, so ModificationDateTime gets 5
            // and the counter ends at 6. The hidden-input flag follows !IsForInsert, and both
            // timestamps are also passed to SetDisabled.
            MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors.EditablePropertyDescriptor.SetDisabled(HiddenInputPropertyDescriptor.SetHiddenInput(PropertyOrderPropertyDescriptor.SetPropertyOrder(PageGroupPropertyDescriptor.SetPageToGroup(Define<DateTime>(e => e.Entity.CreationDateTime), pageGroup, AdditionalInfoPage), propertyOrder++), !IsForInsert, true), true, false);
            MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors.EditablePropertyDescriptor.SetDisabled(HiddenInputPropertyDescriptor.SetHiddenInput(PropertyOrderPropertyDescriptor.SetPropertyOrder(PageGroupPropertyDescriptor.SetPageToGroup(Define<DateTime>(e => e.Entity.ModificationDateTime), pageGroup, AdditionalInfoPage), propertyOrder++), !IsForInsert, true), true, false);
            // PartyType is marked to be skipped, so it is given no page or order here.
            SkipPropertyDescriptor.SetToSkip(Define<PartyType>(e => e.Entity.PartyType), true);

            Page identifiersPage = new Page((Func<string>) (() => BRADEREX.GeneralSetup.Web.SR.Identifiers), 1, false, (string) null);
            // The helper configures the identifier items starting from the current counter and
            // returns the advanced value, which later helpers continue from.
            propertyOrder = ItemsTemplates.ConfigureOrganizationIdentifier<BRADEREX.GeneralSetup.BL.CounterParty, int, int>(this, (Expression<Func<EntityWithExtenders<BRADEREX.GeneralSetup.BL.CounterParty, int>, IEnumerable<OrganizationIdentifier<int, BRADEREX.GeneralSetup.BL.CounterParty>>>>) (e => e.Entity.Identifiers), propertyOrder);
            // The Identifiers collection itself is placed on the identifiers page.
            PageGroupPropertyDescriptor.SetPageToGroup(Define<ISet<OrganizationIdentifierCP>>(e => e.Entity.Identifiers), pageGroup, identifiersPage);

            Page addressesPage = new Page((Func<string>) (() => BRADEREX.GeneralSetup.Web.SR.Addresses), 2, false, (string) null);
            // Both the postal and the electronic addresses are placed on the Addresses page
            // (addressesPage).
            propertyOrder = ItemsTemplates.ConfigureOrganisationAddress<BRADEREX.GeneralSetup.BL.CounterParty, int, OrganizationAddressCP>(this, (Expression<Func<EntityWithExtenders<BRADEREX.GeneralSetup.BL.CounterParty, int>, IEnumerable<OrganizationAddressCP>>>) (e => e.Entity.Addresses), propertyOrder);
            PageGroupPropertyDescriptor.SetPageToGroup(Define<ISet<OrganizationAddressCP>>(e => e.Entity.Addresses), pageGroup, addressesPage);

            // The counter returned here is not kept, since no property in this method is ordered
            // after the net addresses.
            ItemsTemplates.ConfigureNetAddress<BRADEREX.GeneralSetup.BL.CounterParty, int, long>(this, (Expression<Func<EntityWithExtenders<BRADEREX.GeneralSetup.BL.CounterParty, int>, IEnumerable<NetAddress<long, BRADEREX.GeneralSetup.BL.CounterParty>>>>) (e => e.Entity.NetAddresses), propertyOrder);
            PageGroupPropertyDescriptor.SetPageToGroup(Define<ISet<NetAddressCP>>(e => e.Entity.NetAddresses), pageGroup, addressesPage);
        }

        /// <summary>
        /// Throws on a null model before the base actions are set up, then moves the action panel
        /// to the top once the base has filled the model.
        /// </summary>
        protected override void InitializeActions(UserCardActionsModel model, int customAvailability = 0)
        {
            if (model == null)
                throw new ArgumentNullException(nameof (model));
            base.InitializeActions(model, customAvailability);
            model.SetPanelPlacement(ActionPanelPlacement.Top);
        }

        /// <summary>
        /// Hides the base static method with the same name; it builds a map with Code and
        /// Description as keys, each with a null value, and lets the generic ViewModelConfigurator
        /// helper turn it into the returned string dictionary.
        /// </summary>
        public new static IDictionary<string, string> GetIdentifierForBatchUpdate()
        {
            var identifierProperties = new Dictionary<Expression<PropertyFunc>, string>
            {
                {
                    (Expression<PropertyFunc>) (e => e.Entity.Code),
                    null
                },
                {
                    (Expression<PropertyFunc>) (e => e.Entity.Description),
                    null
                }
            };
            return ViewModelConfigurator<BRADEREX.GeneralSetup.BL.CounterParty, int>.GetIdentifierForBatchUpdate(identifierProperties);
        }
    }
}
