/*
 * Describes one user action shown as a toolbar, menu or card button, and turns that description
 * into the strings a view renders: CSS class names, HTML attribute text and numbered dialog-button
 * attributes. Caption-like texts (display, title, dialog title and text, group name) come from
 * delegates set through internal setter methods. They are evaluated on every read and yield empty
 * strings until a delegate is assigned. Plain properties carry routing, placement, ordering and
 * dialog options. GetRouteValues decides whether route values must be emitted, and Clone copies
 * everything through an AutoMapper mapper and then reattaches the delegates.
 */
using AutoMapper;
using MiroLin.BL;
using MiroLin.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;

namespace MiroLin.Web.Models
{
    public class UserActionDescriptor
    {
        /// <summary>
        /// The text delegates are internal fields, not properties; the read-only properties below
        /// call them on each access, so the returned text can change between reads.
        /// </summary>
        internal Func<string> getDialogTitle; 
        internal Func<string> getDialogText;
        internal Func<string> getTitleText;
        internal Func<string> getDisplayText;
        public const string EMPHASIZED_ACTION = "action-emphasize";
        /// <summary>
        /// Stays null until ActionHtmlId is assigned; from then on the getter returns this value
        /// instead of generating ids.
        /// </summary>
        private string _mActionHtmlId;
        private string _additionalClasses = "";
        /// <summary>
        /// Defaults are dialog choosing off, staying in the card after the action, and allowing the
        /// action to be shown as disabled; every other flag starts false and every reference null.
        /// </summary>
        public UserActionDescriptor()
        {
            DialogChoosing = false;
            IsToStayInCardAfterAction = true;
            CanBeDisabled = true;
        }
        public bool IsToStayInCardAfterAction { get; set; }
        public bool IsToSetDialogAjaxUrlAfterAction { get; set; }
        public bool DialogChoosing { get; set; }
        public bool IsDialogBeforeAction { get; set; }
        public string OpenDialogConditionFunction { get; set; }
        public string DialogTitle
        {
            get
            {
                return getDialogTitle != null ? getDialogTitle() : String.Empty;
            }
        }
        public string DialogText
        {
            get
            {
                return getDialogText != null ? getDialogText() : String.Empty;
            }
        }
        public IList<ClientDialogButton> DialogButtons { get; set; }
        public ButtonType ButtonType { get; set; }
        public ActionSelectionType SelectionType { get; set; }
        public ActionPlacement Placement { get; set; }
        public ActionForGrid ActionForGrid { get; set; }
        public RouteValueDictionary ControllerRouteValues { get; set; }
        public Type ControllerType { get; set; }
        public string Url { get; set; }
        public string UrlParams { get; set; }
        public string TitleText
        {
            get
            {
                return getTitleText != null ? getTitleText() : String.Empty;
            }
        }

        public string DisplayText
        {
            get
            {
                return getDisplayText != null ? getDisplayText() : String.Empty;
            }
        }
        /// <summary>
        /// Признак открытия в новом окне.
        /// </summary>
        public bool NewWindow { get; set; }
        /// <summary>
        /// Режим доступности действия в контекстном меню согласно текущего состояния сайта (см. ClientSiteStateDescriptor)
        /// </summary>
        public int AvailabilityMode { get; set; }
        public string ClientFunction { get; set; }
        public bool AllowActionMessage { get; set; }
        public bool IsGoToCard { get; set; }
        public bool KeepCurrentContext { get; set; }
        public bool UsePostMethod { get; set; }
        public bool PassParamsSeparateFromUrl { get; set; }
        public string ParamsInBody { get; set; }
        public string Params { get; set; }
        public bool UrlWithoutParams { get; set; }
        public string ActionHtmlId
        {
            get { 
                // When no id was assigned, each read builds a new id from the hash of a fresh
                // Guid, so two reads of an unset descriptor usually give different ids; assign an
                // id before rendering if the same value is needed in several places.
                return _mActionHtmlId ?? "ActionHtmlId_" + Guid.NewGuid().GetHashCode().ToStringInvariant();
            }
            set
            {
                _mActionHtmlId = value;
            }
        }
        public Dictionary<string, string> ActionHtmlAttributes { get; set; }

