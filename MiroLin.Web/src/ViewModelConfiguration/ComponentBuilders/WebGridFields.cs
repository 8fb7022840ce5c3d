/*
 * Describes the columns of a Kendo grid and emits the JavaScript object-literal text that the grid
 * script needs. LookupGridField and CustomTemplate are immutable settings holders attached to a
 * DetailGridField, which carries all other per-column settings. ToStringForDS writes the column's
 * entry in the data source schema fields. ColumnToString writes the column definition, choosing
 * the editor and template from a CustomTemplate with an editor first, then from Options, then from
 * Type. Lookup and combobox columns expand to two entries, one for the display field and one for
 * the raw value, and their editor builds its read arguments from attributes written onto the
 * editor input.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using System.Text.RegularExpressions;
using MiroLin.Tools;
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.Mvc;
using MiroLin.Web.Extenders;
using MiroLin.Tech.BL.Localization;


namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders
{
    /// <summary>
    /// Immutable lookup settings: the property path that supplies display text, the one that
    /// supplies the value, the data source field shown in the grid, the read URL, a fixed prefilter
    /// and filters that depend on other properties.
    /// </summary>
    public class LookupGridField
    {
        private LookupGridField()
        {

        }

        public LookupGridField(PropertyPathInfo displayName
            , PropertyPathInfo valueName
            , string dsDisplay
            , string url
            , EntityFilterParameters prefilter
            , IDictionary<PropertyPathInfo, PropertyFilter> dependentFilters)
        {
            DisplayProperty = displayName;
            ValueProperty = valueName;
            Url = url;
            DataSourceDisplayField = dsDisplay;
            Prefilter = prefilter;
            DependentFilters = dependentFilters;
        }

        public PropertyPathInfo DisplayProperty { get; }

        public PropertyPathInfo ValueProperty { get; }

        public string DataSourceDisplayField { get; }

        public string Url { get; }

        public EntityFilterParameters Prefilter { get; }

        public IDictionary<PropertyPathInfo, PropertyFilter> DependentFilters { get; }
    }

    /// <summary>
    /// Holds raw JavaScript snippets for a column. The one-argument constructor leaves Editor null,
    /// which ColumnToString treats as template-only.
    /// </summary>
    public class CustomTemplate
    {
        public string Template { get; }

        public string Editor { get; }

        public CustomTemplate(string template, string editor)
        {
            Template = template;
            Editor = editor;
        }

        public CustomTemplate(string template)
        {
            Template = template;
        }
    }

    public class DetailGridField
    {
        /// <summary>
        /// Matches key: value pairs of a JavaScript object literal, with optional quotes and a
        /// trailing comma, where the value is made of word characters or dots.
        /// </summary>
        private static Regex _jsObjectKeyValuePattern =
            new Regex("(\\w+):\\s*['\"]*([\\w\\.]+)['\"]*,*\\s*", RegexOptions.Compiled);

        /// <summary>
        /// Turns validation settings into HTML attributes, for example "required: true, min: 0"
        /// becomes required="true" min="0". Pairs whose value contains other characters are left
        /// unchanged, and null gives an empty string.
        /// </summary>
        private static string JsObjectToHtmlArgsStr(string input)
        {
            return _jsObjectKeyValuePattern.Replace(input ?? string.Empty, "$1=\"$2\" ");
        }

        private DetailGridField()
        {

        }

        /// <summary>
        /// A blank name is rejected because it becomes the field key in every generated fragment.
        /// Alignment defaults to Left.
        /// </summary>
        public DetailGridField(string propertyName)
        {
            if (string.IsNullOrWhiteSpace(propertyName))
            {
                throw new ArgumentNullException("propertyName");
            }

            PropertyName = propertyName;
            Align = HorizontalAlignment.Left;
        }

        public string PropertyName { get; set; }

        public bool Editable { get; set; }

        public bool Sortable { get; set; }

        public string DisplayName { get; set; }

        public decimal? Width { get; set; }

        public WidthType WidthType { get; set; }

        public DetailFieldType Type { get; set; }

        public bool Nullable { get; set; }

        /// <summary>
        /// Compared to typeof(string) when dropdown option values are written, to decide whether
        /// they are quoted.
        /// </summary>
        public Type DropDownId { get; set; }

        public IList<SelectListItem> Options { get; internal set; }

        public LookupGridField LookupField { get; internal set; }

        public ClientValidationType Validation { get; internal set; }

        public string KendoValidation { get; set; }
        public string KendoValidationMessage { get; set; }

        public string Format { get; set; }

        public int? Decimals { get; set; }

        public bool Hidden { get; set; }

        public int Order { get; internal set; }

        public HorizontalAlignment Align { get; internal set; }

        public string DefaultValue { get; set; }

        public CustomTemplate CustomTemplate { get; set; }

        public string ChangeHandler { get; set; }

        /// <summary>
        /// Writes "Name: { ... }" for the data source schema. For Lookup and combobox it closes the
        /// value field at once with required false and opens a second entry named after the display
        /// field, so the later settings apply to that entry. For example, CustId with display field
        /// CustName and no edit right gives CustId: { validation: { required: false } }, CustName :
        /// { editable: false}.
        /// </summary>
        public string ToStringForDS(TableCRUDRightsAttribute.CRUDRights rights)
        {
            StringBuilder sb = PooledStringBuilder.Get(512);
            sb.Append(PropertyName);
            sb.Append(": { ");
            switch (Type)
            {
                case DetailFieldType.Boolean:
                    sb.Append("type: \"boolean\"");
                    break;
                case DetailFieldType.Numeric:
                    sb.Append("type: \"number\"");
                    break;
                case DetailFieldType.Date:
                case DetailFieldType.Time:
                    sb.Append("type: \"date\"");
                    break;
                case DetailFieldType.Lookup:
                case DetailFieldType.KendoCombobox:
                    sb.Append("validation: { required: false } }");
                    sb.AppendFormat(Cult.Inv(), ", {0} : {{", LookupField?.DataSourceDisplayField);
                    break;
                default:
                    break;
            }

            // The type tokens are written without a trailing comma, so a separator is added here
            // before the next setting.
            if (Type == DetailFieldType.Boolean || Type == DetailFieldType.Numeric || Type == DetailFieldType.Date || Type == DetailFieldType.Time)
            {
                sb.Append(',');
            }

            // The validation block ends with ", " so the editable setting can follow directly.
            if (!string.IsNullOrWhiteSpace(KendoValidation))
            {
                sb.Append("validation: { ").Append(KendoValidation).AppendLine(" }, ");
            }

            // The column's own Editable flag counts only when the rights include CanEdit.
            // Otherwise the field is written as not editable.
            if ((rights & TableCRUDRightsAttribute.CRUDRights.CanEdit) == TableCRUDRightsAttribute.CRUDRights.CanEdit)
            {
                sb.Append(" editable: ").Append(Editable.ToStringInvariant().ToLowerInvariant());
            }
            else
            {
                sb.Append(" editable: false");
            }

            // Nullable takes precedence over DefaultValue. DefaultValue is written unquoted, so it
            // must already be a JavaScript literal.
            if (Nullable)
            {
                sb.AppendLine(", defaultValue: null");
            }
            else if (!string.IsNullOrEmpty(DefaultValue))
            {
                sb.Append(", defaultValue: ").AppendLine(DefaultValue);
            }

            return sb.Append('}').GetStringAndRelease();
        }

        /// <summary>
        /// Writes one column object for the grid. A lookup column binds to the display field so
        /// that text is shown, and a hidden column for the raw value follows it.
        /// </summary>
        public string ColumnToString()
        {
            var sb = PooledStringBuilder.Get(512).Append('{');
            sb.AppendFormat(Cult.Inv(), "field: \"{0}\"",
                LookupField == null ? PropertyName : LookupField.DataSourceDisplayField);

            if (Width.HasValue)
            {
                // Width types other than percent or px give a bare number. For example, Width 25
                // with PerCent gives width: '25%'.
                var widthType = WidthType == WidthType.PerCent ? "%" : WidthType == WidthType.px ? "px" : string.Empty;
                sb.Append(", width: '").Append(Width.Value.ToString(Cult.Inv())).Append(widthType).Append('\'');
            }

            // The cell class is the lower-cased alignment text with a text- prefix, and the
            // numeric editor reuses it.
            var cellClass = "text-" + Align.ToStringEnum().ToLowerInvariant();
            // data-prop-name keeps the real property name on cells even when field points at the
            // lookup display field. The message is JavaScript-encoded because it sits inside a
            // single-quoted string.
            sb.Append(", attributes: { ")
            .Append("class: '").Append(cellClass).Append('\'')
            .Append(", \"data-prop-name\": '").Append(PropertyName).Append('\'')
            .Append(", \"validationMessage\": '").Append(HttpUtility.JavaScriptStringEncode(KendoValidationMessage)).Append('\'')
            .Append('}');

            sb.AppendFormat(Cult.Inv(), ", title: \"{0}\"",
                string.IsNullOrWhiteSpace(DisplayName) ? PropertyName : DisplayName);

            if (!string.IsNullOrWhiteSpace(Format))
            {
                // Format is wrapped as a Kendo format string, for example n2 becomes '{0:n2}'.
                sb.Append(", format: '{0:").Append(Format).AppendLine("}'");
            }

            if (Hidden)
            {
                sb.Append(", hidden: true");
            }

            if (CustomTemplate?.Editor != null)
            {
                sb.Append(", editor: ");
                sb.Append(CustomTemplate.Editor).Append(' ');
                sb.Append(", template: ");
                sb.Append(CustomTemplate.Template).Append(' ');
            }
            else if (Options?.Count > 0)
            {
                sb.Append(',').AppendLine(GetDropDownEditor());
                // The template looks up the display text by the cell value in a value-to-text map,
                // for example #=[{"1" : "Open","2" : "Closed"}][0][Status]#.
                sb.Append(", template: '#=").Append(GetOptionsAsJQuerySingleObject()).Append('[').Append(PropertyName).Append("]#'");
            }
            else
            {
                switch (Type)
                {
                    case DetailFieldType.Boolean:
                        sb.Append(", editor: gridView.gridViewBoolEditor ");
                        if (CustomTemplate?.Template != null)
                        {
                            sb.Append(", template: ").Append(CustomTemplate.Template).Append(' ');
                        }
                        break;
                    case DetailFieldType.SlidingDate:
                        sb.Append(", template: (dataItem) => gridView.slidingDateView(dataItem, '").Append(PropertyName).Append("')");
                        sb.Append(", editor: gridView.slidingDateEditor ");
                        break;
                    case DetailFieldType.Date:
                        var dateFormat = '"' + UserCultureLocalizationHelper.ShortDateFormat + '"';
                        // Numbers and nulls print as empty. Other values are parsed and shown in
                        // the user's short date format, both as the text and as the tooltip.
                        var dateSpan = $"<span title=\"#= ({PropertyName} != null && typeof {PropertyName}!== \"number\") ? kendo.toString(kendo.parseDate({PropertyName}), {dateFormat}) : \"\" #\">#= ({PropertyName} != null && typeof {PropertyName} !== \"number\") ? kendo.toString(kendo.parseDate({PropertyName}), {dateFormat}) : \"\" #</span>";
                        sb.Append(", template:'").Append(dateSpan).Append('\'');
                        break;
                    case DetailFieldType.Time:
                        // Works like the date template but uses the client-side time format from
                        // window.locale.
                        sb.Append(
                                ", template: '<span title=\"#= (").Append(PropertyName).Append(" != null && typeof ").Append(PropertyName)
                                .Append("!== \"number\") ? kendo.toString(kendo.parseDate(").Append(PropertyName).Append("), window.locale.timeFormatKendo) : \"\" #\">#= (").Append(PropertyName).Append(" != null && typeof ").Append(PropertyName).Append(" !== \"number\") ? kendo.toString(kendo.parseDate(").Append(PropertyName).Append("), window.locale.timeFormatKendo) : \"\" #</span>'");
                        sb.Append(", editor: gridView.gridViewTimeEditor ");
                        break;
                    case DetailFieldType.Lookup:
                    case DetailFieldType.KendoCombobox:
                        // Closes the display column object and opens a hidden column for the raw
                        // value. The final brace after the switch closes that second object.
                        sb.AppendLine(GetLookupEditor()).Append("}, ");
                        sb.Append("{ field: \"").Append(PropertyName).AppendLine("\", hidden: true, required: false");
                        break;
                    case DetailFieldType.Numeric:
                        sb.AppendLine(GetNumericEditor(cellClass));
                        if (CustomTemplate?.Template != null)
                        {
                            sb.Append(", template: ").Append(CustomTemplate.Template).Append(' ');
                        }

                        break;
                    default:
                        break;
                }
            }

            return sb.Append('}').GetStringAndRelease();
        }

        private string GetNumericEditor(string alignClass)
        {
            var sb = PooledStringBuilder.Get(512);
            sb.AppendLine(", editor: function (container, options)");
            sb.AppendLine("{ ");
            // Right-aligned numeric boxes get an extra class on the input.
            alignClass = Align == HorizontalAlignment.Right ? alignClass + " kendo-numeric-right" : alignClass;
            // When set, the default is written into the row model each time the editor opens.
            if (DefaultValue != null) sb.AppendFormat(Cult.Inv(), "options.model[options.field] = {0};", DefaultValue);
            sb.AppendLine();
            // The validation settings become attributes on the input.
            sb.AppendFormat(Cult.Inv(), "$('<input class=\"{0}\" name=\"{1}\" type=\"text\" data-bind=\"value: ' + options.field + '\" {2}/>')", alignClass, PropertyName, JsObjectToHtmlArgsStr(KendoValidation));
            sb.AppendLine(".appendTo(container)");
            sb.AppendLine(".kendoNumericTextBox({");
            sb.AppendFormat(Cult.Inv(), " format: \"{0}\",", Format);
            if (Decimals != null)
            {
                // Decimals is emitted, as a quoted string, only when it is set.
                sb.AppendFormat(Cult.Inv(), " decimals: \"{0}\",", Decimals?.ToStringInvariant());
            }

            if (ChangeHandler != null)
            {
                sb.Append("  change: ").Append(ChangeHandler).AppendLine(",");
            }

            // The KendoValidation text also goes verbatim into the widget options, so it must be
            // valid as object-literal members.
            sb.AppendLine(KendoValidation);
            sb.AppendLine(" });");
            sb.AppendLine("}");
            return sb.GetStringAndRelease();
        }

        /// <summary>
        /// Requires LookupField to be set. Builds an editor that creates an autocomplete for Lookup
        /// or a combobox for KendoCombobox. It reads matches from LookupField.Url with server
        /// filtering and takes the rows from the response's Data member.
        /// </summary>
        private string GetLookupEditor()
        {
            var sb = PooledStringBuilder.Get(512);
            // Runs on each read. It finds the editor input by its id-input-name attribute and
            // gathers filter arguments from it. It then asks for all matches and adds the
            // prefilter and dependent-filter values from the data attributes written below.
            var ltetersGetter = "function(args) { var $lookup = $('[id-input-name=\"" + PropertyName + "\"]:first'); getFilterLookupValuesListMethodPrams($lookup, args, \"" + (string)LookupField.DisplayProperty + "\", \"" + (string)LookupField.DisplayProperty + "\", " + (Editable ? "true" : "false") + "); args.takeAll = true; args.preFiltersJSON = $lookup.attr('data-filterby-prefilter'); let dependantFilters = getValuesForDependentFilters($lookup.attr('data-dependent-filters')); $.extend(args, dependantFilters);}";
            sb.AppendLine(", editor: function (container, options)");
            sb.AppendLine("{ ");
            // ds-id-field-name and id-input-name let the client scripts find the value field and
            // this input. The prefilter and dependent-filter attributes feed the read arguments.
            sb.Append(" var lookup = $('<input ds-id-field-name=\"").Append(LookupField.ValueProperty.PropertyPath_AsFieldName).Append("\" id-input-name=\"").Append(PropertyName).Append("\" data-bind=\"value:'+ options.field +'\" name=\"").Append(DisplayName).Append("\" ").Append(JsObjectToHtmlArgsStr(KendoValidation)).Append(BuildLookupPrefilterAttributeStr()).Append(BuildLookupDependentFiltersAttributeStr()).AppendLine(" />')");
            sb.AppendLine("  .appendTo(container)");
            sb.AppendFormat(Cult.Inv(), "  .{0}({{", Type == DetailFieldType.Lookup ? "kendoAutoComplete" : "kendoComboBox");
            sb.AppendLine("      delay: 400,");
            sb.AppendFormat(Cult.Inv(), "      dataTextField: '{0}',", LookupField.DisplayProperty.PropertyPath_AsFieldName).AppendLine();
            if (Type == DetailFieldType.KendoCombobox)
            {
                // The combobox uses the display path for both text and value and matches on the
                // start of the text.
                sb.AppendFormat(Cult.Inv(), "      dataValueField: '{0}',", LookupField.DisplayProperty.PropertyPath_AsFieldName).AppendLine();
                sb.AppendLine("      filter: 'startswith',");
            }
            sb.AppendLine("      valuePrimitive: true,");
            sb.AppendLine("      autoBind: false,");
            sb.AppendFormat(Cult.Inv(), "      placeholder: '{0}',", SR.EnterValue);
            sb.AppendLine("      dataSource: new kendo.data.DataSource({");
            sb.AppendLine("         serverFiltering: true,");
            sb.AppendLine("         schema: {");
            sb.AppendLine("             data: 'Data'");
            sb.AppendLine("         },");
            sb.AppendLine("         transport: {");
            sb.AppendLine("             read: {");
            sb.AppendFormat(Cult.Inv(), "               url: '{0}',", LookupField.Url).AppendLine();
            sb.AppendFormat(Cult.Inv(), "               data: {0},", ltetersGetter);
            sb.AppendLine("             }");
            sb.AppendLine("         }");
            sb.AppendLine("      }),");
            sb.AppendLine("      change: function(e) {");
            // The grid view's own change handler always runs, and any custom ChangeHandler runs
            // after it.
            sb.AppendFormat(Cult.Inv(), "         {0}(e);", Type == DetailFieldType.Lookup ? "gridView.onLookupChange" :"gridView.onComboBoxChange");
            if (ChangeHandler != null)
            {
                sb.AppendFormat(Cult.Inv(), "         {0}(e);", ChangeHandler);
            }
            sb.AppendLine("      }");
            sb.AppendLine(" });");
            sb.AppendLine("}");
            return sb.GetStringAndRelease();
        }

        /// <summary>
        /// Returns an empty string when there is no prefilter, no filter list or empty JSON.
        /// Otherwise it returns an HTML-encoded data-filterby-prefilter attribute.
        /// </summary>
        protected string BuildLookupPrefilterAttributeStr()
        {
            if (LookupField?.Prefilter?.Filters == null) return "";
            var prefilterJson = LookupField.Prefilter.SerializeJson();
            return string.IsNullOrWhiteSpace(prefilterJson) ? "" : "data-filterby-prefilter=\"" + System.Web.HttpUtility.HtmlAttributeEncode(prefilterJson) + "\"";
        }

        /// <summary>
        /// Serializes each dependent filter as an object in an array, keyed by the filtered
        /// subproperty. The target id is the target path with dots replaced by underscores, for
        /// example Order.Customer becomes Order_Customer. The flags are written as quoted strings.
        /// </summary>
        protected string BuildLookupDependentFiltersAttributeStr()
        {
            if (LookupField?.DependentFilters == null) return "";
            var sb = PooledStringBuilder.Get(512).Append('[');
            foreach (var keyValuePair in LookupField?.DependentFilters)
            {
                var filter = keyValuePair.Value;
                var independent = filter.Independent;
                var targetIdStr = filter.TargetPropertyPath.PropertyPathFromRoot.Replace(".", "_");
                var subpropArgs = new List<string>
                {
                    "subproperty", "[\"" + keyValuePair.Key.PropertyPathWithRoot.HtmlEncode() + "\"]",
                    "targetid", "\"" + targetIdStr + "\"",
                    "independent", '"' + independent.ToStringInvariant() + '"',
                    "inOrGroup", '"' + filter.InOrGroup.ToStringInvariant() + '"',
                    "orGroupNumber", '"' + filter.OrGroupNumber.ToStringInvariant() + '"',
                    "isNot", '"' + filter.IsNot.ToStringInvariant() + '"',
                    "operator", "\"" + filter.Operator + "\""
                };
                AddJQueryObject(sb, subpropArgs);
            }
            // Each object ends with ", ", and this step drops the last one. With no filters the
            // result stays [].
            if (sb.Length > 1)
            {
                sb.Length -= 2;
            }
            sb.Append(']');
            return "data-dependent-filters = \"" + System.Web.HttpUtility.HtmlAttributeEncode(sb.GetStringAndRelease()) + '"';
        }

        /// <summary>
        /// Appends {"name":value,...}, from a flat name/value list. Values go in unquoted, so
        /// callers supply them already quoted. A null builder or an empty or odd-length list adds
        /// nothing. For example, a, 1, b, "x" gives {"a":1,"b":"x"}, .
        /// </summary>
        private static void AddJQueryObject(StringBuilder sb, IList<string> properties)
        {
            var count = properties.Count;
            if (sb == null || count == 0 || (count % 2 != 0)) return;

            sb.Append(" {");
            for (var i = 0; i < properties.Count; i++)
            {
                // The index is advanced inside the call, so each pass consumes one name and its
                // value.
                sb.AppendFormat(Cult.Inv(), "\"{0}\":{1},", properties[i++], properties[i]);
            }
            sb.Length--; // last comma
            sb.Append("}, ");
        }

        private string GetDropDownEditor()
        {
            var sb = PooledStringBuilder.Get(512);
            sb.AppendLine("editor: function dropDownEditor(container, options)");
            sb.AppendLine("{");
            // The input is marked required and binds to the row field that Kendo passes in
            // options.field.
            sb.Append("$('<input required name=\"").Append(DisplayName).AppendLine("\" data-text-field=\"text\" data-value-field=\"value\" data-bind=\"value: ' + options.field + '\"/>')");
            sb.AppendLine("        .appendTo(container)");
            sb.AppendLine("        .kendoDropDownList(");
            sb.AppendLine("    {");
            sb.AppendLine("        autoBind: true,");
            if (ChangeHandler != null)
            {
                sb.Append("        change: ").Append(ChangeHandler).AppendLine(",");
            }
            sb.Append("        dataSource: [").Append(GetOptionsAsJQueryObjects()).AppendLine("]");
            sb.AppendLine("    });");
            sb.AppendLine("}");
            return sb.GetStringAndRelease();
        }

        /// <summary>
        /// Option values are quoted only when DropDownId is string. For example, value 3 gives {
        /// value: 3, ... } for other types and { value: "3", ... } for string.
        /// </summary>
        private string GetOptionsAsJQueryObjects()
        {
            if (Options.Count == 0)
            {
                return string.Empty;
            }

            var sb = PooledStringBuilder.Get(512);
            foreach (var option in Options)
            {
                // No comma goes before the first entry, which relies on the builder being empty at
                // first.
                AddCommaTo(sb);
                sb.AppendFormat(Cult.Inv(), "{{ value: {0}, text:\"{1}\" }}",
                    DropDownId == typeof(string) ? "\"" + option.Value + "\"" : option.Value,
                    HttpUtility.JavaScriptStringEncode(option.Text));
            }

            return sb.GetStringAndRelease();
        }

        /// <summary>
        /// Produces an expression that evaluates to a value-to-text object, which the column
        /// template indexes by the cell value.
        /// </summary>
        private string GetOptionsAsJQuerySingleObject()
        {
            var sb = PooledStringBuilder.Get(512);
            sb.Append("[{");
            var appendComma = false;
            foreach (var option in Options)
            {
                if (appendComma)
                    sb.Append(',');
                sb.AppendFormat(Cult.Inv(), "\"{0}\" : \"{1}\"",
                    option.Value, HttpUtility.JavaScriptStringEncode(option.Text));
                appendComma = true;
            }

            sb.Append("}][0]");
            return sb.GetStringAndRelease();
        }

        /// <summary>
        /// Adds a separator only when something is already in the builder.
        /// </summary>
        internal static void AddCommaTo(StringBuilder sb)
        {
            if ((sb.Length > 0))
                sb.Append(',');
        }
    }
}
