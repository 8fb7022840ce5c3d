/*
 * Extension methods on the MVC HtmlHelper that render card views and the custom field controls
 * placed on them, each returned as markup that is not encoded again. Almost every control helper
 * builds one object from the component builders, passing the helper, the property name (sometimes
 * with its ModelMetadata) and an edit flag, and returns that builder's ToHtml result.
 * GetCardWithValidationHtml wraps the markup of a card with a validation summary before it and an
 * error highlighting script after it, and records in ViewData that the card was rendered and
 * whether the summary shows errors. GetEditorHtml and GetDisplayHtml pick a control helper from a
 * CustomType value, the first always in edit mode and the second always read-only.
 */
namespace MiroLin.Web.ViewModelConfiguration.HtmlExtensions
{
    using MiroLin.Web.Extenders;
    using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
    using MiroLin.Web.ViewModelConfiguration.Metadata;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;

    /// <summary>
    /// The two constants are ViewData keys: GetFormValidationSummary sets the first to true, and
    /// GetCardWithValidationHtml sets the second to true only when the rendered summary contains
    /// errors.
    /// </summary>
    public static class HtmlEntityDisplayExtensions
    {
        // Хелпер для указания того, что Card-View уже была отрисована
        public const string IsCardViewAlreadyRendered = "IsCardViewAlreadyRendered";

        // Флаг о выводе сводки с потенциальными ошибками согласно правилам валидации в Боди-вью
        public const string IsCardWithValidationSummary = "IsCardWithValidationSummary";

        // PUBLIC: HtmlEntityDisplayExtensions (Extenders объекты для HtmlHelpers)
        #region PUBLIC: HtmlEntityDisplayExtensions (Extenders объекты для HtmlHelpers)

        internal static MvcHtmlString GetFormValidationSummary(this HtmlHelper helper)
        {
            // The flag is written before the template renders, so any code reading this ViewData
            // while the summary renders, and after it, already sees true.
            helper.ViewData[IsCardViewAlreadyRendered] = true;
            // Validation helpers in templates work against ViewContext.FormContext, which is null
            // when the card is rendered outside a form, so an empty context is supplied in that
            // case and an existing one is kept.
            if (helper.ViewContext.FormContext == null)
            {
                helper.ViewContext.FormContext = new FormContext();
            }

            // The summary is the current model rendered through the editor template named
            // "CardValidationWoLayout", so its markup depends wholly on that template.
            return EditorExtensions.EditorForModel(helper, "CardValidationWoLayout");
        }

        internal static MvcHtmlString GetHighlightScript(this HtmlHelper helper)
        {
            // The script helper is bound to the same view context, so the error handling below
            // adds its script to this request's rendering.
            var jsHelper = JavascriptHelper.Create(helper.ViewContext);

            // ViewBag.ModelState is cast with as, so a value that is missing or of another type
            // reaches the error handling as null instead of throwing here.
            ViewHelper.ServerErrorMessagesManagement(helper, helper.ViewBag.ModelState as List<object>, jsHelper);

            // InsertOnReady wraps the gathered script, and its HTML string is wrapped again so the
            // view writes it without encoding.
            return MvcHtmlString.Create(jsHelper.InsertOnReady().ToHtmlString());
        }

        /// <summary>
        /// The result is the summary, then cardHtml as given with no encoding, then the highlight
        /// script, in that order.
        /// </summary>
        public static MvcHtmlString GetCardWithValidationHtml(this HtmlHelper helper, string cardHtml)
        {
            // Only the helper is checked; a null cardHtml adds nothing to the concatenation.
            if (helper == null)
            {
                throw new ArgumentNullException("helper");
            }

            // Rendering the summary first also sets the IsCardViewAlreadyRendered flag and makes
            // sure a FormContext exists before the script is built.
            var formValidationSummary = helper.GetFormValidationSummary().ToString();

            // MVC's ValidationSummary puts the class "validation-summary-errors" on its container
            // when model state has errors, so finding that text marks the summary as showing
            // errors.
            if (formValidationSummary.IndexOf("validation-summary-errors", StringComparison.InvariantCulture) > 0)
            {
                // Nothing here sets the flag back to false, so a true value stays in this ViewData
                // for the rest of the rendering.
                helper.ViewData[IsCardWithValidationSummary] = true;
            }

            var errorHighlightingScript = helper.GetHighlightScript();

            // Concatenating the MvcHtmlString values uses their raw markup, so the three parts
            // join without encoding.
            return new MvcHtmlString(formValidationSummary + cardHtml + errorHighlightingScript);
        }