        public string ActionHtmlAttributesStr
        {
            get
            {
                // Produces space-separated key=value pairs in dictionary enumeration order, for
                // example {data-x: 1, data-y: 2} gives "data-x=1 data-y=2"; values are inserted as
                // they are, and a null or empty dictionary yields an empty string.
                var actionHtmlAttributesStr = "";
	            if (ActionHtmlAttributes != null)
                {
                    actionHtmlAttributesStr = String.Join(" ", ActionHtmlAttributes
                        .Select(kvp => kvp.Key + "=" + kvp.Value).ToList()
                    );
                }
	            return actionHtmlAttributesStr;
            }
        }
        public string SubMenuName { get; set; }
        public string GroupName
        {
            get { return getGroupName != null ? getGroupName() : String.Empty; }
        }
        public int GroupZIndex { get; set; }
        public int SubGroupZIndex { get; set; }
        public int ZIndex { get; set; }
        public bool ShowInActionBar { get; set; }
        public string IconClasses { get; set; }
        public bool IsPrimaryCardButton { get; set; }
        public bool DoSubmit { get; set; }
        public bool CanBeDisabled { get; set; }
        public bool IsDisabled { get; set; }

        public string AdditionalClasses
        {
            get
            {
                return _additionalClasses;
            }
            // Null is stored as an empty string, so readers never see null.
            set { _additionalClasses = value ?? ""; }
        }

        public ValidationScope? ValidationScope { get; set; }

        /// <summary>
        /// Backs GroupName and is assigned through SetGroupNameFunc, like the other text delegates.
        /// </summary>
        internal Func<string> getGroupName;
        internal void SetDialogTitleFunc(Func<string> dialogTitleFunc)
        {
            this.getDialogTitle = dialogTitleFunc;
        }
        internal void SetDisplayTextFunc(Func<string> displayTextFunc)
        {
            this.getDisplayText = displayTextFunc;
        }
        internal void SetTitleTextFunc(Func<string> titleTextFunc)
        {
            this.getTitleText = titleTextFunc;
        }
        internal void SetDialogTextFunc(Func<string> dialogTextFunc)
        {
            this.getDialogText = dialogTextFunc;
        }
        internal void SetGroupNameFunc(Func<string> groupNameFunc)
        {
            this.getGroupName = groupNameFunc;
        }
        /// <summary>
        /// Maps the selection mode to a CSS class; None and any value not listed fall through to
        /// action-selection-none.
        /// </summary>
        public string GetSelectorTypeClassName()
        {
            switch (SelectionType)
            {
                case ActionSelectionType.Single:
                    return "action-selection-single";
                case ActionSelectionType.Filtered:
                    return "action-selection-filter";
                case ActionSelectionType.Mixed:
                    return "action-selection-mixed";
                case ActionSelectionType.NonSingle:
                    return "action-selection-nonsingle";
                case ActionSelectionType.Multiple:
                    return "action-selection-multiple";
                case ActionSelectionType.CardAction:
                    return "action-selection-card";
                case ActionSelectionType.Configuration:
                    return "action-selection-configuration";
                case ActionSelectionType.SelectAll:
                    return "action-selection-selectall";
                default:
                    return "action-selection-none";
            }
        }
        /// <summary>
        /// Disabled takes precedence: a disabled action gets "disabled" even when CanBeDisabled is
        /// false; otherwise only actions that may be disabled get the configpanel-action class.
        /// </summary>
        public string GetActionConfigPanelClassName()
        {
            if (IsDisabled)
                return "disabled";
            if (!CanBeDisabled)
                return string.Empty;
            return "configpanel-action";
        }
        /// <summary>
        /// Returns the action's route values only when its area differs from the current request's
        /// area, compared case-sensitively; for example, current area "Admin" and action area
        /// "Admin" give null, while "" and "Admin" return ControllerRouteValues.
        /// ControllerRouteValues must be set before calling.
        /// </summary>
        public RouteValueDictionary GetRouteValues(HtmlHelper<UserActionDescriptor> html)
        {
            if (html == null)
                throw new ArgumentNullException("html");
            if (!string.Equals(html.ViewContext.RequestContext.RouteData.DataTokens["area"] as string, ControllerRouteValues["area"]
                    as string, StringComparison.InvariantCulture))
            {
                return ControllerRouteValues;
            }
            return null;
        }

