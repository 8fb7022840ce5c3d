/*
 * Configures the card that displays and edits a counterparty account: its caption, its action
 * panel and a CSS class added to every property. Most of the work is in InitializeCustomDisplay,
 * which assigns entity properties to pages and property groups inside one shared page group. A
 * local order counter is increased as each property is placed, so that properties keep their
 * relative positions. The method also sets how lookups are displayed for the owner, branch,
 * contact and currency, and filters the contact lookup by the chosen branch.
 */
using System;
using System.Linq.Expressions;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Web.Controllers.AttachmentController;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace BRADEREX.GeneralSetup.Web.Models.Account
{
    public class CounterPartyAccountViewModelConfigurator : EntityWithWarnAndXEyeViewModelConfigurator<CounterPartyAccount, long>
    {
        /// <summary>
        /// The card caption is taken from the account's Code value.
        /// </summary>
        public override string GetCaptionId(object entity)
        {
            return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }

        /// <summary>
        /// The null check comes before the base call, so a missing model fails here with a clear
        /// argument name and the base method never receives null; the action panel is then placed
        /// at the top.
        /// </summary>
        protected override void InitializeActions(UserCardActionsModel model, int customAvailability = 0)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));

            base.InitializeActions(model, customAvailability);
            model.SetPanelPlacement(ActionPanelPlacement.Top);
        }
        /// <summary>
        /// Each property keeps its base metadata descriptor, and that descriptor is wrapped to add
        /// a class attribute; with ReplaceExisting, this class is applied in place of an existing
        /// value.
        /// </summary>
        public override PropertyMetadataDescriptor UseRuleForAllProperties(System.ComponentModel.PropertyDescriptor propDescriptor, string ownerPropertyName, Type ownerPropertyType)
        {
            return
                HtmlAttributesPropertyDescriptor.SetAdditionalHtmlAttributes(
                            base.UseRuleForAllProperties(propDescriptor, ownerPropertyName, ownerPropertyType)
                            , new { @class = "border-color-red" }
                            , AdditionType.ReplaceExisting);
        }

        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            // Every page created below is attached to this one page group, so the main,
            // identifiers and additional-info pages belong to the same group.
            var pageGroup = new PageGroup(0, true);

            // The counter starts at 0; the prefix ++order gives AccOwner 1, Code 2, Description 3,
            // Notes 4 and Currency 5, so each property takes the next slot.
            int order = 0;
            var pageMain = new Page(() => SR.GeneralInfo);
            var propsGroup = new PropertyGroup(() => SR.General, new TableLayoutBuilder(new PropertiesLayoutBuilder(null)));
            PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(GroupPropertyDescriptor.SetGroup(Define(e => e.Entity.AccOwner), propsGroup), ++order), pageGroup, pageMain);
            LookupDisplayPropertyDescriptor.SetLookupDisplayProperty<BL.CounterParty>(GroupPropertyDescriptor.SetGroup(Define(e => e.Entity.AccOwner), propsGroup),
                e => e.Description, e => e.Code);

            // The owner-type and owner-base parts of the owner are skipped, so only AccOwner
            // itself is shown, as a lookup of description and code.
            SkipPropertyDescriptor.SetToSkip(Define(e => e.Entity.AccOwnerType), true);
            SkipPropertyDescriptor.SetToSkip(Define(e => e.Entity.AccOwnerBase), true);

            GroupPropertyDescriptor.SetGroup(PageGroupPropertyDescriptor.SetPageToGroup(Define(e => e.Entity.Contact.Contact.Person.First), pageGroup, pageMain), propsGroup);
            GroupPropertyDescriptor.SetGroup(PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.Code), ++order), pageGroup, pageMain), propsGroup);
            GroupPropertyDescriptor.SetGroup(PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.Description), ++order), pageGroup, pageMain), propsGroup);
            // Notes gets a Kendo editor as well as an order, page and group.
            GroupPropertyDescriptor.SetGroup(PageGroupPropertyDescriptor.SetPageToGroup(KendoEditorDescriptor.SetKendoEditor(PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.Notes), ++order)), pageGroup, pageMain), propsGroup);
            GroupPropertyDescriptor.SetGroup(PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.Currency), ++order), pageGroup, pageMain), propsGroup);

            // Branch, contact, branch code and branch country go into a separate "branch info"
            // group on the main page, with orders 6 to 9.
            var branchInfo = new PropertyGroup(() => SR.BranchInfo, new TableLayoutBuilder(new PropertiesLayoutBuilder(null)));
            GroupPropertyDescriptor.SetGroup(PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.Branch), ++order), pageGroup, pageMain), branchInfo);
            GroupPropertyDescriptor.SetGroup(PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.Contact), ++order), pageGroup, pageMain), branchInfo);
            GroupPropertyDescriptor.SetGroup(PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.BranchCode), ++order), pageGroup, pageMain), branchInfo);
            GroupPropertyDescriptor.SetGroup(PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.BranchCountry), ++order), pageGroup, pageMain), branchInfo);

            //Additional Info page
            MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors.EditablePropertyDescriptor.SetDisabled(HiddenInputPropertyDescriptor.SetHiddenInput(PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.CreationDateTime), order++),
                pageGroup, AdditionalInfoPage), !IsForInsert, true), true, false);
            // The hidden-input call gets !IsForInsert, so this field is handled differently on
            // insert cards than on edit cards, and it is always disabled.
            MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors.EditablePropertyDescriptor.SetDisabled(HiddenInputPropertyDescriptor.SetHiddenInput(PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.ModificationDateTime), order++),
                pageGroup, AdditionalInfoPage), !IsForInsert, true), true, false);

            // The Files collection is set up as attachments backed by AccFileStore and placed on
            // the main page.
            PageGroupPropertyDescriptor.SetPageToGroup(this.ConfigureAttachment<CounterPartyAccount, long, AccFileStore>(e => e.Entity.Files,
                order++), pageGroup, pageMain);

            //Identifiers page
            var pageIdent = new Page(() => SR.Identifiers, 1, false);
            // The flat Identifiers collection is skipped; identifiers are shown through
            // IdentifiersGroups on the identifiers page instead.
            SkipPropertyDescriptor.SetToSkip(Define(e => e.Entity.Identifiers), true);
            PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.Format), ++order), pageGroup, pageIdent);
            // The helper takes the next order value and returns a new one, and order is reassigned
            // from it, so properties placed later continue after the slots the identifier rows
            // used.
            order = this.ConfigureAccountIdentifiers(e => e.Entity.IdentifiersGroups, ++order);
            PageGroupPropertyDescriptor.SetPageToGroup(Define(e => e.Entity.IdentifiersGroups), pageGroup, pageIdent);

            //Additional Info page
            var pageAdditionalInfo = new Page(() => SR.AdditionalInfo, 2, false);
            // This group has no caption and uses a responsive grid layout; LockState is its only
            // member here.
            var commentInfoGroup = new PropertyGroup(null, layoutBuilder: new MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.ResponsiveGridLayoutBuilder());
            // The debug setting is read from the IoC container each time this runs: when it is
            // true, LockState shows on the additional-info page with a debug label, and otherwise
            // it becomes a hidden input.
            if (MiroLin.BL.IocContainer.Get<MiroLin.Tech.BL.Settings.DebugElementsSetting>().Value)
            {
                DisplayNamePropertyDescriptor.SetDisplayName(PageGroupPropertyDescriptor.SetPageToGroup(GroupPropertyDescriptor.SetGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.LockState),
                            ++order), commentInfoGroup), pageGroup, pageAdditionalInfo),
                            "Global lock state (!Debug only!)");
            }
            else
            {
                HiddenInputPropertyDescriptor.SetHiddenInput(Define(e => e.Entity.LockState), false, true);
            }


            // The contact lookup offers only contacts whose branch Id equals the account's
            // Branch.Id ("Equal"), and branch description is supplied as the branch's display
            // path.
            PropertyDependanciesPropertyDescriptor.SetPropertyFilteredBy(Define(e => e.Entity.Contact),
                new MiroLin.BL.PropertyPathInfo((Expression<Func<CounterPartyAccount, int>>)(e => e.Branch.Id)),
                new MiroLin.BL.PropertyPathInfo((Expression<Func<BL.BankBranchContact, int>>)(e => e.Branch.Id)),
                new MiroLin.BL.PropertyPathInfo((Expression<Func<BL.BankBranchContact, string>>)(e => e.Branch.Description)),
                "Equal", false, false);

            // Currency lookups display the currency's Id.
            LookupDisplayPropertyDescriptor.SetLookupDisplayProperty(Define(e => e.Entity.Currency), new MiroLin.BL.PropertyPathInfo((Expression<Func<BL.Currency, string>>)(e => e.Id)));
            LookupDisplayPropertyDescriptor.SetLookupDisplayProperty<BL.BankBranch>(Define(e => e.Entity.Branch), e => e.Description, e => e.Code);
            // The four placeholders are filled in order with job title, first, middle and last
            // name, so a contact shows as those four values separated by spaces.
            LookupDisplayPropertyDescriptor.SetLookupDisplayProperty(Define(e => e.Entity.Contact), "{0} {1} {2} {3}",
                new MiroLin.BL.PropertyPathInfo((Expression<Func<BL.BankBranchContact, string>>)(e => e.Contact.JobTitle)),
                new MiroLin.BL.PropertyPathInfo((Expression<Func<BL.BankBranchContact, string>>)(e => e.Contact.Person.First)),
                new MiroLin.BL.PropertyPathInfo((Expression<Func<BL.BankBranchContact, string>>)(e => e.Contact.Person.Middle)),
                new MiroLin.BL.PropertyPathInfo((Expression<Func<BL.BankBranchContact, string>>)(e => e.Contact.Person.Last)));
        }
    }
}