        #endregion

        // PUBLIC: HtmlEntityDisplayExtensions (Специфические для ANovator хелперы)
        #region PUBLIC: HtmlEntityDisplayExtensions (Специфические для ANovator хелперы)

        public static MvcHtmlString DetailTable(this HtmlHelper helper, string propertyName, bool isForEdit = false)
        {
            // The builder is configured by property name, and its markup is turned into a string
            // and wrapped again as an MvcHtmlString.
            return new MvcHtmlString(new DetailTableBuilder(helper, isForEdit).SetModelPropertyName(propertyName).ToHtml().ToHtmlString());
        }

        public static MvcHtmlString GridViewFor(this HtmlHelper helper, string propertyName, bool isForEdit = false)
        {
            return new MvcHtmlString(new GridViewBuilder(helper, isForEdit).SetModelPropertyName(propertyName).ToHtml().ToHtmlString());
        }

        /// <summary>
        /// Besides the property name, the list builder receives both a layout builder and a
        /// properties layout builder, which it uses for its own markup.
        /// </summary>
        public static MvcHtmlString ListView(this HtmlHelper helper, MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces.ILayoutBuilder layoutLayout, MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.PropertiesLayoutBuilder propertiesLayout, string propertyName, bool isForEdit = false)
        {
            return new MvcHtmlString(new ListViewBuilder(helper, layoutLayout, propertiesLayout, isForEdit).SetModelPropertyName(propertyName).ToHtml().ToHtmlString());
        }

        /// <summary>
        /// The helper is only the extension target; the output depends on tagString, htmlAttributes
        /// and additionType, which defaults to AddToExisting.
        /// </summary>
        public static MvcHtmlString GetTagStringWithAdditionalAttributes(this HtmlHelper helper, string tagString, object htmlAttributes, AdditionType additionType = AdditionType.AddToExisting)
        {
            return new MvcHtmlString(Html.AddToHtml(tagString, htmlAttributes, additionType));
        }

        /// <summary>
        /// Each Entity helper comes as a pair: this form passes only the property name, and the
        /// ModelMetadata form hands the builder the metadata as well.
        /// </summary>
        public static MvcHtmlString EntityDropDownListFor(this HtmlHelper helper, string propertyName
            , bool isForEdit = false)
        {
            return new EntityDropDownListBuilder(helper, propertyName, isForEdit).ToHtml();
        }

        public static MvcHtmlString EntityDropDownListFor(this HtmlHelper helper, ModelMetadata property, string propertyName
            , bool isForEdit = false)
        {
            return new EntityDropDownListBuilder(helper, property, propertyName, isForEdit).ToHtml();
        }

        public static MvcHtmlString EntityMultiSelectListFor(this HtmlHelper helper, string propertyName
            , bool isForEdit = false)
        {
            return new EntityMultiSelectListBuilder(helper, propertyName, isForEdit).ToHtml();
        }

        public static MvcHtmlString EntityTreeViewFor(this HtmlHelper helper, string propertyName
            , bool isForEdit = false)
        {
            return new EntityTreeViewBuilder(helper, propertyName, isForEdit).ToHtml();
        }

        public static MvcHtmlString SettingsTreeViewFor(this HtmlHelper helper, string propertyName
            , bool isForEdit = false)
        {
            return new SettingsTreeViewBuilder(helper, propertyName, isForEdit).ToHtml();
        }

        public static MvcHtmlString EntitySingleSelectLookupFor(this HtmlHelper helper, string propertyName
            , bool isForEdit = false)
        {
            return new EntitySingleSelectLookupBuilder(helper, propertyName, isForEdit).ToHtml();
        }

        public static MvcHtmlString EntitySingleSelectLookupFor(this HtmlHelper helper, ModelMetadata property, string propertyName
            , bool isForEdit = false)
        {
            return new EntitySingleSelectLookupBuilder(helper, property, propertyName, isForEdit).ToHtml();
        }