        public string DialogButtonsAttributes
        {
            get
            {
                // Having no buttons produces an empty string rather than empty attributes.
                if (DialogButtons == null || DialogButtons.Count == 0)
                    return string.Empty;

                var sb = PooledStringBuilder.Get(512);
                const string keyPrefix = "dlg-btn-";
                // Buttons are sorted by priority cast to byte; OrderBy is stable, so equal
                // priorities keep their list order, and numbering starts at 1 in that sorted
                // order.
                var buttons = DialogButtons.OrderBy(b => (byte)b.Priority).ToList();
                for (var i = 0; i < buttons.Count; i++)
                {
                    var btn = buttons[i];
                    var number = (i + 1).ToStringInvariant();

                    // Each button gets a caption entry; for example, a first sorted button
                    // captioned Close writes dlg-btn-caption-1=Close followed by a line break.
                    sb.Append(keyPrefix).Append("caption-").Append(number).Append('=');
                    sb.AppendLine(btn.Caption);

                    var function = btn.ClientFunctionName;

                    // A server action without a client function writes only the flag
                    // dlg-btn-serveraction-N; with a function it writes dlg-btn-bothactions-N=true
                    // and dlg-btn-action-N=function.
                    if (btn.IsServerAction)
                    {
                        if (string.IsNullOrWhiteSpace(function))
                        {
                            sb.Append(keyPrefix).Append("serveraction-");
                            sb.AppendLine(number);
                        }
                        else
                        {
                            sb.Append(' ').Append(keyPrefix).Append("bothactions-");
                            sb.Append(number).AppendLine("=true");

                            sb.Append(' ').Append(keyPrefix).Append("action-");
                            sb.Append(number).Append('=');
                            sb.AppendLine(function);
                        }
                    }
                    else if (string.IsNullOrWhiteSpace(function))
                    {
                        sb.Append(keyPrefix).Append("noaction-");
                        sb.AppendLine(number);
                    }
                    else
                    {
                        sb.Append(keyPrefix).Append("action-");
                        sb.Append(number).Append('=');
                        sb.AppendLine(function);
                    }
                }

                // Returns the built text and hands the builder back to the pool, so sb must not be
                // used after this call.
                return PooledStringBuilder.GetStringAndRelease(sb);
            }
        }
        /// <summary>
        /// Gives the URL followed by the display text in brackets; for example, Url Delete with
        /// caption Remove gives "Delete [Remove]".
        /// </summary>
        public override string ToString()
        {
            return Url + " [" + DisplayText + "]";
        }

        /// <summary>
        /// Copies the descriptor with the mapper, then restores the text delegates and the HTML id
        /// on the copy, so its texts come from the same delegates as this instance whatever the
        /// mapping does with internal fields. The dialog title delegate is reattached only when
        /// present; the others are passed even when null.
        /// </summary>
        public UserActionDescriptor Clone(IMapper mapper)
        {
            if (mapper == null)
                throw new ArgumentNullException(nameof(mapper));

            var getDialogTitle = this.getDialogTitle;
            var getDialogText = this.getDialogText;
            var getDisplayText = this.getDisplayText;
            var getTitleText = this.getTitleText;
            var getGroupName = this.getGroupName;

            var result = mapper.Map<UserActionDescriptor>(this);

            if (getDialogTitle != null)
                result.SetDialogTitle(getDialogTitle);
            result.SetDialogText(getDialogText);
            result.SetDisplayText(getDisplayText);
            result.SetTitleText(getTitleText);
            result.SetGroupNameFunc(getGroupName);
            // ActionHtmlId is read here, so an unset id is generated at this point and the copy
            // receives that value.
            result.SetActionHtmlId(ActionHtmlId);

            return result;
        }
    }
}
