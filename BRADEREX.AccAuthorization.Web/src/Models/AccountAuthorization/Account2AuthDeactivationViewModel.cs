/*
 * Deactivation view model for an Account2Auth, plus the configurator that lays out its form.
 * Initialize runs the base setup first. It then copies the account code, description and main IBAN
 * from the entity's Master. An IBaseCancellationHelper taken from the container supplies the
 * delegations to cancel, the letters to move to inconsistent, the delegations to delete and the
 * draft letters. Both delete flags are set to true by default. Convert2BlModel adds only those two
 * flags to the base business model. The configurator places every property in titled groups and
 * marks each one read-only except the two flags, which the user can change.
 */
using BRADEREX.AccAuthorization.BL.Delegation;
using BRADEREX.AccAuthorization.BL.Letters;
using BRADEREX.AccAuthorization.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Models.Account.Deactivation;
using FastEnumUtility;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web.Mvc;
using GenBL = BRADEREX.GeneralSetup.BL;

namespace BRADEREX.AccAuthorization.Web.Models.AccountAuthorization
{
    /// <summary>
    /// Extends the base account deactivation view model with the authorization-side effects of
    /// deactivating an Account2Auth keyed by long.
    /// </summary>
    [DisplayResource(typeof(SR))]
    public class Account2AuthDeactivationViewModel : DeactivationExtenderViewModel
        <AccountDeactivationViewModel, Account2Auth, long, Account2AuthDeactivationModel>
    {
        /// <summary>
        /// Filled by Initialize and shown read-only; Convert2BlModel does not copy it, so it is for
        /// display only.
        /// </summary>
        public virtual ISet<AccAuth> DelegationsToCancel { get; set; }

        public virtual ISet<AccAuthLetter> InconsistentLetters { get; set; }

        public virtual ISet<AccAuth> DelegationsToDelete { get; set; }

        /// <summary>
        /// Defaults to true in Initialize, so deletion stays on unless the user clears it; passed
        /// to the business model.
        /// </summary>
        public virtual bool DeleteDelegation { get; set; }

        public virtual ISet<AccAuthLetter> DraftLetters { get; set; }

        public virtual bool DeleteOutDatedLetters { get; set; }

        public virtual string AccountCode { get; set; }

        public virtual string AccountDescription { get; set; }

        /// <summary>
        /// Value of the first main identifier whose type is IBAN, or null when the account has
        /// none, because FirstOrDefault over strings yields null.
        /// </summary>
        public virtual string AccountIban { get; set; }

        /// <summary>
        /// Fixed explanatory text, rendered by the configurator as a read-only multiline note above
        /// the list it describes.
        /// </summary>
        public virtual string CancelDelegationsNotes { get; set; } = SR.CancelDelegationsNote;

        public virtual string DeleteDelegationsNotes { get; set; } = SR.DeleteDelegationsNote;

        public virtual string LetterNotes { get; set; } = SR.LetterNote;

        /// <summary>
        /// Starts from the base conversion and adds only the two user-editable flags; the displayed
        /// sets are not passed back.
        /// </summary>
        public override Account2AuthDeactivationModel Convert2BlModel()
        {
            Account2AuthDeactivationModel modelInstance = base.Convert2BlModel();
            modelInstance.DeleteDelegation = this.DeleteDelegation;
            modelInstance.DeleteOutDatedLetters = this.DeleteOutDatedLetters;

            return modelInstance;
        }

        /// <summary>
        /// Base initialization must run first; the account-specific data is then added on top of
        /// it.
        /// </summary>
        public override void Initialize(IEntity entity)
        {
            base.Initialize(entity);

            var instance = entity as Account2Auth;

            // For another entity type or a missing Master, the lists and account fields stay null
            // and both flags keep the bool default of false, not true.
            if (instance == null || instance.Master == null)
            {
                return;
            }

            // All lookups run inside the callback that receives the helper, so each query uses
            // that same helper.
            IocContainer.UseObjectOfType<AccAuthorization.BL.Delegation.IBaseCancellationHelper<Account2Auth, long>>(cancelHelper =>
            {
                var id = instance.Id;
                // Keeps the view model's Id equal to the key passed to each helper query below.
                this.Id = id;
                AccountCode = instance.Master.Code;
                AccountIban = instance.Master.Identifiers.Where(i => i.Main && i.IdentifierType == MiroLin.BL.Validation.CustomValidation.IBAN.AccountIDType.Iban)
                                        .Select(i => i.Value).FirstOrDefault();
                AccountDescription = instance.Master.Description;
                DelegationsToCancel = cancelHelper.GetDelegationsToCancel(id);
                InconsistentLetters = cancelHelper.GetInconsistentLetters(id);
                DelegationsToDelete = cancelHelper.GetDelegationsToDelete(id);
                DraftLetters = cancelHelper.GetDraftLetters(id);
                // Chained assignment sets both flags to true.
                DeleteDelegation = DeleteOutDatedLetters = true;
            });
        }

        public override void MapToModel()
        {

        }
    }

