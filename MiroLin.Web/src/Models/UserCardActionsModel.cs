/*
 * Holds the actions of an entity card and registers them from controller-call expressions or from
 * client-side function names. Expression registration builds a descriptor with card defaults and
 * reads a ValidationScope attribute from the called method or from the same-signature method on
 * the controller type. It then hands the descriptor to the inherited AddAction. Lookup helpers
 * find the save-and-edit action and the primary buttons for an availability mask. The favorites
 * action takes its dialog text from a dashboard dialog controller resolved from the IoC container,
 * and the generated HTML is kept per instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading.Tasks;
using AutoMapper;
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Web.ActionFilters;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using System.Web.Mvc;

namespace MiroLin.Web.Models
{
    public class UserCardActionsModel : BaseUserActionsModel
    {
        #region Private static fields
        /// <summary>
        /// Memoized globally, keyed by the type and method pair, this finds the public method on
        /// the given type with the same name and parameter types as the given method. It lets
        /// attributes be read from the concrete controller when the expression's method is declared
        /// on TController, which may be an interface or base type; it yields null when no such
        /// method exists.
        /// </summary>
        private static readonly Func<
            Type, MethodInfo, MethodInfo
        > _getMethodInfoFromType = CacheHelper.MemoizeGlobal((Type type, MethodInfo method) =>
            type.GetMethod(method.Name, method.GetParameters().Select(x => x.ParameterType).ToArray()),
            $"{nameof(UserCardActionsModel)}#_getMethodInfoFromType", true);
        #endregion
        #region Private fields
        /// <summary>
        /// Dashboard dialog HTML, filled on first request by GetDashboardDialogHtml and reused for
        /// later requests on this instance.
        /// </summary>
        private string _dashboardDialogHtml;
        #endregion


        #region Public Properties
        /// <summary>
        /// AutoGenerateField = false keeps both flags out of automatically generated fields; Clone
        /// copies SkipSaveButton from its source and sets DisableSaveButton from the ActiveX eye
        /// flag.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public bool SkipSaveButton { get; set; }

        [Display(AutoGenerateField = false)]
        public bool DisableSaveButton { get; set; }
        #endregion

        #region Constructor
        public UserCardActionsModel()
        {
            PanelPlacement = ActionPanelPlacement.Top;
        }
        #endregion


        #region Public Properties
        /// <summary>
        /// Starts as Top; the setter is private, so only SetPanelPlacement changes it.
        /// </summary>
        public ActionPanelPlacement PanelPlacement { get; private set; }
        #endregion

        #region Public Methods

        #region FluentInterface methods
        /// <summary>
        /// Returns this so the call can be chained after creation, as Clone does to carry the
        /// source placement over.
        /// </summary>
        public UserCardActionsModel SetPanelPlacement(ActionPanelPlacement placement)
        {
            PanelPlacement = placement;
            return this;
        }
        #endregion

        #region Add
        private UserActionDescriptor AddCardAction<TController>(
            Expression<Func<TController, Task<ActionResult>>> expression,
            ActionPlacement placement,
            bool setDefaultDialogButton = true,
            string controllerTypeName = null,
            string controllerNamespace = null,
            string controllerName = null,
            int actionZIndex = int.MinValue,
            int groupZIndex = int.MinValue,
            bool permitDuplicate = false)
        {
            // The body is either the action call itself or a member access on its result, such as
            // c.Action().Property; any other body form fails the MemberExpression cast with
            // InvalidCastException, and a member access on something other than a call leaves this
            // null.
            var methodCallExpr = expression.Body as MethodCallExpression ??
                                 ((MemberExpression)expression.Body).Expression as MethodCallExpression;
            // An explicit type name wins; otherwise the lambda parameter's assembly-qualified type
            // name is used, so Type.GetType can resolve it later in GetValidationScope.
            var controllerType = controllerTypeName ??
                                 (expression.Parameters.Count > 0
                                     ? expression.Parameters[0].Type.AssemblyQualifiedName
                                     : null);
            return AddCardAction(
                methodCallExpr, placement, controllerType, setDefaultDialogButton,
                controllerNamespace, controllerName, actionZIndex, groupZIndex, permitDuplicate);
        }

        /// <summary>
        /// Builds a card-action descriptor and registers it through the inherited AddAction,
        /// passing a factory that returns the prepared descriptor.
        /// </summary>
        private UserActionDescriptor AddCardAction(
            MethodCallExpression methodExpression,
            ActionPlacement placement,
            string actionCallerTypeName,
            bool setDefaultDialogButton = true,
            string controllerNamespace = null,
            string controllerName = null,
            int actionZIndex = int.MinValue,
            int groupZIndex = int.MinValue,
            bool permitDuplicate = false)
        {
            // Card defaults are a tertiary button, card selection and the availability mask 15,
            // which has bits 1, 2, 4 and 8 set, so any filter sharing one of them keeps the
            // action; both z-indexes default to int.MinValue.
            var actionDescr = new UserActionDescriptor
            {
                GroupZIndex = groupZIndex, ZIndex = actionZIndex, ButtonType = ButtonType.Tetriary,
                SelectionType = ActionSelectionType.CardAction, Placement = placement, AvailabilityMode = 15
            };

            // A null scope leaves the descriptor's own default value in place.
            var validationScope = GetValidationScope(methodExpression, actionCallerTypeName);
            if (validationScope != null)
            {
                actionDescr.ValidationScope = validationScope;
            }

            // Expression-registered actions get a Close dialog button with minor priority; the
            // client-function overload adds it without a priority.
            if (setDefaultDialogButton)
            {
                actionDescr.SetDialogButton(() => SR.Close, false, priority: ButtonOrderPriority.Minor);
            }

            return AddAction(methodExpression, actionCallerTypeName, controllerNamespace, controllerName,
                () => actionDescr, permitDuplicate: permitDuplicate);

        }

        /// <summary>
        /// Same as the Task-returning overload above, for synchronous controller actions.
        /// </summary>
        private UserActionDescriptor AddCardAction<TController>(
            Expression<Func<TController, ActionResult>> expression,
            ActionPlacement placement,
            bool setDefaultDialogButton = true,
            string controllerTypeName = null,
            string controllerNamespace = null,
            string controllerName = null,
            int actionZIndex = int.MinValue,
            int groupZIndex = int.MinValue,
            bool permitDuplicate = false)
        {
            var methodCallExpr = expression.Body as MethodCallExpression ??
                                 ((MemberExpression)expression.Body).Expression as MethodCallExpression;
            var controllerType = controllerTypeName ??
                                 (expression.Parameters.Count > 0
                                     ? expression.Parameters[0].Type.AssemblyQualifiedName
                                     : null);
            return AddCardAction(
                methodCallExpr, placement, controllerType, setDefaultDialogButton,
                controllerNamespace, controllerName, actionZIndex, groupZIndex, permitDuplicate);
        }

        #region Public
        /// <summary>
        /// The public expression overloads place the action in the menu; the next overload serves
        /// controller actions that return Task.
        /// </summary>
        public UserActionDescriptor AddCardAction<TController>(
            Expression<Func<TController, ActionResult>> expression,
            string controllerTypeName = null,
            string controllerNamespace = null,
            string controllerName = null,
            bool setDefaultDialogButton = true,
            int actionZIndex = int.MinValue,
            int groupZIndex = int.MinValue,
            bool permitDuplicate = false)
        {
            if (expression == null)
                throw new ArgumentNullException(nameof(expression));
            return AddCardAction(
                expression, ActionPlacement.InMenu, setDefaultDialogButton,
                controllerTypeName, controllerNamespace, controllerName, actionZIndex, groupZIndex, permitDuplicate);
        }

        public UserActionDescriptor AddCardAction<TController>(
            Expression<Func<TController, Task<ActionResult>>> expression,
            string controllerTypeName = null,
            string controllerNamespace = null,
            string controllerName = null,
            bool setDefaultDialogButton = true,
            int actionZIndex = int.MinValue,
            int groupZIndex = int.MinValue,
            bool permitDuplicate = false)
        {
            if (expression == null)
                throw new ArgumentNullException(nameof(expression));
            return AddCardAction(
                expression, ActionPlacement.InMenu, setDefaultDialogButton,
                controllerTypeName, controllerNamespace, controllerName, actionZIndex, groupZIndex, permitDuplicate);
        }

        /// <summary>
        /// Registers an action run by a client-side function rather than a controller call, with
        /// the same card defaults as expression actions; two calls with a null function count as
        /// duplicates, since CompareOrdinal treats two nulls as equal.
        /// </summary>
        public UserActionDescriptor AddCardAction(string clientFunction, bool setDefaultDialogButton = true)
        {
            var newActionDescr = new UserActionDescriptor
            {
                ZIndex = int.MinValue,
                GroupZIndex = int.MinValue,
                ButtonType = ButtonType.Tetriary,
                SelectionType = ActionSelectionType.CardAction,
                Placement = ActionPlacement.InMenu,
                AvailabilityMode = 15,
                ClientFunction = clientFunction
            };
            if (setDefaultDialogButton)
            {
                newActionDescr.SetDialogButton(() => SR.Close, false);
            }

            // True when no registered action has this client function; a duplicate is not added,
            // and the already registered descriptor is returned instead, so settings chained on it
            // reach the list.
            var foundByFuncAction = UserActionsList.All(a => string.CompareOrdinal(a.ClientFunction, clientFunction) != 0);

            if (foundByFuncAction)
            {
                UserActionsList.Add(newActionDescr);
            }

            return foundByFuncAction
                ? newActionDescr
                : UserActionsList.First(a => string.CompareOrdinal(a.ClientFunction, clientFunction) == 0);
        }

        /// <summary>
        /// Places the action in the submenu; controller namespace and name are not passed, so they
        /// keep their null defaults.
        /// </summary>
        public UserActionDescriptor AddCardSubAction<TController>(
            Expression<Func<TController, ActionResult>> expression,
            string controllerTypeName = null,
            bool setDefaultDialogButton = true,
            int actionZIndex = int.MinValue,
            int groupZIndex = int.MinValue,
            bool permitDuplicate = false)
        {
            if (expression == null)
                throw new ArgumentNullException(nameof(expression));
            return AddCardAction(
                expression, ActionPlacement.InSubMenu, setDefaultDialogButton, controllerTypeName,
                actionZIndex: actionZIndex, groupZIndex: groupZIndex, permitDuplicate: permitDuplicate);
        }
        #endregion // Public

        #endregion // Add

        #region Action URLs
        public static string GetActionUrl<TController>(Expression<Func<TController, ActionResult>> expression)
        {
            if (expression == null)
                throw new ArgumentNullException(nameof(expression));
            // Only the called method's name is returned; a body that is not a direct method call,
            // such as a member access on the call's result, gives null.
            return (expression.Body as MethodCallExpression)?.Method.Name;
        }

        /// <summary>
        /// Looks for a ValidationScope attribute first on the method in the expression, then on the
        /// same-signature method of the controller type, and returns null when neither has one.
        /// </summary>
        private static ValidationScope? GetValidationScope(MethodCallExpression methodExpression, string controllerTypeName)
        {
            //get from expression
            ValidationScope? FirstValidationScopeFromAttribs(IEnumerable<CustomAttributeData> attrs)
            {
                // Reads the attribute's first constructor argument, which CustomAttributeData
                // stores as a raw value, and converts it back to the enum; the first matching
                // attribute wins, and a null attribute list yields null.
                return attrs?.Where(x => x.AttributeType == typeof(ValidationScopeAttribute))
                    .Select(x => (ValidationScope?)Enum.ToObject(typeof(ValidationScope), x.ConstructorArguments[0].Value))
                    .FirstOrDefault();
            }

            var attributes = methodExpression?.Method.CustomAttributes;

            var validationScope = FirstValidationScopeFromAttribs(attributes);
            if (validationScope != null)
                return validationScope;

            //get from type
            var type = controllerTypeName == null
                ? null
                : Type.GetType(controllerTypeName);

            // Type.GetType returns null for a name it cannot resolve, which skips this step and
            // leaves the result null.
            if (type != null && methodExpression != null)
            {
                var declMethod = methodExpression.Method;
                var method = _getMethodInfoFromType(type, declMethod);
                validationScope = FirstValidationScopeFromAttribs(method?.CustomAttributes);
            }

            return validationScope;
        }

        #endregion

        #region Model synchronization
        /// <summary>
        /// Finds an action whose mask has bit 1 and whose Url matches the SaveAndEdit name, but
        /// reports it only when actionsAvailability also has bit 1. A null availability lifts the
        /// &amp; to null, so the method returns false with action set to null; the mask 1 that
        /// GetDefaultActionAvailabilityMode gives a new editable entity passes the test.
        /// </summary>
        public bool TryGetSaveAndEditAction(int? actionsAvailability, out UserActionDescriptor action)
        {
            // The call expression on a closed IEditController exists only to obtain the method
            // name that action Urls are compared with; the null constant fills the required
            // argument.
            var param = Expression.Parameter(typeof(Controllers.BaseController.IEditController<Entity<int>, int>), "c");
            var expr = Expression.Lambda<Action<Controllers.BaseController.IEditController<Entity<int>, int>>>(
                Expression.Call(param,
                    typeof(Controllers.BaseController.IEditController<Entity<int>, int>).GetMethod("SaveAndEdit",
                        new[] { typeof(EntityWithExtenders<Entity<int>, int>) }),
                    Expression.Constant(null,
                        typeof(EntityWithExtenders<Entity<int>, int>))), param);
            var saveAndEditMethodName = TypeReflection.GetMethodName(expr);
            action = UserActionsList.FirstOrDefault(a =>
                (a.AvailabilityMode & 1) == 1 &&
                string.CompareOrdinal(a.Url, saveAndEditMethodName) == 0);
            if (action != null && (actionsAvailability & 1) == 1)
            {
                return true;
            }
            action = null;
            return false;
        }

        public bool TryGetPrimaryCardButtons(int? actionsAvailability, out IList<UserActionDescriptor> actions)
        {
            // Keeps primary buttons whose mask contains every bit of actionsAvailability: with
            // availability 6, mode 15 passes and mode 2 does not. A null availability selects
            // nothing, and an empty match sets actions to null and returns false.
            actions = UserActionsList
                .Where(a => actionsAvailability.HasValue &&
                            (a.AvailabilityMode & actionsAvailability.Value) == actionsAvailability.Value &&
                            a.IsPrimaryCardButton).ToList();
            if (actions.Count > 0)
            {
                return true;
            }
            actions = null;
            return false;
        }
        #endregion

        #region Dashboard dialogue

        private string GetDashboardDialogHtml(ControllerContext controllerContext)
        {
            // The cached HTML is reused only when it is not blank; a blank result is fetched again
            // on the next call.
            if (!string.IsNullOrWhiteSpace(_dashboardDialogHtml))
            {
                return _dashboardDialogHtml;
            }
            // Resolves the dialog provider from the IoC container by the component name registered
            // for ISelectDashboardDialogProvider and casts it; the finally block releases it to
            // the container even when rendering throws.
            var controller =
                (Controllers.BaseController.ISelectDashboardDialogProvider)IocContainer.Get<Controllers.BaseController.IIxnedorBaseController>(
                    ControllerTools.GetCachedControllerHandlerInfo(typeof(Controllers.BaseController.ISelectDashboardDialogProvider)).ComponentName);
            try
            {
                _dashboardDialogHtml = controller.SelectDashboardDialog(controllerContext.HttpContext,
                        controllerContext,
                        Controllers.BaseController.SelectDashboardDialogType.SaveCardAsLink);
            }
            finally
            {
                IocContainer.Release(controller);
            }
            return _dashboardDialogHtml;
        }

        /// <summary>
        /// Attaches a deferred dialog text to the save-card-link-to-favorites action, so the
        /// dashboard HTML is generated only when the text is requested; if no such action exists,
        /// nothing changes.
        /// </summary>
        public void InitializeSaveCardLinkToFavoritesAction(ControllerContext controllerContext)
        {
            // The call expression exists only to name the method; the constants fill the four
            // parameters that Expression.Call requires.
            var param = Expression.Parameter(typeof(Controllers.BaseController.IBaseReadOnlyController<int>), "c");
            var expr = Expression.Lambda<Action<Controllers.BaseController.IBaseReadOnlyController<int>>>(
                Expression.Call(param,
                    typeof(Controllers.BaseController.IBaseReadOnlyController<int>).GetMethod("SaveCardLinkToFavorites",
                        new[] { typeof(long), typeof(long), typeof(int), typeof(int) }),
                    Expression.Constant(0L, typeof(long)), Expression.Constant(0L, typeof(long)), Expression.Constant(0, typeof(int)), Expression.Constant(1, typeof(int))), param);
            var saveCardLinkToFavoritesMethodName = TypeReflection.GetMethodName(expr);
            var action = UserActionsList.FirstOrDefault(a =>
                string.CompareOrdinal(a.Url, saveCardLinkToFavoritesMethodName) == 0);
            action?.SetDialogTextFunc(() => GetDashboardDialogHtml(controllerContext));
        }


        #endregion
    }
    #endregion
}