        public static MvcHtmlString EntityMultiSelectLookupFor(this HtmlHelper helper, string propertyName
            , bool isForEdit = false)
        {
            return new EntityMultiSelectLookupBuilder(helper, propertyName, isForEdit).ToHtml();
        }

        public static MvcHtmlString EntityMultiSelectLookupFor(this HtmlHelper helper, ModelMetadata property, string propertyName
            , bool isForEdit = false)
        {
            return new EntityMultiSelectLookupBuilder(helper, property, propertyName, isForEdit).ToHtml();
        }

        /// <summary>
        /// isDefault goes to ToHtml, not to the constructor, so one builder can render either
        /// variant.
        /// </summary>
        public static MvcHtmlString ComponentCardFor(this HtmlHelper helper, string propertyName
            , bool isForEdit = false, bool isDefault = false)
        {
            return new ComponentCardBuilder(helper, propertyName, isForEdit).ToHtml(isDefault);
        }

        /// <summary>
        /// isHidden defaults to true and goes to ToHtml; GetEditorHtml and GetDisplayHtml rely on
        /// that default for tables.
        /// </summary>
        public static MvcHtmlString CardGridFor(this HtmlHelper helper, string propertyName, bool isForEdit = false, bool isHidden = true)
        {
            return new CardGridBuilder(helper, propertyName, isForEdit).ToHtml(isHidden);
        }

        public static MvcHtmlString ParamDictionaryFor(this System.Web.Mvc.HtmlHelper helper, string propertyName, bool isForEdit = false)
        {
            return new ParamDictionaryBuilder(helper, propertyName, isForEdit).ToHtml();
        }

        public static MvcHtmlString ParamValueFor(this System.Web.Mvc.HtmlHelper helper, string propertyName, bool isForEdit = false)
        {
            return new ParamValueBuilder(helper, propertyName, isForEdit).ToHtml();
        }

        public static MvcHtmlString RollingDateFor(this System.Web.Mvc.HtmlHelper helper, string propertyName, bool isForEdit = false)
        {
            return new RollingDateBuilder(helper, propertyName, isForEdit).ToHtml();
        }

        public static MvcHtmlString SlidingDateFor(this System.Web.Mvc.HtmlHelper helper, string propertyName, bool isForEdit = false)
        {
            return new SlidingDateBuilder(helper, propertyName, isForEdit).ToHtml();
        }

        public static MvcHtmlString AvailabilityConditionFor(this System.Web.Mvc.HtmlHelper helper, string propertyName, bool isForEdit = false)
        {
            return new RollingDateBuilder(helper, propertyName, isForEdit).ToHtml();
        }

        public static MvcHtmlString EntityPropertyPathFor(this HtmlHelper helper, string propertyName
            , bool isForEdit = false)
        {
            return new EntityPropertyPathBuilder(helper, propertyName, isForEdit).ToHtml();
        }
        
        /// <summary>
        /// The panel builder is given only the inner markup and the link title, so its output does
        /// not depend on the helper or its view data.
        /// </summary>
        public static MvcHtmlString HideShowPanelFor(this HtmlHelper helper, string innerContent, string linkTitle = null)
        {
            return new HideShowPanelBuilder(innerContent, linkTitle).ToHtml();
        }
        
        /// <summary>
        /// Only the property name reaches the builder here; the helper does not take part.
        /// </summary>
        public static MvcHtmlString HiddenEmpty(this HtmlHelper helper, string propertyName)
        {
            return new HiddenEmptyBuilder(propertyName).ToHtml();
        }
        
        /// <summary>
        /// Unlike most helpers here, isForEdit defaults to true; the toggle bar and encryption
        /// default to true and ToHtml gets true.
        /// </summary>
        public static MvcHtmlString FileAttachment(this HtmlHelper helper, string propertyName, bool isForEdit = true, string alternativeFileName = null, string alternativeFileDescription = null, string fileRegEx = null, string reserved = null, bool showToggleBar = true, bool encrypted = true)
        {
            return
                new FileStoreBuilder(helper, propertyName, isForEdit)
                    .SetAlternativeFileName(alternativeFileName)
                    .SetAlternativeFileName(alternativeFileName)
                    .SetAlternativeFileDescription(alternativeFileDescription)
                    .SetFileTypeRegExp(fileRegEx)
                    .SetIsShowToggleBar(showToggleBar)
                    .SetEncrypted(encrypted)
                    .ToHtml(true);
        }

