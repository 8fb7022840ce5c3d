/*
 * Builds the label and value markup for each property of a card view model in ASP.NET MVC, in
 * either edit or display mode. A caller classifies a property with IsPropertySimple, then asks for
 * a label wrapper (GetPropertyLabelOwnerTag) and a value wrapper (GetPropertyControlOwnerTag or
 * GetComplexPropertyOwnerTag). The value path first decides whether the property is editable, then
 * GetEditorHtml or GetDisplayHtml dispatches on CustomType to a per-kind helper, and most helpers
 * finish by applying the metadata's HTML attributes. Scalar properties go through
 * GetHtmlForIndexedProperty, which puts the model value and type into the shared HtmlHelper's
 * ViewData under the field name and removes them in a finally block. The HtmlHelper in use is the
 * one held by the IoC IHtmlHelperContainer (set by SetContextHtmlHelper, released by
 * EndHtmlHelperContext), with the constructor's helper as the fallback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Routing;
using NHibernate.Validator.Engine;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.NhibTune;
using MiroLin.Tools;
using MiroLin.Web.Extenders;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using MiroLin.Web.ViewModelConfiguration.HtmlExtensions;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace MiroLin.Web.ViewModelConfiguration.CardGenerationManagement
{
    /// <summary>
    /// Per-property rendering for cards: decides editability, picks a renderer by CustomType, and
    /// wraps the result in div elements with card CSS classes; derived builders can override the
    /// virtual members.
    /// </summary>
    public class PropertiesLayoutBuilder : IPropertiesLayoutBuilder
    {
        /// <summary>
        /// Fallback helper only; the HtmlHelper getter returns it only when the IoC container has
        /// no helper.
        /// </summary>
        private HtmlHelper _htmlHelper;

        /// <summary>
        /// Reading does not simply return what was assigned: the container's helper, when present,
        /// takes precedence over the value given to the setter.
        /// </summary>
        public HtmlHelper HtmlHelper
        {
            get
            {
                return GetHtmlHelper();
            }

            set
            {
                _htmlHelper = value;
            }
        }

        /// <summary>
        /// Card-level edit flag. GetPropertyControlOwnerTag can still render a property read-only
        /// (disabled, IsReadOnly, container rules), and ForceEditableAttribute can make it editable
        /// when this is false.
        /// </summary>
        public bool Editable { get; set; }

        public string ForPropertyName { get; set; }

        /// <summary>
        /// Example: ForPropertyName "Address" gives "Address."; a null or whitespace
        /// ForPropertyName gives an empty prefix, so names pass through unchanged.
        /// </summary>
        public string PropertyPrefix
        {
            get
            {
                return string.IsNullOrWhiteSpace(this.ForPropertyName) ? string.Empty : this.ForPropertyName + ".";
            }
        }

        /// <summary>
        /// Per-instance lock around the check-then-add on ViewData in GetHtmlStringFor; it only
        /// serialises calls made on the same builder instance.
        /// </summary>
        private readonly object _lockObj = new object();

        /// <summary>
        /// Assigning through the property stores the helper in _htmlHelper; later reads may still
        /// return the container's helper instead.
        /// </summary>
        public PropertiesLayoutBuilder(HtmlHelper helper = null, bool isForEdit = false, string forPropertyName = null)
        {
            this.HtmlHelper = helper;
            this.Editable = isForEdit;
            this.ForPropertyName = forPropertyName;
        }

        /// <summary>
        /// The prefix is skipped when the current ViewData model is itself the ForPropertyName
        /// property (case-insensitive compare). Example: ForPropertyName "Address" and model
        /// property "Customer" turn "Street" into "Address.Street"; model property "address" leaves
        /// "Street". Requires ViewData.ModelMetadata to be set.
        /// </summary>
        public string GetCompletePropertyNameBy(string propertyName)
        {
            if (!string.Equals(this.HtmlHelper.ViewData.ModelMetadata.PropertyName, this.ForPropertyName, StringComparison.InvariantCultureIgnoreCase))
                return this.PropertyPrefix + propertyName;
            return propertyName;
        }

        public bool IsPropertyToSkip(HtmlHelper helper, ModelMetadata propertyMd)
        {
            return SkipAttribute.IsToSkip(helper, propertyMd);
        }

        /// <summary>
        /// True only when the metadata carries "DoNotSave" set to true; the stored value is unboxed
        /// directly, so it must be a bool.
        /// </summary>
        private static bool IsPropertyNotForSave(ModelMetadata property)
        {
            object data;

            return property.AdditionalValues.TryGetValue("DoNotSave", out data) && ((bool)data);
        }

        /// <summary>
        /// For a DoNotSave property, every name="..." attribute is cut out so the browser does not
        /// post the field. Example: &lt;input name="Price" value="1"&gt; becomes &lt;input
        /// value="1"&gt;. Other properties get their HTML back unchanged.
        /// </summary>
        private static string GetPostablePropertyHtml(ModelMetadata propertyMd, string html)
        {
            if (propertyMd == null)
            {
                throw new ArgumentNullException("propertyMd");
            }

            return !IsPropertyNotForSave(propertyMd) ? html : Regex.Replace(html, "name=\"([^\"]*)\"", string.Empty);
        }

        /// <summary>
        /// propertyName is used as a key twice: in the metadata's AdditionalValues and in the
        /// request-scoped HttpContext.Items. The first call for a key creates a one-item list;
        /// later calls in the same request append to it. A non-string value is stored as null
        /// because of the as-cast. Metadata without the key adds nothing.
        /// </summary>
        public void SavePropertyData(ModelMetadata propertyMd, string propertyName)
        {
            if (propertyMd == null)
            {
                throw new ArgumentNullException(nameof(propertyMd));
            }

            if (!propertyMd.AdditionalValues.ContainsKey(propertyName))
            {
                return;
            }

            IDictionary contextItems = this.HtmlHelper.ViewContext.HttpContext.Items;
            if (contextItems.Contains(propertyName))
            {
                ((List<string>)contextItems[propertyName]).Add(propertyMd.AdditionalValues[propertyName] as string);
                return;
            }

            contextItems.Add(propertyName, new List<string> { propertyMd.AdditionalValues[propertyName] as string });
        }

        /// <summary>
        /// Returns false with null HTML for properties that do not hide their surrounding HTML;
        /// otherwise produces hidden-input markup and returns true.
        /// </summary>
        public bool TryProcessHiddenProperty(ModelMetadata propertyMd, string propertyName, out string hiddenHtml)
        {
            if (propertyMd == null)
            {
                throw new ArgumentNullException(nameof(propertyMd));
            }

            hiddenHtml = null;

            if (!propertyMd.HideSurroundingHtml)
            {
                return false;
            }

            hiddenHtml = this.GetHtmlForIndexedProperty
                (
                    propertyMd,
                    propertyName,
                    name =>
                    {
                        // Without a HiddenCustomInputAttribute marker, an indexed name under a
                        // non-indexed field prefix uses Hidden(name) without a value, so MVC reads
                        // the value that GetHtmlForIndexedProperty seeded into ViewData under that
                        // name; all other cases pass the model value explicitly.
                        if (!propertyMd.AdditionalValues.ContainsKey("HiddenCustomInputAttribute"))
                        {
                            return
                                (IsIndexedProperty(name) && !IsIndexedProperty(this.HtmlHelper.ViewData.TemplateInfo.HtmlFieldPrefix) ?
                                    HtmlHelper.Hidden(name) :
                                    HtmlHelper.Hidden(name, propertyMd.Model)).ToHtmlString();
                        }

                        return (this.HtmlHelper.HiddenCustom(propertyMd, name)).ToHtmlString();
                    }
                );

            // Runs after the hidden input is built so that DoNotSave properties lose their name
            // attribute here as well.
            hiddenHtml = GetPostablePropertyHtml(propertyMd, hiddenHtml);

            return true;
        }

        /// <summary>
        /// Skipped properties count as simple with customType None. A plain property (not hidden,
        /// not custom-complex, not complex) is simple. Anything else is simple only for
        /// FileAttachment or DependantControl. Because of short-circuiting, IsCustomComplexType is
        /// not called for a hidden property, so customType stays None and the method returns false.
        /// </summary>
        public bool IsPropertySimple(ModelMetadata propertyMd, string propertyName, out CustomType customType)
        {
            if (propertyMd == null)
            {
                throw new ArgumentNullException("propertyMd");
            }

            customType = CustomType.None;

            if (this.IsPropertyToSkip(this.HtmlHelper, propertyMd))
            {
                return true;
            }

            if (!propertyMd.HideSurroundingHtml &&
                !propertyMd.IsCustomComplexType(propertyName, out customType) &&
                !propertyMd.IsComplexType)
            {
                return true;
            }

            return customType == CustomType.FileAttachment || customType == CustomType.DependantControl;
        }

        /// <summary>
        /// Builds a div holding a label whose "for" is the raw propertyName, whose title is the
        /// display name, and whose text is the display name plus a colon; it optionally adds a help
        /// icon and a tooltip title.
        /// </summary>
        public virtual TagBuilder GetPropertyLabelOwnerTag(ModelMetadata propertyMd, string propertyName)
        {
            if (propertyMd == null)
            {
                throw new ArgumentNullException("propertyMd");
            }

            var divForLabel = new TagBuilder("div");

            divForLabel.AddCssClass(Editable ? "editor-card-label" : "display-card-label");

            // MVC reports non-nullable value types as required by default, so IsRequired alone is
            // trusted only for reference or nullable types. IsLabelMarkedAsRequiered is evaluated
            // only when that first test fails, and it can consume a one-shot flag.
            bool isRequired = (propertyMd.IsRequired &&
                        (!propertyMd.ModelType.IsValueType || propertyMd.ModelType.AllowsNullValue())) ||
                       IsLabelMarkedAsRequiered(propertyMd);

            var labelTag = new TagBuilder("label");

            labelTag.Attributes.Add("for", propertyName);
            labelTag.Attributes.Add("title",propertyMd.DisplayName);

            if (isRequired)
                labelTag.AddCssClass("required");

            var labelSpan = new TagBuilder("span");

            labelSpan.SetInnerText(propertyMd.DisplayName + ":");

            labelTag.InnerHtml = labelSpan.ToString();

            string labelHtml;

            // The HelpTextAttribute supplies the tooltip text, template, HTML flag and placement
            // as data-* attributes on an icon span. That span is wrapped in a container whose
            // extra class comes from FloatingClass and is appended inside the label after the text
            // span.
            if (propertyMd.AdditionalValues.ContainsKey("HelpText"))
            {
                var helpText = (HelpTextAttribute)propertyMd.AdditionalValues["HelpText"];

                var helpIconTag = new TagBuilder("span");

                helpIconTag.Attributes.Add("class", "glyphicon glyphicon-quick-help label-help");
                helpIconTag.Attributes.Add("data-toggle", "tooltip");
                helpIconTag.Attributes.Add("data-container", "body");
                helpIconTag.Attributes.Add("data-title", helpText.Text);
                helpIconTag.Attributes.Add("data-template", helpText.Template);
                helpIconTag.Attributes.Add("data-html", helpText.IsHtml ? "true" : "false");
                helpIconTag.Attributes.Add("data-placement", helpText.Placement);

                var helpContainer = new TagBuilder("span");

                helpContainer.AddCssClass("help-container " + helpText.FloatingClass);
                helpContainer.InnerHtml = helpIconTag.ToString();

                labelTag.InnerHtml += helpContainer.ToString();
            }

            labelHtml = labelTag.ToString();

            // The tooltip title is added to the already rendered label markup; an empty or
            // whitespace tooltip value falls back to the display name, and the text is
            // HTML-decoded first.
            if (propertyMd.AdditionalValues.ContainsKey("Tooltip"))
            {
                var data = propertyMd.AdditionalValues["Tooltip"] as string;
                labelHtml = labelHtml.AddToHtml(new { title = HttpUtility.HtmlDecode(string.IsNullOrWhiteSpace(data)
                    ? propertyMd.DisplayName : data) }, AdditionType.AddToExisting);
            }

            divForLabel.InnerHtml += labelHtml;

            return divForLabel;
        }

        /// <summary>
        /// "LabelRequired" is a lasting flag. "IsRequieredOnlyForLabel" is one-shot: it is removed
        /// on first use, so the next call on the same metadata object returns false unless
        /// LabelRequired is set.
        /// </summary>
        private static bool IsLabelMarkedAsRequiered(ModelMetadata property)
        {
            if (property.GetAdditionalValueOrDefault("LabelRequired", false))
            {
                return true;
            }

            if (!property.AdditionalValues.ContainsKey("IsRequieredOnlyForLabel"))
            {
                return false;
            }

            property.AdditionalValues.Remove("IsRequieredOnlyForLabel");

            return true;
        }

        /// <summary>
        /// Decides whether the editor should emit validation messages. It returns false for
        /// NHibernate proxy container types. Otherwise it asks the IoC-registered validator for the
        /// container's class validator and requires ChildClassValidators to contain the container
        /// type itself. A validator of another implementation type also yields false.
        /// </summary>
        protected internal static bool IsValidatorExists(ModelMetadata propertyMd)
        {
            if (propertyMd == null)
            {
                throw new ArgumentNullException("propertyMd");
            }

            if (propertyMd.ContainerType.IsNHibProxy())
            {
                return false;
            }

            Type type = propertyMd.ContainerType;

            IClassValidatorImplementor classValidatorImplementor =
                            IocContainer.Get<MiroLin.BL.IValidator>().GetClassValidator(type) as IClassValidatorImplementor;

            return classValidatorImplementor != null && classValidatorImplementor.ChildClassValidators.ContainsKey(type);
        }

        /// <summary>
        /// Wraps already rendered control HTML in a div whose classes depend on isEditable. The id
        /// is added before the custom attributes are merged, and both steps inspect the inner HTML,
        /// so the HTML must be set first.
        /// </summary>
        public virtual TagBuilder GetPropertyControlOwnerTag(ModelMetadata propertyMd, string propertyName, CustomType customType, bool isEditable, string html, bool isComplex = false)
        {
            var divForValue = new TagBuilder("div");

            divForValue.AddCssClass(isEditable ? "editor-card-field" : "display-card-field disabled input-block");

            divForValue.InnerHtml += html;

            this.AddIdAttribute(divForValue, propertyName);

            this.AddCustomAttributes(divForValue, propertyMd, customType);

            return divForValue;
        }

        /// <summary>
        /// Editable only when the card is in edit mode or the property forces editing, the property
        /// is not disabled, it is not read-only, and the container type allows editing it. Any
        /// failed condition renders the display variant. Validation messages are considered only on
        /// the editor path.
        /// </summary>
        public virtual TagBuilder GetPropertyControlOwnerTag(ILayoutBuilder layoutBuilder, ModelMetadata propertyMd, string propertyName, CustomType customType, bool isDefault = false)
        {
            if (propertyMd == null)
            {
                throw new ArgumentNullException("propertyMd");
            }

            bool isEditable =
                (this.Editable || ForceEditableAttribute.IsSet(propertyMd)) &&
                !DisabledAttribute.IsDisabled(this.HtmlHelper, propertyMd) &&
                !propertyMd.IsReadOnly &&
                propertyMd.ContainerType.IsPropertyEditable(propertyMd.PropertyName);

            string html = (isEditable ?
                        this.GetEditorHtml(layoutBuilder, propertyMd, propertyName, customType, IsValidatorExists(propertyMd), isDefault) :
                        this.GetDisplayHtml(layoutBuilder, propertyMd, propertyName, customType, isDefault));

            TagBuilder divForValue = this.GetPropertyControlOwnerTag(propertyMd, propertyName, customType, isEditable, html);

            return divForValue;
        }

        /// <summary>
        /// The rule differs from simple properties: ForceEditableAttribute is not consulted, and a
        /// read-only complex property stays editable when the container type allows editing it.
        /// Validation messages are never requested here.
        /// </summary>
        public virtual TagBuilder GetComplexPropertyOwnerTag(ILayoutBuilder layoutBuilder, ModelMetadata propertyMd, string propertyName, CustomType customType, bool isDefault = false)
        {
            if (propertyMd == null)
            {
                throw new ArgumentNullException("propertyMd");
            }

            bool isEditable = this.Editable &&
                                !DisabledAttribute.IsDisabled(this.HtmlHelper, propertyMd) &&
                                ((!propertyMd.IsReadOnly || propertyMd.ContainerType.IsPropertyEditable(propertyMd.PropertyName)));

            string html = (isEditable ?
                        this.GetEditorHtml(layoutBuilder, propertyMd, propertyName, customType, false, isDefault) :
                        this.GetDisplayHtml(layoutBuilder, propertyMd, propertyName, customType, isDefault));

            TagBuilder divForValue = this.GetPropertyControlOwnerTag(propertyMd, propertyName, customType, isEditable, html, true);

            return divForValue;
        }

        /// <summary>
        /// Adds a generated id to the wrapper only when its inner HTML is empty or a
        /// case-insensitive substring search finds no "id" text in it, which prevents a second id
        /// next to one the control already has.
        /// </summary>
        protected void AddIdAttribute(TagBuilder divForValue, string propertyName)
        {
            if (divForValue == null)
            {
                throw new ArgumentNullException("divForValue");
            }

            if (string.IsNullOrWhiteSpace(divForValue.InnerHtml) ||
                // ReSharper disable LocalizableElement
                divForValue.InnerHtml.ToUpperInvariant().IndexOf("id".ToUpperInvariant(), StringComparison.InvariantCulture) < 0)
                // ReSharper restore LocalizableElement
            {
                divForValue.MergeAttribute("id", this.GetCurrentPropertyControlId(propertyName));
            }
        }

        /// <summary>
        /// Custom attributes end up on the wrapper only for plain (CustomType.None) properties that
        /// render read-only as bare text; all other cases return early.
        /// </summary>
        protected void AddCustomAttributes
            (
                TagBuilder divForValue,
                ModelMetadata prop,
                CustomType customType
            )
        {
            if (divForValue == null)
            {
                throw new ArgumentNullException("divForValue");
            }

            if (prop == null)
            {
                throw new ArgumentNullException("prop");
            }

            // add lookup readonly hidden data to control
            if (customType == CustomType.SingleSelectLookup && prop.IsReadOnly && prop.Model != null)
            {
                AttributesToDivIfExist
                (
                    divForValue,
                    new RouteValueDictionary { { "readonly-lookup-val", prop.Model.ToString() } }
                );
            }

            if (customType != CustomType.None ||
                (this.Editable && !prop.IsReadOnly && prop.ContainerType.IsPropertyEditable(prop.PropertyName)))
            {
                return;
            }

            // When the read-only output contains markup, the attributes are left to that markup
            // (GetPropertyHtml already applied them); only plain text output gets them on the div.
            if (!string.IsNullOrWhiteSpace(divForValue.InnerHtml) &&
                // ReSharper disable LocalizableElement
                divForValue.InnerHtml.ToUpperInvariant().IndexOf("<", StringComparison.InvariantCulture) >= 0)
            {
                return;
                // ReSharper restore LocalizableElement
            }

            // AddToExisting appends each value to the existing attribute, separated by a space.
            // Any other addition type merges the attributes, and only ReplaceExisting overwrites
            // attributes already on the div.
            AdditionType htmlAttributesAdditionType = prop.GetHtmlAttributesAdditionType();

            if (htmlAttributesAdditionType == AdditionType.AddToExisting)
            {
                AttributesToDivIfExist
                (
                    divForValue,
                    HtmlHelper.AnonymousObjectToHtmlAttributes(prop.GetHtmlAttributes())
                );
                return;
            }

            divForValue.MergeAttributes(HtmlHelper.AnonymousObjectToHtmlAttributes(prop.GetHtmlAttributes()),
                htmlAttributesAdditionType == AdditionType.ReplaceExisting);
        }

        /// <summary>
        /// Existing attributes are extended with a space-separated value; new ones are added, with
        /// non-string values written in the invariant culture.
        /// </summary>
        private static void AttributesToDivIfExist(TagBuilder divForValue, RouteValueDictionary htmlAttributes)
        {
            foreach (KeyValuePair<string, object> item in htmlAttributes)
            {
                if (divForValue.Attributes.ContainsKey(item.Key))
                {
                    string data = divForValue.Attributes[item.Key];
                    divForValue.Attributes[item.Key] = data + " " + item.Value;
                }
                else
                {
                    divForValue.MergeAttribute(item.Key, Convert.ToString(item.Value, Cult.Inv()));
                }
            }
        }

        /// <summary>
        /// Example: model property "Customer" and propertyName "Address.City" give
        /// "Customer.Address.City", then "Customer_Address_City", and GetFullHtmlFieldId then adds
        /// the template field prefix. The pooled builder is returned inside the same expression, so
        /// it must not be touched afterwards.
        /// </summary>
        private string GetCurrentPropertyControlId(string propertyName)
        {
            StringBuilder propertyCompleteName = PooledStringBuilder.Get(512);

            if (this.HtmlHelper.ViewData.ModelMetadata != null && !String.IsNullOrWhiteSpace(this.HtmlHelper.ViewData.ModelMetadata.PropertyName))
            {
                // ReSharper disable LocalizableElement
                propertyCompleteName.Append(this.HtmlHelper.ViewData.ModelMetadata.PropertyName).Append('.');
            }

            string data = this.HtmlHelper.GetFullHtmlFieldId(PooledStringBuilder.GetStringAndRelease(propertyCompleteName.Append(propertyName)).Replace(".", "_"));

            return data;
        }

        /// <summary>
        /// Produces no wrapper here; it is virtual so a derived builder can supply one.
        /// </summary>
        public virtual TagBuilder GetSimplePropertiesOwnerTag()
        {
            return null;
        }

        /// <summary>
        /// Produces no wrapper here; it is virtual so a derived builder can supply one.
        /// </summary>
        public virtual TagBuilder GetComplexPropertiesOwnerTag()
        {
            return null;
        }

        /// <summary>
        /// Returns HTML only for bool, int, short and long (nullable or not), using a dedicated
        /// helper for each. Every other type returns null, and the caller then falls back to
        /// template-based rendering.
        /// </summary>
        private string GetValueTypeHtml(ModelMetadata propertyMd, string propertyName, bool isForEdit)
        {
            if (propertyMd == null)
            {
                throw new ArgumentNullException(nameof(propertyMd));
            }

            Type type = propertyMd.ModelType;

            // "FakeType" replaces the declared type for this decision only; a value that is not a
            // Type becomes null and matches no branch.
            if (propertyMd.AdditionalValues.ContainsKey("FakeType"))
            {
                type = propertyMd.AdditionalValues["FakeType"] as Type;
            }

            if (type == typeof(bool) || type == typeof(bool?))
            {
                return
                    GetHtmlForIndexedProperty
                    (
                        propertyMd,
                        propertyName,
                        name => (HtmlHelper.CheckBoxBtn(propertyMd, name)).ToString()
                    );
            }

            if (type == typeof(int) || type == typeof(int?) || type == typeof(short) || type == typeof(short?))
            {
                return
                    GetHtmlForIndexedProperty
                    (
                        propertyMd,
                        propertyName,
                        name => (HtmlHelper.Integer(propertyMd, name, isForEdit)).ToString()
                    );
            }

            if (type == typeof(long) || type == typeof(long?))
            {
                return
                    GetHtmlForIndexedProperty
                    (
                        propertyMd,
                        propertyName,
                        name => (HtmlHelper.Integer64(propertyMd, name, isForEdit)).ToString()
                    );
            }

            // A DateTime that carries milliseconds still returns null here, but first its ticks
            // are stored once as "ValueOverride", for GetHiddenForDisabled to post. A null value
            // stores 0, and an existing entry is never refreshed.
            if (type == typeof(DateTime) || type == typeof(DateTime?))
            {
                if (WithMillisecondsAttribute.IsDateTimeOrTimeWithMilliseconds(propertyMd.ContainerType, propertyMd.PropertyName))
                {
                    long valueOverride = (propertyMd.Model as DateTime?)?.Ticks ?? 0;

                    if (!propertyMd.AdditionalValues.ContainsKey("ValueOverride"))
                    {
                        propertyMd.AdditionalValues.Add("ValueOverride", valueOverride);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Shared path for plain properties. Edit mode appends the validation message and the
        /// hidden copy for disabled fields. Display mode either keeps the control postable
        /// (disabled by a validator, not read-only) or strips its name attributes. Unless
        /// "DoValidation" is present, display output has data-val forced to false.
        /// </summary>
        private string GetPropertyHtml(ModelMetadata property, string propertyName, bool isForEdit = false, bool doUseValidator = false)
        {
            string html = this.GetValueTypeHtml(property, propertyName, isForEdit) ??
                        this.GetHtmlForIndexedProperty(property, propertyName, isForEdit);

            string htmlWithAdditionalAttributes = this.GetTagStringWithAdditionalAttributes(html, property);

            if (isForEdit)
            {
                // When doUseValidator is false the message is empty; Contains("") is true, so
                // nothing is appended in that case.
                string validationMessage = GetValidationMessage(doUseValidator, propertyName);

                bool isContains = htmlWithAdditionalAttributes.Contains(validationMessage);

                return htmlWithAdditionalAttributes +
                       (isContains ? string.Empty : validationMessage)
                       + GetHiddenForDisabled(property, propertyName);
            }

            // Only reached in display mode; in edit mode a null property has already thrown inside
            // GetValueTypeHtml.
            if (property == null)
            {
                throw new ArgumentNullException("property");
            }

            if (DisabledAttribute.IsSetByValidator(property) && !property.IsReadOnly)
            {
                htmlWithAdditionalAttributes += GetHiddenForDisabled(property, propertyName);
            }
            else
            {
                // Null substitution runs before the names are removed, so the substituted text
                // goes through the same attribute replacement.
                htmlWithAdditionalAttributes =
                    GetDisabledWoName(GetDisplayHtmlNullDefaultValue(htmlWithAdditionalAttributes, property))
                    + GetHiddenForDisabled(property, propertyName);
            }

            if (!property.AdditionalValues.ContainsKey("DoValidation"))
            {
                return htmlWithAdditionalAttributes.ReplaceHtmlAttribute("data-val", "false");
            }

            return htmlWithAdditionalAttributes;
        }

        /// <summary>
        /// Same as GetPropertyHtml, except that no hidden copy is added and display output keeps
        /// its name attributes; the dependent control's names are what get posted.
        /// </summary>
        private string GetCustomTypeHtml(ModelMetadata property, string propertyName, bool isForEdit = false, bool doUseValidator = false)
        {
            string html = this.GetValueTypeHtml(property, propertyName, isForEdit) ??
                        this.GetHtmlForIndexedProperty(property, propertyName, isForEdit);

            string htmlWithAdditionalAttributes = this.GetTagStringWithAdditionalAttributes(html, property);

            if (isForEdit)
            {
                string validationMessage = GetValidationMessage(doUseValidator, propertyName);

                bool isContains = htmlWithAdditionalAttributes.Contains(validationMessage);

                return htmlWithAdditionalAttributes +
                       (isContains ? string.Empty : validationMessage);
                        //Ignore adding hidden(for disabled) which is taking posible additional values that are bind to the parent entity
                        //The parent entity will do the post based on control names whenever available.
            }

            if (property == null)
            {
                throw new ArgumentNullException(nameof(property));
            }

            if (!property.AdditionalValues.ContainsKey("DoValidation"))
            {
                return htmlWithAdditionalAttributes.ReplaceHtmlAttribute("data-val", "false");
            }

            return htmlWithAdditionalAttributes;
        }

        /// <summary>
        /// Needs no metadata, which is why the editor and display dispatchers accept null metadata
        /// for DetailComponent. isDefault selects ComponentCardFor; otherwise EntityCardFor renders
        /// through the given layout builder.
        /// </summary>
        private string GetDetailComponentHtml(
            ILayoutBuilder layoutBuilder,
            string propertyName, bool isForEdit,
            bool isDefault
            )
        {
            if (!isDefault)
            {
                return this.HtmlHelper.EntityCardFor(layoutBuilder, propertyName, isForEdit).ToHtmlString();
            }

            return this.HtmlHelper.ComponentCardFor(propertyName, isForEdit, true).ToHtmlString();
        }

        /// <summary>
        /// Unlike the detail-component case, this path applies the metadata's HTML attributes, so
        /// the metadata must not be null.
        /// </summary>
        private string GetComponentHtml(
            ILayoutBuilder layoutBuilder,
            ModelMetadata property,
            string propertyName, bool isForEdit,
            bool isDefault
        )
        {
            string detailComponentHtml = GetDetailComponentHtml(layoutBuilder, propertyName, isForEdit, isDefault);

            return this.GetTagStringWithAdditionalAttributes(detailComponentHtml, property);
        }

        /// <summary>
        /// Uses the large pooled builder and appends the validation message only in edit mode. The
        /// builder is released through GetStringAndRelease before the attributes are applied.
        /// </summary>
        private string GetTableHtml(ModelMetadata property, bool isForEdit, string propertyName, bool doUseValidator = false)
        {
            var tableHtml = PooledLargeStringBuilder.Get(1024).Append(this.HtmlHelper.DetailTable(propertyName, isForEdit).ToHtmlString());

            if (isForEdit)
            {
                tableHtml.Append(GetValidationMessage(doUseValidator, propertyName));
            }

            return this.GetTagStringWithAdditionalAttributes(PooledLargeStringBuilder.GetStringAndRelease(tableHtml), property);
        }

        /// <summary>
        /// The dispatchers call this without doUseValidator, so in edit mode the appended
        /// validation message is empty.
        /// </summary>
        private string GetGridView(ModelMetadata property, bool isForEdit, string propertyName, bool doUseValidator = false)
        {
            var tableHtml = PooledStringBuilder.Get(512).Append(this.HtmlHelper.GridViewFor(propertyName, isForEdit).ToHtmlString());

            if (isForEdit)
            {
                tableHtml.Append(this.GetValidationMessage(doUseValidator, propertyName));
            }

            return this.GetTagStringWithAdditionalAttributes(PooledStringBuilder.GetStringAndRelease(tableHtml), property);
        }

        /// <summary>
        /// In edit mode a DoNotSave multiselect loses its name attributes. In display mode the
        /// hidden copy for disabled fields is appended after the attributes, so it does not receive
        /// them.
        /// </summary>
        private string GetMultiSelectHtml(ModelMetadata property, bool isForEdit, string propertyName)
        {
            string multiSelectHtml = this.HtmlHelper.EntityMultiSelectListFor(propertyName, isForEdit).ToHtmlString();

            if (isForEdit)
            {
                multiSelectHtml = GetPostablePropertyHtml(property, multiSelectHtml);
            }

            string htmlWithAdditionalAttributes = this.GetTagStringWithAdditionalAttributes(multiSelectHtml, property);

            return !isForEdit ? (htmlWithAdditionalAttributes + GetHiddenForDisabled(property, propertyName)) : htmlWithAdditionalAttributes;
        }

        /// <summary>
        /// Display mode appends the hidden copy for disabled fields after the attributes; edit mode
        /// returns the attributed tree markup only.
        /// </summary>
        private string GetTreeViewHtml(ModelMetadata property, bool isForEdit, string propertyName)
        {
            string treeViewHtml = this.HtmlHelper.EntityTreeViewFor(propertyName, isForEdit).ToHtmlString();

            string htmlWithAdditionalAttributes = this.GetTagStringWithAdditionalAttributes(treeViewHtml, property);

            return !isForEdit ? (htmlWithAdditionalAttributes + GetHiddenForDisabled(property, propertyName)) : htmlWithAdditionalAttributes;
        }

        private string GetSettingsTreeViewHtml(ModelMetadata property, bool isForEdit, string propertyName)
        {
            string treeViewHtml = this.HtmlHelper.SettingsTreeViewFor(propertyName, isForEdit).ToHtmlString();

            string htmlWithAdditionalAttributes = this.GetTagStringWithAdditionalAttributes(treeViewHtml, property);

            return !isForEdit ? (htmlWithAdditionalAttributes + GetHiddenForDisabled(property, propertyName)) : htmlWithAdditionalAttributes;
        }

        /// <summary>
        /// Same pattern as the multiselect: name stripping for DoNotSave in edit mode, and a hidden
        /// copy for disabled fields in display mode.
        /// </summary>
        private string GetSingleSelectLookupHtml(ModelMetadata property, bool isForEdit, string propertyName)
        {
            string comboHtml = this.HtmlHelper.EntitySingleSelectLookupFor(property, propertyName, isForEdit).ToHtmlString();

            if (isForEdit)
            {
                comboHtml = GetPostablePropertyHtml(property, comboHtml);
            }

            string htmlWithAdditionalAttributes = this.GetTagStringWithAdditionalAttributes(comboHtml, property);

            return !isForEdit ? (htmlWithAdditionalAttributes + GetHiddenForDisabled(property, propertyName)) : htmlWithAdditionalAttributes;
        }

        private string GetMultiSelectLookupHtml(ModelMetadata property, bool isForEdit, string propertyName)
        {
            string comboHtml = this.HtmlHelper.EntityMultiSelectLookupFor(property, propertyName, isForEdit).ToHtmlString();

            if (isForEdit)
            {
                comboHtml = GetPostablePropertyHtml(property, comboHtml);
            }

            string htmlWithAdditionalAttributes = this.GetTagStringWithAdditionalAttributes(comboHtml, property);

            return !isForEdit ? (htmlWithAdditionalAttributes + GetHiddenForDisabled(property, propertyName)) : htmlWithAdditionalAttributes;
        }

        /// <summary>
        /// Passes this builder to the list view so its rows can be rendered with the same property
        /// rules.
        /// </summary>
        private string GetListViewHtml(ILayoutBuilder layoutBuilder, ModelMetadata property, bool isForEdit, string propertyName)
        {
            string html = this.HtmlHelper.ListView(layoutBuilder, this, propertyName, isForEdit).ToHtmlString();

            return this.GetTagStringWithAdditionalAttributes(html, property);
        }

        private string GetParamDictionaryHtml(ModelMetadata property, bool isForEdit, string propertyName)
        {
            string paramDictionaryHtml = this.HtmlHelper.ParamDictionaryFor(propertyName, isForEdit).ToHtmlString();

            string htmlWithAdditionalAttributes = this.GetTagStringWithAdditionalAttributes(paramDictionaryHtml, property);

            return !isForEdit ? (htmlWithAdditionalAttributes + GetHiddenForDisabled(property, propertyName)) : htmlWithAdditionalAttributes;
        }

        private string GetParamValueHtml(ModelMetadata property, bool isForEdit, string propertyName)
        {
            string paramValueHtml = this.HtmlHelper.ParamValueFor(propertyName, isForEdit).ToHtmlString();

            string htmlWithAdditionalAttributes = this.GetTagStringWithAdditionalAttributes(paramValueHtml, property);

            return !isForEdit ? (htmlWithAdditionalAttributes + GetHiddenForDisabled(property, propertyName)) : htmlWithAdditionalAttributes;
        }

        private string GetEntityPropertyPathHtml(ModelMetadata property, bool isForEdit, string propertyName)
        {
            string entityPropertyPathHtml = this.HtmlHelper.EntityPropertyPathFor(propertyName, isForEdit).ToHtmlString();

            string htmlWithAdditionalAttributes = this.GetTagStringWithAdditionalAttributes(entityPropertyPathHtml, property);

            return !isForEdit ? (htmlWithAdditionalAttributes + GetHiddenForDisabled(property, propertyName)) : htmlWithAdditionalAttributes;
        }

        /// <summary>
        /// Metadata may be null only for DetailComponent, FileAttachmentSet and
        /// SingleFileAttachment, whose renderers do not read it. The property's edit-mode script is
        /// registered before dispatch. A CustomType with no case yields an empty string.
        /// </summary>
        public virtual string GetEditorHtml(
            ILayoutBuilder layoutBuilder,
            ModelMetadata propertyMd,
            string propertyName,
            CustomType customType,
            bool doUseValidator = false,
            bool isDefault = false
        )
        {
            if (layoutBuilder == null)
            {
                throw new ArgumentNullException("layoutBuilder");
            }

            if (propertyMd == null && customType != CustomType.DetailComponent && customType != CustomType.FileAttachmentSet && customType != CustomType.SingleFileAttachment)
            {
                throw new ArgumentNullException("propertyMd");
            }

            this.SetJSfileForProperty(propertyMd, CardMode.Edit);

            switch (customType)
            {
                case CustomType.None:
                    return this.GetPropertyHtml(propertyMd, propertyName, true, doUseValidator);
                case CustomType.DependantControl:
                    return this.GetCustomTypeHtml(propertyMd, propertyName, true, doUseValidator);
                case CustomType.ComboLookup:
                    return GetComboLookupEditorHtml(propertyMd, propertyName, doUseValidator);
                case CustomType.Component:
                    return this.GetComponentHtml(layoutBuilder, propertyMd, propertyName, true, isDefault);
                case CustomType.Table:
                    return this.GetTableHtml(propertyMd, true, propertyName, doUseValidator);
                case CustomType.MultiSelect:
                    return this.GetMultiSelectHtml(propertyMd, true, propertyName);
                case CustomType.TreeView:
                    return this.GetTreeViewHtml(propertyMd, true, propertyName);
                case CustomType.SettingsTreeView:
                    return this.GetSettingsTreeViewHtml(propertyMd, true, propertyName);
                case CustomType.SingleSelectLookup:
                    return this.GetSingleSelectLookupHtml(propertyMd, true, propertyName);
                case CustomType.MultiSelectLookup:
                    return this.GetMultiSelectLookupHtml(propertyMd, true, propertyName);
                case CustomType.ListView:
                    return GetListViewHtml(layoutBuilder, propertyMd, true, propertyName);
                case CustomType.FileAttachment:
                    return this.GeFileAttachmentHtml(propertyMd, propertyName, true);
                case CustomType.ParamDictionary:
                    return this.GetParamDictionaryHtml(propertyMd, true, propertyName);
                case CustomType.ParamValue:
                    return this.GetParamValueHtml(propertyMd, true, propertyName);
                case CustomType.PropertyPath:
                    return this.GetEntityPropertyPathHtml(propertyMd, true, propertyName);
                case CustomType.RollingDate:
                    return this.GetRollingDate(propertyMd, true, propertyName);
                case CustomType.SlidingDate:
                    return this.GetSlidingDate(propertyMd, true, propertyName);
                case CustomType.GridView:
                    return this.GetGridView(propertyMd, true, propertyName);
                case CustomType.DetailComponent:
                    return this.GetDetailComponentHtml(layoutBuilder, propertyName, true, isDefault);
                case CustomType.FileAttachmentSet:
                    return this.GeFileAttachmentSetHtml(propertyName, true);
                case CustomType.SingleFileAttachment:
                    return this.GeSingleFileAttachmentHtml(propertyName, true);
                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// Keyed by "read-only/display": true maps to the DisplayTemplates folder and false to the
        /// EditorTemplates folder.
        /// </summary>
        public static readonly Dictionary<bool, string> MODEL_VIEW_PATHS = new Dictionary<bool, string>()
        {
            { true, "DisplayTemplates" },
            { false, "EditorTemplates" }
        };

        /// <summary>
        /// Display mode appends the hidden copy for disabled fields; edit mode returns the
        /// attributed markup alone.
        /// </summary>
        private string GetRollingDate(ModelMetadata property, bool isForEdit, string propertyName)
        {
            string rollingDateHtml = this.HtmlHelper.RollingDateFor(propertyName, isForEdit).ToHtmlString();

            string htmlWithAdditionalAttributes = this.GetTagStringWithAdditionalAttributes(rollingDateHtml, property);

            return !isForEdit ? (htmlWithAdditionalAttributes + GetHiddenForDisabled(property, propertyName)) : htmlWithAdditionalAttributes;
        }
        /// <summary>
        /// Same shape as GetRollingDate, using the sliding-date helper.
        /// </summary>
        private string GetSlidingDate(ModelMetadata property, bool isForEdit, string propertyName)
        {
            string rollingDateHtml = this.HtmlHelper.SlidingDateFor(propertyName, isForEdit).ToHtmlString();

            string htmlWithAdditionalAttributes = this.GetTagStringWithAdditionalAttributes(rollingDateHtml, property);

            return !isForEdit ? (htmlWithAdditionalAttributes + GetHiddenForDisabled(property, propertyName)) : htmlWithAdditionalAttributes;
        }

        /// <summary>
        /// Registers the card script named by the "JSfileName" JSfileData only when its Mode
        /// contains all bits of the requested mode. Null metadata or a missing entry does nothing.
        /// </summary>
        private void SetJSfileForProperty(ModelMetadata propertyMd, CardMode mode)
        {
            if (propertyMd == null)
            {
                return;
            }

            var attribute = propertyMd.AdditionalValues;
            if (!attribute.ContainsKey("JSfileName"))
            {
                return;
            }

            var info = ((JSfileData)attribute["JSfileName"]);
            if ((info.Mode & mode) != mode)
            {
                return;
            }

            HtmlHelper.ViewData.AddCardScript(info.FileName);
        }

        private string GeFileAttachmentHtml(ModelMetadata property, string propertyName, bool isForEdit)
        {
            return this.HtmlHelper.FileAttachment(property, propertyName, isForEdit).ToHtmlString();
        }

        private string GeFileAttachmentSetHtml(string propertyName, bool isForEdit)
        {
            return this.HtmlHelper.FileAttachmentSet(propertyName, isForEdit).ToHtmlString();
        }

        private string GeSingleFileAttachmentHtml(string propertyName, bool isForEdit)
        {
            return this.HtmlHelper.SingleFileAttachment(propertyName, isForEdit).ToHtmlString();
        }

        /// <summary>
        /// The attributes are applied to the dropdown, line break and message together. The hidden
        /// copy for disabled fields is appended afterwards, so it stays free of them.
        /// </summary>
        private string GetComboLookupEditorHtml(ModelMetadata property, string propertyName, bool doUseValidator)
        {
            string comboHtml = GetComboLookupForIndexedProperty(property, propertyName) + new TagBuilder("br").ToString(TagRenderMode.SelfClosing) +
                            GetValidationMessage(doUseValidator, propertyName);

            string hiddenForDisabled = GetHiddenForDisabled(property, propertyName);

            return this.GetTagStringWithAdditionalAttributes(comboHtml, property) + hiddenForDisabled;
        }

        /// <summary>
        /// Returns an empty string when validation is not requested or when the helper returns
        /// null, so callers can concatenate the result directly.
        /// </summary>
        private string GetValidationMessage(bool doUseValidator, string propertyName)
        {
            MvcHtmlString validationMessage =
                (doUseValidator ? this.HtmlHelper.ValidationMessage(propertyName, new { @class = "has-error help-block" }) : null);

            return validationMessage == null ? string.Empty : validationMessage.ToHtmlString();
        }

        /// <summary>
        /// True when the first "[" comes before the first "]". Example: "Lines[0].Qty" is true;
        /// "a]b[" is false; null or whitespace is false.
        /// </summary>
        private static bool IsIndexedProperty(string propertyName)
        {
            if (string.IsNullOrWhiteSpace(propertyName))
            {
                return false;
            }

            var startIndex = propertyName.IndexOf("[", StringComparison.InvariantCultureIgnoreCase);
            var endIndex = propertyName.IndexOf("]", StringComparison.InvariantCultureIgnoreCase);
            return !(startIndex < 0 || endIndex < 0 || startIndex > endIndex);
        }

        private delegate string GetHtmlFor(string propertyName);

        /// <summary>
        /// Display mode renders read-only templates (isReadOnly = !isForEdit); edit mode also
        /// removes name attributes from DoNotSave properties.
        /// </summary>
        private string GetHtmlForIndexedProperty(ModelMetadata property, string propertyName, bool isForEdit)
        {
            var html = this.GetHtmlForIndexedProperty(
                            property,
                            propertyName,
                            name => GetHtmlStringFor(property, propertyName, name, !isForEdit)
                        );
            if (!isForEdit)
            {
                return html;
            }

            return GetPostablePropertyHtml(property, html);
        }

        /// <summary>
        /// Returns null when no delegate is given. Non-indexed names, complex, custom-complex,
        /// read-only and DoNotSave properties render directly. Indexed, plain, postable properties
        /// get their value, type and validation attributes supplied explicitly, because the helper
        /// resolves them through ViewData by name.
        /// </summary>
        private string GetHtmlForIndexedProperty(ModelMetadata property,
                                                 string propertyName,
                                                 GetHtmlFor getHtmlFor
        )
        {
            if (getHtmlFor == null)
            {
                return null;
            }

            if (property == null)
            {
                // ReSharper disable LocalizableElement
                throw new ArgumentNullException("property");
                // ReSharper restore LocalizableElement
            }

            CustomType customType;

            if (!IsIndexedProperty(propertyName) && !IsIndexedProperty(this.HtmlHelper.ViewData.TemplateInfo.HtmlFieldPrefix)
                || property.IsCustomComplexType(propertyName, out customType)
                || property.IsComplexType
                || property.IsReadOnly
                || IsPropertyNotForSave(property))
            {
                // In the direct path an indexed name still gets its value placed in ViewData, so a
                // name-based helper finds it.
                if (IsIndexedProperty(propertyName) || IsIndexedProperty(this.HtmlHelper.ViewData.TemplateInfo.HtmlFieldPrefix))
                {
                    this.HtmlHelper.ViewData[propertyName] = property.Model;
                }

                return getHtmlFor(propertyName);
            }

            // Reaching here means IsCustomComplexType ran and returned false, so customType is
            // assigned. Hidden properties get no validation attributes.
            var validationAttributes = property.HideSurroundingHtml ? null : this.HtmlHelper.GetUnobtrusiveValidationAttributes(propertyName, property);

            if (customType == CustomType.ComboLookup)
            {
                // If the comboLookup property is not null then use its value
                // (because it is what we really want to present e.g. the selected item in the ComboLookup)
                var p = this.HtmlHelper.ViewData.ModelMetadata.GetPropertyMetadata(propertyName, false);

                this.HtmlHelper.ViewData[propertyName] = p.Model ?? property.Model;
            }
            else
            {
                this.HtmlHelper.ViewData[propertyName] = property.Model;
            }

            // Example: name "Lines[2].Qty" seeds the keys "Lines[2].Qty" and "Lines[2].Qty_Type";
            // the finally block removes both even if rendering throws.
            this.HtmlHelper.ViewData[propertyName + "_Type"] = property.ModelType;

            try
            {
                var innerHtml = getHtmlFor(propertyName);

                // Validation attributes are forced onto the rendered tag with ReplaceExisting,
                // overriding any data-val attributes the helper produced for the indexed name.
                return validationAttributes == null || validationAttributes.Count == 0
                    ? innerHtml
                    : (this.HtmlHelper.GetTagStringWithAdditionalAttributes(innerHtml, new RouteValueDictionary(validationAttributes), AdditionType.ReplaceExisting)).ToString();
            }
            finally
            {
                this.HtmlHelper.ViewData.Remove(propertyName);
                this.HtmlHelper.ViewData.Remove(propertyName + "_Type");
            }
        }

        /// <summary>
        /// Renders the editable dropdown through the indexed-property path, then strips names if
        /// the property is DoNotSave.
        /// </summary>
        private string GetComboLookupForIndexedProperty(ModelMetadata property, string propertyName)
        {
            var html = this.GetHtmlForIndexedProperty
                        (
                            property,
                            propertyName,
                            name => { return (this.HtmlHelper.EntityDropDownListFor(property, name, true).ToHtmlString()); }
                        );

            return GetPostablePropertyHtml(property, html);
        }

        /// <summary>
        /// Uses the runtime type of the value, except when the value is null or the declared type
        /// is nullable. Example: a property declared as object holding an int gives Int32, while
        /// int? stays Nullable&lt;Int32&gt;, because a boxed value would lose its nullable wrapper.
        /// </summary>
        private static Type GetRealModelType(ModelMetadata property)
        {
            return property.Model == null || property.ModelType.IsNullableValueType() ? property.ModelType : property.Model.GetType();
        }

        /// <summary>
        /// Yields candidate template names in order: the non-empty hints, the field type name, then
        /// "String" for simple types. Interfaces add "Collection" (if enumerable) and "Object".
        /// Classes add each base type name, with "Collection" inserted before "Object" for
        /// enumerables. Example: List&lt;int&gt; yields "List`1", "Collection", "Object".
        /// </summary>
        private static IEnumerable<string> GetViewNames(ModelMetadata metadata, params string[] templateHints)
        {
            foreach (var hint in templateHints)
            {
                if (!string.IsNullOrEmpty(hint))
                {
                    yield return hint;
                }
            }

            Type realModelType = GetRealModelType(metadata);
            Type fieldType = Nullable.GetUnderlyingType(realModelType) ?? realModelType;
            yield return fieldType.Name;

            if (!metadata.IsComplexType)
            {
                yield return "String";
            }
            else if (fieldType.IsInterface)
            {
                if (typeof(IEnumerable).IsAssignableFrom(fieldType))
                {
                    yield return "Collection";
                }
                yield return "Object";
            }
            else
            {
                var isEnumerable = typeof(IEnumerable).IsAssignableFrom(fieldType);
                while (true)
                {
                    fieldType = fieldType.BaseType;
                    if (fieldType == null)
                        break;

                    if (isEnumerable && fieldType == typeof(object))
                    {
                        yield return "Collection";
                    }

                    yield return fieldType.Name;
                }
            }
        }

        /// <summary>
        /// Used only for names containing "[". The folder follows IsReadOnly, and the first
        /// candidate that a view engine can find as a partial view wins. Each call searches the
        /// view engines again.
        /// </summary>
        private bool TryGetTemplateNameForIndexedProperty(ModelMetadata property,
                                                          string propertyName,
                                                          out string templateName)
        {
            templateName = null;

            if (!propertyName.Contains("["))
                return false;

            string folder = MODEL_VIEW_PATHS[property.IsReadOnly];

            foreach (var viewName in GetViewNames(property, property.TemplateHint, property.DataTypeName))
            {
                if (!string.IsNullOrWhiteSpace(viewName))
                {
                    string templateFile = folder + "/" + viewName;

                    if (ViewEngines.Engines.FindPartialView(this.HtmlHelper.ViewContext, templateFile).View != null)
                    {
                        templateName = viewName;
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// With an empty field prefix, the property metadata is looked up from the current ViewData
        /// model by expression. When a template name is set, the metadata's AdditionalValues are
        /// exposed in ViewData under that name for the template, and removed in finally. A
        /// non-empty prefix skips all of this and calls Editor or Display with it as the field
        /// name.
        /// </summary>
        private string GetHtmlStringFor(bool isReadOnly, string expression, string templateName, string htmlFieldPrefix, bool isWorkaroundNeeded)
        {
            if (string.IsNullOrWhiteSpace(htmlFieldPrefix))
            {
                var propertyMd = this.HtmlHelper.ViewData.ModelMetadata.GetPropertyMetadata(expression, false);

                var isTemplateSet = !string.IsNullOrEmpty(templateName);
                var doUseView = false;
                var isFolderRequired = true;

                if (isTemplateSet && propertyMd != null)
                {
                    lock (_lockObj)
                    {
                        if (!this.HtmlHelper.ViewData.ContainsKey(templateName))
                        {
                            this.HtmlHelper.ViewData.Add(templateName, propertyMd.AdditionalValues);
                        }
                    }

                    // UsePartialViewForPropertyAttribute can force a direct partial render through
                    // IsToUseFunc. Its GetViewData result replaces the ViewData entry, and the
                    // container goes under templateName + "Model". IsToUseFolder decides whether
                    // the templates folder is prepended.
                    if (propertyMd.AdditionalValues.ContainsKey("UsePartialViewForProperty"))
                    {
                        var attrValue =
                            ((UsePartialViewForPropertyAttribute)
                                propertyMd.AdditionalValues["UsePartialViewForProperty"]);

                        doUseView = (attrValue.IsToUseFunc != null && attrValue.IsToUseFunc(this.HtmlHelper, expression));

                        var viewDataObject = attrValue.GetViewData?.Invoke(this.HtmlHelper, expression);

                        if (viewDataObject != null)
                        {
                            this.HtmlHelper.ViewData[templateName] = viewDataObject;
                            this.HtmlHelper.ViewData[templateName + "Model"] = propertyMd.Container;
                        }

                        isFolderRequired = attrValue.IsToUseFolder;
                    }
                }

                // Checked only after the template branch, which already skips null metadata; any
                // null metadata ends here.
                if (propertyMd == null)
                {
                    throw new BLException("propMetadata must be not null!");
                }

                try
                {
                    // The partial is rendered with the metadata's own model, which covers the case
                    // where the expression resolves to no value through ViewData.
                    if (doUseView || isWorkaroundNeeded)
                    {
                        string folder = isFolderRequired ? MODEL_VIEW_PATHS[isReadOnly] + "/" : String.Empty;

                        return HtmlHelper.Partial(folder + templateName, propertyMd.Model, HtmlHelper.GetNewViewDataForPartialView(propertyMd)).ToHtmlString();
                    }

                    string html = isReadOnly ?
                                        HtmlHelper.Display(expression, templateName, HtmlHelper.GetAdditionalViewData(propertyMd)).ToHtmlString()
                                        : HtmlHelper.Editor(expression, templateName, HtmlHelper.GetAdditionalViewData(propertyMd)).ToHtmlString();

                    // A string edited through the "Password" template gets its current model value
                    // written into the value attribute of the rendered markup.
                    if (templateName == "Password" && propertyMd.ModelType == typeof(string))
                    {
                        html = html.AddToHtml(new { value = String.Format("{0}", propertyMd.Model) }, AdditionType.AddToExisting);
                    }

                    return html;
                }
                finally
                {
                    if (isTemplateSet && HtmlHelper.ViewData.ContainsKey(templateName))
                    {
                        HtmlHelper.ViewData.Remove(templateName);
                    }
                }
            }

            // Every call in this class passes an empty prefix, so this branch is reached only
            // through other callers.
            if (!isReadOnly)
            {
                return HtmlHelper.Editor(expression, templateName, htmlFieldPrefix).ToHtmlString();
            }

            return HtmlHelper.Display(expression, templateName, htmlFieldPrefix).ToHtmlString();
        }

        private string GetHtmlStringFor(ModelMetadata property, string propertyName, string expression, bool isReadOnly = false)
        {
            // A workaround is needed when the metadata holds a value but evaluating the expression
            // against ViewData yields a null model. In that case GetHtmlStringFor renders a
            // partial with the metadata's value.
            var isWorkaroundNeeded = property?.Model != null && ModelMetadata.FromStringExpression(expression, HtmlHelper.ViewData)?.Model == null;

            String templateName;
            // The template search order is: indexed-name template lookup, then TryGetViewTemplate,
            // then no template, which leaves the choice to MVC.
            if (TryGetTemplateNameForIndexedProperty(property, propertyName, out templateName))
            {
                return this.GetHtmlStringFor(isReadOnly, expression, templateName, String.Empty, isWorkaroundNeeded);
            }

            return TryGetViewTemplate(property, out templateName) ? this.GetHtmlStringFor(isReadOnly, expression, templateName, String.Empty, isWorkaroundNeeded) : this.GetHtmlStringFor(isReadOnly, expression, null, String.Empty, isWorkaroundNeeded);
        }

        private static bool TryGetViewTemplate(ModelMetadata property, out string template)
        {
            template = null;

            Type type = property.ModelType;

            // As a special case, since DateTimes are often passed along as Strings, 
            // String templates can masquerade as DateTime templates
            string templateHint = ((type == typeof(DateTime) || type == typeof(DateTime?)) && property.TemplateHint == "HiddenInput") ? "DateTime" : property.TemplateHint;

            // Hint or DataTypeName is used unless the property is a nullable value type with a
            // null value; an empty result returns false. A null nullable falls through to its
            // underlying type name, ignoring any hint. Example: a null int? yields "Int32".
            if (!type.IsValueType || !type.IsNullableValueType() || property.Model != null)
            {
                template = templateHint ?? property.DataTypeName;

                if (String.IsNullOrWhiteSpace(template))
                {
                    return false;
                }
            }

            template = template ?? Nullable.GetUnderlyingType(type).Name;
            return true;
        }

        /// <summary>
        /// Only disabled properties get a hidden copy, so their value is still posted. IsReadOnly
        /// is cleared so that GetHtmlForIndexedProperty takes its value-seeding path for indexed
        /// names. The finally block sets IsReadOnly to true, whatever it was before.
        /// </summary>
        private string GetHiddenForDisabled(ModelMetadata property, string propertyName)
        {
            if (!DisabledAttribute.IsDisabled(this.HtmlHelper, property))
            {
                return string.Empty;
            }

            if (property == null)
            {
                // ReSharper disable LocalizableElement
                throw new ArgumentNullException("property");
                // ReSharper restore LocalizableElement
            }

            property.IsReadOnly = false;

            try
            {
                // No hidden field is emitted when the rendered value equals the name of the real
                // model type, case-insensitively, as Object.ToString produces for types without
                // their own override.
                if (!HtmlHelper.Value(propertyName).ToString()
                    .Equals(property.GetRealModelType().ToString(), StringComparison.InvariantCultureIgnoreCase))
                {
                    object data;

                    // A "ValueOverride" entry, such as the DateTime ticks stored by
                    // GetValueTypeHtml, is posted instead of the value MVC resolves by name.
                    return property.AdditionalValues.TryGetValue("ValueOverride", out data) ?
                        this.GetHtmlForIndexedProperty(property, propertyName, _ => HtmlHelper.Hidden(propertyName, data).ToHtmlString()) :
                        this.GetHtmlForIndexedProperty(property, propertyName, _ => HtmlHelper.Hidden(propertyName).ToHtmlString());
                }
            }
            finally
            {
                property.IsReadOnly = true;
            }

            return string.Empty;
        }

        /// <summary>
        /// Display counterpart of GetEditorHtml, with the same null-metadata exceptions. It
        /// registers the property's view-mode script and calls the renderers with isForEdit false
        /// and no validator.
        /// </summary>
        public virtual string GetDisplayHtml(
            ILayoutBuilder layoutBuilder,
            ModelMetadata propertyMd,
            string propertyName,
            CustomType customType,
            bool isDefault = false
        )
        {
            if (layoutBuilder == null)
            {
                throw new ArgumentNullException("layoutBuilder");
            }

            if (propertyMd == null && customType != CustomType.DetailComponent && customType != CustomType.FileAttachmentSet && customType != CustomType.SingleFileAttachment)
            {
                throw new ArgumentNullException("propertyMd");
            }

            this.SetJSfileForProperty(propertyMd, CardMode.View);

            switch (customType)
            {
                case CustomType.None:
                    return this.GetPropertyHtml(propertyMd, propertyName);
                case CustomType.DependantControl:
                    return this.GetCustomTypeHtml(propertyMd, propertyName);
                case CustomType.ComboLookup:
                    return GetComboLookupDisplayHtml(propertyMd, propertyName);
                case CustomType.Component:
                    return this.GetComponentHtml(layoutBuilder, propertyMd, propertyName, false, isDefault);
                case CustomType.Table:
                    return this.GetTableHtml(propertyMd, false, propertyName);
                case CustomType.MultiSelect:
                    return this.GetMultiSelectHtml(propertyMd, false, propertyName);
                case CustomType.TreeView:
                    return this.GetTreeViewHtml(propertyMd, false, propertyName);
                case CustomType.SettingsTreeView:
                    return this.GetSettingsTreeViewHtml(propertyMd, false, propertyName);
                case CustomType.SingleSelectLookup:
                    return this.GetSingleSelectLookupHtml(propertyMd, false, propertyName);
                case CustomType.MultiSelectLookup:
                    return this.GetMultiSelectLookupHtml(propertyMd, false, propertyName);
                case CustomType.ListView:
                    return GetListViewHtml(layoutBuilder, propertyMd, false, propertyName);
                case CustomType.FileAttachment:
                    return this.GeFileAttachmentHtml(propertyMd, propertyName, false);
                case CustomType.ParamDictionary:
                    return this.GetParamDictionaryHtml(propertyMd, false, propertyName);
                case CustomType.ParamValue:
                    return this.GetParamValueHtml(propertyMd, false, propertyName);
                case CustomType.PropertyPath:
                    return this.GetEntityPropertyPathHtml(propertyMd, false, propertyName);
                case CustomType.RollingDate:
                    return this.GetRollingDate(propertyMd, false, propertyName);
                case CustomType.SlidingDate:
                    return this.GetSlidingDate(propertyMd, false, propertyName);
                case CustomType.GridView:
                    return this.GetGridView(propertyMd, false, propertyName);
                case CustomType.DetailComponent:
                    return this.GetDetailComponentHtml(layoutBuilder, propertyName, false, isDefault);
                case CustomType.FileAttachmentSet:
                    return this.GeFileAttachmentSetHtml(propertyName, false);
                case CustomType.SingleFileAttachment:
                    return this.GeSingleFileAttachmentHtml(propertyName, false);
                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// Removes name attributes so the read-only control is not posted; GetHiddenForDisabled
        /// supplies the posted copy when one is needed.
        /// </summary>
        private static string GetDisabledWoName(string html)
        {
            return html.ReplaceHtmlAttribute("name", string.Empty);
        }

        /// <summary>
        /// The hidden copy is appended after the attributes are applied, so it does not receive
        /// them.
        /// </summary>
        private string GetComboLookupDisplayHtml(ModelMetadata property, string propertyName)
        {
            string comboHtml = this.HtmlHelper.EntityDropDownListFor(property, propertyName, false).ToHtmlString();

            return this.GetTagStringWithAdditionalAttributes(comboHtml, property) + GetHiddenForDisabled(property, propertyName);
        }

        /// <summary>
        /// Substitutes the "NullDisplayValue" entry only when the rendered HTML is empty, metadata
        /// is present and no NullDisplayText is set. A non-string entry yields null.
        /// </summary>
        protected static string GetDisplayHtmlNullDefaultValue(string htmlString, ModelMetadata property)
        {
            object value;

            if (!String.IsNullOrWhiteSpace(htmlString) ||
                property == null ||
                !String.IsNullOrWhiteSpace(property.NullDisplayText) ||
                !property.AdditionalValues.TryGetValue("NullDisplayValue", out value))
            {
                return htmlString;
            }

            return value as string;
        }

        /// <summary>
        /// Applies the metadata's HTML attributes to the rendered markup using the metadata's
        /// addition type (add to existing, replace existing, or neither).
        /// </summary>
        public string GetTagStringWithAdditionalAttributes(string tagString, ModelMetadata property)
        {
            if (property == null)
            {
                // ReSharper disable LocalizableElement
                throw new ArgumentNullException("property");
                // ReSharper restore LocalizableElement
            }

            return (this.HtmlHelper.GetTagStringWithAdditionalAttributes(tagString,
                                                                         property.GetHtmlAttributes(),
                                                                         property.GetHtmlAttributesAdditionType())).ToString();
        }

        /// <summary>
        /// A null type clones as this builder's own runtime type; the clone receives the HtmlHelper
        /// currently resolved by this builder.
        /// </summary>
        public virtual IPropertiesLayoutBuilder Clone(Type type, bool isForEdit = false, string forProperty = null)
        {
            return LayoutFactory.CreatePropertyLayoutBuilder(type ?? this.GetType(), this.HtmlHelper, isForEdit, forProperty);
        }

        /// <summary>
        /// Sets the helper on the IoC-held container, so every builder that resolves the same
        /// container now uses it ahead of its own _htmlHelper.
        /// </summary>
        public void SetContextHtmlHelper(HtmlHelper htmlHelper)
        {
            IocContainer.Get<IHtmlHelperContainer>().HtmlHelper = htmlHelper;
        }

        /// <summary>
        /// Releases the container from the IoC container; after that, HtmlHelper falls back to
        /// _htmlHelper if the container cannot be resolved.
        /// </summary>
        public void EndHtmlHelperContext()
        {
            IocContainer.Release(IocContainer.Get<IHtmlHelperContainer>());
        }

        /// <summary>
        /// The container's helper wins; _htmlHelper is used when the container or its helper is
        /// null.
        /// </summary>
        private HtmlHelper GetHtmlHelper()
        {
            return IocContainer.Get<IHtmlHelperContainer>()?.HtmlHelper ?? this._htmlHelper;
        }
    }
}
