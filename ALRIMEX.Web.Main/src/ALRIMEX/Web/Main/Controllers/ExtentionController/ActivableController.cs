/*
 * Drives activation and deactivation of an entity and its extenders through a two-step dialog
 * flow. ActivateEntity and DeactivateEntity check whether the entity or any extender allows the
 * change, then return a dialog whose URL leads either to the GET card action or to the error page.
 * The GET card builds and initializes a deactivation view model. The POST runs the change in one
 * session transaction, extenders first and then the main entity, through DoAction, which resolves
 * a generic activator/deactivator from the container. Validation failures are mapped back onto
 * ModelState keys that match the posted form fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using System.Web.Routing;
using MiroLin.BL;
using MiroLin.BL.Exceptions;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Logging.UserActivity;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.FunctionalRights;
using MiroLin.Web.Logging;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.ViewModels;
using MiroLin.Web.ViewModelConfiguration;
using ALRIMEX.Web.Main.Models;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace ALRIMEX.Web.Main.Controllers.ExtentionController
{
    public class ActivableController<TEntity, TEntityVM, TId, TFRContainer, TModel, TCardModel, TDeactivationViewModel, TDeactivationViewModelConfigurator> : BaseExtentionController<TEntityVM, TId, TFRContainer, TModel, TCardModel>
        , IEntityActivableController<TEntityVM, TId>
        , IEntityActivableController<TId>
        , IControllerWithAdditionalEntityCode
        where TEntity : Entity<TId>, IEntityActivable, new()
        where TEntityVM : Entity<TId>, IEntityActivable, new()
        where TId : IEquatable<TId>
        where TFRContainer : FunctionalRightsContainer, IReadRights
        where TModel : BaseReadOnlyModel<TEntityVM, TId>
        where TCardModel : DefaultCardModel, new()
        where TDeactivationViewModel : class, IEntity<TId>, IDeactivationMainViewModel<TEntity>, new()
        where TDeactivationViewModelConfigurator : ViewModelConfiguratorForVMwithExtenders<TDeactivationViewModel, TEntity, TId>
    {
        /// <summary>
        /// DoDeactivate passes this name to DoAction, which compares it with nameof(Activate) to
        /// choose the operation.
        /// </summary>
        private static string DeactivateActionName { get { return nameof(Deactivate); } }

        /// <summary>
        /// DoActivate passes this name, so DoAction calls Activate on the resolved
        /// activator/deactivator.
        /// </summary>
        private static string ActivateActionName { get { return nameof(Activate); } }

        /// <summary>
        /// The direct cast throws InvalidCastException for an extender that does not implement
        /// IEntityActivable; the callers' ?. only covers a null extender value.
        /// </summary>
        private static IEntityActivable ExtenderAsActivable(IEntityExtender ext)
        {
            return (IEntityActivable) ext;
        }

        [FRSecurity]
        [DisplayEntityName(nameof(SR.Deactivate), typeof (SR))]
        [ActionTypeActivityLog(ActionType.Deactivated)]
        public ActionResult DeactivateEntity(TId id)
        {
            var modelWithExtenders = GetWithExtenders(id);

            // True when at least one extender reports it can be deactivated. The extenders' own
            // reason messages are discarded, so only the main entity's reasons reach the error
            // page.
            var hasCanActivateOrDeactivateExtenders = modelWithExtenders.Extenders.Any(x =>
            {
                IList<string> implOperationErrorMessages;
                return ExtenderAsActivable(x.Value)?.CanDeactivate(out implOperationErrorMessages) ?? false;
            });

            IList<string> reasonMessages;
            // The single | evaluates the entity check even when an extender already allowed it.
            // The dialog opens the card when either side allows the change; for example, an entity
            // that refuses with one extender that agrees still opens the Deactivate card.
            if (modelWithExtenders.Entity.CanDeactivate(out reasonMessages) | hasCanActivateOrDeactivateExtenders)
            {
                // Пока без бизнес-правил кроме Id
                return PartialDialogView(null, null, null, null, false, Url.Action(nameof(Deactivate), new { Id = id }));
            }

            // The reasons list is expanded by CreateRouteValueDictionary into indexed keys such as
            // reasonMessages[0], so the error action can bind them back into its
            // IEnumerable<string> parameter.
            var parameters = CreateRouteValueDictionary(new KeyValuePair<string, object>(nameof(id), id), new KeyValuePair<string, object>("isErrorForDeactivation", true), new KeyValuePair<string, object>("reasonMessages", reasonMessages));
            var actionUrl = Url.Action(nameof(ActivationDeactivationError), parameters);
            return PartialDialogView(null, null, null, null, false, actionUrl);
        }

        [FRSecurity]
        [HttpGet]
        public ActionResult Deactivate(TId id)
        {
            // The same check as DeactivateEntity is repeated here, so requesting the card URL
            // directly still falls through to the error page when nothing can be deactivated.
            var entity = GetWithExtenders(id);

            var hasCanActivateOrDeactivateExtenders = entity.Extenders.Any(x =>
            {
                IList<string> implOperationErrorMessages;
                return ExtenderAsActivable(x.Value)?.CanDeactivate(out implOperationErrorMessages) ?? false;
            });
            IList<string> reasonMessages;
            if (!entity.Entity.CanDeactivate(out reasonMessages) && !hasCanActivateOrDeactivateExtenders)
            {
                return ActivationDeactivationError(id, true, reasonMessages);
            }
            
            ViewData["Title"] = SR.Deactivation;
            // Passing true makes GetEntity call InitForDeactivation on the entity and on every
            // extender that supports it.
            var viewModel = GetEntity(id, true);
            return View("DefaultCard", "_CardFormLayout", viewModel);
        }

        [FRSecurity]
        [HttpPost]
        public ActionResult Deactivate(EntityWithExtenders<TDeactivationViewModel, TId> entity)
        {
            if (entity== null) throw new ArgumentNullException("entity");
            return DoActivateDeactivate(entity, DoDeactivate);
        }

        /// <summary>
        /// Returns false when the posted model is still Active, which counts as a failed extender
        /// in DoActivateDeactivate. Otherwise it persists the change and returns true.
        /// </summary>
        private bool DoDeactivate(IEntityActivableModel model)
        {
            if (model.Active)
            {
                return false;
            }
            DoAction(model, DeactivateActionName);
            return true;
        }

        [FRSecurity]
        [DisplayEntityName(nameof(SR.Activate), typeof(SR))]
        [ActionTypeActivityLog(ActionType.Modify)]
        public ActionResult ActivateEntity(TId id)
        {
            var modelWithExtenders = GetWithExtenders(id);

            var hasCanActivateOrDeactivateExtenders = modelWithExtenders.Extenders.Any(x =>
            {
                IList<string> implOperationErrorMessages;
                return ExtenderAsActivable(x.Value)?.CanActivate(out implOperationErrorMessages) ?? false;
            });

            IList<string> reasonMessages;
            if (modelWithExtenders.Entity.CanActivate(out reasonMessages) | hasCanActivateOrDeactivateExtenders)
            {
                // Пока без бизнес-правил кроме Id
                return PartialDialogView(null, null, null, null, false, Url.Action(nameof(Activate), new { Id = id }));
            }
            var parameters = CreateRouteValueDictionary(new KeyValuePair<string, object>(nameof(id), id), new KeyValuePair<string, object>("isErrorForDeactivation", false), new KeyValuePair<string, object>("reasonMessages", reasonMessages));
            var actionUrl = Url.Action(nameof(ActivationDeactivationError), parameters);
            return PartialDialogView(null, null, null, null, false, actionUrl);
        }

        [FRSecurity]
        [HttpGet]
        public ActionResult Activate(TId id)
        {
            var entity = GetWithExtenders(id);

            var hasCanActivateOrDeactivateExtenders = entity.Extenders.Any(x =>
            {
                IList<string> implOperationErrorMessages;
                return ExtenderAsActivable(x.Value)?.CanActivate(out implOperationErrorMessages) ?? false;
            });

            IList<string> reasonMessages;
            if (!entity.Entity.CanActivate(out reasonMessages) && !hasCanActivateOrDeactivateExtenders)
            {
                return ActivationDeactivationError(id, false, reasonMessages);
            }
            ViewData["Title"] = SR.Activation;
            var viewModel = GetEntity(id, false);
            return View("DefaultCard", "_CardFormLayout", viewModel);
        }

        [FRSecurity]
        [HttpPost]
        public ActionResult Activate(EntityWithExtenders<TDeactivationViewModel, TId> entity)
        {
            if (entity == null) throw new ArgumentNullException("entity");
            return DoActivateDeactivate(entity, DoActivate);
        }

        /// <summary>
        /// An inactive model returns true only when it is an extender, so an extender left inactive
        /// does not block the main entity. The main entity's return value is never read by the
        /// caller.
        /// </summary>
        private bool DoActivate(IEntityActivableModel model)
        {
            if (!model.Active)
            {
                return model.GetType().IsImplementInterface(typeof(IEntityExtender));
            }
            DoAction(model, ActivateActionName);
            return true;
        }

        /// <summary>
        /// Used only by the error page, where the entity is needed without its extenders.
        /// </summary>
        private static TEntity GetById(TId id)
        {
            return IocContainer.Get<IRepository<TEntity, TId>>().Get(id, EagerLoadingMode.CascadeDetails | EagerLoadingMode.FirstLevelRelations);
        }

        private static EntityWithExtenders<TEntity, TId> GetWithExtenders(TId id)
        {
            return IocContainer.Get<IRepository<TEntity, TId>>().GetWithExtenders(id, EagerLoadingMode.CascadeDetails | EagerLoadingMode.FirstLevelRelations);
        }

        /// <summary>
        /// Loads the entity with its extenders, converts it into the deactivation view model and
        /// runs the activation or deactivation initializer on every part that implements
        /// IDeactivationInit.
        /// </summary>
        private EntityWithExtenders<TDeactivationViewModel, TId> GetEntity(TId id, bool forDeactivation)
        {
            ViewData["RedirectUrl"] = GetRedirect();
            JavascriptHelper.AddCardScript(ViewData, "deactivation");

            // Makes the card render with the deactivation configurator instead of the controller's
            // default card configuration.
            SetViewModelConfiguratorInfo(typeof(TDeactivationViewModelConfigurator));

            var entity = IocContainer.Get<IRepository<TEntity, TId>>().GetWithExtenders(id, EagerLoadingMode.CascadeDetails | EagerLoadingMode.FirstLevelRelations);
            var viewModel = CreateNewTemplateWithExtenders<TEntity, TId, TDeactivationViewModel>(entity);

            // A view model that asks for user-defined fields to be deactivated is rejected.
            // Otherwise any UDFs are cleared from the view model.
            if (viewModel.Entity.DeactivateUdf)
            {
                throw new NotSupportedException();
            }
            viewModel.UDFs?.Clear();

            void _doInit(IDeactivationInit ent)
            {
                if (forDeactivation) ent.InitForDeactivation();
                else ent.InitForActivation();
            }

            _doInit(viewModel.Entity);
            // Extenders that do not implement IDeactivationInit are left as they were built.
            foreach (var e in viewModel.Extenders)
            {
                var ent = e.Value as IDeactivationInit;
                if (ent != null)
                    _doInit(ent);
            }

            return viewModel;
        }

        /// <summary>
        /// Converts the view model to its BL model and uses the first generic argument of that
        /// model's base type as the entity type. For example, with a BL model X derived from
        /// Base&lt;Foo&gt;, it resolves IEntityActivatorDeactivator&lt;X, Foo, TId&gt;. A
        /// non-generic base type makes GetGenericArguments()[0] throw.
        /// </summary>
        private static void DoAction(IEntityActivableModel model, string actionName)
        {
            var convertor = model as IDeativationViewModel2DeactivationBlModel;
            if (convertor is null)
            {
                throw new BLException(model.GetType().Name + " doesn't implement " + nameof(IDeativationViewModel2DeactivationBlModel));
            }
            var modelToSave = convertor.Convert2BlModel();
            var typeEnt = modelToSave.GetType();
            var t = typeEnt.BaseType.GetGenericArguments()[0];
            var p = (IEntityActivatorDeactivator) IocContainer.Get(
                typeof (IEntityActivatorDeactivator<,,>).MakeGenericType(new [] { typeEnt, t, typeof(TId)})
                );

            // Returns without change when the stored entity is missing or is already in the posted
            // Active state, so posting the same state twice does nothing.
            var ent = p.GetEntityFromDB(modelToSave) as IEntityActivable;
            if ((ent == null) || (ent.Active == model.Active))
            {
                return;
            }

            // A false result from either operation raises a BLException, which
            // DoActivateDeactivate turns into a model error.
            var isCompleted = actionName == nameof(Activate) ? p.Activate(modelToSave) : p.Deactivate(modelToSave);
            if (!isCompleted)
            {
                throw new BLException("Cannot deactivate " + LocalizationHelper.GetEntityCaption(t));
            }
        }
        /// <summary>
        /// Any exception thrown inside the transaction is caught here, added to ModelState and
        /// answered by re-rendering the card. On success the client receives JSON with the Index
        /// URL.
        /// </summary>
        private ActionResult DoActivateDeactivate(EntityWithExtenders<TDeactivationViewModel, TId> entity, Func<IEntityActivableModel, bool> action)
        {
            if (!ModelState.IsValid)
            {
                return GetValidatedView<TDeactivationViewModel, TId, ConfiguredCardModel<TDeactivationViewModelConfigurator>>(entity);
            }

            var allExtendersActionWasSuccess = true;
            ActionResult res = null;
            try
            {
                IocContainer.Get<ISessionHelper>().DoInTransaction(
                    () =>
                    {
                        // Null extender values are skipped. Because action runs before &=, every
                        // extender is processed even after one has failed.
                        foreach (var e in entity.Extenders.Values.Where(x => x != null))
                        {
                            var success = action((IEntityActivableModel)e);
                            allExtendersActionWasSuccess &= success;
                        }

                        // The main entity is changed only when every extender succeeded. Otherwise
                        // an exception is raised only if the main entity was posted as inactive,
                        // that is, for deactivation.
                        if (allExtendersActionWasSuccess)
                        {
                            action(entity.Entity);
                        }
                        else if (!entity.Entity.Active)
                        {
                            throw new BLException("You must successfully deactivate all extenders for deactivation");
                        }
                    });
            }
            catch (Exception e)
            {
                // Positions in this list follow Extenders.Values. Null extenders (and a posted extender form, which has no Master) become
                // typeof(Object) so the indices stay aligned with the posted Extenders[i] fields.
                var extenderTypes = entity.Extenders.Values
                    .Select(x => x?.Master?.GetType() ?? typeof(Object))
                    .ToList();
                // Each invalid entity's type is looked up among the extender master types. An
                // index of -1 attaches the error to the main entity as Entity.Name. A hit at index
                // 1 gives the key Extenders[1].Value.Name.
                if (e.InnerException is ValidationException valEx)
                {
                    foreach (var i in valEx.InvalidEntities)
                    {
                        var extenderTypeIdx = extenderTypes.IndexOf(i.Key.GetType());
                        // Drops results that have neither a property name nor a message. A result
                        // without a property name keeps the empty key and becomes a model-level
                        // error.
                        var messages = i.Value
                            .Where(r => r.PropertyName != null || !string.IsNullOrEmpty(r.Message))
                            .ToImmutableArray();
                        foreach (var r in messages)
                        {
                            var entityTypeName = string.Empty;
                            if (r.PropertyName!.IsNullOrEmpty() == false)
                            {
                                entityTypeName = extenderTypeIdx == -1 ? $"Entity.{r.PropertyName}"
                                                                       : $"Extenders[{extenderTypeIdx.ToStringInvariant()}].Value.{r.PropertyName}";
                            }

                            ModelState.AddModelError(entityTypeName, r.Message);
                        }
                    }
                }
                else
                {
                    // Any other failure is shown under the Entity key, using the inner exception's
                    // message when there is one.
                    ModelState.AddModelError(nameof(entity.Entity), (e.InnerException ?? e).GetMessageToDisplay());
                }
                res = GetValidatedView<TDeactivationViewModel, TId, ConfiguredCardModel<TDeactivationViewModelConfigurator>>(entity);
            }
            // res is still null only when no exception occurred, so the success path returns the
            // redirect JSON.
            return res ?? IxnedorBaseController.Json(new { url = Url.Action("Index") });
        }

        /// <summary>
        /// Adds Deactivate and Activate as single-selection entries in the More submenu under the
        /// Activation subgroup. The lambdas name the target actions, and the client function opens
        /// the card in the browser.
        /// </summary>
        protected override void FillActions(UserActionsModel model)
        {
            if (model == null) throw new ArgumentNullException(nameof(model));
            base.FillActions(model);

            model.AddSubmenuAction(() => DeactivateEntity(default(TId)), ActionSelectionType.Single, MiroLin.Web.SR.More, false,
                    false, null, true, int.MinValue, -2147483644,
                    null, null, ControllerNamespace, ControllerName, ButtonType.Tetriary, null, null)
                .SetSubGroupName(() => SR.Activation)
                .SetClientFunction("braderex.moduleData[\"braderex.deactivation\"].instance.openCard");

            model.AddSubmenuAction(() => ActivateEntity(default(TId)), ActionSelectionType.Single, MiroLin.Web.SR.More, false,
                    false, null, true, int.MinValue, -2147483644, null,
                    null, ControllerNamespace, ControllerName, ButtonType.Tetriary, null, null)
                .SetSubGroupName(() => SR.Activation)
                .SetClientFunction("braderex.moduleData[\"braderex.deactivation\"].instance.openCard");
        }

        /// <summary>
        /// Expands every ICollection value into indexed keys: a list of two strings under
        /// reasonMessages yields reasonMessages[0] and reasonMessages[1]. Strings and other values
        /// are added under their own key, and a repeated key makes RouteValueDictionary.Add throw.
        /// </summary>
        private static RouteValueDictionary CreateRouteValueDictionary(params KeyValuePair<string, object>[] vals)
        {
            var route = new RouteValueDictionary();
            foreach(var val in vals)
            {
                var cc = val.Value as ICollection;
                if(cc != null)
                {
                    var subVals = cc.MakeTypedEnumerable().AsList();
                    var paramName = val.Key;
                    for (var i = 0; i < cc.Count; i++)
                    {
                        var item = subVals[i];
                        route.Add($"{paramName}[{i.ToStringInvariant()}]", item);
                    }
                }
                else
                {
                    route.Add(val.Key, val.Value);
                }
            }
            return route;
        }

        /// <summary>
        /// Builds the error page text from the entity caption and an identifying value. That value
        /// is the Code when the entity implements IEntityWithCode, otherwise the first existing
        /// Code or Description property, and Id as the last choice.
        /// </summary>
        public ActionResult ActivationDeactivationError(TId id, bool isErrorForDeactivation, IEnumerable<string> reasonMessages)
        {
            var returnUrl = GetRedirect() ?? Url.Action("Index");
            var ent = GetById(id);

            var entityCaption = LocalizationHelper.GetEntityCaption(typeof(TEntityVM));
            var type = typeof(TEntityVM);
            
            // Properties are looked up on TEntityVM in the order given. GetPropertyOrRaise is used
            // for Id, so a missing Id raises instead of returning null.
            string _getFirstPropVal(string[] propNames)
            {
                foreach (string name in propNames)
                {
                    PropertyInfo pi = type.GetProperty(name);
                    if (pi != null)
                    {
                        return pi.GetValue(ent).ToString();
                    }
                }
                return type.GetPropertyOrRaise(nameof(ent.Id)).GetValue(ent).ToString();
            }

            string entityCodeValue = ent is IEntityWithCode entWithCode
                                     ? entWithCode.Code
                                     : _getFirstPropVal(new [] { nameof(entWithCode.Code), nameof(IHasPredefinedDescription.Description) });
            // The template is formatted with the invariant culture, and its single placeholder
            // receives the caption and the code joined by a space.
            var template = isErrorForDeactivation ? SR.DeactivationErrMsg : SR.ActivationErrMsg;            
            var message = string.Format(Cult.Inv(), template, $"{entityCaption} {entityCodeValue}");
            

            var actionData = new DeactivationErrorModel()
                             {
                                 Message = message,
                                 ReturnUrl = returnUrl,
                                 ReasonMessages = reasonMessages
                             };
            return View("ActivationDeactivationError", actionData);
        }

        /// <summary>
        /// Returns an empty string when the object has no Source property. Otherwise it asks a
        /// configurator built from TCardModel's view configuration for the caption id of Source.
        /// The result is null when that configurator does not implement
        /// IViewModelConfiguratorWithCaptionId.
        /// </summary>
        public string GetCaptionId(object entity)
        {
            var entityId = string.Empty;
            var sourceProperty = entity.GetType().GetProperty("Source");
            if (sourceProperty == null)
            {
                return entityId;
            }

            entity = sourceProperty.GetValue(entity);
            // The configurator is created only for this lookup and is disposed when the using
            // block ends.
            using (var vmConfigurator = ViewModelFactory.CreateViewModelConfigurator(
                     Activator.CreateInstance<TCardModel>().GetViewConfiguration(), GetVMVariationParameters(false)
                   ))
            {
                entityId = (vmConfigurator as IViewModelConfiguratorWithCaptionId)?.GetCaptionId(entity);
            }

            return entityId;
        }
    }
}
