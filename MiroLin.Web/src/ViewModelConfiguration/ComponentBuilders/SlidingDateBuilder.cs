/*
 * Renders a hidden sliding-date input and an inline script, in the same way as RollingDateBuilder.
 * It differs in four ways: a DateTime parameter type, an empty default value, the template's field
 * prefix in the name and an optional CSS class from metadata. ToHtml requests both the paramValue
 * and rollingDate client scripts. It serializes a ParamViewItem whose PrmType is System.DateTime's
 * full name and attaches it under the params data key.
 */
using MiroLin.BL.SlidingDate;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using System.Web.Mvc;
using System.Web.WebPages;

namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders
{
    /// <summary>
    ///  ћогоразовый класс дл€ скроллингового календар€
    /// </summary>
    public class SlidingDateBuilder
    {
        /// <summary>
        /// _modelMetadata is filled on first read; _model is reassigned on every read of Model.
        /// </summary>
        private ModelMetadata _modelMetadata;
        private string _model;

        #region Properties

        /// <summary>
        /// HtmlHelper
        /// </summary>
        private HtmlHelper HtmlHelper { get; set; }

        /// <summary>
        /// поле доступно дл€ редактировани€
        /// </summary>
        public bool Editable { get; set; }

        /// <summary>
        /// PropertyName
        /// </summary>
        public string PropertyName { get; set; }

        #endregion

        /// <summary>
        /// SlidingDateBuilder
        /// </summary>
        public SlidingDateBuilder(HtmlHelper helper, string propertyName, bool isForEdit = false)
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
                // Unlike RollingDateBuilder, a missing or blank value becomes an empty string
                // rather than a date formula.
                _model = _model == null && ModelMetadata != null
                         && !string.IsNullOrWhiteSpace(ModelMetadata.Model as string)
                             ? ModelMetadata.Model as string
                             : string.Empty;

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
            wpHelper.Std("rollingDate");

            var viewData = HtmlHelper.ViewData;
            var id = HtmlHelper.GenerateIdFromName(PropertyName);

            // params
            var topPanelRollingDateParamViewItem = new ParamViewItem
            {
                PrmType = typeof(System.DateTime).FullName,
                Name = id,
            };
            // With no path, GetParamItemJsonObj resolves this full type name through Type.GetType
            // and maps it with GetFilterValueType.
            var topPnaelData = ParamViewItemHelper.GetParamItemJson(topPanelRollingDateParamViewItem, HtmlHelper.ViewContext);

            // Hidden

            var elementName = string.IsNullOrWhiteSpace(viewData.TemplateInfo.HtmlFieldPrefix)
                ? PropertyName
                : viewData.TemplateInfo.HtmlFieldPrefix + "." + PropertyName;

            // An optional cssClass entry in the property's AdditionalValues is appended after the
            // fixed rollingdate-field class.
            var cssClass = viewData.ModelMetadata.GetPropertyMetadata(PropertyName).AdditionalValues.ContainsKey("cssClass")
                ? viewData.ModelMetadata.GetPropertyMetadata(PropertyName).AdditionalValues["cssClass"]
                : string.Empty;

            // The name includes HtmlFieldPrefix when one is set: prefix Filter and property From
            // give Filter.From. The id is generated from the bare property name.
            var sHtml =
                string.Format(Cult.Inv(), "<input id=\"{0}\" class=\"{1}\" type=\"hidden\" name=\"{2}\" />",
                              id, "rollingdate-field " + cssClass, elementName);

            // Doubled braces stay literal after string.Format; {2} is the parameter JSON, inserted
            // as an object literal.
            const string jsContent = @"<script type=""text/javascript"">
                (function() {{
                    $(""#{0}"").val(""{1}"")
                        .data(""params"", {2});
                }})();
            </script>";

            // get js text script
            var jsScript = string.Format(Cult.Inv(), jsContent, id, System.Web.HttpUtility.JavaScriptStringEncode(Model), topPnaelData);
            return new MvcHtmlString(string.Format(Cult.Inv(), "{0}{1}", sHtml, jsScript));
        }
    }
}
