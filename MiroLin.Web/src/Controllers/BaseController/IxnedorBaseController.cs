/*
 * Serves as the shared base for the site's MVC controllers, adding request tracking, card
 * rendering, widget lookup, redirection and error handling. On each request BeginExecute takes a
 * new id from a static counter, puts it into the logging context and PerUsageOperationCache, and
 * resolves Logger; Initialize then records the current contexts in static fields, and EndExecute
 * finally calls ClearOnEndRequest on the default binder. Card actions go through
 * SetViewModelConfiguratorInfo and CreateCardViewModel, which write configurator type, constructor
 * arguments and variation parameters into ViewData, and then through GetValidatedView. The View,
 * PartialView and Json overloads wrap every result in the Ixnedor facade types, and the View
 * overloads first store action availability in ViewData. Redirect helpers carry a return URL in a
 * "ret" route value, and OnException passes errors to a lazily created handler factory before base
 * handling.
 */
using Castle.Facilities.AspNet.SystemWeb;
using Castle.MicroKernel;
using FluentSecurity;
using MiroLin.BL;
using MiroLin.BL.Exceptions;
using MiroLin.BL.Logging;
using MiroLin.BL.Serialization;
using MiroLin.Tools;
using MiroLin.Web.ActionFilters;
using MiroLin.Web.Binders;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.ErrorHandling.ExceptionManagement;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Extenders;
using MiroLin.Web.FunctionalRights;
using MiroLin.Web.Logging;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.Request;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModels;
using MiroLin.Web.Widgets;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace MiroLin.Web.Controllers.BaseController
{
    [LogActionFilter]
    [ReadOnlyContextFilter]
    [AuthCheckFilter]
    public class IxnedorBaseController : Controller, IFluentSecurityConfigurator, IIxnedorBaseController
    {
        #region PROPERTIES

        /// <summary>
        /// default parameters for ViewModelConfigurator creation
        /// </summary>
        private object[] _vmConfiguratorCreationParams = null;
        /// <summary>
        /// The getter caches only a non-null result: the base GetVmConfiguratorCreationParamsImpl
        /// returns null, so each read calls the Impl method again until a derived override or the
        /// setter supplies an array, and setting null brings back the lazy call.
        /// </summary>
        protected object[] VmConfiguratorCreationParams { 
            get { return _vmConfiguratorCreationParams ?? (_vmConfiguratorCreationParams = GetVmConfiguratorCreationParamsImpl()); }
            set { _vmConfiguratorCreationParams = value;}
        }
        protected virtual object[] GetVmConfiguratorCreationParamsImpl()
        {
            return null;
        }

        /// <summary>
        /// Assigned in BeginExecute, so it is null in the constructor and in anything that runs
        /// before execution starts.
        /// </summary>
        protected IControllerLogger Logger { get; private set; }

        #endregion

        #region Controller events handling

        /// <summary>
        /// Runs before Initialize and before the action, so the request id and logger exist for the
        /// filters and the action body.
        /// </summary>
        protected override IAsyncResult BeginExecute(RequestContext requestContext, AsyncCallback callback, object state)
        {
            // Interlocked gives each concurrent request a distinct id from the static counter
            // shared by all controller instances.
            int requestID = System.Threading.Interlocked.Increment(ref _scopeId);
            // Once an id passes Int32.MaxValue - 100 (2147483547), the counter goes back to 0; the
            // request that crossed the limit still keeps its own id, and the 100-value margin
            // absorbs increments made by other threads between this check and the reset, so the
            // counter does not overflow into negative numbers.
            if (requestID > Int32.MaxValue - 100)
                System.Threading.Interlocked.Exchange(ref _scopeId, 0);
            // Boxed once so the logging context and the operation cache hold the same object.
            var reqId = (object)requestID;

            // The log context gets the id under "requestid" and is then bound, so log entries
            // written later in this request can carry it.
            var localCtx = MiroLin.BL.IocContainer.Get<ILogContextAppReq>();
            localCtx["requestid"] = reqId;
            localCtx.BindToContext();

            PerUsageOperationCache.SetValue("requestid", reqId);

            this.Logger = IocContainer.Get<IControllerLogger>();
            return base.BeginExecute(requestContext, callback, state);
        }

        /// <summary>
        /// The static fields below are shared by every controller instance, so they always hold the
        /// contexts of whichever controller was initialized last, on any thread.
        /// </summary>
        protected override void Initialize(RequestContext requestContext)
        {
            base.Initialize(requestContext);

            // Leaves the stored contexts unchanged when base initialization produced no controller
            // or HTTP context.
            if (ControllerContext == null || HttpContext == null)
                return;

            LastHttpContext = HttpContext;
            LastControllerContext = ControllerContext;
        }
        protected static HttpContextBase LastHttpContext;
        protected static ControllerContext LastControllerContext;

        /// <summary>
        /// Request-id counter for BeginExecute; it is changed only through Interlocked calls.
        /// </summary>
        private static volatile int _scopeId = 0;

        #endregion

        #region ViewModelConfiguration Related methods

        /// <summary>
        /// NonAction keeps MVC from exposing this generic helper as a routable action; it resolves
        /// the view repository for TEntity and passes the initialization flag straight through.
        /// </summary>
        [NonAction]
        public virtual EntityWithExtenders<TEntity, TId> CreateNewTemplateWithExtenders<TEntity, TId>(bool isWoExtendersInitialization = false)
            where TEntity : class, IEntity<TId>, new()
            where TId : IEquatable<TId>
        {
            return IocContainer.Get<IViewRepository<TEntity, TId>>().CreateNewTemplateWithAllExtenders(isWoExtendersInitialization);
        }

        /// <summary>
        /// Resolves the repository of the view-model type, not of the entity type, and asks it to
        /// build a view-model template from the given entity with its extenders.
        /// </summary>
        [NonAction]
        public virtual EntityWithExtenders<TViewModel, TId> CreateNewTemplateWithExtenders<TEntity, TId, TViewModel>(EntityWithExtenders<TEntity, TId> entity)
            where TEntity : class, IEntity<TId>, new()
            where TViewModel : class, IEntity<TId>
            where TId : IEquatable<TId>
        {
            return IocContainer.Get<IViewRepository<TViewModel, TId>>().CreateNewTemplateWithExtenders(entity);
        }

        /// <summary>
        /// Возвращает дополнительную информацию для конфигуратора модели представления.
        /// </summary>
        /// <param name="title">Наименование страницы (карточки)</param>
        /// <returns>Доп информация для конфигуратора модели представления</returns>
        protected virtual object GetAdditionalControllerInfoForVM(string title)
        {
            // Derived controllers override this to pass richer data to the configurator; the base
            // version wraps only the title.
            return new BaseAdditionalControllerInfo(title);
        }

        /// <summary>
        /// Получает параметры варьирования модели представления
        /// </summary>
        /// <param name="isForInsert">Признак того, что отображается вставка записи</param>
        /// <param name="title">(необязательно) Заголовок страницы</param>
        /// <returns>Параметры варьирования модели представления</returns>
        protected ViewModelVariationParameters GetVMVariationParameters(bool isForInsert = false, string title = "")
        {
            // The view is read-only when the controller does not implement the open
            // IBaseEditController<> interface, or when ViewData["ViewMode"] holds true; a missing
            // or non-bool ViewMode counts as false.
            var result = new ViewModelVariationParameters
                             {
                                 IsForInsert = isForInsert,
                                 IsReadOnly = !GetType().IsInstanceOfGenericInterface(typeof(IBaseEditController<>).GetGenericTypeDefinition()) || ViewData["ViewMode"] as bool? == true,
                             };
            var controllerType = GetType();
            // The assembly-qualified name lets the type be loaded again later from the stored
            // string.
            result.ActionsControllerTypeName = controllerType.AssemblyQualifiedName;
            result.AdditionalControllerInfo = GetAdditionalControllerInfoForVM(title);
            result.ControllerContext = ControllerContext;

            // if controller type is generic, set initial action controller and controller name parameters
            if (!controllerType.IsGenericType)
                return result;

            // Only generic controllers get namespace and name, and both come from the current
            // route data, so route data must include a "Namespaces" token and a "controller"
            // value.
            result.ActionsControllerNamespace = ControllerNamespace;
            result.ActionsControllerName = ControllerName;

            return result;
        }

        /// <summary>
        /// Устанавливает информацию о конфигураторе модели представления
        /// </summary>
        /// <param name="vmConfigType">Тип конфигуратора модели представления</param>
        /// <param name="isForInsert">признак <see langword="true" /> - представление для ввода новой сущности, <see langword="false" /> - для редактирования существующей</param>
        /// <param name="title">(необязательно) Заголовок страницы</param>
        protected void SetViewModelConfiguratorInfo(Type vmConfigType, bool isForInsert = false, string title = "")
        {
            // Uses the lazily computed VmConfiguratorCreationParams as the constructor arguments.
            SetViewModelConfiguratorInfo(vmConfigType, VmConfiguratorCreationParams, isForInsert, title);
        }

        /// <summary>
        /// Устанавливает информацию о конфигураторе модели представления
        /// </summary>
        /// <param name="vmConfigType">Тип конфигуратора модели представления</param>
        /// <param name="vmcCreationParams">Параметры, передаваемые конструктору конфигуратора</param>
        /// <param name="isForInsert">признак <see langword="true" /> - представление для ввода новой сущности, <see langword="false" /> - для редактирования существующей</param>
        /// <param name="title">(необязательно) Заголовок страницы</param>
        protected void SetViewModelConfiguratorInfo(Type vmConfigType, object[] vmcCreationParams, bool isForInsert = false, string title = "")
        {
            // Builds the variation parameters from the current controller and ViewData before
            // storing everything.
            SetViewModelConfiguratorInfo(vmConfigType, vmcCreationParams, GetVMVariationParameters(isForInsert, title));
        }

        /// <summary>
        /// Writes the three ViewData keys; CreateCardViewModel and SetViewModelParameters read or
        /// replace VMConfiguratorType and VMVariationParameters from the same keys.
        /// </summary>
        protected void SetViewModelConfiguratorInfo(Type vmConfigType, object[] vmcCreationParams, ViewModelVariationParameters vmVariationParam)
        {
            ViewData["VMConfiguratorType"] = vmConfigType;
            ViewData["VMConfiguratorCreationParams"] = vmcCreationParams;
            ViewData["VMVariationParameters"] = vmVariationParam;
        }

        protected void SetAdditionalData(KeyValuePair<string, object> dict)
        {
            // HttpContext.Items is an IDictionary, so adding a key already present in this request
            // throws ArgumentException instead of replacing the value.
            HttpContext.Items.Add(dict.Key, dict.Value);
        }

        /// <summary>
        /// The configurator type comes from the argument, else from ViewData["VMConfiguratorType"],
        /// else from the new model's GetViewConfiguration(); the title is taken only from models
        /// that implement IConfiguredCardModel, and other models get an empty string.
        /// </summary>
        protected TCustomCardModel CreateCardViewModel<TCustomCardModel>(bool isForInsert = false, Type vmConfiguratorType = null)
            where TCustomCardModel : DefaultCardModel, new()
        {
            var result = new TCustomCardModel();
            var entityTitle = result is IConfiguredCardModel ? ((IConfiguredCardModel)result).GetEntityTitle() : string.Empty;
            SetViewModelConfiguratorInfo(vmConfiguratorType ?? ViewData["VMConfiguratorType"] as Type ?? result.GetViewConfiguration(), isForInsert, entityTitle);
            return result;
        }

        /// <summary>
        /// Fills the card's ViewData, decides insert or edit mode, and then chooses between a bare
        /// view and a view with the model's layout.
        /// </summary>
        protected ActionResult GetValidatedView<TViewModel, TId, TCustomCardModel>(EntityWithExtenders<TViewModel, TId> entityWithExtenders, String cardName = null, Type vmConfiguratorType = null)
            where TCustomCardModel : DefaultCardModel, new()
            where TViewModel : class, IEntity<TId>, new()
            where TId : IEquatable<TId>
        {
            // A title already set by the action wins over the default one.
            ViewData["Title"] = ViewData["Title"] ?? SR.Details;
            // The first error message of each invalid field goes into ViewData as a materialized
            // list.
            ViewData["ModelState"] = GetErrorsFromModelState();
            ViewData["CardWithoutLayout"] = true;
            ViewData["RedirectUrl"] = GetRedirect();

            var isForInsert = false;
            if (entityWithExtenders?.Entity != null)
            {
                // An entity whose Id equals default(TId) is treated as new, for example an int Id
                // of 0 or a null string Id; a null wrapper or entity stays in edit mode.
                isForInsert = EqualityComparer<TId>.Default.Equals(entityWithExtenders.Entity.Id, default(TId));
            }

            var vmodel = CreateCardViewModel<TCustomCardModel>(isForInsert, vmConfiguratorType);
            #region ishook

            // isHook is true only for POST requests, compared without regard to case.
            var isHook = string.Equals(Request.HttpMethod, "POST", StringComparison.OrdinalIgnoreCase);

            // Unvalidated collections are read so that request validation does not throw on markup
            // in the values; only the key names are gathered here.
            var unvalidated = Request.Unvalidated;
            var keys = new List<string>();
            keys.AddRange(unvalidated.QueryString.AllKeys);
            keys.AddRange(unvalidated.Form.AllKeys);
            keys.AddRange(unvalidated.Cookies.AllKeys);
            keys.AddRange(Request.ServerVariables.AllKeys);

            // The match is exact and case-sensitive against every gathered key, so a key named
            // "redirecturl" does not count.
            var hasReturnUrl = keys.Any(k => string.CompareOrdinal(k, "RedirectUrl") == 0);

            #endregion

            cardName = cardName ?? vmodel.GetCardName();

            // A POST that carries RedirectUrl gets the view without the layout name; Controller's
            // two-argument View forwards to the three-argument overload, so this result is still
            // wrapped and action availability is still set.
            return isHook && hasReturnUrl
                       ? base.View(cardName, entityWithExtenders)
                       : View(cardName, vmodel.GetLayoutName(), entityWithExtenders);
        }

        /// <summary>
        /// Always renders in insert mode, without layout, using the card name of
        /// SimpleCardModel&lt;TEntity&gt;.
        /// </summary>
        [FRSecurity]
        public ActionResult GetSimpleView<TEntity>(object entity)
        {
            ViewData["CardWithoutLayout"] = true;
            var vmodel = CreateCardViewModel<SimpleCardModel<TEntity>>(isForInsert: true);
            return View(vmodel.GetCardName(), entity);
        }

        protected IEnumerable<object> GetErrorsFromModelState()
        {
            var dict = GetModelStateErrorsAsDict();
            // The pairs are boxed to object and copied into a list, so the result no longer
            // depends on later ModelState changes.
            return dict.Cast<object>().ToList();
        }
        /// <summary>
        /// Evaluated lazily: each call enumerates ModelState again and keeps only invalid fields
        /// with at least one error, taking the message of the first error only.
        /// </summary>
        IEnumerable<KeyValuePair<string, string>> GetModelStateErrorsAsDict()
        {
            var result = ModelState
                .Where(pair => !ModelState.IsValidField(pair.Key) && (pair.Value.Errors?.Any() ?? false))
                .Select(error => new KeyValuePair<string, string>(error.Key, error.Value.Errors[0].ErrorMessage));
            return result;
        }
        protected IEnumerable<String> GetModelStateErrorList()
        {
            var dict = GetModelStateErrorsAsDict();
            // Returns the messages alone, in ModelState order, without field names.
            return dict.Select(err=>err.Value);
        }

        #endregion 

        #region Controller Naming related information

        public String ControllerNamespace
        {
            // Takes the first namespace registered for the route; if the route has no "Namespaces"
            // token, the null cast leads to a NullReferenceException on indexing.
            get { return ((string[])ControllerContext.RouteData.DataTokens["Namespaces"])[0]; }
        }

        public String ControllerArea
        {
            // Returns an empty string when the route has no area token.
            get { return (ControllerContext.RouteData.DataTokens["area"] ?? String.Empty).ToString(); }
        }

        public String ControllerName
        {
            // The "controller" route value must exist, or ToString is called on null.
            get { return ControllerContext.RouteData.Values["controller"].ToString(); }
        }

        #endregion

        #region FluentSecurity-related methods and props

        /// <summary>
        /// Provides specific access rights for controller.
        /// </summary>
        /// <param name="configurator">SecurityConfigurator instance</param>
        [NonAction]
        public virtual void ConfigSecurityRepo(ConfigurationExpression configurator)
        {
        }

        /// <summary>
        /// Provides specific access rights for controller.
        /// </summary>
        /// <param name="configurator">SecurityConfigurator instance</param>
        [NonAction]
        public virtual void ConfigSecurity(ConfigurationExpression configurator)
        {
            // Controllers can override either method; the base ConfigSecurity only forwards to the
            // empty ConfigSecurityRepo.
            ConfigSecurityRepo(configurator);
        }

        #endregion

        #region Перегрузки методов View

        /// <summary>
        /// Action availability is stored in ViewData before the base view result is created and
        /// wrapped in the facade.
        /// </summary>
        protected override ViewResult View(String viewName, String masterName, object model)
        {
            SetActionsAvailability(model);
            return new IxnedorViewResultFasade(base.View(viewName, masterName, model));
        }

        protected override ViewResult View(IView view, object model)
        {
            SetActionsAvailability(model);
            return new IxnedorViewResultFasade(base.View(view, model));
        }

        /// <summary>
        /// Partial views are wrapped but do not set action availability; PartialDialogView sets it
        /// itself when it has a custom model.
        /// </summary>
        protected override PartialViewResult PartialView(String viewName, object model)
        {
            return new IxnedorPartialViewResultFasade(base.PartialView(viewName, model));
        }

        #endregion

        #region Перегрузки JsonResult с правилами вывода из IxnedorJsonResultFasade

        /// <summary>
        /// This and the next override cover the overloads with an explicit encoding and build the
        /// facade directly.
        /// </summary>
        protected override System.Web.Mvc.JsonResult Json(object data, string contentType, Encoding contentEncoding)
        {
            return new IxnedorJsonResultFasade
            {
                ContentType = contentType,
                ContentEncoding = contentEncoding,
                Data = data
            };
        }

        protected override System.Web.Mvc.JsonResult Json(object data, string contentType, Encoding contentEncoding, JsonRequestBehavior behavior)
        {
            return new IxnedorJsonResultFasade
            {
                ContentType = contentType,
                ContentEncoding = contentEncoding,
                Data = data,
                JsonRequestBehavior = behavior
            };
        }

        /// <summary>
        /// These static overloads hide the base instance ones so that every Json call returns
        /// IxnedorJsonResultFasade. Overloads without an encoding leave ContentEncoding unset.
        /// </summary>
        protected new static System.Web.Mvc.JsonResult Json(object data, JsonRequestBehavior behavior)
        {
            return new IxnedorJsonResultFasade
            {
                Data = data,
                JsonRequestBehavior = behavior
            };
        }

        protected new static System.Web.Mvc.JsonResult Json(object data, String contentType)
        {
            return new IxnedorJsonResultFasade
            {
                Data = data,
                ContentType = contentType
            };
        }

        protected new static System.Web.Mvc.JsonResult Json(object data)
        {
            return new IxnedorJsonResultFasade
            {
                Data = data
            };
        }

        protected new static System.Web.Mvc.JsonResult Json(object data, string contentType, JsonRequestBehavior behavior)
        {
            return new IxnedorJsonResultFasade
            {
                Data = data,
                ContentType = contentType,
                JsonRequestBehavior = behavior
            };
        }

        #endregion

        #region Методы генерачии диалогового окна о разном

        /// <summary>
        /// Always renders the "Dialog" partial with an ActionResultViewModel; availability is
        /// computed only for a non-null custom dialog model.
        /// </summary>
        public PartialViewResult PartialDialogView(
            string customDialogPartialViewName = null, object customDialogViewModel = null,
            String dialogMessage = null, String dialogTitle = null, bool doReloadAfterDialog = false,
            string mixedResultRedirectUrl = null)
        {
            if (customDialogViewModel != null)
                SetActionsAvailability(customDialogViewModel);
            return PartialView("Dialog",
                          new ActionResultViewModel
                              {
                                  DialogMessage = dialogMessage,
                                  DialogTitle = dialogTitle,
                                  CustomDialogPartialViewName = customDialogPartialViewName,
                                  CustomDialogViewModel = customDialogViewModel,
                                  DoReloadAfterDialog = doReloadAfterDialog,
                                  MixedResultRedirectUrl = mixedResultRedirectUrl
                              });
        }

        #endregion

        #region GetWidgetCompleteView

        /// <summary>
        /// Looks first among registered widget handlers and then among virtual widget providers,
        /// and returns the first match; when nothing matches it returns an empty partial result.
        /// </summary>
        [ReadOnlyContext]
        public PartialViewResult GetWidgetCompleteView(string widgetName, Dictionary<string, string> prms)
        {
            var widgetsHandlers = IocContainerExt.GetWidgetsHandlers();
            foreach (var handler in widgetsHandlers)
            {
                // A handler matches when the controller part of its component name starts with
                // widgetName + "Handler", ignoring case; for widgetName "News", a controller part
                // "NewsHandler" matches.
                var hn = new UrlPathInfo(handler.ComponentModel.ComponentName.Name,true);
                if (!hn.Controller.StartsWith(widgetName + "Handler", StringComparison.InvariantCultureIgnoreCase))
                    continue;
                var controller = IocContainer.Get<IWidgetHandler>(handler.ComponentModel.ComponentName.Name);
                try
                {
                    // Without the needed rights the method calls itself for the "WidgetNoRights"
                    // widget and passes the display name as textToDisplay.
                    return controller.NeededRightsGranted
                               ? controller.GetWidgetView(prms, Url)
                               : GetWidgetCompleteView("WidgetNoRights",
                                                       new Dictionary<string, string>
                                                           {
                                                               {"textToDisplay", controller.DisplayName}
                                                           });
                }
                finally
                {
                    // The finally block releases the resolved handler back to the container on
                    // return and on exception alike.
                    IocContainer.Release(controller);
                }
            }

            // попробуем найти, в списке внешних виджетов
            var virtualWidgets = IocContainerExt.GetVirtualWidgetsProviders();
            foreach (var virtualWidget in virtualWidgets)
            {
                var widgetProvider = IocContainer.Get<IVirtualWidgetProvider>(virtualWidget.ComponentModel.ComponentName.Name);
                try
                {
                    // A provider returns null for a widget name it does not know, and the search
                    // moves on to the next provider.
                    var widgetViaProvider = widgetProvider.GetVirtualWidget(widgetName);

                    if (widgetViaProvider != null)
                    {
                        return widgetViaProvider.NeededRightsGranted
                                   ? widgetViaProvider.GetWidgetView(prms, Url)
                                   : GetWidgetCompleteView("WidgetNoRights",
                                                           new Dictionary<string, string>
                                                               {
                                                                   {"textToDisplay", widgetViaProvider.DisplayName}
                                                               });
                    }
                }
                finally
                {
                    // Each provider is released after use, whether or not it supplied the widget.
                    IocContainer.Release(widgetProvider);
                }
            }
            return new EmptyPartialViewResult();
        }

        #endregion

        #region  заглушка -реакция нет отсутствующее действие

        /// <summary>
        /// One static EmptyResult instance serves every NoAction call.
        /// </summary>
        protected static readonly ActionResult _emptyActResult = new EmptyResult();

        [FRSecurity]
        public ActionResult NoAction()
        {
            return _emptyActResult;
        }

        #endregion

        #region методы по простановке доступности действий для карточки

        /// <summary>
        /// действия над карточкой (доступ к действиям Edit/New/Delete )
        /// </summary>
        public enum ControllerActions
        {
            Index,
            View,
            Details,
            Edit,
            Create,
            Clone,
            Delete
        }

        #region Отложенная инициализация фабрики обработчиков исключений

        /// <summary>
        /// Created on first access to ExceptionHandlerFactory and then reused by this controller
        /// instance.
        /// </summary>
        private IExceptionHandlerFactory _exceptionHandlerFactory = null;

        /// <summary>
        ///  Фабрика обработчиков исключений контроллеров MVC
        /// </summary>
        protected IExceptionHandlerFactory ExceptionHandlerFactory =>
            _exceptionHandlerFactory ?? (_exceptionHandlerFactory = new ExceptionHandlerFactory());

        #endregion


        /// <summary>
        /// Runs SetActionsAvailability(object) by ViewData(["ViewMode"] key) as readOnly mode for AccessRightsDictionary lookup.
        /// </summary>
        /// <param name="entity">Entity for retrieving its' runtime type key for AccessRigntsDictionary's key</param>
        /// <param name="defaultAvailability">Default action availability (Edit, New, Delete). Checks 
        /// controller's methods in this order: Index, Details (if entity != null), Edit (if doEditMode && entity != null), Create (if entity != null), Delete (if entity != null) </param>
        protected void SetActionsAvailability(object entity, int? defaultAvailability = null)
        {
            // Without an explicit default, ActionsFactory supplies one from the entity and from
            // ViewData["ViewMode"] being true; the virtual GetActionsAvailability can then refine
            // it before it is stored.
            defaultAvailability = defaultAvailability ?? ActionsFactory.GetDefaultActionAvailabilityMode(entity, ViewData["ViewMode"] as bool? == true);
            ViewData["ActionsAvailability"] = GetActionsAvailability(entity, defaultAvailability, String.Empty);
        }

        /// <summary>
        /// Получает доступность для действий над текущей карточкой (Edit, New, Delete) по правилам FluentSecurity
        /// </summary>
        /// <param name="entity">Entity for retrieving its' runtime type key for AccessRigntsDictionary's key</param>
        /// <param name="defaultAvailability">Default action availability (Edit, New, Delete). Checks 
        /// controller's methods in this order: Index, Details (if entity != null), Edit (if doEditMode && entity != null), Create (if entity != null), Delete (if entity != null) </param>
        /// <param name="actionName">mapping action name</param>
        /// <returns>Флаги доступности действий над карточкой</returns>
        protected virtual int? GetActionsAvailability(object entity, int? defaultAvailability, string actionName)
        {
            // The base version returns the default unchanged; derived controllers override it to
            // apply rights.
            return defaultAvailability;
        }

       

        protected static bool IsNewEntity(object entity)
        {
            // A null entity never counts as new; other values are checked through their runtime
            // type.
            if (entity == null)
                return false;
            return entity.GetType().IsNewEntityWithExtenders(entity);
        }

        #endregion

        #region обёртки для установки парамметров для показа карточек

        protected void SetViewModelParameters(Type vmConfigType, bool isForInsert)
        {
            ViewData["VMConfiguratorType"] = vmConfigType;
            // Reuses any variation parameters already in ViewData and changes only IsForInsert, so
            // the other fields set earlier are kept.
            var vmVariationParam = ViewData["VMVariationParameters"] as ViewModelVariationParameters ?? new ViewModelVariationParameters();
            vmVariationParam.IsForInsert = isForInsert;
            ViewData["VMVariationParameters"] = vmVariationParam;
        }


        #endregion

        #region Redirection Related Methods

        protected string GetRedirect(string controllerForDefaultIndexAction=null)
        {
            return RedirectionHelper.GetRedirect(this, controllerForDefaultIndexAction);
        }

        
        protected bool TryAddRedirection(MethodBase currentMethod, IEnumerable<Object> parameters, out RedirectResult result)
        {
            // The method is needed because its name becomes the action name and its parameter
            // names become route keys.
            if (currentMethod == null)
                throw new ArgumentNullException("currentMethod");
            var actionName = currentMethod.Name;
            RouteValueDictionary routeValueDictionary = GetMethodParamsRouteValueDictionary(currentMethod, parameters);
            return TryAddRedirection(actionName, routeValueDictionary, out result);
        }

        private bool TryAddRedirection(string methodName, RouteValueDictionary parameters, out RedirectResult result)
        {
            // The computed return URL is always stored in ViewData, whichever branch follows.
            var ret = GetRedirectUrlWoDuplicateCurrentActionUrl(methodName, parameters);
            ViewData["RedirectUrl"] = ret;

            // Redirects to the same action only when there is no return URL and the helper says
            // one is needed; the new URL then carries a "ret" route value.
            if (string.IsNullOrWhiteSpace(ret) && RedirectionHelper.IsRedirectionNeeded(Request))
            {
                RedirectionHelper.AddTempRedirect(TempData);
                parameters = parameters ?? new RouteValueDictionary();
                // RouteValueDictionary.Add throws if parameters already contain a "ret" key.
                parameters.Add("ret", ret);                
                var actionUrl = Url.Action(methodName, parameters);
                result = Redirect(actionUrl);
                return true;
            }
            // Without a redirect, the temporary redirect marker is removed from TempData.
            RedirectionHelper.RemoveTempRedirect(TempData);
            result = null;
            return false;
        }

        /// <summary>
        /// Values are matched to parameter names by position: for Edit(int id, string ret) and
        /// values {5, "x"} the result is {id = 5, ret = "x"}. The values must be non-null and no
        /// more numerous than the parameters.
        /// </summary>
        static RouteValueDictionary GetMethodParamsRouteValueDictionary(MethodBase method, IEnumerable<Object> parameters)
        {
            var result = new RouteValueDictionary();
            var paramsInfo = method.GetParameters();
            if (paramsInfo.Length == 0)
                return result;
            var iter = 0;
            parameters.ToList().ForEach(p => result.Add(paramsInfo[iter++].Name, p));
            return result;
        }

        private String GetRedirectUrlWoDuplicateCurrentActionUrl(String methodName, RouteValueDictionary parameters)
        {
            var ret = GetRedirect();
            var actionUrl = Url.Action(methodName, parameters);
            // Returns the URL unchanged unless it starts with the current action URL plus "?ret="
            // and has more after it; the prefix length is actionUrl.Length + 5.
            if (ret == null || actionUrl == null || !ret.StartsWith(actionUrl + "?ret=", StringComparison.InvariantCulture) || ret.Length <= actionUrl.Length + "ret".Length + 2)
                return ret;
            // For action "/Card/Edit/5" and return "/Card/Edit/5?ret=%2FCard%2FIndex", the
            // 17-character prefix is cut and the rest decodes to "/Card/Index", so the user is not
            // sent back to the action they are on.
            return HttpUtility.UrlDecode(ret.Substring(actionUrl.Length + "ret".Length + 2));
        }

        protected ContentResult GetSecureJsonResult(object jsonObject)
        {
            // The "while(1);" prefix keeps the body from running as a script; clients must strip
            // these 9 characters before parsing the JSON.
            return Content("while(1);" + JSON.SerializeObject(jsonObject), "application/json");
        }

        protected ActionResult RedirectTo(string redirectUrl, string controllerName = null, Func<bool> additionalRedirectUrlCheck = null)
        {
            // The given URL is used only when it is non-empty and the extra check is absent or
            // returns false; a check returning true forces the Index fallback.
            if (!string.IsNullOrEmpty(redirectUrl) && (additionalRedirectUrlCheck == null || !additionalRedirectUrlCheck()))
            {
                // AJAX callers get the target in a prefixed JSON body, and other requests get an
                // HTTP redirect.
                return Request.IsAjaxRequest() ? 
                    GetSecureJsonResult(new { redirectUrl }) :
                    Redirect(redirectUrl);
            }
            // Falls back to Index of the current controller, or of controllerName when one is
            // given.
            return Request.IsAjaxRequest() ? 
                GetSecureJsonResult(new { redirectUrl = (controllerName == null) ? Url.Action("Index") : Url.Action("Index", controllerName) }) :
                (controllerName == null)? RedirectToAction("Index") : RedirectToAction("Index", controllerName);
        }

        #endregion

        #region call extender interface

        /// <summary>
        /// Base execution finishes first; then, if the global default binder is a
        /// ConfigurableModelBinder, its ClearOnEndRequest is called.
        /// </summary>
        protected override void EndExecute(IAsyncResult asyncResult)
        {
            base.EndExecute(asyncResult);
            (ModelBinders.Binders.DefaultBinder as ConfigurableModelBinder)?.ClearOnEndRequest();
        }
        #endregion

        protected string GetUrlPrefix()
        {
            // Appends a slash to the base URL so relative paths can be added directly.
            return RequestHelper.GetSXABaseUrl() + "/";
        }

        /// <summary>
        /// When the factory has no handler for the exception, only base handling runs.
        /// </summary>
        protected override void OnException(ExceptionContext filterContext)
        {
            // обработка исключения с помощью подходящего обработчика
            ExceptionHandlerFactory.GetHandler(filterContext)?.HandleException();

            // вызов базового метода для предоставления остальным обработчикам (например, по умолчанию) возможности выполнить свою работу
            base.OnException(filterContext);
        }
    }
}
