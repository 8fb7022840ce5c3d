/*
 * Renders a hidden input and an inline script for a parameter value that depends on two other
 * properties of the same model: a parameter path and a parameter type. ToHtml reads
 * ParamValueAttribute for the property and asks it for the current path and type, using the whole
 * model. When either is set, it serializes them through ParamViewItemHelper into the element's
 * param data. The ids of the two source properties go into data attributes, with dots turned into
 * underscores.
 */
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
using MiroLin.Tools;
using MiroLin.Web.Controllers.HandlerController;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using System.Web.Mvc;
using System.Web.WebPages;

namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders
{
    /// <summary>
    ///  ћогоразовый класс дл€ ParamValue
    /// </summary>
    public class ParamValueBuilder
    {
        /// <summary>
        /// Caches filled on first read by the getters below; they are not refreshed if PropertyName
        /// changes later.
        /// </summary>
        private ModelMetadata _modelMetadata;
        private string _model;
        #region Properties

        /// <summary>
        /// HtmlHelper
        /// </summary>
        private HtmlHelper HtmlHelper { get; }

        /// <summary>
        /// ѕоле доступно дл€ редактировани€
        /// </summary>
        public bool Editable { get; set; }

        public string PropertyName { get; set; }

        #endregion

        /// <summary>
        /// ParamValueBuilder
        /// </summary>
        public ParamValueBuilder(HtmlHelper helper, string propertyName, bool isForEdit = false)
        {
            HtmlHelper = helper;
            Editable = isForEdit;
            PropertyName = propertyName;
        }

        #region Finding EntityBoundFilterMetadata

        /// <summary>
        /// получить ModelMedata дл€ свойства
        /// ¬ случае необходимости Ч выполн€ет построение объекта
        /// </summary>
        private ModelMetadata ModelMetadata
        {
            get
            {
                // A null lookup result is not kept, so it is looked up again on the next read.
                return _modelMetadata
                       ?? (_modelMetadata = HtmlHelper.ViewData.ModelMetadata.GetPropertyMetadata(PropertyName));
            }
        }

        /// <summary>
        /// Model
        /// выполн€ет построение модели из свойства
        /// </summary>
        private string Model
        {
            get
            {
                // Non-string model values stay null and reach the script as an empty value.
                if (_model == null && ModelMetadata != null)
                {
                    _model = ModelMetadata.Model as string;
                }
                return _model;
            }
        }

        #endregion

        /// <summary>
        /// ToHtml
        /// </summary>
        public MvcHtmlString ToHtml()
        {
            var wpHelper = JavascriptHelper.Create(WebPageContext.Current);
            wpHelper.Std("paramValue");

            var viewData = HtmlHelper.ViewData;

            // Defaults used when the property has no ParamValueAttribute: an empty JSON object and
            // blank target ids.
            var paramItemsJson = "{}";
            var pathTargetId = string.Empty;
            var typeTargetId = string.Empty;


            var paramValueAttribute = viewData.GetModelAttribute<ParamValueAttribute>(PropertyName);
            if (paramValueAttribute != null)
            {
                var paramItem = new ParamViewItem();
                paramItem.PropertyPath = paramValueAttribute.GetParamPath(viewData.ModelMetadata.Model);
                paramItem.PrmType = paramValueAttribute.GetParamType(viewData.ModelMetadata.Model);


                // The full parameter JSON is built only when a path or a type is known; otherwise
                // "{}" stays.
                if (!string.IsNullOrEmpty(paramItem.PropertyPath) || !string.IsNullOrEmpty(@paramItem.PrmType))
                {

                    paramItemsJson = ParamViewItemHelper.GetParamItemJson(paramItem, HtmlHelper.ViewContext);
                }
                // Dots in these ids are replaced by underscores below, matching the ids produced
                // by GenerateIdFromName.
                pathTargetId = viewData.GetTargetPropertyId(paramValueAttribute.ParamPathPInfo.PropertyRealEntityPathFromRoot, paramValueAttribute.ParamPathPInfo.PropertyName);
                typeTargetId = viewData.GetTargetPropertyId(paramValueAttribute.ParamTypePInfo.PropertyRealEntityPathFromRoot, paramValueAttribute.ParamTypePInfo.PropertyName);

            }


            // метаданные
            var id = HtmlHelper.GenerateIdFromName(PropertyName);
            // Placeholders: {0} id, {1} property name, {2} "disabled" when not Editable, {3} and
            // {4} the source field ids, {5} the GetParamData action URL.
            const string sContent =
                @"<input id=""{0}"" data-name=""{1}"" class=""param-value-input"" type=""hidden"" {2} data-target-path-id=""{3}"" data-target-type-id=""{4}"" data-param-url=""{5}"" />";
            var sHtml = string.Format(Cult.Inv()
                                      , sContent
                                      , id
                                      , PropertyName
                                      , Editable ? string.Empty : "disabled"
                                      , pathTargetId.Replace(".", "_")
                                      , typeTargetId.Replace(".", "_")
                                      , TypeReflection.GetControllerActionUrl<HandlerController>(c => c.GetParamData(null, null), null)
                        );

            // Doubled braces become literal braces under string.Format; {1} is the
            // JavaScript-encoded value, and {2} is inserted as a raw object literal.
            const string jsContent = @"<script type=""text/javascript"">
                (function() {{
                    $(""#{0}"").val(""{1}"")
                        .data(""param"", {2});
                }})();
            </script>";

            // get js text script
            var jsScript = string.Format(Cult.Inv(), jsContent, id, System.Web.HttpUtility.JavaScriptStringEncode(Model), paramItemsJson);

            return new MvcHtmlString("" + sHtml + jsScript + "");

        }
    }
}
