/*
 * Sets up the card for a bank branch account by placing its properties on three pages: general
 * info, identifiers and additional info. A shared counter, prpOrder, gives each ordered property
 * the next position. It runs through the general fields, then the attachments, then Format, and is
 * then handed to ConfigureAccountIdentifiers, whose returned value carries on into the
 * additional-info page. Some properties are defined more than once: first for placement, later for
 * lookup display or filtering. The card also places its action panel at the bottom and adds a
 * border-color-red class attribute to every property's metadata.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Mvc;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.Settings;
using MiroLin.Tech.BL.Validation;
using MiroLin.Web.Controllers.AttachmentController;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace BRADEREX.GeneralSetup.Web.Models.Account
{
    public class BankBranchAccountViewModelConfigurator : EntityWithWarnAndXEyeViewModelConfigurator<BankBranchAccount, long>
    {
        /// <summary>
        /// The card caption comes from the account's Code.
        /// </summary>
        public override string GetCaptionId(object entity)
        {
            return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }

        /// <summary>
        /// Runs the base action setup first and only then moves the panel, so the placement applies
        /// to the actions the base created.
        /// </summary>
        protected override void InitializeActions(UserCardActionsModel model, int customAvailability = 0)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));
            base.InitializeActions(model, customAvailability);
            model.SetPanelPlacement(ActionPanelPlacement.Bottom);
        }

        /// <summary>
        /// Keeps the base metadata for each property and adds the extra HTML class attribute on top
        /// of it.
        /// </summary>
        public override PropertyMetadataDescriptor UseRuleForAllProperties(PropertyDescriptor propDescriptor, string ownerPropertyName,
            Type ownerPropertyType)
        {
            return base.UseRuleForAllProperties(propDescriptor, ownerPropertyName, ownerPropertyType)
                .SetAdditionalHtmlAttributes(new { _class = "border-color-red" });
        }

        
        
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();
            // prpOrder starts at 0 and is pre-incremented, so AccOwner gets 1, Code 2, Description
            // 3, Notes 4, Currency 5 and Contact 6.
            var mainPage = new PageGroup(0);
            var prpOrder = 0;

            var gInfo = new Page(() => SR.GeneralInfo, 0);
            var gGeneral = new PropertyGroup(() => SR.General, new TableLayoutBuilder(new PropertiesLayoutBuilder(null)));

            Define(entity => entity.Entity.AccOwner)
                .SetGroup(gGeneral)
                .SetPropertyOrder(++prpOrder)
                .SetPageToGroup(mainPage, gInfo);

            // AccOwner is defined again to show the branch lookup as Description together with
            // Code.
            Define(entity => entity.Entity.AccOwner)
                .SetGroup(gGeneral)
                .SetLookupDisplayProperty<BRADEREX.GeneralSetup.BL.BankBranch>(e => e.Description, e => e.Code);

            // The owner type and base references are skipped on the card; the owner is edited only
            // through AccOwner.
            Define(entity => entity.Entity.AccOwnerType)
                .SetToSkip();

            Define(entity => entity.Entity.AccOwnerBase)
                .SetToSkip();

            // The contact person's first name is placed on the general group without an order
            // value.
            Define(entity => entity.Entity.Contact.Contact.Person.First)
                .SetPageToGroup(mainPage, gInfo)
                .SetGroup(gGeneral);

            Define(entity => entity.Entity.Code)
                .SetPropertyOrder(++prpOrder)
                .SetPageToGroup(mainPage, gInfo)
                .SetGroup(gGeneral);

            Define(entity => entity.Entity.Description)
                .SetPropertyOrder(++prpOrder)
                .SetPageToGroup(mainPage, gInfo)
                .SetGroup(gGeneral);

            Define(entity => entity.Entity.Notes)
                .SetPropertyOrder(++prpOrder)
                .SetKendoEditor()
                .SetPageToGroup(mainPage, gInfo)
                .SetGroup(gGeneral);

            Define(entity => entity.Entity.Currency)
                .SetPropertyOrder(++prpOrder)
                .SetPageToGroup(mainPage, gInfo)
                .SetGroup(gGeneral);

            Define(entity => entity.Entity.Contact)
                .SetPropertyOrder(++prpOrder)
                .SetPageToGroup(mainPage, gInfo)
                .SetGroup(gGeneral);

            // The counter is passed to the attachment before it is incremented; after this line it
            // is 7, so Format gets 8.
            this.ConfigureAttachment(entity => entity.Entity.Files, prpOrder++).SetPageToGroup(mainPage, gInfo);

            var gIdentifiers = new Page(() => SR.Identifiers, 1, false);
            // Raw Identifiers are skipped; identifiers are shown on this page through
            // IdentifiersGroups.
            Define(entity => entity.Entity.Identifiers).SetToSkip();
            Define(entity => entity.Entity.Format)
                .SetPropertyOrder(++prpOrder)
                .SetPageToGroup(mainPage, gIdentifiers);

            // ConfigureAccountIdentifiers takes the counter and returns the updated one, so
            // LockState continues numbering after the identifier fields.
            prpOrder = this.ConfigureAccountIdentifiers(entity => entity.Entity.IdentifiersGroups, prpOrder);

            Define(entity => entity.Entity.IdentifiersGroups)
                .SetPageToGroup(mainPage, gIdentifiers);

            var gAdditionalInfo = new Page(() => SR.AdditionalInfo, 2, false);
            var gDataGroup = new PropertyGroup(null, layoutBuilder: new ResponsiveGridLayoutBuilder());

            // When DebugElementsSetting is true, LockState is shown on the additional-info page
            // with a debug label; otherwise it stays as a hidden input.
            if (IocContainer.Get<DebugElementsSetting>().Value)
            {
                Define(entity => entity.Entity.LockState)
                    .SetPropertyOrder(++prpOrder)
                    .SetGroup(gDataGroup)
                    .SetPageToGroup(mainPage, gAdditionalInfo)
                    .SetDisplayName("Global lock state (!Debug only!)");
            }
            else
            {
                Define(entity => entity.Entity.LockState)
                    .SetHiddenInput(false, true);
            }


            // Links the account's AccOwner.Id to the contact's Branch.Id, so the contact lookup is
            // tied to the chosen owner branch, with Branch.Description as the third path.
            Define(entity => entity.Entity.Contact)
                .SetPropertyFilteredBy(
                    new PropertyPathInfo((Expression<Func<BankBranchAccount, int>>)(entity => entity.AccOwner.Id)),
                    new PropertyPathInfo((Expression<Func<BL.BankBranchContact, int>>)(b => b.Branch.Id)),
                    new PropertyPathInfo((Expression<Func<BL.BankBranchContact, string>>)(b => b.Branch.Description))
                );

            // The currency lookup displays the currency Id.
            Define(entity => entity.Entity.Currency)
                .SetLookupDisplayProperty(new PropertyPathInfo((Expression<Func<BL.Currency, string>>)(entity => entity.Id)));

            // Contact lookups read as job title, first, middle and last name joined by spaces; for
            // example, "{0} {1} {2} {3}" with Manager, A, B, C gives "Manager A B C".
            Define(entity => entity.Entity.Contact)
                .SetLookupDisplayProperty("{0} {1} {2} {3}", new PropertyPathInfo((Expression<Func<BL.BankBranchContact, string>>)(entity => entity.Contact.JobTitle)),
                new PropertyPathInfo((Expression<Func<BL.BankBranchContact, string>>)(entity => entity.Contact.Person.First)),
                new PropertyPathInfo((Expression<Func<BL.BankBranchContact, string>>)(entity => entity.Contact.Person.Middle)),
                new PropertyPathInfo((Expression<Func<BL.BankBranchContact, string>>)(entity => entity.Contact.Person.Last)));
        }
    }
}