    public class Account2AuthDeactivationViewModelConfigurator : DeactivationExtenderViewModelConfigurator
        <Account2AuthDeactivationViewModel, AccountDeactivationViewModel, Account2Auth, long>
    {
        /// <summary>
        /// Base display setup runs first, then the account-specific groups are added after it.
        /// </summary>
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            CommonViewModel();
        }

        /// <summary>
        /// Each property takes its order from GetIndex as it is defined, so the sequence here is
        /// the sequence on screen. Account information comes first, then delegations to cancel,
        /// inconsistent letters, delegations to delete with their flag, and finally draft letters
        /// with their flag.
        /// </summary>
        private void CommonViewModel()
        {
            var accountGroup = new PropertyGroup(() => SR.AccountInformation, true);
            Define(e => e.AccountCode)
                .SetPropertyOrder(GetIndex())
                .SetReadOnly()
                .SetGroup(accountGroup)
                .SetDisplayName(GenBL.SR.Code);
            Define(e => e.AccountDescription)
                .SetPropertyOrder(GetIndex())
                .SetReadOnly()
                .SetGroup(accountGroup)
                .SetDisplayName(GenBL.SR.Description);
            Define(e => e.AccountIban)
                .SetPropertyOrder(GetIndex())
                .SetReadOnly()
                .SetGroup(accountGroup)
                .SetDisplayName(GenBL.SR.Iban);
            //Delegations to cancel
            var cancelDelegationsGroup = new PropertyGroup(() => SR.DelegationsToCancel, true);
            // A read-only multiline note with its label suppressed and the readonly-notes CSS
            // class, so it reads as an explanation rather than a field.
            var cancelDelegationsCommemt = Define(e => e.CancelDelegationsNotes)
                   .SetPropertyOrder(GetIndex())
                   .SetDataType(DataType.MultilineText)
                   .SetLabelSupress()
                   .SetGroup(cancelDelegationsGroup)
                   .SetReadOnly()
                   .SetAdditionalHtmlAttributes(new { @class = "readonly-notes" });
            Define(e => e.DelegationsToCancel)
                   .SetPropertyOrder(GetIndex())
                   .SetGroup(cancelDelegationsGroup)
                   .SetReadOnly();

            PropertyGroup inconsistentLettersGroup = new PropertyGroup(() => SR.LettersToMoveToInconsistent, true);
            Define(e => e.InconsistentLetters)
                .SetPropertyOrder(GetIndex())
                .SetGroup(inconsistentLettersGroup)
                .SetReadOnly();

            var deleteDelegationsGroup = new PropertyGroup(() => SR.DelegationsToDelete, true);
            var deleteDelegationsCommemt = Define(e => e.DeleteDelegationsNotes)
                   .SetPropertyOrder(GetIndex())
                   .SetDataType(DataType.MultilineText)
                   .SetLabelSupress()
                   .SetGroup(deleteDelegationsGroup)
                   .SetReadOnly()
                   .SetAdditionalHtmlAttributes(new { @class = "readonly-notes" });
            Define(e => e.DelegationsToDelete)
                   .SetPropertyOrder(GetIndex())
                   .SetGroup(deleteDelegationsGroup)
                   .SetReadOnly();
            // Unlike the lists, this is not marked read-only, so the user can choose whether
            // delegations are deleted.
            Define(e => e.DeleteDelegation)
                   .SetPropertyOrder(GetIndex())
                   .SetGroup(deleteDelegationsGroup)
                   .SetDisplayName(SR.DeleteDelegations);

            var deleteLettersGroup = new PropertyGroup(() => SR.DraftLettersToDelete, true);
            var deleteLettersNotes = Define(e => e.LetterNotes)
                   .SetPropertyOrder(GetIndex())
                   .SetDataType(DataType.MultilineText)
                   .SetLabelSupress()
                   .SetGroup(deleteLettersGroup)
                   .SetReadOnly()
                   .SetAdditionalHtmlAttributes(new { @class = "readonly-notes" });
            Define(e => e.DraftLetters)
                   .SetPropertyOrder(GetIndex())
                   .SetGroup(deleteLettersGroup)
                   .SetReadOnly();
            // The second editable flag; Convert2BlModel passes it on as DeleteOutDatedLetters.
            Define(e => e.DeleteOutDatedLetters)
                .SetGroup(deleteLettersGroup)
                .SetPropertyOrder(GetIndex())
                .SetDisplayName(SR.DeleteDraftLetters);
        }

        /// <summary>
        /// Throws ArgumentNullException on a null model. Otherwise it only puts the action panel at
        /// the top and bottom, and the base implementation is not called.
        /// </summary>
        protected override void InitializeActions(UserCardActionsModel model, int customAvailability = 0)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }
            model.SetPanelPlacement(ActionPanelPlacement.Top | ActionPanelPlacement.Bottom);
        }
    }
}