        /// <summary>
        /// Here the toggle bar and encryption options are nullable and default to null, so unset
        /// values reach the setters as null, and ToHtml gets false.
        /// </summary>
        public static MvcHtmlString FileAttachment(this HtmlHelper helper, ModelMetadata property, string propertyName, bool isForEdit = true, string alternativeFileName = null, string alternativeFileDescription = null, string fileRegEx = null, string reserved = null, bool? showToggleBar = null,
            bool? encrypted = null)
        {
            return
                new FileStoreBuilder(helper, property, propertyName, isForEdit)
                    .SetAlternativeFileName(alternativeFileName)
                    .SetAlternativeFileDescription(alternativeFileDescription)
                    .SetFileTypeRegExp(fileRegEx)
                    .SetIsShowToggleBar(showToggleBar)
                    .SetEncrypted(encrypted)
                    .ToHtml(false);
        }
        
        /// <summary>
        /// Like the other file helpers, this one is in edit mode unless isForEdit is set to false.
        /// </summary>
        public static MvcHtmlString FileAttachmentSet(this HtmlHelper helper, string propertyName, bool isForEdit = true)
        {
            return new FileStoreSetBuilder(helper, propertyName, isForEdit).ToHtml();
        }
        
        public static MvcHtmlString SingleFileAttachment(this HtmlHelper helper, string propertyName, bool isForEdit = true)
        {
            return new SingleFileStoreBuilder(helper, propertyName, isForEdit).ToHtml();
        }
        #endregion

        // PUBLIC: GetEditorHtml & GetDisplayHtml
        #region PUBLIC: GetEditorHtml & GetDisplayHtml

