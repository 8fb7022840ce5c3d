/*
 * Renders one dictionary-valued model property as an optional heading, a hidden input and an
 * inline script for a client-side "paramDictionary" widget. The constructor only stores the
 * helper, the property name and the edit flag. Metadata and the dictionary are resolved lazily
 * when ToHtml first uses them. ToHtml reads the property's ParamItemsAttribute to get the
 * parameter definitions, the dependent target element id and the URL that supplies parameters. It
 * then serializes the current key/value pairs to a JSON array and attaches both JSON arrays to the
 * input through jQuery data.
 */
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.Metadata;

namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders
{
    using System.Web.Mvc;
    using ViewModelManagement.ConventionalAttributePropertyDescriptors;
    using Tools;
    using System.Collections.Generic;

    public class ParamDictionaryBuilder
    {
        private ModelMetadata _modelMetadata;
        private IDictionary<string, string> _model;
        private HtmlHelper HtmlHelper { get; }

        public bool Editable { get; set; }

        public string PropertyName { get; set; }

        public ParamDictionaryBuilder(HtmlHelper helper, string propertyName, bool isForEdit = false)
        {
            HtmlHelper = helper;
            Editable = isForEdit;
            PropertyName = propertyName;
        }

        /// <summary>
        /// The metadata is cached after the first lookup, but a null result is looked up again on
        /// each access.
        /// </summary>
        private ModelMetadata ModelMetadata => _modelMetadata ?? (_modelMetadata = HtmlHelper.ViewData.ModelMetadata.GetPropertyMetadata(PropertyName));

        /// <summary>
        /// When the property value is not an IDictionary&lt;string, string&gt;, this yields null
        /// and no parameter values are rendered.
        /// </summary>
        private IDictionary<string, string> Model => _model ?? (ModelMetadata != null ? _model = ModelMetadata.Model as IDictionary<string, string> : null);

        public MvcHtmlString ToHtml()
        {
            // Registers the widget's client script before any markup is produced.
            JavascriptHelper.Create(System.Web.WebPages.WebPageContext.Current)
                .Std("paramDictionary")
            ;

            var viewData = HtmlHelper.ViewData;
            var paramItemsAttribute = viewData.GetModelAttribute<ParamItemsAttribute>(PropertyName);
            var paramItems = paramItemsAttribute?.GetParamItems(ModelMetadata.Container);
            // Without the attribute, the target id and the parameters URL are empty strings, and
            // the data attributes are still emitted.
            var targetPropId = paramItemsAttribute != null ? PropertyDependanciesAttribute.GetPropertyTargetId(viewData, PropertyName, paramItemsAttribute.TargetPropertyPath) : string.Empty;
            // The action name is taken from the "action" entry of the attribute's route values,
            // and the same values are passed as the route.
            var parUrl = paramItemsAttribute != null
                ? new UrlHelper(HtmlHelper.ViewContext.RequestContext).Action(paramItemsAttribute.GetParamsActionRoute["action"].ToString(), paramItemsAttribute.GetParamsActionRoute)
                : string.Empty;

            var jsonParamItems = ParamViewItemHelper.GetParamItemsJson(paramItems, HtmlHelper.ViewContext);
            var sbJsonParamVals = PooledStringBuilder.Get(512).Append('[');
            // A missing or non-matching dictionary gives no iterations, so no pairs are written.
            foreach (var key in Model?.Keys ?? new string[0])
            {
                sbJsonParamVals.Append(
                    MiroLin.BL.Serialization.JSON.SerializeObject(
                        new KeyValuePair<string, string>(key, Model[key])) +
                        ", ");
            }

            sbJsonParamVals.TrimEnd(',').Append(']');
            // Escaping < keeps a value that contains </script> from ending the inline script block
            // early.
            var jsonParamVals = sbJsonParamVals.GetStringAndRelease().Replace("<", "\\u003c");
            var id = HtmlHelper.GenerateIdFromName(PropertyName);
            // Read-only mode adds the disabled attribute. data-required carries the metadata
            // IsRequired flag as a JSON boolean.
            var input = $"<input id={id} data-name={PropertyName} class=\"param-dictionary-input\" type=\"hidden\" {(Editable ? string.Empty : "disabled")} data-required={MiroLin.BL.Serialization.JSON.ToString(ModelMetadata.IsRequired)} data-target-id=\"{targetPropId}\" data-params-url=\"{parUrl}\" />";
            var label = $"<h5 for=\"{id}\">{ModelMetadata.DisplayName}</h5>";
            var script = $@"<script type=""text/javascript"">
                (function() {{
                    $(""#{id}"").data(""params"", {jsonParamItems}).data(""paramValues"", {jsonParamVals});
                }})();
            </script>";

            // The heading is left out when the metadata marks the label as hidden.
            return new MvcHtmlString(string.Format(Cult.Inv(), "{0}{1}{2}"
                , ModelMetadata.IsLabelVisibale() ? label : string.Empty
                , input
                , script));
        }
    }
}
