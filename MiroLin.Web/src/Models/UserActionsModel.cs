/*
 * Collects the user actions a page or card offers, as a list of UserActionDescriptor objects built
 * from expressions that name controller action methods. BaseUserActionsModel.AddAction is the
 * shared path. It reads the method from the expression, checks access rights, resolves the
 * controller type and route values, sets caption and URL, and adds the descriptor unless an equal
 * one is already listed. The toolbar and submenu overloads of UserActionsModel prepare a
 * descriptor with placement, ordering and dialog options, hand it to AddAction through a factory
 * delegate, and optionally attach a Close dialog button. RemoveAction takes an action out of the
 * list again by method and controller name.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
using MiroLin.Tools;
using MiroLin.Web.Controllers.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Web.Mvc;

namespace MiroLin.Web.Models
{
    public class BaseUserActionsModel
    {
        private IList<UserActionDescriptor> _actionDescriptors;
        /// <summary>
        /// The list is created on first read, so a read never returns null; assigning null makes
        /// the next read start a fresh empty list.
        /// </summary>
        public IList<UserActionDescriptor> UserActionsList
        {
            get
            {
                if (_actionDescriptors != null)
                    return _actionDescriptors;
                _actionDescriptors = new List<UserActionDescriptor>();
                return _actionDescriptors;
            }
            set
            {
                _actionDescriptors = value;
            }
        }

        public bool IsAudited { get; set; }

        /// <summary>
        /// Создает описатель действия и добавляет его в этот список
        /// </summary>
        protected UserActionDescriptor AddAction(MethodCallExpression methodExpression, string actionCallerTypeName, string controllerNamespace, string controllerName, Func<UserActionDescriptor> getAction, string actionCaption = null, bool permitDuplicate = false, MethodCallExpression methodExpressionTocheckRules = null)
        {
            // An expression whose body is not a method call arrives here as null and adds nothing.
            if (methodExpression == null)
                return null;
            if (getAction == null)
                throw new ArgumentNullException("getAction");

            var method = methodExpression.Method;

            var action = method.Name;

            var methodInfo = methodExpression.Method;

            // The caption is chosen in this order: the explicit actionCaption, then the name from
            // a DisplayEntityNameAttribute on the method (inherited ones included), then the
            // method name itself.
            actionCaption = actionCaption ?? (methodInfo.GetCustomAttributes(typeof(DisplayEntityNameAttribute), true).Length > 0 ?
                ((DisplayEntityNameAttribute)methodInfo.GetCustomAttributes(typeof(DisplayEntityNameAttribute), true)[0]).GetEntityDisplayName() : action);

            // Without a type name, the call target must be a constant (a captured controller
            // instance) and its runtime type is used. With a name, Type.GetType resolves it, and
            // if that returns null the static type of the call target is taken.
            var controllerType = actionCallerTypeName == null ? ((ConstantExpression)methodExpression.Object).Value.GetType() : Type.GetType(actionCallerTypeName) ?? methodExpression.Object?.Type;

            var controllerRightsCheckType = controllerType;
            var actionRightsCheckName = action;
            // Rights may be checked against a different controller method than the one invoked;
            // that expression's target must also be a constant.
            if (methodExpressionTocheckRules != null)
            {
                controllerRightsCheckType = ((ConstantExpression)methodExpressionTocheckRules.Object).Value.GetType();
                actionRightsCheckName = methodExpressionTocheckRules.Method.Name;
            }

            var actionDisabledByDenyOnly = false;
            // A strict deny drops the action entirely and returns null with nothing added; a
            // non-strict deny keeps the action but marks it disabled with an explanatory tooltip
            // further down.
            var actionIsAllowed = ControllerTools.ActionIsAllowed(controllerRightsCheckType, actionRightsCheckName);
            if (!actionIsAllowed.resutIsAllow)
            {
                if (actionIsAllowed.isStrictDeny)
                {
                    return null;
                }
                actionDisabledByDenyOnly = true;
            }

            // The factory runs only after the rights check, so no descriptor is built for strictly
            // denied actions.
            var actionDescriptor = getAction();


            actionDescriptor.ControllerType = controllerType;

            // When the controller type declares the method, route values come from the caller
            // type, namespace and controller name; otherwise the action is treated as a custom
            // card action routed through the master entity's type.
            if (ControllerTools.IsMethodExists(controllerType, method.Name))
            {
                actionDescriptor.ControllerRouteValues = RoutingHelper.GetControllerRouteValues(actionCallerTypeName, controllerNamespace, controllerName);
            }
            else
            {
                //[Custom card actions]

                //TypeForController - пологаем, что мы можем добавить действие к любой просмотровой/редактирующей, но не кастомной карточке.

                //Определяем тип отображаемого объекта - в класс карточки является прослойкой между бизнес-объектом и 
                //контрoллером карточки, что позволяет более гибко развивать функциональность карточки.
                var entityType = controllerType.GenericTypeArguments.Length > 0
                    ? controllerType.GenericTypeArguments[0] : controllerType.BaseType.GenericTypeArguments[0];

                // Only entity extender types can host such actions; for any other type nothing is
                // added and null is returned.
                if (!entityType.IsEntityExtender())
                    return null;

                // Route values are built from the type of the extender's Master property.
                var masterType = entityType.GetProperty("Master")?.PropertyType;
                actionDescriptor.ControllerRouteValues = RoutingHelper.GetControllerRouteValues(masterType);

            }


            // The URL is the bare method name; duplicate detection and RemoveAction both compare
            // against it.
            actionDescriptor.Url = action;

            // The caption is captured once; the display text and, unless the factory already set
            // one, the dialog title both read it lazily.
            Func<string> dispTextFunc = () => actionCaption;
            if (actionDescriptor.getDialogTitle == null) //ActionDescriptor мог создаваться и со своим, не наследуемым заголовком  
                actionDescriptor.SetDialogTitleFunc(dispTextFunc);

            actionDescriptor.SetDisplayText(dispTextFunc);

            if (actionDisabledByDenyOnly)
            {
                actionDescriptor.SetIsDisabled(true);
                actionDescriptor.SetTitleText(() => SR.DisableByDenyOnly);
            }
            // With permitDuplicate, the new descriptor is always appended, even if an equal one
            // exists.
            if (permitDuplicate)
            {
                UserActionsList.Add(actionDescriptor);
                return actionDescriptor;
            }

            // A duplicate is an entry with the same URL and the same controller route value,
            // compared ordinally, where two missing controller values count as equal. For example,
            // adding Delete for controller Orders twice returns the first descriptor and discards
            // the second, including any disabled state it got above.
            var controllerName1 = actionDescriptor.ControllerRouteValues?["controller"]?.ToString();
            UserActionDescriptor existingAction = null;
            foreach (var a in UserActionsList)
            {
                if (string.CompareOrdinal(a.Url, action) == 0)
                {
                    if (string.CompareOrdinal(a.ControllerRouteValues?["controller"]?.ToString(), controllerName1) == 0)
                    {
                        existingAction = a;
                        break;
                    }
                }
            }

            // NoAction entries are never merged: a new one is appended even if one with the same
            // controller is already listed.
            if (existingAction != null && action != "NoAction")
            {
                return existingAction;
            }

            UserActionsList.Add(actionDescriptor);
            return actionDescriptor;
        }
        /// <summary>
        /// Removes only the first entry whose URL equals the method name and, when controllerName
        /// is given, whose controller route value matches; returns false if the body is not a
        /// method call or nothing matches.
        /// </summary>
        public virtual bool RemoveAction(Expression<Func<ActionResult>> expression, string controllerName = null)
        {
            if (expression == null)
                throw new ArgumentNullException("expression");

            var methodExpression = expression.Body as MethodCallExpression;
            if (methodExpression == null)
                return false;

            var actionForRemove = UserActionsList?.FirstOrDefault(a => string.CompareOrdinal(a.Url, methodExpression.Method.Name) == 0
                    && (string.IsNullOrEmpty(controllerName) || string.CompareOrdinal(a.ControllerRouteValues?["controller"]?.ToString(), controllerName) == 0));

            if (actionForRemove == null)
                return false;

            UserActionsList.Remove(actionForRemove);
            return true;
        }
    }
    public class UserActionsModel : BaseUserActionsModel
    {
        /// <summary>
        /// Default z-index values that sit just above int.MinValue: print is MinValue+1, export is
        /// MinValue+2 and more is MinValue+4.
        /// </summary>
        public const int MORE_BUTTON_GROUP_INDEX = -2147483644;
        public const int EXPORT_BUTTON_GROUP_INDEX = -2147483646;
        public const int PRINT_BUTTON_GROUP_INDEX = -2147483647;

        /// <summary>
        /// Добавляет действие, вызываемое из панели управления карточкой справочника, или из кнопки в другом графическом месте карточки.
        /// </summary>
        /// <param name="expression">Выражение, задающее действие-обработчик.</param>
        /// <param name="selectionType">Режим выделения строк (все, нет выделения).</param>
        /// <param name="toolbarButtonType">Тип кнопки (дефолтная, опасное действие, главное действие, кнопка категории).</param>
        /// <param name="openDialog">Признак необходимости открытия диалога подтверждения перед выполнением действия.</param>
        /// <param name="actionCaption">Текст для действия (кнопки). Если не задано, берется из имени действия.</param>
        /// <param name="permitDuplicate">Разрешить ли добавление в список действий действия с тем же обработчиком.</param>
        /// <param name="setDefaultDialogButton">Установка кнопки "закрыть" для диалогового окна после вызова действия, и для тулбара.</param>
        public UserActionDescriptor AddToolBarAction(Expression<Func<ActionResult>> expression, ActionSelectionType selectionType = ActionSelectionType.None,
            bool openDialog = false, string controllerNamespace = null, string controllerName = null,
            ButtonType toolbarButtonType = ButtonType.Tetriary, string actionCaption = null, bool permitDuplicate = false, bool setDefaultDialogButton = true,
            int actionZIndex = PRINT_BUTTON_GROUP_INDEX, int groupZIndex = MORE_BUTTON_GROUP_INDEX,
            string controllerTypeName = null, Expression<Func<ActionResult>> expressionToCheckRights = null)
        {
            // Forwards to the private overload with menu placement, no new window and no submenu,
            // and passes the optional rights-check expression through.
            if (expression == null)
                throw new ArgumentNullException("expression");

            return AddToolBarAction(expression, selectionType, false, ActionPlacement.InMenu, null,
                openDialog, setDefaultDialogButton: setDefaultDialogButton,
                actionCaption: actionCaption, permitDuplicate: permitDuplicate,
                toolbarButtonType: toolbarButtonType,
                actionZIndex: actionZIndex, groupZIndex: groupZIndex, controllerNamespace: controllerNamespace, controllerName: controllerName, controllerTypeName: controllerTypeName, expressionToCheckRights: expressionToCheckRights
            );
        }

        /// <summary>
        /// Добавляет действие, вызываемое из панели управления карточкой справочника, или из кнопки в другом графическом месте карточки.
        /// </summary>
        /// <typeparam name="TController">Тип контроллера, содержащего действие-обработчик.</typeparam>
        /// <param name="expression">Выражение, задающее действие-обработчик.</param>
        /// <param name="selectionType">Режим выделения строк (все, нет выделения).</param>
        /// <param name="toolbarButtonType">Тип кнопки (дефолтная, опасное действие, главное действие, кнопка категории).</param>
        /// <param name="openDialog">Признак необходимости открытия диалога подтверждения перед выполнением действия.</param>
        /// <param name="actionCaption">Текст для действия (кнопки). Если не задано, берется из имени действия.</param>
        /// <param name="permitDuplicate">Разрешить ли добавление в список действий действия с тем же обработчиком.</param>
        /// <param name="setDefaultDialogButton">Установка кнопки "закрыть" для диалогового окна после вызова действия, и для тулбара.</param>
        public UserActionDescriptor AddToolBarAction<TController>(Expression<Func<TController, ActionResult>> expression,
            ActionSelectionType selectionType, bool openDialog = false, string controllerNamespace = null, string controllerName = null,
            ButtonType toolbarButtonType = ButtonType.Secondary, string actionCaption = null, bool permitDuplicate = false, bool setDefaultDialogButton = true,
            int actionZIndex = PRINT_BUTTON_GROUP_INDEX, int groupZIndex = MORE_BUTTON_GROUP_INDEX)
        {
            if (expression == null)
                throw new ArgumentNullException("expression");

            // A body that is not a method call yields null here, and AddAction then returns null.
            // The controller type name comes from the lambda's parameter type, so the controller
            // does not have to be a captured instance.
            var methodExpression = expression.Body as MethodCallExpression;
            var controllerTypeName = expression.Parameters[0].Type.FullName;

            // This overload has no rights-check override and always stores an empty JSON object as
            // Params.
            var descriptor = AddAction(methodExpression, controllerTypeName, controllerNamespace, controllerName, () =>
                              new UserActionDescriptor
                              {
                                  ZIndex = actionZIndex,
                                  GroupZIndex = groupZIndex,
                                  SelectionType = selectionType,
                                  ButtonType = toolbarButtonType,
                                  DialogChoosing = openDialog,
                                  Placement = ActionPlacement.InMenu,
                                  Params = JSON.SerializeObject(new {}, new StringEnumConverter())
                              },
                actionCaption, permitDuplicate);

            // When AddAction returns an already listed duplicate, SetDefaultDialogButton is called
            // on that existing descriptor.
            if (setDefaultDialogButton && descriptor != null)
                SetDefaultDialogButton(descriptor);
            return descriptor;

        }

        private UserActionDescriptor AddToolBarAction(Expression<Func<ActionResult>> expression, ActionSelectionType selectionType,
            bool forceOpenInNewWindow = false, ActionPlacement placement = ActionPlacement.InMenu, string submenuName = null,
            bool openDialog = false, bool isDialogBeforeAction = false, Func<string> dialogTitleFunc = null, bool setDefaultDialogButton = true,
            string controllerTypeName = null, bool allowActionMsg = false, string controllerNamespace = null, string controllerName = null,
            int actionZIndex = PRINT_BUTTON_GROUP_INDEX, int groupZIndex = PRINT_BUTTON_GROUP_INDEX, int? subGroupZIndex = null,
            ButtonType toolbarButtonType = ButtonType.Tetriary,
            object prms = null,
            string actionCaption = null, bool permitDuplicate = false, Expression<Func<ActionResult>> expressionToCheckRights = null
            )
        {

            // An unspecified subgroup index inherits the group index.
            if (!subGroupZIndex.HasValue)
                subGroupZIndex = groupZIndex;

            var methodExpression = expression.Body as MethodCallExpression;

            // Params holds prms serialized with a StringEnumConverter, so enum members are written
            // as names; without prms it is an empty JSON object.
            var descriptor = AddAction(methodExpression, controllerTypeName, controllerNamespace, controllerName, () =>
                                new UserActionDescriptor
                                {
                                    ZIndex = actionZIndex,
                                    GroupZIndex = groupZIndex,
                                    SubGroupZIndex = subGroupZIndex.Value,
                                    SelectionType = selectionType,
                                    ButtonType = toolbarButtonType,
                                    DialogChoosing = openDialog,
                                    IsDialogBeforeAction = isDialogBeforeAction,
                                    NewWindow = forceOpenInNewWindow,
                                    Placement = placement,
                                    SubMenuName = submenuName,
                                    AllowActionMessage = allowActionMsg,
                                    Params = JSON.SerializeObject(prms ?? new {}, new StringEnumConverter())
                                },
                actionCaption, permitDuplicate, methodExpressionTocheckRules: expressionToCheckRights?.Body as MethodCallExpression
                );

            // Null means the body was not a method call, the action was strictly denied, or it
            // could not be routed as a card action.
            if (descriptor == null)
                return null;
            // Applied after AddAction, so it replaces the caption-based title that AddAction
            // assigns; when AddAction returned an existing duplicate, that entry's title is
            // replaced.
            if (dialogTitleFunc != null)
                descriptor.SetDialogTitleFunc(dialogTitleFunc);

            if (setDefaultDialogButton)
                SetDefaultDialogButton(descriptor);

            return descriptor;
        }

        /// <summary>
        /// Adds a Close button that runs no server action, with minor priority, and returns
        /// whatever SetDialogButton returns.
        /// </summary>
        public static UserActionDescriptor SetDefaultDialogButton(UserActionDescriptor action)
        {
            return action.SetDialogButton(() => SR.Close, isServerAction: false, priority: ButtonOrderPriority.Minor);
        }

        public UserActionDescriptor AddSubmenuAction(Expression<Func<ActionResult>> expression,
            ActionSelectionType selectionType, 
            string subMenuName, bool forceOpenInNewWindow = false, bool openDialog = false,
            Func<string> dialogTitleFunc = null, bool setDefaultDialogButton = true,
            int actionZIndex = int.MinValue, int groupZIndex = MORE_BUTTON_GROUP_INDEX, int? subGroupZIndex = null,
            string controllerTypeName = null, string controllerNamespace = null, string controllerName = null, ButtonType toolbarButtonType = ButtonType.Tetriary,
            object prms = null,
            string actionCaption = null, bool permitDuplicate = false)
        {
            if (expression == null)
                throw new ArgumentNullException("expression");

            // Follows the same path as the toolbar overload, but with submenu placement and the
            // given submenu name; rights are always checked against the invoked method.
            return  AddToolBarAction(expression, selectionType, forceOpenInNewWindow, ActionPlacement.InSubMenu, subMenuName,
                    openDialog: openDialog, dialogTitleFunc: dialogTitleFunc, setDefaultDialogButton: setDefaultDialogButton,
                    controllerTypeName: controllerTypeName, controllerNamespace: controllerNamespace, controllerName: controllerName,
                    actionZIndex: actionZIndex, groupZIndex: groupZIndex, subGroupZIndex: subGroupZIndex,
                    toolbarButtonType: toolbarButtonType, prms: prms,
                    actionCaption: actionCaption, permitDuplicate: permitDuplicate,
                    expressionToCheckRights: null
            );
        }
        public UserActionDescriptor AddSubmenuAction<TController>(Expression<Func<TController, ActionResult>> expression,
            ActionSelectionType selectionType, string submenuName, bool forceOpenInNewWindow = false, bool openDialog = false,
            Func<string> dialogTitleFunc = null, bool setDefaultDialogButton = true,
            int actionZIndex = int.MinValue, int groupZIndex = MORE_BUTTON_GROUP_INDEX, int? subGroupZIndex = null,
             string controllerTypeName = null, string controllerNamespace = null, string controllerName = null, ButtonType btnType = ButtonType.Tetriary,
            string actionCaption = null, bool permitDuplicate = false)
        {
            if (expression == null)
                throw new ArgumentNullException("expression");

            var methodExpression = expression.Body as MethodCallExpression;

            // An explicit controllerTypeName takes precedence over the lambda parameter type.
            var typeOfController = controllerTypeName ?? (expression.Parameters?.Count > 0 ? expression.Parameters[0].Type.FullName : null);

            // Unlike the other overloads, this descriptor is built before AddAction runs, so its
            // dialog title and Close button are set even if AddAction later returns null or an
            // existing entry; Params is not set here.
            var actionDescr = new UserActionDescriptor
            {
                ZIndex = actionZIndex,
                GroupZIndex = groupZIndex,
                SubGroupZIndex = subGroupZIndex ?? groupZIndex,
                SelectionType = selectionType,
                ButtonType = btnType,
                Placement = ActionPlacement.InSubMenu,
                SubMenuName = submenuName,
                NewWindow = forceOpenInNewWindow,
                DialogChoosing = openDialog,
                AvailabilityMode = 15
            };
            // Set before AddAction, which then keeps this title instead of assigning the
            // caption-based one.
            if (dialogTitleFunc != null)
                actionDescr.SetDialogTitleFunc(dialogTitleFunc);

            if (setDefaultDialogButton)
                actionDescr.SetDialogButton(() => SR.Close, isServerAction: false, priority: ButtonOrderPriority.Minor);

            // The factory returns this prebuilt instance instead of creating a new one.
            return AddAction(methodExpression, typeOfController, controllerNamespace, controllerName, () => actionDescr,
                actionCaption, permitDuplicate);
        }
    }
}
