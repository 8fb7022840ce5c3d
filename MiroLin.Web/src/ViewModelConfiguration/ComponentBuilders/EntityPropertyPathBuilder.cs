/*
 * Renders a hidden input and an inline script for choosing a property path on one property of the
 * current view model. The constructor only stores the helper, the edit flag and the property name.
 * ToHtml reads the property's metadata and string value lazily through the ModelMetadata and Model
 * getters. It takes the entity types to walk from PropertyPathDataAttribute and puts them, along
 * with a caption and type hints, into the element's data for the propertyPathCtrl client control.
 * Without that attribute the result is an empty string.
 */
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
using MiroLin.BL.UDF;
using MiroLin.Tech.BL.UDF;
using MiroLin.Tools;
using MiroLin.Web.Controllers.HandlerController;
using MiroLin.Web.Extenders;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using System;
using System.Web.Mvc;
using System.Web.WebPages;

namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders
{
    /// <summary>
    /// Многоразовый класс для построения построения свойств
    /// </summary>
    public class EntityPropertyPathBuilder
    {
        /// <summary>
        /// Both caches are filled on first read by the getters below and are not refreshed if
        /// PropertyName is changed afterwards.
        /// </summary>
        private ModelMetadata _modelMetadata;
        private string _model;
        #region Properties

        /// <summary>
        /// HtmlHelper
        /// </summary>
        private HtmlHelper HtmlHelper { get; }

        /// <summary>
        /// поле доступно для редактирования
        /// </summary>
        public bool Editable { get; set; }

        /// <summary>
        /// Имя свойства
        /// </summary>
        public string PropertyName { get; set; }

        #endregion

        /// <summary>
        /// EntityPropertyPathBuilder
        /// </summary>
        public EntityPropertyPathBuilder(HtmlHelper helper, string propertyName, bool isForEdit = false)
        {
            HtmlHelper = helper;
            Editable = isForEdit;
            PropertyName = propertyName;
        }

        #region Finding EntityBoundFilterMetadata

        /// <summary>
        /// получить ModelMedata для свойства
        /// В случае необходимости – выполняет построение объекта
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
        /// выполняет построение модели из свойства
        /// </summary>
        private string Model
        {
            get
            {
                // Only string values are taken; any other model type stays null, which ToHtml
                // treats as no stored path.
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
            wpHelper.Std("propertyPathCtrl");
            // get metedata from property

            var propDataAttr = HtmlHelper.ViewData.GetModelAttribute<PropertyPathDataAttribute>(PropertyName);
            // With no PropertyPathDataAttribute there is no tree to offer, so no markup is emitted
            // at all.
            if (propDataAttr == null)
                return new MvcHtmlString(string.Empty);

            // получаем сущности, по которым будет обход // строим json с типами сущностей
            var entTypes = propDataAttr.GetEntitiesTypes();
            // Each entity type becomes an object with its key as id and its value as text; this
            // pooled builder is freed explicitly after the script has copied it.
            var entityPointsJSON = PooledStringBuilder.Get(512).Append('[');
            foreach (var item in entTypes)
            {
                entityPointsJSON
                    .Append(JSON.SerializeObject(new { id = item.Key, text = item.Value }))
                    .Append(", ");
            }
            entityPointsJSON.TrimEnd(',');
            entityPointsJSON.Append(']');

            // получение содержимого тега LABEL, на основе данных полей элемента
            var textContent = string.Empty;
            // These stay empty when no path is stored, so the client receives blank caption and
            // type attributes.
            var propTypeContent = string.Empty;
            var underlyingPropType = string.Empty;
            var udfattr = string.Empty;


            var realValueType = string.Empty;

            // pname collects a caption suffix: the UDF key for UDFDictionary paths, plus a "
            // (udf)" marker.
            var pname = PooledStringBuilder.Get(512);

            if (!string.IsNullOrEmpty(Model))
            {

                var propPointMetadata = (PropertyPathInfo)Model;
                // The stored string is converted to PropertyPathInfo; a caption such as "A->B"
                // becomes "A B".
                textContent = LocalizationHelper.GetPropertyCaption(propPointMetadata).Replace("->", " ");

                // For int? the underlying name is Int32 while data-prop-type gets Nullable`1; for
                // non-nullable types the underlying name is empty.
                underlyingPropType = Nullable.GetUnderlyingType(propPointMetadata.PropertyType)?.Name ?? string.Empty;
                propTypeContent = propPointMetadata.PropertyType.Name;
                realValueType = propPointMetadata.PropertyType.GetFunctionValueType();

                var isUdfattr = propPointMetadata.PropertyEntityType == typeof(UDFDictionary);
                if (isUdfattr)
                {
                    pname.Append(' ').Append(propPointMetadata.AdditionalValue);
                }
                // A UDFDictionary path gets its key and the marker, such as " Color (udf)"; an
                // EntityUDF<,> entity gets only " (udf)".
                if (propPointMetadata.PropertyEntityType.IsGenericSubclassLike(typeof(EntityUDF<,>)) || isUdfattr)
                {
                    pname.Append(" (udf)");
                }
            }
            var id = HtmlHelper.GenerateIdFromName(PropertyName);
            var attrString = ViewHelper.GetValidationAttributeString(HtmlHelper, ModelMetadata, PropertyName);


            // render input
            var template = PooledStringBuilder.Get(512);
            // The input is hidden and disabled unless Editable; the tree URL carries the
            // attribute's tree type as a query parameter.
            template.Append(
                $@"<input id=""{id}"" name=""{PropertyName}"" class=""property-path-input hidden"" {(Editable
                    ? string.Empty
                    : "disabled")} data-properties-tree-url=""{
                    TypeReflection.GetControllerActionUrl<HandlerController>(c =>
                        c.GetTreeListData(null, Guid.Empty, TreeType.Properties, null, false, false), null)
                }?treeType={propDataAttr.TreeType.ToStringEnum()}"" data-prop-type-category=""{realValueType
                }"" data-prop-type=""{propTypeContent}"" data-prop-underlying-type=""{underlyingPropType}"" {
                    attrString}/>");


            // script
            template.Append($@"<script type=""text/javascript"">
    (function() {{
        $(""#{id}"").val(""{System.Web.HttpUtility.JavaScriptStringEncode(Model)}"")
            .data(""propertyName"", {JSON.ToString(textContent + PooledStringBuilder.GetStringAndRelease(pname))})
            .data(""entityTypes"", {entityPointsJSON});
    }})();
</script>");
            // pname and template are returned to the pool by GetStringAndRelease; only
            // entityPointsJSON needs Free.
            PooledStringBuilder.Free(entityPointsJSON);
            return new MvcHtmlString(PooledStringBuilder.GetStringAndRelease(template));
        }
    }
}
