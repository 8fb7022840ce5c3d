/*
 * Wraps the inherited editor rendering for batch-edit forms. Each editor's HTML comes from the
 * base builder. For plain, combo-lookup and single-select-lookup properties, a checkbox is
 * rendered in front of it so the user can mark that property for change. Properties whose metadata
 * sets ExcludeFromUIBatchUpdateAttribute or CustomBatchUpdate are returned unchanged. The checkbox
 * comes from the shared Boolean partial view, which gets its input name and CSS class through the
 * view-data keys declared here.
 */
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using System.Web.Mvc;
using System.Web.Mvc.Html;

namespace MiroLin.Web.ViewModelConfiguration.CardGenerationManagement
{
    public class BatchPropertiesLayoutBuilder : PropertiesLayoutBuilder
    {
        public const string BATCH_IDENTIFIERS = "changeByBatchIndentifiers";
        /// <summary>
        /// These view-data keys are read by the Boolean partial to set the checkbox's name and CSS
        /// class.
        /// </summary>
        public const string BATCH_UPDATE_NAME = "BatchUpdateName";
        public const string CHECK_BOX_CLASS = "CheckBoxClass";

        public BatchPropertiesLayoutBuilder(HtmlHelper helper, bool isForEdit = false, string forPropertyName = null)
            : base(helper, isForEdit, forPropertyName)
        {
        }

        public override string GetEditorHtml(ILayoutBuilder layoutBuilder, ModelMetadata propertyMd, string propertyName, CustomType customType, bool doUseValidator = false, bool isDefault = false)
        {
            var editorHtml = base.GetEditorHtml(layoutBuilder, propertyMd, propertyName, customType, doUseValidator, isDefault);
            // Either metadata flag, which defaults to false when absent, skips the checkbox
            // whatever the custom type is.
            if (propertyMd.GetAdditionalValueOrDefault("ExcludeFromUIBatchUpdateAttribute", false) || propertyMd.GetAdditionalValueOrDefault("CustomBatchUpdate", false))
            {
                return editorHtml;
            }
            // Only None, ComboLookup and SingleSelectLookup get a checkbox; every other type,
            // including any value not listed, falls through to the bare editor.
            switch (customType)
            {
                case CustomType.None:
                    return GetIsToUpdate(propertyName) + editorHtml;
                case CustomType.ComboLookup:
                    return GetIsToUpdate(propertyName) + editorHtml;
                case CustomType.DetailComponent:
                    return editorHtml;
                case CustomType.Component:
                    return editorHtml;
                case CustomType.Table:
                    return editorHtml;
                case CustomType.MultiSelect:
                    return editorHtml;
                case CustomType.TreeView:
                    return editorHtml;
                case CustomType.SettingsTreeView:
                    return editorHtml;
                case CustomType.SingleSelectLookup:
                    return GetIsToUpdate(propertyName) + editorHtml;
                case CustomType.MultiSelectLookup:
                    return editorHtml;
                case CustomType.ListView:
                    return editorHtml;
                case CustomType.FileAttachment:
                    return editorHtml;
                case CustomType.FileAttachmentSet:
                    return editorHtml;
                case CustomType.SingleFileAttachment:
                    return editorHtml;
                case CustomType.ParamDictionary:
                    return editorHtml;
                default:
                    return editorHtml;
            }
        }

        private string GetIsToUpdate(string propertyName)
        {
            return GetPropertyBatchUpdateCheckBox(HtmlHelper, propertyName);
        }


        public static string GetPropertyBatchUpdateCheckBox(HtmlHelper htmlHelper, string propertyName)
        {
            // For property Price, the checkbox is named Price_IsToChange and gets the class
            // batchUpdateCheckbox.
            var viewData = new ViewDataDictionary
            {
                { BATCH_UPDATE_NAME, propertyName + "_IsToChange" },
                { CHECK_BOX_CLASS, "batchUpdateCheckbox" }
            };
            // Renders the partial named after typeof(bool).Name, which is Boolean, under the
            // MODEL_VIEW_PATHS entry for key false, passing false as the model.
            return htmlHelper.Partial(MODEL_VIEW_PATHS[false] + "/" + typeof(bool).Name, false, viewData).ToString();
        }
    }
}
