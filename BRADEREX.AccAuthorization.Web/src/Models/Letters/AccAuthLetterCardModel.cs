/*
 * Configures the card for an account authorisation letter: the card model gives the title text,
 * turns on file link ids and binds a view-model configurator that sets the card's actions and
 * layout. The configurator takes the caption from the letter's Number and puts clone, delete,
 * template, PDF and letter workflow actions in a top panel. It spreads the letter's fields over
 * four ordered pages, with attachments on the first. It also keeps identifiers as hidden inputs
 * and leaves some properties out of the card.
 */
using MiroLin;
using MiroLin.BL;
using MiroLin.Web;
using MiroLin.Web.Controllers.AttachmentController;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using BRADEREX.AccAuthorization.BL.Letters;
using BRADEREX.AccAuthorization.Web.Controllers;
using ALRIMEX.Web.Main.Controllers.AttachmentController;
using System;
using System.Data.Common;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using BRADEREX.AccAuthorization.BL.Delegation;
using BRADEREX.AccAuthorization.BL.Setup;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using BRADEREX.GeneralSetup.Web;

namespace BRADEREX.AccAuthorization.Web.Models.Letters {
    /// <summary>
    /// Card model that ties the letter configurator to a card with attachment support.
    /// </summary>
    public class AccAuthLetterCardModel : WithAttachemntsCardModel<AccAuthLetterViewModelConfigurator> {
        public override string GetEntityTitle() {
            return BL.SR.AccAuthLetter;
        }
        /// <summary>
        /// Returning true turns on the base card's file link id handling for this entity.
        /// </summary>
        public override bool IsFileLinkIdUsed() {
            return true;
        }
    }

    public class AccAuthLetterViewModelConfigurator : EntityWithWarnAndXEyeViewModelConfigurator<AccAuthLetterVM, long> {
        /// <summary>
        /// The card caption is the letter's Number, read from the entity passed in.
        /// </summary>
        public override string GetCaptionId(object entity) {
            return GetCaptionIdFromEntity(x => x.Entity.Number, entity);
        }

        protected override void InitializeActions(UserCardActionsModel model, int customAvailability = 0) {
            // The null check runs before the base call, so a null model throws before any action
            // is registered.
            if (model == null) throw new ArgumentNullException("model");
            base.InitializeActions(model);
            // All actions below show in the top panel rather than the default placement.
            model.SetPanelPlacement(ActionPanelPlacement.Top);

            // Clone is only available in view mode, so an unsaved card being inserted cannot be
            // cloned.
            model.AddCardAction<IBaseEditController<Guid>>(c => c.Clone(Guid.Empty)).SetAvailabilityMode(UserActionMode.View);
            model.AddCardAction<IBaseDeleteController<Guid>>(c => c.DeleteSingle(Guid.Empty)).SetAvailabilityMode(AvailabilityMode.Always);

            // Template and PDF actions first open a dialog to choose from, and are grouped under
            // the Letters sub-group with the workflow actions below.
            model.AddCardAction<AccAuthLetterController<AccAuthLetterIndexModel, AccAuthLetterRights>>(c => c.ShowTemplateTypes(0)).SetDialogChoosing().SetSubGroupName(() => MiroLin.Web.SR.Letters);
            model.AddCardAction<AccAuthLetterController<AccAuthLetterIndexModel, AccAuthLetterRights>>(c => c.ShowTemplateToPdfSingle(0)).SetDialogChoosing().SetSubGroupName(() => MiroLin.Web.SR.Letters); 
            // The workflow actions pass the letter id through the "ids" URL parameter and leave
            // the card once they finish, so the user does not stay on a card whose state has just
            // changed.
            model.AddCardAction<AccAuthLettersController>(c => c.Confirm(null)).SetAvailabilityMode(1).SetUrlParams("ids").SetIsToStayInCardAfterAction(false).SetSubGroupName(() => MiroLin.Web.SR.Letters);
            model.AddCardAction<AccAuthLettersController>(c => c.MoveToLapsed(null)).SetAvailabilityMode(1).SetUrlParams("ids").SetIsToStayInCardAfterAction(false).SetSubGroupName(() => MiroLin.Web.SR.Letters);
            // Archive is available in every mode, unlike confirm and move-to-lapsed just above.
            model.AddCardAction<AccAuthLettersController>(c => c.Archive(null)).SetAvailabilityMode(AvailabilityMode.Always).SetUrlParams("ids").SetIsToStayInCardAfterAction(false).SetSubGroupName(() => MiroLin.Web.SR.Letters);
            model.AddCardAction<AccAuthLettersController>(c => c.RegenerateByRule(null, null)).SetAvailabilityMode(UserActionMode.View).SetUrlParams("ids").SetIsToStayInCardAfterAction(false).SetSubGroupName(() => MiroLin.Web.SR.Letters);
            model.AddCardAction<AccAuthLettersController>(c => c.Send(null)).SetAvailabilityMode(UserActionMode.View).SetUrlParams("ids").SetIsToStayInCardAfterAction(false).SetSubGroupName(() => MiroLin.Web.SR.Letters);
        }

