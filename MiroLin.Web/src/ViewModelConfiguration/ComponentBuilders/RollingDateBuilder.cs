/*
 * Renders a hidden rolling-date input and an inline script that attaches a value and a parameter
 * description to it. The description is a ParamViewItem whose PrmType is the RollingDate custom
 * type name and whose name is the element id; it is serialized through ParamViewItemHelper. The
 * value comes from the Model getter, which falls back to the current date's formula from
 * SlidingDateCalculator.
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
    public class RollingDateBuilder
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
        private HtmlHelper HtmlHelper { get; }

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
        /// RollingDateBuilder
        /// </summary>
        public RollingDateBuilder(HtmlHelper helper, string propertyName, bool isForEdit = false)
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
                // When the cached value is still null and the property holds non-blank text, that
                // text is used; otherwise the current date's formula is used. ToHtml reads this
                // once.
                _model = _model == null && ModelMetadata != null
                         && !string.IsNullOrWhiteSpace(ModelMetadata.Model as string)
                             ? ModelMetadata.Model as string
                             : SlidingDateCalculator.CurrentDate().ToFormula();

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
            wpHelper.Std("rollingDate");

            // The id also serves as the parameter's name, which ties the serialized JSON to this
            // input.
            var id = HtmlHelper.GenerateIdFromName(PropertyName);
            // params
            var topPanelRollingDateParamViewItem = new ParamViewItem
            {
                PrmType = CustomType.RollingDate.ToStringEnum(),
                Name = id,
            };
            var topPnaelData = ParamViewItemHelper.GetParamItemJson(topPanelRollingDateParamViewItem, HtmlHelper.ViewContext);

            // Hidden
            const string sContent =
                @"<input id=""{0}"" class=""{1}"" type=""hidden"" name=""{2}"" data-param-url=""{3}"" />";
            // The class is fixed to rollingdate-field, and the name is the bare property name
            // without any template field prefix.
            var sHtml = string.Format(Cult.Inv()
                                      , sContent
                                      , id
                                      , "rollingdate-field"
                                      , PropertyName
                                      , Editable ? string.Empty : "disabled"
                                        );

            // {1} is the JavaScript-encoded formula; {2} is the parameter JSON, inserted as an
            // object literal under the params key.
            const string jsContent = @"<script type=""text/javascript"">
    (function() {{
        $(""#{0}"").val(""{1}"")
            .data(""params"", {2});
    }})();
</script>";

            // get js text script
            var jsScript = string.Format(Cult.Inv(), jsContent, id, System.Web.HttpUtility.JavaScriptStringEncode(Model), topPnaelData);
            return new MvcHtmlString(sHtml + jsScript);
        }
    }
}
