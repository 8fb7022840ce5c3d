/*
 * Defines validation and card layout for DocumentVM. The validator requires a Type and, when a
 * file is attached, requires the file's type Id to match the document's Type Id. The configurator
 * adds an always-available Clone action and lays out Code, Description and a single file
 * attachment on one general-information page. It carries Type and RegExp as hidden inputs and
 * skips the remaining listed members.
 */
using BRADEREX.AccAuthorization.Web.Models.Setup;
using BRADEREX.AccAuthorization.BL;
using NHibernate.Validator.Engine;
using MiroLin.BL;
using MiroLin.Tech.BL.Attachments;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.BL.Validation;
using MiroLin.Web.Models;
using MiroLin.Web.Models.Validation;
using MiroLin.Web;
using ALRIMEX.Web.Main;
using System;
using System.Linq.Expressions;

namespace BRADEREX.AccAuthorization.Web.Models.AccountAuthorization
{
    public class DocumentVMValidator : ValidationDefEx<DocumentVM>
    {
        public DocumentVMValidator() : base()
        {
            // The configurator below renders Type only as a hidden input, so this check relies on
            // the value carried in that field.
            Define(e => e.Type).NotNullable().WithTags(VMvalidation.VM_VALIDATION_ONLY_ARR);
            VMvalidation.ByForPresentationOnly(this.ValidateInstance, (DocumentVM e, IConstraintValidatorContext c) =>
            {
                // With no file attached the rule passes. Otherwise the Ids are compared through
                // null propagation: a missing document Type against a typed file compares null
                // with a value and fails, while both types missing compares null with null and
                // passes.
                if (e.FileStore != null)
                    return e.Type?.Id == e.FileStore.Type?.Id;
                else
                    return true;
            }).WithMessage(BRADEREX.AccAuthorization.BL.SR.InvalidAttachmentType);
        }
    }

    public class DocumentViewModelConfigurator : EntityWithWarnAndXEyeViewModelConfigurator<DocumentVM, long>
    {
        protected override void InitializeActions(UserCardActionsModel model, int customAvailability = 0)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));
            // The base actions are added first and the Clone action after them, marked Always so
            // its availability does not vary.
            base.InitializeActions(model, customAvailability);
            model.AddCardAction<MiroLin.Web.Controllers.BaseController.IBaseEditController<Guid>>(c => c.Clone(default(Guid)), ActionsControllerTypeName, ActionsControllerNamespace, ActionsControllerName).SetAvailabilityMode((int)MiroLin.Web.Models.CardActionAvailability.Always);
        }
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();
            DefineProperties();
        }
        private void DefineProperties()
        {
            PageGroup pg = new PageGroup(0, true);
            Page pServices = new Page(() => ALRIMEX.Web.Main.SR.GeneralInformation, 0, true);
            // All three visible fields share page group pg and page pServices, and the
            // DefineOrdered calls run in the order Code, Description, FileStore, Type, RegExp.
            PageGroupPropertyDescriptor.SetPageToGroup(DefineOrdered(e => e.Entity.Code), pg, pServices);
            PageGroupPropertyDescriptor.SetPageToGroup(DefineOrdered(e => e.Entity.Description), pg, pServices);
            FileAttachmentPropertyDescriptor.SetSingleFileAttachment(PageGroupPropertyDescriptor.SetPageToGroup(DefineOrdered(e => e.Entity.FileStore), pg, pServices));
            HiddenInputPropertyDescriptor.SetHiddenInput(DefineOrdered(e => e.Entity.Type), false);
            HiddenInputPropertyDescriptor.SetHiddenInput(DefineOrdered(e => e.Entity.RegExp), false);
            // The members passed to SetToSkip use Define rather than DefineOrdered and are left
            // off the card.
            SkipPropertyDescriptor.SetToSkip(Define(e => e.Entity.Default));
            SkipPropertyDescriptor.SetToSkip(Define(e => e.Entity.Owner));
            SkipPropertyDescriptor.SetToSkip(Define(e => e.Entity.WithExtenders));
            SkipPropertyDescriptor.SetToSkip(Define(e => e.Entity.UseVMValidationOnModelBind));
        }
    }
}
