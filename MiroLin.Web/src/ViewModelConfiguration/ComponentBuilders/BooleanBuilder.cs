/*
 * Renders a boolean model property as HTML in one of three forms. ToHtml first derives the field
 * name and id, then picks the form. A nullable bool becomes a Yes/No/Not set group of radio
 * buttons. A batch update (non-empty ViewData "BatchUpdateName") becomes a styled checkbox inside
 * a div. Any other bool becomes a checkbox with a label, client validation attributes and an
 * inline script that turns it into a toggle; when that box is editable and not disabled it is
 * followed by a hidden DRAWN_BOXES input carrying its name, because an unticked checkbox posts
 * nothing. The static GetHtml and GetNullableHtml overloads draw the same markup from a bare name
 * without metadata.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using MiroLin.BL.Localization;
using MiroLin.Web.Extenders;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

#endregion

namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders
{
    /// <summary>
    ///     Сборщик компонента boolean
    /// </summary>
    public class BooleanBuilder
    {
        /// <summary>
        ///     Суффикс, добавляемый к идентификатору <see cref="INPUT" />, соответствующий значению <see cref="bool" />
        /// </summary>
        public const string RADIO_TRUE_SUFFIX = "_true";

        /// <summary>
        ///     Суффикс, добавляемый к идентификатору <see cref="INPUT" />, соответствующий значению <see cref="bool" />
        /// </summary>
        public const string RADIO_FALSE_SUFFIX = "_false";

        /// <summary>
        ///     Суффикс, добавляемый к идентификатору <see cref="INPUT" />, соответствующий значению <see cref="bool" />
        /// </summary>
        public const string RADIO_NOT_SET_SUFFIX = "_";

        /// <summary>
        ///     Name under which a card posts the name of each box it draws enabled for edit: an unticked box posts nothing, and the
        ///     binder binds a drawn box that is not posted as false
        /// </summary>
        public const string DRAWN_BOXES = "DrawnBoxes";

        #region constructors

        /// <summary>
        /// Private, so code outside the class must supply the helper, metadata and property name
        /// through the public constructor.
        /// </summary>
        private BooleanBuilder()
        {
        }

        /// <summary>
        ///     default constructor
        /// </summary>
        /// <param name="helper">ссылка на <see cref="HtmlHelper" /></param>
        /// <param name="property">ссылка на <see cref="ModelMetadata" /> по свойству</param>
        /// <param name="isForEdit">признак Editable</param>
        /// <param name="propertyName">имя свойства</param>
        public BooleanBuilder(HtmlHelper helper, ModelMetadata property, string propertyName, bool isForEdit = true)
        {
            // These values are fixed for the builder's lifetime, while ToHtml reads
            // Helper.ViewData and Metadata afresh on each call.
            Helper = helper;
            Metadata = property;
            PropertyName = propertyName;
            Editable = isForEdit;
        }

        #endregion

        #region properties

        private HtmlHelper Helper { get; }
        private ModelMetadata Metadata { get; }
        private string PropertyName { get; }
        private bool Editable { get; }

        #endregion

        #region Private

        /// <summary>
        /// Only the "disabled" CSS class is added, not the disabled attribute; an editable tag is
        /// left unchanged.
        /// </summary>
        private static void SetEnabled(TagBuilder tag, bool editable)
        {
            if (!editable)
            {
                tag.AddCssClass("disabled");
            }
        }

        private static void SetHtmlAttributes(TagBuilder tag, IDictionary<string, object> additionalValues)
        {
            // Whatever sits under the "htmlAttributes" key is converted with underscores turned
            // into hyphens (data_role becomes data-role) and merged with replacement, so it
            // overrides attributes the tag already has.
            if (additionalValues != null && additionalValues.ContainsKey("htmlAttributes"))
            {
                var htmlAttributes = HtmlHelper.AnonymousObjectToHtmlAttributes(additionalValues["htmlAttributes"]);
                if (htmlAttributes != null)
                {
                    tag.MergeAttributes(htmlAttributes, true);
                }
            }

            // Second pass: every entry whose key contains "data-val" (for example
            // data-val-required) is copied as an attribute on its own, without replacing one
            // already set; the early return covers a null dictionary or one with no such keys.
            if (additionalValues == null || additionalValues.All(av => !av.Key.Contains("data-val")))
            {
                return;
            }

            foreach (var attr in additionalValues.Where(av => av.Key.Contains("data-val")))
            {
                tag.MergeAttribute(attr.Key, attr.Value.ToString());
            }
        }

        private static string GetRadioButton(bool isActive, string controlName, string controlId, string value,
            string valueString)
        {
            // One Bootstrap button label wrapping a radio input followed by its caption; the
            // selected option gets the "active" class as well as the checked attribute.
            var label = new TagBuilder("label");
            label.AddCssClass("btn btn-default btn-shrink " + (isActive ? "active" : string.Empty));

            var inputTag = new TagBuilder("input");
            inputTag.MergeAttribute("type", "radio");
            inputTag.MergeAttribute("name", controlName);
            // The suffix follows the posted value: empty or whitespace gives "_", anything parsing
            // as true gives "_true", anything else "_false". For example, controlId "Item_Flag"
            // with value "false" yields id "Item_Flag_false", so the three options of one control
            // share a name but get distinct ids.
            var idSuffix = string.IsNullOrWhiteSpace(value) ? RADIO_NOT_SET_SUFFIX :
                bool.TryParse(value, out var bValue) && bValue ? RADIO_TRUE_SUFFIX : RADIO_FALSE_SUFFIX;
            inputTag.MergeAttribute("id", controlId + idSuffix);
            if (isActive)
            {
                inputTag.MergeAttribute("checked", "checked");
            }

            // The Not set option posts an empty string.
            inputTag.MergeAttribute("value", value);

            label.InnerHtml =
                label.InnerHtml + inputTag.ToString(TagRenderMode.SelfClosing) + valueString;

            return label.ToString();
        }

        private static MvcHtmlString GetNullableHtml(string controlName, string controlId, bool? value,
            bool editable = true)
        {
            // data-toggle="buttons" lets Bootstrap's button plugin make the labels act as one
            // radio group; a non-editable group only gets the disabled class.
            var toggleDiv = new TagBuilder("div");
            toggleDiv.AddCssClass("btn-group");
            SetEnabled(toggleDiv, editable);
            toggleDiv.MergeAttribute("data-toggle", "buttons");

            // Exactly one option is active: true selects Yes, false selects No and null selects
            // Not set. The options are always appended in that order.
            toggleDiv.InnerHtml = toggleDiv.InnerHtml +
                                  GetRadioButton(value == true, controlName, controlId, "true", SR.Yes);
            toggleDiv.InnerHtml = toggleDiv.InnerHtml +
                                  GetRadioButton(value == false, controlName, controlId, "false", SR.No);
            toggleDiv.InnerHtml = toggleDiv.InnerHtml +
                                  GetRadioButton(!value.HasValue, controlName, controlId, string.Empty, SR.NotSet);

            return new MvcHtmlString(toggleDiv.ToString());
        }

        private static MvcHtmlString GetHtml(string controlName, string controlId, bool value, bool editable,
            IDictionary<string, object> additionalValues = null, Action<TagBuilder> setLabelText = null)
        {
            // input
            var tagInput = new TagBuilder("input");

            // Metadata attributes are merged first, and type, id and name are merged afterwards
            // without replacement, so a name or id already supplied through htmlAttributes is
            // kept.
            SetEnabled(tagInput, editable);
            SetHtmlAttributes(tagInput, additionalValues);

            tagInput.MergeAttribute("type", "checkbox");
            tagInput.MergeAttribute("id", controlId);
            tagInput.MergeAttribute("name", controlName);
            if (value)
            {
                tagInput.MergeAttribute("checked", "checked");
            }

            // The value is always "true". An unchecked box posts nothing: a card's box (ToHtml) posts its name among
            // the drawn boxes, which the binder then binds as false.
            tagInput.MergeAttribute("value", "true");

            // label
            var tagLabel = new TagBuilder("label");
            tagLabel.MergeAttribute("for", controlId);

            tagLabel.MergeAttribute("style", "display: inline;"); // для Checkbox делаем, чтобы он пододвинулся к надписи

            // The label stays empty unless the caller's delegate sets its text; ToHtml passes one
            // that does so only for a custom label.
            setLabelText?.Invoke(tagLabel);

            // default toggle
            var scriptValue = JavascriptHelper.AddInlineScript("$('#" + controlId +
                                                               "').bootstrapToggle({ on: '" + SR.Yes + "', off: '" +
                                                               SR.No + "'});");

            // The toggle script finds the input by "#" + controlId, so the id must be unique on
            // the page for the right box to become a toggle.
            return new MvcHtmlString(
                tagInput.ToString(TagRenderMode.SelfClosing) + tagLabel
                + scriptValue);
        }

        /// <summary>
        /// Text is set only for a custom label; otherwise the label keeps no text.
        /// </summary>
        private static void SetLabelText(TagBuilder tag, bool isCustomLabel, string text)
        {
            if (isCustomLabel)
            {
                tag.SetInnerText(text);
            }
        }

        #endregion

        #region Batch

        private MvcHtmlString GetBatchUpdatedHtml(string controlName, string controlId, bool value,
            Action<TagBuilder> setLabelText = null)
        {
            // Batch form: a div with the classes checkbox and batch holds the input, a
            // span.custom-checkmark used for styling and the label. Disabled state is applied to
            // the div, not the input.
            var containerTag = new TagBuilder("div");
            SetEnabled(containerTag, Editable);
            containerTag.AddCssClass("checkbox");
            containerTag.AddCssClass("batch");

            // input
            var tagInput = new TagBuilder("input");

            SetHtmlAttributes(tagInput, Metadata.AdditionalValues);

            tagInput.MergeAttribute("type", "checkbox");
            tagInput.MergeAttribute("id", controlId);
            tagInput.MergeAttribute("name", controlName);
            // An optional extra CSS class for the input comes from ViewData "CheckBoxClass"; null,
            // empty or whitespace adds nothing.
            string checkboxClass = Helper.ViewData["CheckBoxClass"] as string;
            if (!string.IsNullOrWhiteSpace(checkboxClass))
            {
                tagInput.AddCssClass(checkboxClass);
            }

            if (value)
            {
                tagInput.MergeAttribute("checked", "checked");
            }

            tagInput.MergeAttribute("value", "true");
            // jQuery Validate reads data-msg-required as the message for a failed required rule on
            // this input.
            tagInput.MergeAttribute("data-msg-required", SR.ErrorNoneSelectedToChange);

            containerTag.InnerHtml += tagInput;

            //span
            var tagCustomCheckbox = new TagBuilder("span");
            tagCustomCheckbox.AddCssClass("custom-checkmark");

            containerTag.InnerHtml += tagCustomCheckbox;

            // label
            var tagLabel = new TagBuilder("label");
            tagLabel.MergeAttribute("for", controlId);
            setLabelText?.Invoke(tagLabel);

            containerTag.InnerHtml += tagLabel;

            return new MvcHtmlString(containerTag.ToString());
        }

        #endregion

        #region public

        /// <summary>
        /// A "name" given in the helper's html attributes wins. Otherwise the name is the template
        /// prefix plus the property name; for example, prefix "Item" and property "Flag" give
        /// "Item.Flag".
        /// </summary>
        private string GetControlName(ViewDataDictionary viewData)
        {
            var htmlAttributes = Helper.GetHtmlAttributes();
            return Helper.GetAttributeFromHtmlAttributes("name", htmlAttributes) ??
                   viewData.TemplateInfo.GetFullHtmlFieldName(PropertyName);
        }

        private string GetControlId(ViewDataDictionary viewData, string controlName)
        {
            var ti = viewData.TemplateInfo;
            // GenerateIdFromName replaces characters that are invalid in an id, so "Item.Flag"
            // becomes "Item_Flag"; only an empty result falls back to the template's full field
            // id.
            var controlId = HtmlHelper.GenerateIdFromName(controlName);
            if (string.IsNullOrWhiteSpace(controlId))
            {
                controlId = ti.GetFullHtmlFieldId(PropertyName);
            }

            return controlId;
        }

        /// <summary>
        ///     Получает <see cref="MvcHtmlString" />
        /// </summary>
        /// <returns></returns>
        public MvcHtmlString ToHtml()
        {
            var viewData = Helper.ViewData;
            var batchName = viewData["BatchUpdateName"] as string;
            // Any non-empty "BatchUpdateName" switches to batch mode, where that string is used
            // verbatim as the control name and the id is derived from it alone.
            var isBatchMode = !string.IsNullOrEmpty(batchName);

            var controlName = isBatchMode ? batchName : GetControlName(viewData);
            var controlId = isBatchMode ? HtmlHelper.GenerateIdFromName(controlName) : GetControlId(viewData, controlName);

            // The nullable check comes before the batch check, so a bool? always gets the radio
            // group, even in batch mode, without label text, html attributes or validation
            // attributes.
            var nullableType = Metadata.ModelType.IsNullableValueType();
            if (nullableType)
            {
                return GetNullableHtml(controlName, controlId, (bool?)Metadata.Model, Editable);
            }

            var additionalValues = Metadata.AdditionalValues;
            // A custom label applies only when AdditionalValues holds a "Supress" entry whose
            // IsCustomLabel is set; the caption is then looked up by container type and property
            // name.
            var isCustomLabel = additionalValues.ContainsKey("Supress") &&
                                ((LabelSupressAttribute)additionalValues["Supress"])
                                .IsCustomLabel;
            var propertyNameLoc = string.Empty;
            if (isCustomLabel)
            {
                var type = Metadata.ContainerType;

                propertyNameLoc =
                    LocalizationHelper.GetPropertyCaption(type, Metadata.PropertyName);
            }

            // A null model renders as an unchecked box.
            var value = (bool?)Metadata.Model ?? false;
            if (isBatchMode)
            {
                // Batch mode skips the validation attributes, the toggle script and the drawn-box
                // marker.
                return GetBatchUpdatedHtml(controlName, controlId, value, tag => SetLabelText(tag, isCustomLabel, propertyNameLoc));
            }

            //В редактировании не показывать признак обязательности.
            var isRequired = Metadata.IsRequired;
            // While validators are gathered and markup is drawn, a read-only property reads as not
            // required; the original flag saved just above is put back in the finally block.
            if (Metadata.IsReadOnly && Metadata.IsRequired)
            {
                Metadata.IsRequired = false;
            }

            try
            {
                // The client rules are passed together with Metadata.AdditionalValues, the same
                // dictionary whose data-val keys GetHtml then copies onto the input.
                UnobtrusiveValidationAttributesGenerator.GetValidationAttributes(
                    ModelValidatorProviders.Providers.GetValidators(Metadata, Helper.ViewContext)
                        .SelectMany(v => v.GetClientValidationRules()), Metadata.AdditionalValues);
                var html = GetHtml(controlName, controlId, value, Editable, Metadata.AdditionalValues, tag => SetLabelText(tag, isCustomLabel, propertyNameLoc));
                // A box drawn disabled (its html attributes) posts nothing and keeps its stored value: not among the drawn boxes.
                if (!Editable || HtmlHelper.AnonymousObjectToHtmlAttributes(Metadata.GetHtmlAttributes()).ContainsKey("disabled"))
                {
                    return html;
                }

                // There is one hidden input per editable box, valued with the box name, for
                // example name="DrawnBoxes" value="Item.Flag". Several boxes in one form post
                // several values under that one name.
                var drawn = new TagBuilder("input");
                drawn.MergeAttribute("type", "hidden");
                drawn.MergeAttribute("name", DRAWN_BOXES);
                drawn.MergeAttribute("value", controlName);
                return new MvcHtmlString(html + drawn.ToString(TagRenderMode.SelfClosing));
            }
            finally
            {
                // IsRequired is restored whether or not rendering throws, because the same
                // metadata object may be read again after this call.
                Metadata.IsRequired = isRequired;
            }
        }

        /// <summary>
        ///     Получает <see cref="MvcHtmlString" />
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="value"></param>
        /// <param name="editable"></param>
        /// <returns></returns>
        public static MvcHtmlString GetHtml(string propertyName, bool value, bool editable = true)
        {
            // Static form without metadata: the id is derived from the name, with no extra
            // attributes, no validation, empty label text and no drawn-box marker.
            return GetHtml(propertyName, HtmlHelper.GenerateIdFromName(propertyName), value, editable);
        }

        /// <summary>
        ///     Получает <see cref="MvcHtmlString" /> по значению <see cref="INullable.Value" />
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="value"></param>
        /// <param name="editable"></param>
        /// <returns></returns>
        public static MvcHtmlString GetNullableHtml(string propertyName, bool? value, bool editable = true)
        {
            // Draws the same three-option radio group that ToHtml draws for a nullable property,
            // with the id derived from the name.
            return GetNullableHtml(propertyName, HtmlHelper.GenerateIdFromName(propertyName), value, editable);
        }

        #endregion
    }
}
