/*
 * Serves the web pages and grid actions for delegation (AccAuth) records on top of a generic edit
 * controller. Create, edit and clone go through the base controller, but the form is rebuilt as an
 * AccAuthTemplate view whenever it has to be shown or shown again. Cancel, approve, disapprove and
 * letter generation run inside DoActionWithProcessedErrors, so validation failures become warnings
 * rather than error pages. Cancel, approve and disapprove also pass the chosen delegations through
 * IsHasRestriction, which redirects to a filtered list when any of them is edit-locked. Which card
 * actions are allowed is worked out from the delegation's status and its non-draft letters, and
 * GetDenyReasonMessage turns those same flags back into a message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using BRADEREX.AccAuthorization.BL.Delegation;
using BRADEREX.AccAuthorization.Web.Models.AccountAuthorization;
using FluentSecurity;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.FunctionalRights;
using MiroLin.Web.Modularity;
using MiroLin.Web.Models;
using MiroLin.BL.XEye;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;

using ALRIMEX.Web.Main.Controllers.EditController;
using BRADEREX.AccAuthorization.BL.Letters;
using MiroLin.BL.Exceptions;
using MiroLin.Web.ViewModels;

using QExpression = System.Linq.Expressions.Expression;

namespace BRADEREX.AccAuthorization.Web.Controllers
{
    [DisplayEntityName("Delegations", typeof (SR))]
    public partial class AccAuthController : BaseEditController<AccAuth, AccAuth, long, AccAuthIndexModel, AccAuthCardModel, AccAuthRights>
    {
        /// <summary>
        /// Resolved only on the first read of Helper, so building the controller does not build the
        /// delegation helper.
        /// </summary>
        private readonly Lazy<IAccAuthControllerHelper> _helper;
        public IAccAuthControllerHelper Helper
        {
            get { return _helper.Value; }
        }

        public AccAuthController(Lazy<IBaseEditControllerHelper<AccAuth, AccAuth, long>> controllerHelper, Lazy<IAccAuthControllerHelper> accAuthHelper)
            : base(controllerHelper)
        {
            _helper = accAuthHelper;
        }

        /// <summary>
        /// Fills the lookup lists before the base setup runs, so the create view has operation
        /// types and periods to offer.
        /// </summary>
        protected override void InitializeCreate()
        {
            PrepareViewBag();
            base.InitializeCreate();
        }

        protected override object GetEntityForCreate()
        {
            // Builds a blank entity with extenders first, then wraps it as an AccAuthTemplate
            // view, so the create form binds to the template type and not to the bare entity.
            return CreateNewTemplateWithExtenders<AccAuthTemplate>(CreateNewTemplateWithExtenders(false));
        }

        [HttpPost]
        [FRSecurity]
        public override ActionResult Create(EntityWithExtenders<AccAuth, long> entity)
        {
            // On a valid post the entity is saved and the user is sent back. Otherwise the
            // template is rebuilt from the posted entity, so the form shows again with the user's
            // input and the validation errors.
            if (ModelState.IsValid)
            {
                CreateEntity(entity);
                return RedirectTo(GetRedirect());
            }
            var incorrectView = CreateNewTemplateWithExtenders<AccAuthTemplate>(entity);
            return GetValidatedView(incorrectView);
        }

        [HttpPost]
        public override ActionResult SaveAndEdit(EntityWithExtenders<AccAuth, long> entity)
        {
            if (ModelState.IsValid)
            {
                CreateEntity(entity);
                // Unlike Create, this stays on the card: after saving it returns the edit result
                // with a fresh card model and does not redirect.
                return GetResultForEdit(CreateCardViewModel(), entity);
            }
            var incorrectView = CreateNewTemplateWithExtenders<AccAuthTemplate>(entity);
            return GetValidatedView(incorrectView);
        }

        protected void PrepareViewBag()
        {
            // These ViewData keys are what the create view reads; InitializeCreate fills them.
            ViewData["OperationTypes"] = Helper.GetOperationTypes();
            ViewData["Periods"] = Helper.GetPeriods();
        }

        protected override void FillActions(UserActionsModel model)
        {
            // The base actions are added first, and then the submenus and toolbar actions of this
            // controller. The toolbar entries wrapped in SetUsePostMethod point at the [HttpPost]
            // actions here (CreateLettersToBank, Close, Approve and Disapprove).
            if (model == null) throw new ArgumentNullException("model");
            base.FillActions(model);

            model.AddSubmenuAction<AccAuthDoubleSignatureBatchCreateController>(controller => controller.GetBatchTemplatesDouble(), ActionSelectionType.None, SR.BatchOperations, false, true, null, true, int.MinValue, int.MaxValue - 900, null, null, null, null, ButtonType.Tetriary, null, false);
            model.AddSubmenuAction<AccAuthSingleSignatureBatchController>(controller => controller.GetBatchTemplates(), ActionSelectionType.None, SR.BatchOperations, false, true, null, true, int.MinValue, int.MaxValue - 900, null, null, null, null, ButtonType.Tetriary, null, false);
            UserActionDescriptorExtender.SetUsePostMethod(UserActionDescriptorExtender.SetSubGroupName(model.AddToolBarAction(() => CreateLettersToBank(null, null), ActionSelectionType.Multiple, false, null, null, ButtonType.Tetriary, null, false, true, int.MinValue + 1, int.MaxValue - 899, null, null), () => MiroLin.Web.SR.Letters), true, false, null);
            UserActionDescriptorExtender.SetUsePostMethod(UserActionDescriptorExtender.SetSubGroupName(model.AddToolBarAction(() => Close(null), ActionSelectionType.Multiple, false, null, null, ButtonType.Tetriary, null, false, true, int.MinValue + 1, 1, null, null), () => MiroLin.Web.SR.Manage), true, false, null);
            UserActionDescriptorExtender.SetUsePostMethod(model.AddSubmenuAction<AccAuthReportController>(controller => controller.ReportByAccount(null, null), ActionSelectionType.Multiple, SR.Reports, false, false, null, true, int.MinValue, 1, null, null, null, null, ButtonType.Tetriary, null, false), true, false, null);
            UserActionDescriptorExtender.SetUsePostMethod(model.AddSubmenuAction<AccAuthReportController>(controller => controller.ReportByCompany(null, null), ActionSelectionType.Multiple, SR.Reports, false, false, null, true, int.MinValue, 1, null, null, null, null, ButtonType.Tetriary, null, false), true, false, null);
            UserActionDescriptorExtender.SetUsePostMethod(model.AddSubmenuAction<AccAuthReportController>(controller => controller.ReportByOpeartionType(null, null), ActionSelectionType.Multiple, SR.Reports, false, false, null, true, int.MinValue, int.MinValue + 4, null, null, null, null, ButtonType.Tetriary, null, false), true, false, null);

            UserActionDescriptorExtender.SetUsePostMethod(model.AddSubmenuAction<AccAuthReportController>(controller => controller.ReportByDelegatee(null, null), ActionSelectionType.Multiple, SR.Reports, false, false, null, true, int.MinValue, int.MinValue + 4, null, null, null, null, ButtonType.Tetriary, null, false), true, false, null);
            UserActionDescriptorExtender.SetUsePostMethod(model.AddSubmenuAction<AccAuthReportController>(controller => controller.ReportByBankSignatureDelegation(null, null), ActionSelectionType.Multiple, SR.Reports, false, false, null, true, int.MinValue, int.MinValue + 4, null, null, null, null, ButtonType.Tetriary, null, false), true, false, null);

            UserActionDescriptorExtender.SetUsePostMethod(UserActionDescriptorExtender.SetSubGroupName(model.AddToolBarAction(() => Approve(null), ActionSelectionType.Multiple, false, null, null, ButtonType.Tetriary, null, false, true, int.MinValue + 1, 2, null, null), () => MiroLin.Web.SR.Validation), true, false, null);
            UserActionDescriptorExtender.SetUsePostMethod(UserActionDescriptorExtender.SetSubGroupName(model.AddToolBarAction(() => Disapprove(null), ActionSelectionType.Multiple, false, null, null, ButtonType.Tetriary, null, false, true, int.MinValue + 1, 2, null, null), () => MiroLin.Web.SR.Validation), true, false, null);
        }

        /// <summary>
        /// Works on one id and has no [HttpPost], so a plain link can reach it. The id goes into a
        /// one-item array so that the lock check and the helper call are the same ones the bulk
        /// Close uses. A success, or an invalid model state, lands on Index, while a
        /// ValidationException lands on GetRedirect().
        /// </summary>
        [DisplayEntityName("CancelDelegation", typeof (SR))]
        public virtual ActionResult CloseSingle(long id)
        {
            return DoActionWithProcessedErrors(() =>
            {
                if (ModelState.IsValid)
                {
                    var ids = new[] { id };
                    // Any edit-locked delegation stops the cancellation before the helper is
                    // called, and the user is sent to the filtered list of locked items.
                    if (IsHasRestriction(ids, out var restrictionRedirect))
                        return restrictionRedirect;
                    Helper.CancelDelegation(ids);
                }
                return RedirectToAction("Index");
            }, GetRedirect());
        }

        [HttpPost]
        [GridAction]
        [DisplayEntityName("CancelDelegation", typeof(SR))]
        public virtual ActionResult Close(long[] ids)
        {
            // The return URL is read once, outside the lambda, so the success path and the
            // ValidationException path send the user to the same place.
            var redirectUrl = GetRedirect();
            return DoActionWithProcessedErrors(() =>
            {
                if (ModelState.IsValid)
                {
                    // The whole batch is checked before anything is cancelled. If even one id is
                    // locked, none of them are cancelled.
                    if (IsHasRestriction(ids, out var restrictionRedirect))
                        return restrictionRedirect;
                    Helper.CancelDelegation(ids);
                }
                return RedirectTo(redirectUrl);
            }, redirectUrl);
        }
        
        /// <summary>
        /// Generates the letters to the banks for the selected delegations, or for those the filter finds when none is
        /// selected; the generator's warning is shown on the page it returns to.
        /// </summary>
        [HttpPost]
        public virtual ActionResult CreateLettersToBank(long[] ids, EntityFilterParameters filter)
        {
            var redirectUrl = GetRedirect();
            return DoActionWithProcessedErrors(() =>
            {
                string warning;
                // A non-empty selection takes priority over the filter. The warning goes into
                // TempData only when the generator gives back a non-empty one.
                if (ids != null && ids.Length > 0)
                    LetterGenerator.GenerateLetters(ids, out warning);
                else
                    LetterGenerator.GenerateLetters(filter ?? new EntityFilterParameters(), out warning);
                if (!string.IsNullOrEmpty(warning))
                    TempData["warning"] = warning;
                return RedirectTo(redirectUrl);
            }, redirectUrl);
        }

        /// <summary>
        /// Accepts only POST, reads no input and returns the default view with no model.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post)]
        [GridAction]
        public ActionResult Save()
        {
            return View();
        }

        [HttpPost]
        [DisplayEntityName("Approve", typeof (SR))]
        public virtual ActionResult Approve(long[] ids)
        {
            var redirectUrl = GetRedirect();
            return DoActionWithProcessedErrors(() =>
            {
                // When the model state is invalid the user is redirected at once and nothing is
                // approved.
                if (!ModelState.IsValid)
                    return RedirectTo(redirectUrl);

                // A null result from the helper is treated as "user undefined" and shown as a
                // warning. Any other string is shown as info.
                var reasons = Helper.ApproveForUser(ids);
                if (reasons != null)
                {
                    TempData["info"] = reasons;
                    // The lock check runs after ApproveForUser has already been called, so it does
                    // not block the approval. It only redirects to the locked items, and their
                    // warning starts with the same reasons text that is also stored as info.
                    if (IsHasRestriction(ids, out var restrictionRedirect, reasons))
                        return restrictionRedirect;
                }
                else
                    TempData["warning"] = SR.UserUndefied;
                return RedirectTo(redirectUrl);
            }, redirectUrl);
        }
         
        [HttpGet]
        [DisplayEntityName("Approve", typeof (SR))]
        public virtual ActionResult ApproveSingle(long id)
        {
            var redirectUrl = GetRedirect();
            return DoActionWithProcessedErrors(() =>
            {
                if (ModelState.IsValid)
                {
                    var reasons = Helper.ApproveForUser(id);
                    if (reasons != null)
                    {
                        TempData["info"] = reasons;
                        if (IsHasRestriction(new[] { id }, out var restrictionRedirect, reasons))
                            return restrictionRedirect;
                    }
                    else
                        TempData["warning"] = SR.UserUndefied;
                }
                // The third argument is a condition that checks whether the return URL contains
                // this id as invariant text, for example id 42 against a URL ending in "/42".
                return RedirectTo(redirectUrl, null, () => redirectUrl.Contains(id.ToStringInvariant()));
            }, redirectUrl);
        }

        [HttpPost]
        [DisplayEntityName("Disapprove", typeof (SR))]
        public virtual ActionResult Disapprove(long[] ids)
        {
            var redirectUrl = GetRedirect();
            return DoActionWithProcessedErrors(() =>
            {
                if (ModelState.IsValid)
                {
                    // Follows the same pattern as Approve, but here an invalid model state is
                    // handled inside the if block and still reaches the redirect at the end.
                    var reasons = Helper.DisapproveForUser(ids);
                    if (reasons != null)
                    {
                        TempData["info"] = reasons;
                        if (IsHasRestriction(ids, out var restrictionRedirect, reasons))
                            return restrictionRedirect;
                    }
                    else
                        TempData["warning"] = SR.UserUndefied;
                }
                return RedirectTo(redirectUrl);
            }, redirectUrl);
        }
        
        [HttpGet]
        [DisplayEntityName("Disapprove", typeof (SR))]
        public virtual ActionResult DisapproveSingle(long id)
        {
            var redirectUrl = GetRedirect();
            return DoActionWithProcessedErrors(() =>
            {
                if (ModelState.IsValid)
                {
                    // The single-id version of Disapprove. The lock check gets a one-item array,
                    // and the redirect uses the same id-in-URL condition as ApproveSingle.
                    var reasons = Helper.DisapproveForUser(id);
                    if (reasons != null)
                    {
                        TempData["info"] = reasons;
                        if (IsHasRestriction(new[] { id }, out var restrictionRedirect, reasons))
                            return restrictionRedirect;
                    }
                    else
                        TempData["warning"] = SR.UserUndefied;
                }
                return RedirectTo(redirectUrl, null, () => redirectUrl.Contains(id.ToStringInvariant()));
            }, redirectUrl);
        }

        /// <summary>
        /// Loads each delegation with its own repository Get call, one per id, and then applies the
        /// entity-based check. A null ids array fails in Select before any lookup is made.
        /// </summary>
        private bool IsHasRestriction(long[] ids, out RedirectToRouteResult redirect, string infoMessage = null)
        {
            var repoAccAuths = IocContainer.Get<IAccAuthRepository>();
            var accAuths = ids.Select(id => repoAccAuths.Get(id)).ToList();
            return IsHasRestriction(accAuths, out redirect, infoMessage);
        }

        private bool IsHasRestriction(IEnumerable<AccAuth> accAuths, out RedirectToRouteResult redirect, string infoMessage = null)
        {
            // Only delegations whose XEyeState reports an edit lock count. A null infoMessage
            // joins as empty text, so the warning is then just the formatted XEye reference
            // message.
            var lockedAccAuths = accAuths.ToList().Where(aa => aa.XEyeState.IsEditLocked()).ToList();
            var message = infoMessage + string.Format(MiroLin.BL.SR.ReferenceOnEntityUnderXEye, BRADEREX.AccAuthorization.BL.SR.BankDelegation);

            // Puts the warning and an Id "Contains" filter into TempData for the LoadByFilter
            // action to use. For example, locked ids 5 and 12 give the filter value "5,12".
            void InitFilter(IEnumerable<AccAuth> accs)
            {
                var filters = new EntityFilterParameters();
                TempData["warning"] = message;
                filters.AddFilter<AccAuth, long>(acc => acc.Id, FilterOperator.Contains,
                    string.Join(",", accs.Select(aa => aa.Id.ToStringInvariant()).ToArray()).Replace("[", "")
                        .Replace("]", "").Trim());
                TempData["filter"] = filters;
            }

            redirect = null;
            // With no locked items the redirect stays null and the method returns false, so the
            // caller goes on with its normal path.
            if (lockedAccAuths.Count == 0) return false;
            InitFilter(lockedAccAuths);
            // The target is fixed as the LoadByFilter action of the AccAuth controller, whichever
            // action called this method.
            redirect = RedirectToAction("LoadByFilter", "AccAuth");
            return true;
        }

        /// <summary>
        /// Catches only ValidationException and passes on every other exception. The errors for
        /// each entity, keyed by long ids, are turned into warnings that send the user back to
        /// redirectUrl.
        /// </summary>
        protected ActionResult DoActionWithProcessedErrors(Func<ActionResult> action, string redirectUrl)
        {
            if (action == null) throw new ArgumentNullException("action");
            try
            {
                return action.Invoke();
            }
            catch (ValidationException v)
            {
                return GetWarningsForLedger(v.GetEntitiesErrors<long>(), redirectUrl, "");
            }
        }

        /// <summary>
        /// Loads the entity and wraps it as an AccAuthTemplate view. Editable delegations are
        /// returned as they are. Read-only ones first get their letters merged in with UnionWith,
        /// so letters already there are not added twice, and then the detail data is initialized.
        /// </summary>
        protected override object GetEntityForEdit(long id)
        {
            var entityWithExtenders = GetEntityById(id);
            var entityForEdit = IocContainer.Get<IViewRepository<AccAuthTemplate, long>>().CreateNewTemplateWithExtenders<AccAuth>(entityWithExtenders);

            var delegation = entityForEdit.Entity;
            if (!Helper.IsAccAuthReadOnly(delegation))
                return entityForEdit;

            delegation.Letters.UnionWith(Helper.GetLettersFor(delegation));
            InitializeDetails();
            return entityForEdit;
        }

        protected override ActionResult GetResultForClone(AccAuthCardModel cardModel, object entity)
        {
            // An entity that is not an EntityWithExtenders<AccAuth, long> is replaced by an empty
            // one before it is wrapped, so the clone view always gets a template.
            var ewe = entity as EntityWithExtenders<AccAuth, long> ?? new EntityWithExtenders<AccAuth, long>();
            var ewet = CreateNewTemplateWithExtenders<AccAuthTemplate>(ewe);
            return base.GetResultForClone(cardModel, ewet);
        }

        protected override int? GetActionsAvailability(object entity, int? defaultAvailability, string actionName)
        {
            // A new entity disables every action except Clone.
            if (IsNewEntity(entity) && actionName != "Clone")
                return (int)EntityActionAvailability.DisabledForNew;
            var accAuth = (entity as EntityWithExtenders<AccAuthTemplate, long>)?.Entity ?? (entity as EntityWithExtenders<AccAuth, long>)?.Entity;

            // Editable delegations add Cloneable to the default. Because defaultAvailability is an
            // int?, a null default stays null after the OR.
            if (!Helper.IsAccAuthReadOnly(accAuth))
                return base.GetActionsAvailability(entity, (int)EntityActionAvailability.Cloneable | defaultAvailability, actionName);
            
            // Read-only delegations start from zero flags: one flag for the status, plus
            // LettersGenerated when at least one non-draft letter exists. A Validated delegation
            // with letters, for example, gives FinalyValidatedAccAuth | LettersGenerated. A null
            // entity gives 0.
            int result = 0;
            if (accAuth == null) return result;

            switch (accAuth.Status)
            {
                case AccAuthStatus.Cancelled:
                    result |= (int)EntityActionAvailability.Close;
                    break;
                case AccAuthStatus.PreValidated:
                    result |= (int)EntityActionAvailability.PrevalidatedAccAuth;
                    break;
                case AccAuthStatus.Validated:
                    result |= (int)EntityActionAvailability.FinalyValidatedAccAuth;
                    break;
            }

            if (Helper.GetNoneDraftLettersFor(accAuth, false).Count > 0)
                result |= (int)EntityActionAvailability.LettersGenerated;
            return result;
        }

        protected override string GetDenyReasonMessage(MethodBase currentMethod, int? denyedAvailability)
        {
            // Submitted is only the starting value and means that none of the three status flags
            // matched. The checks run in the order Close, then PreValidated, then Validated, so
            // the first flag found decides the status.
            AccAuthStatus status = AccAuthStatus.Submitted;
            // Because denyedAvailability is an int?, a null value makes every test here false, and
            // the method ends with an empty string.
            if ((denyedAvailability & (int)EntityActionAvailability.Close) == (int)EntityActionAvailability.Close)
                status = AccAuthStatus.Cancelled;
            else if ((denyedAvailability & (int)EntityActionAvailability.PrevalidatedAccAuth) ==
                     (int)EntityActionAvailability.PrevalidatedAccAuth)
                status = AccAuthStatus.PreValidated;
            else if ((denyedAvailability & (int)EntityActionAvailability.FinalyValidatedAccAuth) ==
                     (int)EntityActionAvailability.FinalyValidatedAccAuth)
                status = AccAuthStatus.Validated;
            // When letters exist, the message includes them. Close | LettersGenerated gives the
            // canceled-with-letters text, and LettersGenerated on its own gives the plain
            // has-letters text.
            if ((denyedAvailability & (int)EntityActionAvailability.LettersGenerated) ==
                (int)EntityActionAvailability.LettersGenerated)
                switch (status)
                {
                    case AccAuthStatus.Cancelled:
                        return ALRIMEX.Web.Main.SR.DelegationIsCanceledAndHasLetters;
                    case AccAuthStatus.PreValidated:
                        return ALRIMEX.Web.Main.SR.DelegationIsPreValidatedAndHasLetters;
                    case AccAuthStatus.Validated:
                        return ALRIMEX.Web.Main.SR.DelegationIsValidatedAndHasLetters;
                    default:
                        return ALRIMEX.Web.Main.SR.DelegationHasLetters;
                }
            switch (status)
            {
                case AccAuthStatus.Cancelled:
                    return ALRIMEX.Web.Main.SR.DelegationIsCanceled;
                case AccAuthStatus.PreValidated:
                    return ALRIMEX.Web.Main.SR.DelegationIsPreValidated;
                case AccAuthStatus.Validated:
                    return ALRIMEX.Web.Main.SR.DelegationIsValidated;
            }
            return string.Empty;
        }

        protected override object GetViewEntity(long id)
        {
            // The view page gets the same entity as the edit page, including the letters merged in
            // for read-only delegations.
            return GetEntityForEdit(id);
        }

        [HttpPost]
        public override ActionResult Edit(long id,
            EntityWithExtenders<AccAuth, long> entityWithExtenders)
        {
            var redirectUrl = GetRedirect();
            // The posted data is turned into the business entity before the validity check, so
            // both the save path and the re-render path use it.
            var businessEntityWithExtenders = ControllerHelper.GetBusinessEntityWithExtenders(entityWithExtenders);
            // The lambda returns null after a successful update, so the coalescing falls through
            // to the redirect. A non-null result from the exception handling is returned instead.
            if (ModelState.IsValid)
                return DoActionWithExceptionsHandling(()=>
                {
                    UpdateEntity(businessEntityWithExtenders);
                    return null;
                },businessEntityWithExtenders, true)  ?? RedirectTo(redirectUrl);

            // Keeps the return target in ViewData, so the form shown again can still send the user
            // back to where they came from.
            ViewData["RedirectUrl"] = redirectUrl;
            var incorrectView = CreateNewTemplateWithExtenders<AccAuthTemplate>(businessEntityWithExtenders);
            return GetValidatedView(incorrectView);
        }

        public override void ConfigSecurity(ConfigurationExpression configurator)
        {
            // The base rules are set first. Create then gets the same rights as the repository's
            // CreateNewTemplate.
            if (configurator == null) throw new ArgumentNullException("configurator");
            base.ConfigSecurity(configurator);

            configurator.For<AccAuthController>(x => x.Create())
                .TheSameAsRepositoryMethod<IRepository<AccAuth, long>>(x => x.CreateNewTemplate());

            var closeActions = new System.Linq.Expressions.Expression<Func<AccAuthController, object>>[]
            {
                x => x.Close(null),
                x => x.CloseSingle(0L)
            };
            // Both cancel actions are registered twice: once requiring the CancelAuthRight
            // functional right, and once tied to the rights of the repository's Update.
            foreach (var action in closeActions)
                configurator.For(GetType(), action)
                    .RequireFunctionalRight<AccAuthRights>(new[] { typeof(CancelAuthRight) });

            foreach (var action in closeActions)
                configurator.For<AccAuthController>(action)
                    .TheSameAsRepositoryMethod<IRepository<AccAuth, long>>(x => x.Update(0L));

            // Approve and ApproveSingle are tied to the repository's ApproveForUser, so the single
            // and bulk versions are secured the same way.
            foreach (var action in new System.Linq.Expressions.Expression<Func<AccAuthController, object>>[]
                     {
                         x => x.Approve(null),
                         x => x.ApproveSingle(0L)
                     })
                configurator.For<AccAuthController>(action)
                    .TheSameAsRepositoryMethod<IAccAuthRepository>(x => x.ApproveForUser(null, 0L));

            // Disapprove and DisapproveSingle are tied to DisapproveForUser in the same way as the
            // approve pair.
            foreach (var action in new System.Linq.Expressions.Expression<Func<AccAuthController, object>>[]
                     {
                         x => x.Disapprove(null),
                         x => x.DisapproveSingle(0L)
                     })
                configurator.For<AccAuthController>(action)
                    .TheSameAsRepositoryMethod<IAccAuthRepository>(x => x.DisapproveForUser(null, 0L));
        }
    }
}
