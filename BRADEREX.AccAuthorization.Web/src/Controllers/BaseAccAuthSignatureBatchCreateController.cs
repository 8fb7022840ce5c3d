/*
 * Generic base controller for creating AccAuth delegations in batches, where T is the batch form
 * entity. Template lists, batch creation and template saving go through a lazily resolved
 * IAccAuthSignatureBatchCreateHelper<T>. The controller turns the helper's results into views and
 * ViewData. Derived controllers supply the action names and call GetBatchTemplates and
 * GenerateBatchResult from their own actions.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Models;
using ALRIMEX.Web.Main.Controllers.EditController;
using BRADEREX.AccAuthorization.Web.Models.AccountAuthorization;
using BRADEREX.AccAuthorization.BL.Setup;
using BRADEREX.AccAuthorization.BL.Delegation;

namespace BRADEREX.AccAuthorization.Web.Controllers
{
    /// <summary>
    /// T must be a long-keyed entity that also implements IBatchCreator, the same constraint the
    /// helper uses.
    /// </summary>
    public class BaseAccAuthSignatureBatchCreateController<T>
           : BaseEditController<AccAuth, AccAuth, long, AccAuthIndexModel, AccAuthCardModel, AccAuthRights>
            where T : class, IEntity<long>, IBatchCreator
    {
        /// <summary>
        /// The helper is resolved on first access, so actions that never use it do not create it.
        /// </summary>
        protected IAccAuthSignatureBatchCreateHelper<T> Helper
        {
            get
            {
                return _helper.Value;
            }
        }

        private readonly Lazy<IAccAuthSignatureBatchCreateHelper<T>> _helper;
        /// <summary>
        /// Caches the upper-cased login name for the life of this controller instance.
        /// </summary>
        private string _userName;

        public BaseAccAuthSignatureBatchCreateController(
            Lazy<IBaseEditControllerHelper<AccAuth, AccAuth, long>> controllerHelper,
            Lazy<IAccAuthSignatureBatchCreateHelper<T>> batchHelper)
            : base(controllerHelper)
        {
            _helper = batchHelper;
        }

        protected string UserName
        {
            get
            {
                // The name is upper-cased with invariant rules so that pack codes built from it do
                // not depend on the server's culture.
                return _userName ?? (_userName = User.Identity.Name.ToUpperInvariant());
            }
        }

        /// <summary>
        /// Shows the saved templates in a dialog. emptyFormAction is placed in ViewData for the
        /// view to use.
        /// </summary>
        protected ActionResult GetBatchTemplates(string actionName, string emptyFormAction)
        {
            var listModel = Helper.GetTemplatesModelList(actionName);

            ViewData["EmptyFormAction"] = emptyFormAction;
            // The controller name is the class name with "Controller" removed, so a class named
            // FooController gives "Foo". Replace removes every occurrence.
            ViewData["ControllerName"] = this.GetType().Name.Replace("Controller", string.Empty);
            return PartialDialogView("BatchTemplates", listModel);
        }

        protected override int? GetActionsAvailability(object entity, int? defaultAvailability, string actionName)
        {
            // A new, unsaved entity makes every action a card action. Otherwise the base rules
            // decide.
            return IxnedorBaseController.IsNewEntity(entity) ?
                (int)ActionSelectionType.CardAction :
                base.GetActionsAvailability(entity, defaultAvailability, actionName);
        }

        /// <summary>
        /// Builds a summary page from a batch result and throws if the result is null.
        /// </summary>
        protected ActionResult GenerateBatchResult(AccAuthBatchResult batchResult)
        {
            if (batchResult == null)
            {
                throw new ArgumentNullException("batchResult");
            }

            var model = new BatchResultModel();

            // Each completed delegation becomes one simple row.
            foreach (var deleg in batchResult.DelegationsCompleted)
            {
                model.DelegationSimpleViewModels.Add(new DelegationSimpleViewModel(deleg));
            }

            // Each failed delegation is a key/value pair, and the pair's value goes with it into
            // the validated view model.
            foreach (var valid in batchResult.DelegationsFailed)
            {
                model.DelegationValidatedViewModels.Add(new DelegationValidatedViewModel(valid.Key, valid.Value));
            }

            // The page opens read-only with a localized title and a redirect target based on
            // AccAuthController.
            ViewData["ViewMode"] = true;
            ViewData["Title"] = SR.BatchResult;
            ViewData["RedirectUrl"] = GetRedirect("AccAuthController");

            return View("BatchResult", "_CardFormLayout", model);
        }

        public virtual ActionResult SaveTemplate(EntityWithExtenders<BatchCreationTemplate, long> entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            // Only a valid template is saved. Either branch answers with HTML content instead of a
            // view.
            if (entity.Entity.IsValid())
            {
                Helper.SaveTemplate(entity);

                // The description is HTML-encoded before it is placed into the localized success
                // message.
                return Content(string.Format(Cult.Inv(), SR.TemplateSaved, HttpUtility.HtmlEncode(entity.Entity.Description)));
            }
            else
            {
               // Takes the first error of each ModelState entry that has errors, HTML-encodes it,
               // and joins the messages with ";<br/> ".
               string errorMessages = ModelState.Where(s => s.Value.Errors.Any())
                                                     .Select(s => HttpUtility.HtmlEncode(s.Value.Errors[0].ErrorMessage))
                                                     .Aggregate((s, s1) => s + ";" + "<br/> " + s1);

               // MvcHtmlString.Create marks the combined text as markup, so the <br/> tags render.
               // All user text inside it is already encoded.
               return this.Content(MvcHtmlString.Create(string.Format(Cult.Inv(), SR.FailedToSaveTemplate, HttpUtility.HtmlEncode(entity.Entity.Description)) + ": <br/><br/>" + errorMessages).ToString());
            }
        }
    }
}