        protected override void InitializeCustomDisplay() {
            base.InitializeCustomDisplay();
            // A single page group holds all four pages, so every property below must name it
            // together with its page.
            var smallCoddePageConfigurator = new PageGroup(0, true);
            // Page orders run 0 to 3: general info 0, state 1, delegations 2, cancelled
            // delegations 3, and only the general info page is built with true.
            int customPageOrder = 0;
            var newMainPage = new Page(() => BRADEREX.GeneralSetup.Web.SR.GeneralInfo, customPageOrder, true);
            var state = new Page(() => SR.LetterState, ++customPageOrder, false);
            var auths = new Page(() => SR.Delegations, ++customPageOrder, false);
            var cancelledAuths = new Page(() => SR.CancelledDelegations, ++customPageOrder, false);


            // Ordinals run through all pages: Description 0 up to Notes 5, Sent 6 to Archived 10,
            // Authorisations 11 to CncAuthorisations 13.
            int ordinal = 0;
            // A shared table layout group is used only by the general info fields.
            var layout = new PropertyGroup(null, layoutBuilder: new TableLayoutBuilder(new PropertiesLayoutBuilder()));
            Define(m => m.Entity.Description).SetPropertyOrder(ordinal).SetGroup(layout).SetPageToGroup(smallCoddePageConfigurator, newMainPage);
            // Number, Sender, Recipient and CreationDate can be edited only while inserting and
            // are disabled on existing letters.
            Define(m => m.Entity.Number).SetPropertyOrder(++ordinal).SetDisabled(!IsForInsert).SetGroup(layout).SetPageToGroup(smallCoddePageConfigurator, newMainPage);
            Define(m => m.Entity.Sender).SetPropertyOrder(++ordinal).SetDisabled(!IsForInsert).SetGroup(layout).SetPageToGroup(smallCoddePageConfigurator, newMainPage);
            Define(m => m.Entity.Recipient).SetPropertyOrder(++ordinal).SetDisabled(!IsForInsert).SetGroup(layout).SetPageToGroup(smallCoddePageConfigurator, newMainPage);
            Define(m => m.Entity.CreationDate).SetPropertyOrder(++ordinal).SetDisabled(!IsForInsert).SetGroup(layout).SetPageToGroup(smallCoddePageConfigurator, newMainPage);
            Define(m => m.Entity.Notes).SetPropertyOrder(++ordinal).SetGroup(layout).SetPageToGroup(smallCoddePageConfigurator, newMainPage);
            // The attachment takes the current ordinal, 5, without moving it on, so Sent still
            // gets 6.
            this.ConfigureAttachment(x => x.Entity.Files, ordinal).SetPageToGroup(smallCoddePageConfigurator, newMainPage);

            // State flags are always disabled, so the card only shows them.
            Define(m => m.Entity.Sent).SetPropertyOrder(++ordinal).SetDisabled().SetPageToGroup(smallCoddePageConfigurator, state);
            Define(m => m.Entity.SentDate).SetPropertyOrder(++ordinal).SetDisabled().SetPageToGroup(smallCoddePageConfigurator, state);
            Define(m => m.Entity.ConfirmedByBank).SetPropertyOrder(++ordinal).SetDisabled().SetPageToGroup(smallCoddePageConfigurator, state);
            Define(m => m.Entity.Inconsistent).SetPropertyOrder(++ordinal).SetDisabled().SetPageToGroup(smallCoddePageConfigurator, state);
            Define(m => m.Entity.Archived).SetPropertyOrder(++ordinal).SetDisabled().SetPageToGroup(smallCoddePageConfigurator, state);


            // Delegation lists are read-only and get explicit display names.
            Define(m => m.Entity.Authorisations).SetPropertyOrder(++ordinal).SetReadOnly(true).SetPageToGroup(smallCoddePageConfigurator, auths).SetDisplayName(SR.Delegations);
            Define(m => m.Entity.Delegators).SetPropertyOrder(++ordinal).SetReadOnly(true).SetPageToGroup(smallCoddePageConfigurator, auths).SetDisplayName(SR.Delegators);
            Define(m => m.Entity.CncAuthorisations).SetPropertyOrder(++ordinal).SetReadOnly(true).SetPageToGroup(smallCoddePageConfigurator, cancelledAuths).SetDisplayName(SR.CancelledDelegations);

            // Id, LetterPackCode and ByRule go out as hidden inputs, so they come back on post
            // without being shown.
            Define(m => m.Entity.Id).SetHiddenInput(false, true);
            Define(m => m.Entity.LetterPackCode).SetHiddenInput(false, true);
            Define(m => m.Entity.ByRule).SetHiddenInput(false, true);
            
            // These properties are skipped and appear nowhere on the card.
            Define(e => e.Entity.Default).SetToSkip();
            Define(e => e.Entity.Owner).SetToSkip(); 
            Define(e => e.Entity.WithExtenders).SetToSkip();
            Define(e => e.Entity.DSignDocument).SetToSkip();
            // For each file child item, the Owner back-reference to the letter is skipped.
            DefineChildItem<AccAuthLetterFileStore, AccAuthLetter>(e => e.Entity.Files, f => f.Owner).SetToSkip();
        }
    }
}
