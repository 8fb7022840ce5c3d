/*
 * Fluent extension methods that configure a UserActionDescriptor in place and return the same
 * instance, so a registration call such as AddCardAction can be followed by a chain of setters.
 * Most setters overwrite one or more fields. A few store functions instead of strings, so titles,
 * texts, captions and group names are computed when read rather than when set. SetDisplayText and
 * SetTitleText fill the dialog title only while DialogTitle is null, whereas SetDialogTitle always
 * replaces it, so a later SetDialogTitle overrides either of them. Class strings are appended
 * rather than replaced, so repeated calls accumulate.
 */
using AutoMapper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MiroLin.Web.Models
{
    /// <summary>
    /// Fluent setters for action descriptors; each returns null for a null descriptor, so a chain
    /// started on null stays null instead of throwing.
    /// </summary>
    public static class UserActionDescriptorExtender
    {
        #region FluentInterface methods

        /// <summary>
        /// Card actions registered through UserCardActionsModel start as CardAction; calling this
        /// afterwards replaces that default on the returned descriptor.
        /// </summary>
        public static UserActionDescriptor SetSelectionType(
            this UserActionDescriptor desc, ActionSelectionType selectionType)
        {
            if (desc == null)
                return null;
            desc.SelectionType = selectionType;
            return desc;
        }

        /// <summary>
        /// TryGetSaveAndEditAction and InitializeSaveCardLinkToFavoritesAction find actions by an
        /// ordinal comparison of Url against a controller method name, so changing Url here can
        /// stop those lookups from matching.
        /// </summary>
        public static UserActionDescriptor SetUrl(this UserActionDescriptor desc, string url)
        {
            if (desc == null)
                return null;
            desc.Url = url;
            return desc;
        }

        public static UserActionDescriptor SetUrlParams(this UserActionDescriptor desc, string urlParams)
        {
            if (desc == null)
                return null;
            desc.UrlParams = urlParams;
            return desc;
        }

        /// <summary>
        /// Replaces the Tetriary button type that card actions receive when they are registered.
        /// </summary>
        public static UserActionDescriptor SetButtonType(this UserActionDescriptor desc, ButtonType type)
        {
            if (desc == null)
                return null;
            desc.ButtonType = type;
            return desc;
        }

        public static UserActionDescriptor SetIsToStayInCardAfterAction(this UserActionDescriptor desc, bool isToStayInCardAfterAction)
        {
            if (desc == null)
                return null;
            desc.IsToStayInCardAfterAction = isToStayInCardAfterAction;
            return desc;
        }

        /// <summary>
        /// Some actions need to perform server action after doing something on client side.
        /// For example, print dialogue.
        /// </summary>
        /// <param name="desc">description for current action</param>
        /// <returns></returns>
        public static UserActionDescriptor SetServerDialogActionAfterClientDialogue(this UserActionDescriptor desc)
        {
            if (desc == null)
                return null;
            // The flag is only ever set to true; none of these setters clears it again.
            desc.IsToSetDialogAjaxUrlAfterAction = true;
            return desc;
        }

        /// <summary>
        /// Each call writes all three fields, so omitted arguments are not left alone. For example,
        /// calling SetDialogChoosing() after SetDialogChoosing(true, true, "f") resets
        /// IsDialogBeforeAction to false and the condition function to null.
        /// </summary>
        public static UserActionDescriptor SetDialogChoosing(
            this UserActionDescriptor desc, bool openDialog = true, bool isDialogBeforeAction = false,
            string openDialogConditionFunction = null)
        {
            if (desc == null)
                return null;
            desc.DialogChoosing = openDialog;
            desc.IsDialogBeforeAction = isDialogBeforeAction;
            desc.OpenDialogConditionFunction = openDialogConditionFunction;
            return desc;
        }

        public static UserActionDescriptor SetDialogTitle(this UserActionDescriptor desc, Func<string> dialogTitleFunc)
        {
            if (desc == null)
                return null;
            // The title falls back to the display text at evaluation time when the supplied
            // function yields null.
            desc.SetDialogTitleFunc(() => dialogTitleFunc() ?? desc.DisplayText);
            return desc;
        }

        public static UserActionDescriptor SetDialogText(this UserActionDescriptor desc, Func<string> dialogTextFunc)
        {
            if (desc == null)
                return null;
            // The function is stored as given and replaces any earlier one.
            // InitializeSaveCardLinkToFavoritesAction replaces it the same way for the favorites
            // action, so whichever call runs last wins.
            desc.SetDialogTextFunc(dialogTextFunc);
            return desc;
        }

        public static UserActionDescriptor SetDialogButton(
            this UserActionDescriptor desc, Func<string> captionFunc,
            bool isServerAction = true, string clientFunctionName = null,
            ButtonOrderPriority priority = ButtonOrderPriority.Major)
        {
            if (desc == null)
                return null;
            // The button list is created on first use.
            desc.DialogButtons = desc.DialogButtons ?? new List<ClientDialogButton>();
            // The caption function in the check below is invoked once for each existing button
            // during the comparison, so it runs at registration time and not only when the dialog
            // is shown.
            var btns = desc.DialogButtons;
            // Buttons are deduplicated by caption, case-insensitively; a button without a
            // caption function is not compared.
            if (captionFunc != null && btns.Any(btn => string.Equals(btn.Caption, captionFunc(), StringComparison.InvariantCultureIgnoreCase)))
                return desc;
            var newBtn = new ClientDialogButton
            {
                IsServerAction = isServerAction,
                ClientFunctionName = clientFunctionName,
                Priority = priority
            };
            // A button without a caption function is still added. Because such calls skip the
            // duplicate check, repeated calls with a null captionFunc add further buttons each
            // time.
            if (captionFunc != null)
            {
                newBtn.SetCaptionFunc(captionFunc);
            }

            btns.Add(newBtn);
            return desc;
        }

        /// <summary>
        /// Происходит при отрисовки меню.        
        /// </summary>
        /// <param name="desc">Дескриптор действия.</param>
        /// <param name="getActionCaption">Пользовательская функция, формирующая заголовок действия.</param>
        /// <returns>Исходный дескриптор.</returns>
        public static UserActionDescriptor SetDisplayText(
            this UserActionDescriptor desc, Func<string> getActionCaption)
        {
            // A null caption function also returns null, ending any chain.
            if (desc == null || getActionCaption == null)
                return null;
            // The display text also becomes the dialog title when no title has been set.
            if (desc.DialogTitle == null)
            {
                desc.SetDialogTitleFunc(getActionCaption);
            }
            // Replaces any earlier display-text function, so calling this twice keeps only the
            // second function.
            desc.SetDisplayTextFunc(getActionCaption);
            return desc;
        }

        /// <summary>
        /// При наведении курсора на кнопку, формирует уточняющее описание.
        /// </summary>
        /// <param name="desc">Дескриптор действия.</param>
        /// <param name="getTitleText">Пользовательская функция формирующая описание.</param>
        /// <returns>Исходный дескриптор.</returns>
        public static UserActionDescriptor SetTitleText(
            this UserActionDescriptor desc, Func<string> getTitleText)
        {
            if (desc == null || getTitleText == null)
                return null;
            // The hover text also becomes the dialog title when no title has been set yet.
            if (desc.DialogTitle == null)
            {
                desc.SetDialogTitleFunc(getTitleText);
            }
            desc.SetTitleTextFunc(getTitleText);
            return desc;
        }

        public static UserActionDescriptor SetShowInActionBar(
            this UserActionDescriptor desc, bool value)
        {
            if (desc == null)
                return null;
            desc.ShowInActionBar = value;
            return desc;
        }

        public static UserActionDescriptor SetIconClasses(
            this UserActionDescriptor desc, string value)
        {
            if (desc == null)
                return null;
            desc.IconClasses = value;
            return desc;
        }

        public static UserActionDescriptor SetSubGroupName(
            this UserActionDescriptor desc, Func<string> groupNameFunc)
        {
            if (desc == null)
                return null;
            // The function is passed to the group-name setter unchanged, including null; no
            // fallback is applied here, unlike in SetDialogTitle.
            desc.SetGroupNameFunc(groupNameFunc);
            return desc;
        }

        public static UserActionDescriptor SetNewWindow(
            this UserActionDescriptor desc, bool forceOpenInNewWindow)
        {
            if (desc == null)
                return null;
            desc.NewWindow = forceOpenInNewWindow;
            return desc;
        }

        public static UserActionDescriptor SetPlacement(
            this UserActionDescriptor desc, ActionPlacement placement)
        {
            if (desc == null)
                return null;
            // Card registration chooses InMenu or InSubMenu; this replaces that choice on the
            // returned descriptor.
            desc.Placement = placement;
            return desc;
        }

        public static UserActionDescriptor SetActionForGrid(
            this UserActionDescriptor desc, ActionForGrid forGrid)
        {
            if (desc == null)
                return null;
            desc.ActionForGrid = forGrid;
            return desc;
        }

        public static UserActionDescriptor SetSubMenuName(
            this UserActionDescriptor desc, string submenuName)
        {
            if (desc == null)
                return null;
            desc.SubMenuName = submenuName;
            return desc;
        }

        public static UserActionDescriptor SetAvailabilityMode(
            this UserActionDescriptor desc, int availabilityMode)
        {
            if (desc == null)
                return null;
            // UserCardActionsModel treats this value as bit flags. Card actions start at 15,
            // TryGetSaveAndEditAction needs bit 1, and TryGetPrimaryCardButtons needs every
            // requested bit. For example, a mode of 14 hides an action from the save-and-edit
            // lookup, yet a primary-button request of 6 still matches it because 14 & 6 is 6.
            desc.AvailabilityMode = availabilityMode;
            return desc;
        }

        public static UserActionDescriptor SetActionHtmlId(
            this UserActionDescriptor desc, string actionHtmlId)
        {
            if (desc == null)
                return null;
            desc.ActionHtmlId = actionHtmlId;
            return desc;
        }

        public static UserActionDescriptor SetActionHtmlAttributes(
            this UserActionDescriptor desc, Dictionary<string, string> actionHtmlAttributes)
        {
            if (desc == null)
                return null;
            // Null is stored as an empty dictionary so later reads need no null check.
            desc.ActionHtmlAttributes = actionHtmlAttributes ?? new Dictionary<string, string>();
            return desc;
        }

        public static UserActionDescriptor SetActionHtmlClasses(
            this UserActionDescriptor desc, string classes)
        {
            if (desc == null)
                return null;
            // Classes are appended with a space separator, so repeated calls accumulate.
            desc.AdditionalClasses = $"{desc.AdditionalClasses} {classes}";
            // Example: starting from a null AdditionalClasses, SetActionHtmlClasses("a") followed
            // by SetActionHtmlClasses("b") yields " a b". The leading space comes from the empty
            // first part.
            return desc;
        }

        public static UserActionDescriptor SetClientFunction(
            this UserActionDescriptor desc, string clientFunction)
        {
            if (desc == null)
                return null;
            // AddCardAction(string) checks ClientFunction for duplicates only when registering, so
            // a value set here is not compared with other actions in the list.
            desc.ClientFunction = clientFunction;
            return desc;
        }

        public static UserActionDescriptor SetIsGoToCard(
            this UserActionDescriptor desc, bool isGoToCard)
        {
            if (desc == null)
                return null;
            desc.IsGoToCard = isGoToCard;
            return desc;
        }

        public static UserActionDescriptor SetKeepCurrentContext(
            this UserActionDescriptor desc, bool keepCurrentContext)
        {
            if (desc == null)
                return null;
            desc.KeepCurrentContext = keepCurrentContext;
            return desc;
        }

        public static UserActionDescriptor SetUsePostMethod(
            this UserActionDescriptor desc, bool usePostMethod = true, bool passParamsSeparateFromUrl = false, string paramsInBody = null)
        {
            if (desc == null)
                return null;
            desc.UsePostMethod = usePostMethod;
            desc.PassParamsSeparateFromUrl = passParamsSeparateFromUrl;
            // A null paramsInBody keeps any earlier value, while the two flags are always
            // overwritten. As a result, SetUsePostMethod() with defaults turns
            // PassParamsSeparateFromUrl back to false.
            if (paramsInBody != null)
                desc.ParamsInBody = paramsInBody;
            return desc;
        }

        public static UserActionDescriptor SetCanBeDisabled(
            this UserActionDescriptor desc, bool canBeDisabled)
        {
            if (desc == null)
                return null;
            desc.CanBeDisabled = canBeDisabled;
            return desc;
        }

        public static UserActionDescriptor SetPrimaryCardButton(
            this UserActionDescriptor desc, bool isPrimaryCardButton = true, bool doSubmit = true,
            string buttonClass = "btn-primary")
        {
            if (desc == null)
                return null;
            // TryGetPrimaryCardButtons selects actions with this flag whose AvailabilityMode
            // covers every requested bit. Passing false clears the flag but still appends the
            // class below.
            desc.IsPrimaryCardButton = isPrimaryCardButton;
            desc.DoSubmit = doSubmit;
            // The button class is appended, not replaced, so calling this twice adds it twice.
            desc.AdditionalClasses = $"{desc.AdditionalClasses} {buttonClass}";
            return desc;
        }

        public static UserActionDescriptor SetUrlWithoutParams(
            this UserActionDescriptor desc, bool withoutParams)
        {
            if (desc == null)
                return null;
            desc.UrlWithoutParams = withoutParams;
            return desc;
        }

        /// <summary>
        /// IsDisabled and CanBeDisabled are set independently; none of these setters ties one to
        /// the other.
        /// </summary>
        public static UserActionDescriptor SetIsDisabled(
            this UserActionDescriptor desc, bool isDisabled)
        {
            if (desc == null)
                return null;
            desc.IsDisabled = isDisabled;
            return desc;
        }

        #endregion
    }
}
