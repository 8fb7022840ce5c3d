/*
 * Holds the string constants that views and builders share for HTML attributes, CSS classes,
 * element ids, tag names and request keys, plus helpers that edit or encode markup. AddToHtml
 * finds the end of the first tag outside any quoted value and splits that opening tag on double
 * quotes into alternating name and value pieces. It then hands those pieces to AppendAttributes,
 * which writes the new attributes and then rewrites the existing pairs through AddAttribute. The
 * string builder comes from a pool chosen by size and goes back to that same pool when its string
 * is taken. The encode helpers HTML-encode text and escape '#' for Kendo templates.
 */
using System.Text;

namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders {
    #region using

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Mvc;
    using System.Web.Routing;
    using System.Web;
    using System.Globalization;
    using Tools;
    using System.Collections;
    using System.Reflection.Emit;
    using ViewModelManagement;
    using JetBrains.Annotations;
    using ViewModelManagement.ConventionalAttributePropertyDescriptors;
    #endregion using

    public static class Html {

        public static class Consts {
            #region Constants
            /// <summary>
            /// The text while(1); loops forever if run as JavaScript, so anything prefixed with it
            /// must have the prefix removed before it is parsed as JSON.
            /// </summary>
            public const string jsonPrefix = "while(1);";

            public const string allData = "allData";

            public const string renderPdf = "renderPdf";

            public const string responsiveColumnSettings = "responsiveColumnSettings";

            /// <summary>
            /// This is static readonly rather than const because Guid.ToString() is not a
            /// compile-time constant, so unlike its neighbours it cannot be used in attribute
            /// arguments or switch labels.
            /// </summary>
            public static readonly string defaultGuid = Guid.Empty.ToString();
            public const string predefinedGuidPrefix = "00000000-0000-0000-0000-";
            public const string defaultId = "0";

            public const string defaultFilterName = "DEFFLTR";

            public const string defaultViewName = "DEFVIEW";

            /// <summary>
            /// The format n0 prints a grouped number with no decimal digits, which matches the
            /// integer bounds that follow.
            /// </summary>
            public const string kendoNumericIntFormat = "n0";
            /// <summary>
            /// The integer range runs from zero to Int32.MaxValue, so negative values fall outside
            /// it. minDecimal and maxDecimal give the same lower bound of zero for decimals.
            /// </summary>
            public const int minNumber = 0;
            public const int maxNumber = Int32.MaxValue;
            public static readonly decimal minDecimal = decimal.Zero;
            public static readonly decimal maxDecimal = decimal.MaxValue;
            public const string tooltip = "tooltip";

            public const string rollingdate = "rollingdate-field";
            public const string rollingdateContainer = "rollingdate-container";
            public const int emptyYearSuffix = 1900;
            public const string calendarGridRow = "calendar-grid-row";
            public const string calendarGridInput = "calendar-grid-input";
            public const string avalblCondTrxDate = "available-condition-trx-date";
            public const string calendarYearInput = "calendar-year-input";
            public const string grid_row_display_property = "gridRowDisplayProperty";
            public const string iEntity_Code = "Code";
            public const string iEntity_Id = "Id";
            public const string additionalFilterRules = "additionalFilterRules";
            public const string amountSearchRequestKey = "searchAmountWithDiscrepancy";

            public const string generalSearchPPI = "5799cfc9-49ae-4bdd-b2a6-db8c82d07f9a#FilterBy";

            /// <summary>
            /// The text starts with '&amp;' and ends with '=', the shape of a query-string segment
            /// to which a column name is appended.
            /// </summary>
            public const string generalSearchColumnName = "&COLUMN_NAME=";


            public const string isStructureField = "isStructureField";
            /// <summary>
            /// These three keys end with '=' so that a value appended directly forms a key=value
            /// piece. The type key's text is SRT_FLD_TYPE, not its field name.
            /// </summary>
            public const string STRUCTURE_ID = "STRUCTURE_ID=";
            public const string STRUCTURE_FIELD_PATH = "STRUCTURE_FIELD_PATH=";
            public const string STRUCTURE_FIELD_TYPE = "SRT_FLD_TYPE=";
            public const string info = "info";

            public const string success = "success";

            public const string warning = "warning";

            public const string error = "error";
            public const string sessionTimedOut = "SessionTimedOut";
            public const string splitByDirection = "dataSplitByDirection";

            public const string deferredLoad = "deferredLoad";
            public const string applyContext = "applyContext";
            public const string tempFilter = "tempFilter";

            public const string REPLACE_BY_CONDITION = "REPLACE_BY_CONDITION";

            public const string isDebit = "IsDebit";

            public const string dropDownInterfaceNode = "dropdown_interface_node";
            /// <summary>
            /// These are the string and integer forms of the same None choice, so keep them paired
            /// when either changes.
            /// </summary>
            public const string aggregateNoneValue = "None";
            public const int aggregateNoneValueInt = 0;

            public const string IsXEyeMode = "isXEyeMode";
            public const string IsXEyeModeViewOnly = "isXEyeModeViewOnly";

            #endregion Constants
        }

        private const string HtmlTagClose = ">";

        public const string ExtenderCheckBoxPrefix = "Input_";

        public static string AddToHtml(this string htmlString, object htmlAttributes,
            AdditionType additionType = AdditionType.AddToExisting) {
            if (string.IsNullOrWhiteSpace(htmlString))
                return htmlString;
            // This first estimate only drives the early exit. It is replaced by the quote-aware
            // position computed in the loop.
            int tagEndPos = htmlString.IndexOf(HtmlTagClose, StringComparison.InvariantCulture); //detect end of first tag;
            if (tagEndPos <= 0 || htmlAttributes == null)
                return htmlString;
            int index = 0;
            int position = 0; //index of attributes closing tag, where additional attributes should be placed
            //trying to calculate position
            foreach (string rootTagElement in htmlString.Split('"')) {
                // Splitting on '"' gives pieces that alternate outside and inside quotes, so only
                // even-numbered pieces can hold the real tag end. Each skipped piece adds its
                // length plus one for the removed quote. Example: for <a title="x>y" href="z">,
                // the pieces add 10, 4, 7 and 2, giving 23, where the unquoted '>' sits. The '>'
                // inside x>y is ignored.
                if (index % 2 == 0) {
                    int pos = rootTagElement.IndexOf(HtmlTagClose, StringComparison.InvariantCulture);
                    if (pos >= 0) {
                        position += pos;
                        break;
                    }
                }
                position += rootTagElement.Length + 1;
                index++;
            }
            tagEndPos = position; //different calculation methods were occasionally provided different results, using most stable one

            // A RouteValueDictionary is used directly. Any other object has its public properties
            // read by MVC, which turns underscores in names into hyphens, so data_id becomes
            // data-id.
            RouteValueDictionary speciefiedAttributes = htmlAttributes as RouteValueDictionary;
            RouteValueDictionary newAttrs = speciefiedAttributes ?? HtmlHelper.AnonymousObjectToHtmlAttributes(htmlAttributes);
            //Empty space before this will automatically be included by checking closing tag
            string startTagStr = htmlString.Substring(0, tagEndPos);
            // startTagStr is the opening tag without its '>'. Splitting it on '"' gives a name
            // part, a value, a name part, a value, and so on, usually ending with an empty piece
            // after the last quote. For example, <a class="x" gives [<a class=, x, ].
            var startTagAttrs = startTagStr.Split('"'); //select elements with attrib values
                                                        //Find root tag (used as base)
            int prevSpacePos = startTagAttrs.Length == 0 ? 0
                : startTagAttrs[0].IndexOf(" ", startTagAttrs[0].IndexOf("<", StringComparison.InvariantCulture), StringComparison.InvariantCulture);
            // Each piece is trimmed and loses a trailing '=' or quote, so name parts become bare
            // names such as class that AppendAttributes can match exactly. prevSpacePos was taken
            // before this trimming.
            Array.ForEach(startTagAttrs, (s) => { startTagAttrs[Array.IndexOf(startTagAttrs, s)] = s.Trim().TrimEndChar('"').Trim().TrimEndChar('=').Trim(); });
            // prevSpacePos, the first space after '<', only sizes the builder. When it is -1
            // because the tag has no space, the capacity falls back to 100.
            int estCapacity = prevSpacePos < 0 ? 100 : prevSpacePos;
            // Above 1024 the large pool is used. The release at the end tests the same
            // prevSpacePos threshold, so the builder goes back to the pool it came from.
            var sb = prevSpacePos > 1024 ? PooledLargeStringBuilder.Get(estCapacity) : PooledStringBuilder.Get(estCapacity);
            if (startTagAttrs.Length > 0) {
                // lastSpacePos is measured on the trimmed piece. That is why the copy below adds
                // back the length of startTagStr's leading whitespace before copying from the
                // untrimmed string.
                int lastSpacePos = startTagAttrs[0].LastIndexOf(" ", StringComparison.InvariantCulture);
                // With no space in the first piece, no quoted attribute follows the tag name, as
                // in <div. The piece is copied whole and can never equal an attribute name.
                if (lastSpacePos < 0)
                    sb.Append(startTagAttrs[0]);
                else {
                    // Copies the text up to the last space before the first quote: the tag name
                    // and any valueless attributes. Element 0 then keeps only the last word, the
                    // first quoted attribute name, so it can be matched.
                    sb.Append(startTagStr, 0, startTagStr.Length - startTagStr.TrimStart().Length + lastSpacePos);
                    startTagAttrs[0] = startTagAttrs[0].Substring(lastSpacePos, startTagAttrs[0].Length - lastSpacePos).Trim();
                }
            }
            // New attributes are written first and the rewritten existing ones after them, so
            // added attributes appear right after the tag name.
            AppendAttributes(sb, startTagAttrs, newAttrs, additionType);
            sb.Append(' '); //one space before original html
            // Copies from the tag's '>' to the end unchanged, so nested tags are never edited. The
            // space added just before gives output such as <a class="x y" >.
            sb.Append(htmlString, tagEndPos, htmlString.Length - tagEndPos);
            // GetStringAndRelease returns the builder to its pool, so sb must not be touched after
            // this call.
            return prevSpacePos <= 1024 ? PooledStringBuilder.GetStringAndRelease(sb) : PooledLargeStringBuilder.GetStringAndRelease(sb);
        }

        /// <summary>
        /// htmlHelper is not read. This overload only lets a view call the encoder as an extension
        /// method, and null input returns null.
        /// </summary>
        public static string HtmlThenKendoEncode<T>(this HtmlHelper<T> htmlHelper, string str) {
            return HtmlThenKendoEncodeBase(str);
        }

        /// <summary>
        /// Works the same as the extension form, for code that has no HtmlHelper.
        /// </summary>
        public static string HtmlThenKendoEncode(string str) {
            return HtmlThenKendoEncodeBase(str);
        }

        /// <summary>
        /// Escapes each '#' as two backslash characters followed by '#', the form Kendo templates
        /// read as a literal '#'. It does no HTML encoding. Null throws ArgumentNullException,
        /// whereas the HtmlThenKendo helpers return null.
        /// </summary>
        public static string KendoThenUrlEncode(string str) {
            if (str == null) {
                throw new ArgumentNullException(nameof(str));
            }

            return str.Replace("#", "\\\\#");
        }

        /// <summary>
        /// The replacement is two backslash characters and then '#'. For example, a#b becomes
        /// a\\#b, and a single quote becomes &amp;\\#39;.
        /// </summary>
        [CanBeNull]
        private static string HtmlThenKendoEncodeBase([CanBeNull]string str) {
            // HTML-encodes first and escapes '#' second. Encoding adds '#' in numeric entities
            // such as &#39;, and those are escaped too. Null passes through as null.
            return str != null ? HttpUtility.HtmlEncode(str).Replace("#", "\\\\#") : null;
        }

        /// <summary>
        /// Writes each new attribute missing from existingAttrs, edits the value piece after a
        /// matching name, and then writes every existing name and value pair. Names sit at even
        /// positions, each followed by its value, and the array is changed in place. Matching is
        /// exact and case-sensitive, so Title does not match title.
        /// </summary>
        static void AppendAttributes(StringBuilder sb, string[] existingAttrs, IDictionary<string, object> attributes,
            AdditionType additionType) {
            bool existing = existingAttrs.Length > 0;
            foreach (KeyValuePair<string, object> attribute in attributes) {
                string propName = attribute.Key;
                // Values are converted with the invariant culture, so 1.5m stays 1.5 whatever the
                // thread culture. Null converts to an empty string and, like "", is skipped, so it
                // neither adds nor replaces anything.
                string propValue = Convert.ToString(attribute.Value, CultureInfo.InvariantCulture);
                if (string.IsNullOrEmpty(propValue))
                    continue;
                // Only new values are attribute-encoded here. Existing values are already markup
                // and are written back as found.
                string encodedVal = HttpUtility.HtmlAttributeEncode(propValue);
                // propNameDuplicatePos + 1 is the value piece that follows the matched name.
                int propNameDuplicatePos = existing ? Array.IndexOf(existingAttrs, propName) : -1;
                if (propNameDuplicatePos < 0) //attribute doesn't exists, add it
                    AddAttribute(sb, propName, encodedVal);
                else //attribute exists, update it
                    switch (additionType) {
                        // Appends after a space, which suits lists such as class: x becomes x y.
                        case AdditionType.AddToExisting:
                            existingAttrs[propNameDuplicatePos + 1] += $" {encodedVal}"; // Note we are encoding the attribute's value
                            break;
                        // Overwrites the old value. Any other AdditionType leaves the existing
                        // value as it was.
                        case AdditionType.ReplaceExisting:
                            existingAttrs[propNameDuplicatePos + 1] = encodedVal; // Note we are encoding the attribute's value
                            break;
                    }
            }

            // After editing existing attributes merge them with builder
            for (int i = 0; i < existingAttrs.Length - 1; i += 2) {
                // Pieces are taken two at a time, so the empty piece left after the final quote is
                // never written as a pair.
                AddAttribute(sb, existingAttrs[i], existingAttrs[i + 1]);
            }
            // An odd count with a non-empty last piece means bare attributes follow the last
            // quote, such as checked in <input class="a" checked. They are copied back unchanged.
            if (existingAttrs.Length > 1 && existingAttrs.Length % 2 == 1 && existingAttrs[existingAttrs.Length - 1].Length > 0) {
                sb.Append(' ');
                sb.Append(existingAttrs[existingAttrs.Length - 1]);
            }
        }

        /// <summary>
        /// Writes a leading space and then key="value". The value is written exactly as given, so
        /// callers must pass text that is already encoded.
        /// </summary>
        static void AddAttribute(StringBuilder sb, string key, string value) {
            sb.Append(' ');
            sb.Append(key);
            sb.Append("=\"");
            sb.Append(value);
            sb.Append('"');
        }

        /// <summary>
        /// Holds attribute names, including custom ones without a data- prefix such as extender-id
        /// and action-scope.
        /// </summary>
        public static class Attribute {
            #region Constants
            public const string Id = "id";
            public const string Name = "name";
            public const string Value = "value";
            public const string Class = "class";

            public const string HtmlAttributes = "htmlAttributes";
            public const string style = "style";
            public const string Href = "href";
            public const string Border = "border";
            public const string Cellpadding = "cellpadding";
            public const string Cellspacing = "cellspacing";
            public const string Colspan = "colspan";
            public const string Rowspan = "rowspan";
            public const string Width = "width";
            /// <summary>
            /// Title and title differ only in case. Because AppendAttributes compares names
            /// case-sensitively, adding one will not merge with an existing attribute spelled the
            /// other way.
            /// </summary>
            public const string Title = "Title";
            public const string title = "title";

            public const string Type = "type";
            public const string Hidden = "hidden";
            public const string Disabled = "disabled";
            public const string OnClick = "onclick";
            public const string OnChange = "onchange";
            public const string For = "for";
            public const string Role = "role";
            public const string contentEditable = "contenteditable";
            public const string ExtenderId = "extender-id";
            public const string ExtenderHiddenClass = "extender-hidden-class";
            public const string ExtenderDialogMessage = "extender-dialog-message";

            public const string CollectionPropertyName = "collection-property-name";
            public const string DataDropDownListDS = "data-ddl-data-source";
            public const string DataMsgRequired = "data-msg-required";
            public const string Checked = "checked";
            public const string DataToggle = "data-toggle";
            #endregion Constants

            public const string ActionToButtonLink = "data-button-class";
            public const string Selected = "selected";
            public const string ActionScope = "action-scope";
            public const string ReadonlyLookupVal = "readonly-lookup-val";
            public const string ManageableGroupId = "manageable-grp-id";
        }

        public static class AttributeValue {
            #region Constants
            public const string Radio = "radio";
            #endregion Constants
        }

        /// <summary>
        /// Holds CSS class names. With AddToExisting, AddToHtml appends them to a tag's existing
        /// class list rather than replacing it.
        /// </summary>
        public static class Classes {
            #region Constants
            /// <summary>
            /// Has the same text as Attribute.Hidden, kept separately for use as a class.
            /// </summary>
            public const string Hidden = "hidden";

            public const string Required = "required";


            public const string Disabled = "disabled";

            public const string HideBeforeReady = "hide-before-ready";

            public const string AutofitHeight = "autofit-height";

            public const string AutofitHeightDynamic = "autofit-height-dynamic";

            public const string AutofitWidth = "autofit-width";

            public const string AutofitWidthDynamic = "autofit-width-dynamic";

            public const string FormGroup = "form-group";

            public const string ResponsiveRow = "row-responsive";

            public const string CustomCheckmark = "custom-checkmark";

            public const string container = "container";

            public const string Row = "row";

            public const string ControlRow = "control-row";

            /// <summary>
            /// ColLg_, ColMd_, ColSm_ and ColXs_ end in a hyphen so that a column count can be
            /// appended. For example, ColMd_ plus 12 gives the same text as ColMd12.
            /// </summary>
            public const string ColLg_ = "col-lg-";

            public const string ColMd_ = "col-md-";

            public const string ColSm_ = "col-sm-";

            public const string ColXs_ = "col-xs-";

            public const string ColMd12 = "col-md-12";

            public const string MinLabelWidth = "property-label-min-width";
            public const string MinControlWidth = "property-control-min-width";
            /// <summary>
            /// Has the same string as MinControlWidth.
            /// </summary>
            public const string MinControlReconcilationWidth = "property-control-min-width";

            public const string gridArea = "gridArea";

            public const string configpanel_action = "configpanel-action";
            public const string configpanel_control = "configpanel-control";
            public const string button_config_editor_close = "btn-config-close";
            public const string button_config_editor_save = "btn-save";
            public const string button_config_editor_saveas = "btn-save-as";
            public const string button_config_editor_saveas_condition = "btn-save-as-condition";
            public const string button_config_editor_saveas_filter = "btn-save-as-filter";
            public const string button_config_editor_saveas_alert = "btn-save-as-alert";
            public const string button_config_editor_apply = "grid-refresh-button";
            public const string button_config_editor_auto_apply = "grid-auto-refresh-button";
            public const string button_config_editor_cancel_saveas = "btn-cancel-save-as";
            public const string button_config_editor_delete = "btn-delete";
            public const string button_config_filter_toggle = "btn-toggle-filter-config";
            public const string button_config_layout_toggle = "btn-toggle-layout-config";
            public const string filterAutoSyncContainer = "filterAutoSyncContainer";
            public const string filterAutoSync = "filterAutoSync";
            public const string filterAutoSyncDisplay = "filterAutoSyncDisplay";
            public const string filterRowClear = "clear-filter-row";
            public const string resetLocalGridSettings = "reset-local-grid-settings";
            public const string cellHeavyJobLogPopup = "cell-heavyjoblog-popup";
            public const string cellJobRunStatePopup = "cell-jobrunstate-popup";
            public const string Checkbox = "checkbox";
            public const string Batch = "batch";
            public const string btnGroup = "btn-group";

            public const string Active = "active";

            public const string availibilityCondtionsRelation = "availibility-condtions-relation";
            public const string startReferenceDate = "start-reference-date";
            public const string summaryRollingDate = "summary-rolling-date";
            public const string rollingDateInput = "rolling-date-input";

            /// <summary>
            /// Animates gird cell setting opacity to 0
            /// </summary>
            public const string zeroOpacity = "zero-opacity";
            public const string selectedColumnPivotInRow = "selected-column-pivot-in-row";
            public const string selectedColumnPivotNotApplied = "selected-column-pivot-not-applied";
            public const string selectedColumnDecimalReverse = "selected-column-decimal-reverse";
            public const string selectedColumnSplitAmountFromatted = "selected-column-split-amount-formatted";
            public const string gridViewDelete = "grid-view-delete";
            public const string gridViewEdit = "grid-view-edit";
            public const string gridViewAccept = "grid-view-accept";
            public const string gridViewCancel = "grid-view-cancel";
            public const string commissionFeesNumber = "commission-fees-number";
            public const string commissionFeesAmount = "commission-fees-amount";
            public const string commissionFeesControl = "commission-fees-control";
            #endregion Constants

            public const string primary = "primary";

            public const string secondary = "secondary";

            public const string tertiary = "tertiary";

            public const string magenta = "magenta";

            public const string quickFilterBtn = "quick-filter-btn";

            public const string ruleCriterias = "rule-criterias";

            public const string ruleCriteriaDependencies = "rule-criteria-dependencies";

            public const string ruleFilters = "rule-filters";

            public const string availabilityConditionRule = "availability-condition-date-relation";

            public const string filterColumnCalculated = "calculated-filter-column";

            public const string filterColumnContainer = "filter-column-container";

            public const string filterRowEdit = "filter-row-edit";

            public const string gridAreaA = "gridAreaA";
            public const string gridAreaB = "gridAreaB";

            public const string generalSearchFilterValue = "general-search-filter-value";
            public const string generalSearchFilterColumn = "general-search-filter-column";

            public const string potletFilterUserProfile = "portlet-filter-user-profile";

            public const string portletSaveAsParams = "portlet-save-as-params";

            public const string savePortletFilter = "save-portlet-filter";

            public const string closePortletFilter = "close-portlet-filter";

            public const string cancelPortletSaveAs = "cancel-portlet-save-as";

            public const string manualRecDateFakeFilter = "manual-recdate-fake-filter";

            /// <summary>
            /// glyphicon is the base class that the glyphicon-* sign classes below are combined
            /// with, following the Bootstrap icon convention.
            /// </summary>
            public const string configurationSignAddon = "glyphicon";

            public const string configurationCustomSign = "glyphicon-star-empty";

            public const string configurationPredefinedSign = "glyphicon-predefined";

            public const string configurationPredefinedDefaultSign = "glyphicon-predefined-default";

            public const string configurationPartialSign = "glyphicon-partial";

            public const string configurationPartialDefaultSign = "glyphicon-partial-default";

            public const string configurationDefaultSign = "glyphicon-star";

            public const string configurationConditionSign = "glyphicon-lightning";

            public const string kendoEditorDefault = "kendoEditorDefault";

            public const string kendoEditorHideToolbar = "kendoEditorHideToolbar";

            public const string kendoEditorExpandOnFocus = "kendoEditorExpandOnFocus";

            public const string kendoEditorTicket = "kendoEditorTicket";

            /// <summary>
            /// Holds three classes in one space-separated string, so it fills a class value on its
            /// own.
            /// </summary>
            public const string batchTaskButtonIconClasses = "k-icon k-i-rotate icon-run-batchtask";

            public const string classListViewAddTemplate = "listView-Add_Template";

            public const string classListViewFieldSet = "listViewFieldSet";

            public const string CONDITIONS_PAIR_TEMPLATE = "conditions-pair-template";
        }

        /// <summary>
        /// Holds element ids and id fragments.
        /// </summary>
        public static class ElementId {
            #region Constants
            public const string mainCardForm = "mainCardForm";
            public const string dialogContent = "dialogContent";
            public const string popupDialog = "popupDialog";
            public const string actionOptions = "actionOptions";
            public const string actionList = "actionList";
            public const string LayoutConfigPanel = "LayoutConfigPanel";
            public const string filtersDefault = "filtersDefault";
            public const string quickfilterConfig = "quickfilterConfig";
            public const string configTab = "configTab";
            public const string filterConfig = "filterConfig";
            public const string layoutConfig = "layoutConfig";
            public const string layoutsDefault = "layoutsDefault";
            public const string filters_Section = "filters-Section";
            public const string layouts_Section = "layouts-Section";

            public const string action_config_editor_close = "action-close-configuration";

            public const string action_config_editor_open = "action-open-configuration";

            public const string action_config_editor_save = "action-save-configuration";

            public const string action_config_editor_saveas = "action-saveas-configuration";

            public const string action_config_editor_saveas_condition = "action-saveas-condition";
            public const string action_config_editor_saveas_filter = "action-saveas-filter";
            public const string action_config_editor_saveas_alert = "action-saveas-alert";

            public const string action_config_editor_cancel_saveas = "action-cancel-save-configuration";

            public const string action_config_editor_auto_apply = "action-auto-apply-configuration";

            public const string action_config_editor_apply = "action-apply-configuration";

            public const string action_config_editor_delete = "action-delete-configuration";

            public const string isCardEditable = "isCardEditable";

            public const string layoutId = "LayoutId";

            public const string defaultViewTypeId = "DefaultView";

            public const string lookupA = "LayAId";
            public const string lookupB = "LayBId";

            public const string defaultViewTypeA = "DefaultViewTypeA";

            public const string defaultViewTypeB = "DefaultViewTypeB";

            public const string layA_searchAmountWithDiscrepancy = "layA_searchAmountWithDiscrepancy";

            public const string layB_searchAmountWithDiscrepancy = "layB_searchAmountWithDiscrepancy";

            public const string chart = "chart";

            /// <summary>
            /// nullableSuffix and cronChBoxSuffix are appended to another id rather than used on
            /// their own.
            /// </summary>
            public const string nullableSuffix = "_Nullable";
            public const string gridOfCharts = "gridOfCharts";
            public const string dashboardIsDefault = "is-default";
            public const string dashboardIsMain = "is-main";
            public const string filterValueChangeOnProp = "filter-value-change-on-prop";
            public const string cronChBoxSuffix = "_cron_chbx";
            public const string cronSchedCont = "CronSchedCont";
            #endregion Constants
        }

        public static class Tag {
            #region Constants
            public const string Link = "link";
            public const string Div = "div";
            public const string Span = "span";
            public const string Fieldset = "fieldset";
            public const string Legend = "legend";
            public const string A = "a";
            public const string Textarea = "textarea";
            public const string Ul = "ul";
            public const string Li = "li";
            public const string Table = "table";
            public const string Tr = "tr";
            public const string Td = "td";
            public const string H2 = "h2";
            public const string H3 = "h3";
            public const string Script = "script";
            public const string Input = "input";
            public const string Br = "br";
            public const string Colgroup = "colgroup";
            public const string Col = "col";
            public const string Label = "label";
            public const string Select = "select";
            public const string Option = "option";
            #endregion Constants
        }
    }
}
