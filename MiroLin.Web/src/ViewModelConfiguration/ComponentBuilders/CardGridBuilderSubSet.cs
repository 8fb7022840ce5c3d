/*
 * Builds Kendo grid markup and client-side JavaScript column and data-source definitions for
 * collections in a view model. CardGridBuilder resolves the metadata of the view's model or of a
 * named property, checks that the model is an enumerable of the item type, binds one grid column
 * per plain property and puts a hidden input before the grid when the property has a full field
 * name. The non-generic ToHtml uses reflection on the model's generic argument to reach the
 * generic overload. ComponentCardBuilder wraps an entity card in a show/hide panel, and
 * DetailTableField holds one column's settings and writes its data-source field and grid column
 * objects, including drop-down editors and lookup templates built from Options.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.HtmlExtensions;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using Kendo.Mvc.UI;
using Kendo.Mvc.UI.Fluent;
using MiroLin.Tech.BL.Localization;

namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders
{
    public class CardGridBuilder
    {
        /// <summary>
        /// Cache behind EntityMetadata; it is filled on first read or through the setter.
        /// </summary>
        private ModelMetadata _entityMetadata;

        public CardGridBuilder(HtmlHelper helper, string forPropertyName = null, bool isForEdit = false)
        {
            HtmlHelper = helper;
            Editable = isForEdit;
            ForPropertyName = forPropertyName;
        }

        /// <summary>
        /// With only the edit flag given, forPropertyName stays null, so the metadata comes from
        /// the view's own model.
        /// </summary>
        public CardGridBuilder(HtmlHelper helper, bool isForEdit = false) : this(helper, null, isForEdit) { }

        private HtmlHelper HtmlHelper { get; }
        /// <summary>
        /// ToHtml&lt;T&gt; resets this list, and BindColumns adds to it each property classified as
        /// a Component, which gets no grid column.
        /// </summary>
        private IList<PropertyInfo> ComponentPorperties { get; set; }
        /// <summary>
        /// Set by ToHtml&lt;T&gt; from the item type; a blank value stops rendering.
        /// </summary>
        private string KeyPropertyName { get; set; }

        public bool Editable { get; set; }

        public string ForPropertyName { get; set; }

        public ModelMetadata EntityMetadata
        {
            // A blank ForPropertyName means the view's own model metadata; otherwise the name is
            // resolved as an expression against ViewData. The result is cached, so changing
            // ForPropertyName after the first read has no effect unless the setter replaces the
            // cached value.
            get { return _entityMetadata ?? (_entityMetadata = (string.IsNullOrWhiteSpace(ForPropertyName) ? HtmlHelper.ViewData.ModelMetadata : ModelMetadata.FromStringExpression(ForPropertyName, HtmlHelper.ViewData))); }
            set { _entityMetadata = value; }
        }

        /// <summary>
        /// Returns an empty string when the model is not an IEnumerable&lt;T&gt; or T has no list
        /// id property. For example, a List&lt;Order&gt; model with T = Order renders, while the
        /// same model with T = Customer gives nothing.
        /// </summary>
        public MvcHtmlString ToHtml<T>() where T : class
        {
            if (!(EntityMetadata.Model is IEnumerable<T>))
                return new MvcHtmlString(string.Empty);

            KeyPropertyName = typeof(T).GetListIdPropertyName();
            if (string.IsNullOrWhiteSpace(KeyPropertyName))
                return new MvcHtmlString(string.Empty);

            // BindColumns adds to this list, so it must exist before the Columns call below.
            ComponentPorperties = new List<PropertyInfo>();

            var widget = HtmlHelper.Kendo()
              .Grid(EntityMetadata.Model as IEnumerable<T>)
              .Name("Grid")
              .Columns(BindColumns);

            // The hidden input goes before the grid so the property name still takes part in the
            // form post, even though the grid itself posts nothing. The view's own list outside
            // any field prefix has no name to post, so it gets no hidden input.
            return new MvcHtmlString((string.IsNullOrEmpty(HtmlHelper.ViewData.TemplateInfo.GetFullHtmlFieldName(ForPropertyName)) ? string.Empty : HtmlHelper.Hidden(ForPropertyName).ToHtmlString())
                + widget.ToHtmlString());
        }

        /// <summary>
        /// With isHiden true, the grid goes inside a show/hide panel titled with the display name,
        /// or with ForPropertyName when the display name is blank.
        /// </summary>
        public MvcHtmlString ToHtml<T>(bool isHiden) where T : class
        {
            MvcHtmlString widget = ToHtml<T>();
            if (!isHiden)
                return widget;

            var DisplayName = EntityMetadata.DisplayName;
            string propName = !string.IsNullOrWhiteSpace(DisplayName) ? DisplayName : ForPropertyName;

            return HtmlHelper.HideShowPanelFor(widget.ToString(), propName);
        }

        /// <summary>
        /// A generic model type gives its first generic argument as the item type, so
        /// List&lt;Order&gt; calls ToHtml&lt;Order&gt;(isHidden); a non-generic model type is
        /// passed unchanged. The lambda only names the generic method to call, and the real
        /// argument goes in the object array.
        /// </summary>
        public MvcHtmlString ToHtml(bool isHidden)
        {
            var enumType = EntityMetadata.ModelType;
            if (enumType.IsGenericType)
                enumType = enumType.GetGenericArguments()[0];

            return GenericTools.CallGenericMethod<CardGridBuilder, MvcHtmlString>
                (this, () => ToHtml<object>(true), new[] { enumType }, new object[] { isHidden });
        }

        /// <summary>
        /// Writes one hidden input per item, indexed so that MVC model binding can rebuild the
        /// list. With ForPropertyName "Lines" and items with ids 7 and 9, the inputs are Lines[0]=7
        /// and Lines[1]=9. An empty list gives an empty string.
        /// </summary>
        protected string GetItemsId<T, TId>()
            where T : IEntity<TId>
            where TId : IComparable<TId>
        {
            var list = ((IEnumerable<T>)EntityMetadata.Model).AsReadOnlyCollection();
            if (list.Count == 0)
                return string.Empty;

            int i = 0;
            var builder = PooledStringBuilder.Get(512);
            foreach (T item in list)
                builder.AppendLine(HtmlHelper.Hidden(string.Concat(ForPropertyName, "[", (i++).ToStringInvariant(), "]"), item.Id).ToHtmlString());
            return PooledStringBuilder.GetStringAndRelease(builder);
        }

        protected string GetItemsId<T>()
        {
            // The first generic argument of T becomes TId; a non-generic T passes null for it.
            var innerType = typeof(T).IsGenericType ? typeof(T).GetGenericArguments()[0] : null;

            return GenericTools.CallGenericMethod<CardGridBuilder, string>(this,
                () => GetItemsId<IEntity<int>, int>(), new[] { typeof(T), innerType }, new object[0]);
        }

        /// <summary>
        /// Walks every public property of T and decides whether it gets a bound column, is skipped,
        /// or is recorded as a component.
        /// </summary>
        private void BindColumns<T>(GridColumnFactory<T> columns) where T : class
        {
            foreach (PropertyInfo property in typeof(T).GetProperties())
            {
                var name = property.Name;
                var customType = CustomType.None;
                // A non-complex type leaves customType at None and gets a plain bound column. A
                // complex type that IsCustomComplexType accepts skips the block entirely. A
                // complex type it rejects is switched on whatever value the out parameter
                // received.
                if (!property.PropertyType.IsComplexType() || !property.PropertyType.IsCustomComplexType(name, out customType))
                {
                    switch (customType)
                    {
                        case CustomType.Table:
                            continue;
                        case CustomType.MultiSelect:
                            continue;
                        case CustomType.TreeView:
                            continue;
                        case CustomType.SettingsTreeView:
                            continue;
                        case CustomType.None:
                            columns.Bound(name);
                            continue;
                        case CustomType.Component:
                            break;
                        default:
                            continue;
                    }
                    // Reached only through the Component case; such properties are collected
                    // rather than bound as columns.
                    ComponentPorperties.Add(property);
                }
            }
        }
    }

    public class ComponentCardBuilder
    {
        /// <summary>
        /// The private constructor stops creation without a helper and a property name.
        /// </summary>
        private ComponentCardBuilder() { }

        public ComponentCardBuilder(HtmlHelper helper, string propertyName, bool isForEdit = false)
        {
            // Blank names are rejected because the name is both the card's target and the panel
            // title.
            if (string.IsNullOrWhiteSpace(propertyName))
                throw new ArgumentNullException(nameof(propertyName));

            HtmlHelper = helper;
            Editable = isForEdit;
            PropertyName = propertyName;
        }

        private HtmlHelper HtmlHelper { get; }
        public bool Editable { get; set; }
        public string PropertyName { get; set; }

        /// <summary>
        /// isDefault goes straight to EntityCardFor's last argument; either way the card is wrapped
        /// in a panel titled with PropertyName.
        /// </summary>
        public MvcHtmlString ToHtml(bool isDefault)
        {
            if (!isDefault)
                return HtmlHelper.HideShowPanelFor(HtmlHelper.EntityCardFor(Editable, PropertyName, false).ToHtmlString(), PropertyName);
            else
                return HtmlHelper.HideShowPanelFor(HtmlHelper.EntityCardFor(Editable, PropertyName, true).ToHtmlString(), PropertyName);
        }
    }

    public class DetailTableField
    {
        /// <summary>
        /// JavaScript editor entry that hands IBAN cells to the IBANEditor of a client-side module
        /// instance; it is appended verbatim into the column object.
        /// </summary>
        private const string IBANEditor = @"editor:  function (container, options) { return braderex.moduleData[""braderex.detailTable""].instance.IBANEditor(container, options); }";
        private DetailTableField() { }

        public DetailTableField(string propertyName)
        {
            if (string.IsNullOrWhiteSpace(propertyName))
                throw new ArgumentNullException(nameof(propertyName));

            PropertyName = propertyName;
            // Left is the default so ToStringForGrid always has an alignment name to turn into a
            // CSS class unless Align is set to null.
            Align = CardGenerationManagement.HorizontalAlignment.Left;
        }

        public string PropertyName { get; set; }
        public bool Editable { get; set; }
        public bool Sortable { get; set; }
        public string DisplayName { get; set; }
        /// <summary>
        /// Numeric column width, with the unit taken from WidthType; null leaves width out of the
        /// column.
        /// </summary>
        public decimal? With { get; set; }
        public WidthType WidthType { get; set; }
        public CardGenerationManagement.HorizontalAlignment? Align { get; set; }
        public DetailFieldType Type { get; set; }
        public Type ComboIdType { get; set; }
        public IList<SelectListItem> Options { get; internal set; }
        public ClientValidationType Validation { get; internal set; }
        public string Format { get; set; }
        public int Order { get; internal set; }
        public string DefaultValue { get; set; }

        /// <summary>
        /// Writes one entry of a Kendo data-source model's fields. Editable is honoured only when
        /// rights include CanEdit; otherwise it is forced to false. For PropertyName "Amount",
        /// Editable true, CanEdit and Numeric, the result is Amount: { editable: true, type:
        /// "numeric"}.
        /// </summary>
        public string ToStringForDS(ViewModelManagement.ConventionalAttributePropertyDescriptors.TableCRUDRightsAttribute.CRUDRights rights)
        {
            var builder = PooledStringBuilder.Get(512).Append(PropertyName);
            if ((rights & ViewModelManagement.ConventionalAttributePropertyDescriptors.TableCRUDRightsAttribute.CRUDRights.CanEdit) == ViewModelManagement.ConventionalAttributePropertyDescriptors.TableCRUDRightsAttribute.CRUDRights.CanEdit)
                builder.Append(": { editable: ").Append(Editable.ToStringInvariant().ToLowerInvariant());
            else
                builder.Append(": { editable: false");

            // Types not listed here add no type entry.
            switch (Type)
            {
                case DetailFieldType.IBAN:
                    builder.Append(", type: \"iban\"");
                    break;
                case DetailFieldType.Boolean:
                    builder.Append(", type: \"boolean\"");
                    break;
                case DetailFieldType.Numeric:
                    builder.Append(", type: \"numeric\"");
                    break;
                case DetailFieldType.Date:
                    builder.Append(", type: \"date\"");
                    break;
            }

            // The value is appended raw, so a string default must carry its own JavaScript quotes.
            if (!string.IsNullOrWhiteSpace(DefaultValue))
            {
                builder.Append(", defaultValue: ")
                    .Append(DefaultValue);
            }

            return PooledStringBuilder.GetStringAndRelease(builder.Append('}'));
        }

        /// <summary>
        /// Writes a Kendo grid column object. For PropertyName "Rate", With 20, PerCent and Right,
        /// the result begins {field: "Rate", width: '20%', attributes: { class: 'text-right'},
        /// title: "Rate"; editor, template and format follow when they apply.
        /// </summary>
        public string ToStringForGrid()
        {
            var builder = PooledStringBuilder.Get(512).Append('{');
            builder.AppendFormat(Cult.Inv(), "field: \"{0}\"", PropertyName);
            if (With != null)
            {
                // Any other WidthType leaves the number without a unit.
                string widthType = (WidthType == WidthType.PerCent)
                         ? "%"
                         : (WidthType == WidthType.px)
                         ? "px"
                         : string.Empty;
                builder.Append(", width: '").Append(With.Value.ToStringInvariant()).Append(widthType).Append('\'');
            }

            var cssClass = "text-" + Enum.GetName(typeof(CardGenerationManagement.HorizontalAlignment), Align).ToLowerInvariant();
            builder.Append(", attributes: { class: '")
                   .Append(cssClass)
                   .Append("'}");

            builder.AppendFormat(Cult.Inv(), ", title: \"{0}\"", string.IsNullOrWhiteSpace(DisplayName) ? PropertyName : DisplayName);
            // With options, the column gets a drop-down editor, and its template shows the option
            // text looked up by the cell value, such as '#=[{"1" : "Yes","2" :
            // "No"}][0][Status]#'.
            if (Options?.Count > 0)
            {
                builder
                    .Append(',')
                    .AppendLine(GetComboBoxEditor());
                builder.Append(", template: '#=")
                       .Append(GetOptionsAsJQuerySingleObject())
                       .Append('[')
                       .Append(PropertyName)
                       .Append("]#'");
            }
            else
            {
                // Type-based templates apply only when there are no options.
                switch (Type)
                {
                    case DetailFieldType.Boolean:
                        builder.Append(", template: '<span class=\"icon checkbox #=")
                               .Append(PropertyName)
                               .Append(" ? \"selected\" : \"\" #\"><input class=\"k-custom-checkbox\" type=\"checkbox\" #=")
                               .Append(PropertyName)
                               .Append(" ? checked=\"checked\" : \"\"# /></span>'");
                        break;
                    case DetailFieldType.IBAN:
                        builder
                            .Append(',')
                            .AppendLine(DetailTableField.IBANEditor);
                        break;
                    case DetailFieldType.Date:
                        // Falls back to the user's short date format; the template shows nothing
                        // for null or numeric values and otherwise parses the value and formats
                        // it.
                        string dateFormat = "\"" + (!string.IsNullOrWhiteSpace(Format) ? Format : UserCultureLocalizationHelper.ShortDateFormat) + "\"";
                        string dateTemplate = "<span>#= (" + PropertyName + @" != null && typeof " + PropertyName + @" !== ""number"") ? kendo.toString(kendo.parseDate(" + PropertyName + "), " + dateFormat + ") : \"\" #</span>";

                        builder.Append(", template:'")
                               .Append(dateTemplate)
                               .Append('\'');
                        break;
                }
            }

            // The format is added whatever the column type, including option and date columns.
            if (!string.IsNullOrWhiteSpace(Format))
                builder.Append(@", format: '{0:")
                       .Append(Format)
                       .Append("}'");

            return PooledStringBuilder.GetStringAndRelease(builder.Append('}'));
        }

        /// <summary>
        /// Emits a JavaScript editor function that appends a required input bound to the edited
        /// field and turns it into a kendoDropDownList. The text and value field names match the
        /// keys written by GetOptionsAsJQueryObjects.
        /// </summary>
        private string GetComboBoxEditor()
        {
            var builder = PooledStringBuilder.Get(512);
            builder.AppendLine(@"editor: function dropDownEditor(container, options)");
            builder.AppendLine(@"{");
            builder.AppendLine("    $('<input required data-text-field=\"text\" data-value-field=\"value\" data-bind=\"value:' + options.field + '\"/>')");
            builder.AppendLine("        .appendTo(container)");
            builder.AppendLine("        .kendoDropDownList(");
            builder.AppendLine("    {");
            builder.AppendLine("        autoBind: false,");
            builder.Append("        dataSource: [")
                   .Append(GetOptionsAsJQueryObjects())
                   .AppendLine("]");
            builder.AppendLine("    });");
            builder.AppendLine("}");

            return PooledStringBuilder.GetStringAndRelease(builder);
        }

        /// <summary>
        /// Values are quoted only when ComboIdType is string, so numeric ids stay numbers in
        /// JavaScript. Text is JavaScript-encoded, and any remaining single quote is then
        /// backslash-escaped.
        /// </summary>
        private string GetOptionsAsJQueryObjects()
        {
            if (Options.Count == 0)
                return string.Empty;

            var builder = PooledStringBuilder.Get(512);
            foreach (var option in Options)
            {
                // This relies on the pooled builder starting empty, so the first option gets no
                // leading comma.
                AddCommaTo(builder);
                builder.AppendFormat(Cult.Inv(), "{{ value: {0}, text:\"{1}\" }}", ComboIdType == typeof(string) ? "\"" + option.Value + "\"" : option.Value, System.Web.HttpUtility.JavaScriptStringEncode(option.Text));
            }
            builder.Replace("'", @"\'");

            return PooledStringBuilder.GetStringAndRelease(builder);
        }

        /// <summary>
        /// Builds one object that maps each value to its text, then wraps it in an array indexed at
        /// [0] so the template can index it directly by the field value. Single quotes are escaped
        /// because the result sits inside the single-quoted template string.
        /// </summary>
        private string GetOptionsAsJQuerySingleObject()
        {
            var builder = PooledStringBuilder.Get(512).Append("[{");
            bool isFirst = true;
            foreach (var option in Options)
            {
                if (!isFirst)
                    builder.Append(',');
                builder.AppendFormat(Cult.Inv(), "\"{0}\" : \"{1}\"", option.Value, System.Web.HttpUtility.JavaScriptStringEncode(option.Text));
                isFirst = false;
            }
            builder.Append("}][0]");
            builder.Replace("'", @"\'");

            return PooledStringBuilder.GetStringAndRelease(builder);
        }

        /// <summary>
        /// An empty builder gets no comma, so commas appear only between entries.
        /// </summary>
        internal static void AddCommaTo(StringBuilder sb)
        {
            if (sb.Length <= 0)
                return;

            sb.Append(',');
        }
    }
}