        public static string GetEditorHtml(this HtmlHelper htmlHelper, string propertyName, CustomType customType, bool doUseValidator = false)
        {
            // Each known CustomType maps to one control helper called with isForEdit true; a value
            // with no case gives an empty string.
            switch (customType)
            {
                case CustomType.None:
                    // The validation message is built only on request; for "Price" with
                    // doUseValidator true the result is the Price editor markup followed by its
                    // validation message.
                    MvcHtmlString validationResult = doUseValidator ? htmlHelper.ValidationMessage(propertyName) : null;
                    
                    // Editor chooses an MVC editor template from the property's metadata, and the
                    // message, when present, is appended after the editor.
                    return 
                        htmlHelper.Editor(propertyName).ToHtmlString()
                        + (validationResult != null ? validationResult.ToHtmlString() : string.Empty);

                case CustomType.ComboLookup:
                    return htmlHelper.EntityDropDownListFor(propertyName
                        , isForEdit: true).ToHtmlString();

                case CustomType.Component:
                    // isDefault keeps its default of false, so the component card renders in its
                    // non-default form.
                    return htmlHelper.ComponentCardFor(propertyName
                        , isForEdit: true).ToHtmlString();

                case CustomType.Table:
                    // isHidden keeps its default of true for tables.
                    return htmlHelper.CardGridFor(propertyName
                        , isForEdit: true).ToHtmlString();

                case CustomType.MultiSelect:
                    return htmlHelper.EntityMultiSelectListFor(propertyName
                        , isForEdit: true).ToHtmlString();

                case CustomType.TreeView:
                    return htmlHelper.EntityTreeViewFor(propertyName
                        , isForEdit: true).ToHtmlString();

                case CustomType.SettingsTreeView:
                    return htmlHelper.SettingsTreeViewFor(propertyName
                        , isForEdit: true).ToHtmlString();
                
                case CustomType.SingleSelectLookup:
                    return htmlHelper.EntitySingleSelectLookupFor(propertyName
                        , isForEdit: true).ToHtmlString();
                    
                case CustomType.MultiSelectLookup:
                    return htmlHelper.EntityMultiSelectLookupFor(propertyName
                        , isForEdit: true).ToHtmlString();

                // Returning an empty string lets callers concatenate the result without checking
                // for null.
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Mirrors GetEditorHtml with isForEdit false for every custom control and never adds a
        /// validation message.
        /// </summary>
        public static string GetDisplayHtml(this HtmlHelper htmlHelper, string propertyName, CustomType customType)
        {
            switch (customType)
            {
                case CustomType.None:
                    // Display renders the property through MVC's display templates instead of an
                    // editor.
                    return htmlHelper.Display(propertyName).ToHtmlString();

                case CustomType.ComboLookup:
                    return htmlHelper.EntityDropDownListFor(propertyName
                        , isForEdit: false).ToHtmlString();

                case CustomType.Component:
                    return htmlHelper.ComponentCardFor(propertyName
                        , isForEdit: false).ToHtmlString();

                case CustomType.Table:
                    return htmlHelper.CardGridFor(propertyName
                        , isForEdit: false).ToHtmlString();

                case CustomType.MultiSelect:
                    return htmlHelper.EntityMultiSelectListFor(propertyName
                        , isForEdit: false).ToHtmlString();

                case CustomType.TreeView:
                    return htmlHelper.EntityTreeViewFor(propertyName
                        , isForEdit: false).ToHtmlString();

                case CustomType.SettingsTreeView:
                    return htmlHelper.SettingsTreeViewFor(propertyName
                        , isForEdit: false).ToHtmlString();

                case CustomType.SingleSelectLookup:
                    return htmlHelper.EntitySingleSelectLookupFor(propertyName
                        , isForEdit: false).ToHtmlString();
                    
                case CustomType.MultiSelectLookup:
                    return htmlHelper.EntityMultiSelectLookupFor(propertyName
                        , isForEdit: false).ToHtmlString();

                // An unmatched CustomType renders nothing, as in GetEditorHtml.
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// The id follows the current template prefix; with prefix "Order" and fieldName "Date" the
        /// full name "Order.Date" becomes the id "Order_Date".
        /// </summary>
        public static string GetFullHtmlFieldId(this HtmlHelper htmlHelper, string fieldName)
        {
            if (htmlHelper == null)
            {
                throw new ArgumentNullException("htmlHelper");
            }

            return htmlHelper.ViewContext.ViewData.TemplateInfo.GetFullHtmlFieldId(fieldName);
        }
        #endregion

        // PUBLIC: Базовые html-хелперы
        #region PUBLIC: Базовые html-хелперы

        public static MvcHtmlString CheckBoxBtn(this HtmlHelper helper, ModelMetadata property, string propertyName)
        {
            // Without an isForEdit argument the checkbox is rendered for editing.
            return new BooleanBuilder(helper, property, propertyName, isForEdit: true).ToHtml();
        }
        
        public static MvcHtmlString CheckBoxBtn(this HtmlHelper helper, ModelMetadata property, string propertyName, bool isForEdit)
        {
            return new BooleanBuilder(helper, property, propertyName, isForEdit: isForEdit).ToHtml();
        }

        /// <summary>
        /// Without an isForEdit argument the 32-bit integer field is rendered for editing.
        /// </summary>
        public static MvcHtmlString Integer(this HtmlHelper helper, ModelMetadata property, string propertyName)
        {
            return new Int32Builder(helper, property, propertyName, isForEdit: true).ToHtml();
        }
        
        public static MvcHtmlString Integer(this HtmlHelper helper, ModelMetadata property, string propertyName, bool isForEdit)
        {
            return new Int32Builder(helper, property, propertyName, isForEdit: isForEdit).ToHtml();
        }

        /// <summary>
        /// Without an isForEdit argument the 64-bit integer field is rendered for editing.
        /// </summary>
        public static MvcHtmlString Integer64(this HtmlHelper helper, ModelMetadata property, string propertyName)
        {
            return new Int64Builder(helper, property, propertyName, isForEdit: true).ToHtml();
        }
        
        public static MvcHtmlString Integer64(this HtmlHelper helper, ModelMetadata property, string propertyName, bool isForEdit)
        {
            return new Int64Builder(helper, property, propertyName, isForEdit: isForEdit).ToHtml();
        }
        #endregion
    }
}
