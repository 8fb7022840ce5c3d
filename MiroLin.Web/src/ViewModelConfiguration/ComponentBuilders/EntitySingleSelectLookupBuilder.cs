/*
 * Collects the settings for a single-select lookup control bound to a property and hands them to
 * the SingleSelectLookup HTML helper as a SingleSelectLookupModel. ToHtml works out the
 * editability, the entity type to look up, the current entity value and a dependant id. It also
 * builds an attribute string from overridable pieces for dependencies, prefilters, autocomplete,
 * import and export. The constructor writes PropertyName and Tag into the helper's shared
 * ViewData.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using JetBrains.Annotations;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using MiroLin.Web.Extenders;
using MiroLin.Web.ViewModelConfiguration.HtmlExtensions;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders
{
    public class EntitySingleSelectLookupBuilder
    {
        #region Properties

        [NotNull]protected HtmlHelper HtmlHelper { get; set; }
        public bool Editable { get; set; }
        public string PropertyName { get; set; }
        public ModelMetadata PropertyMetadata { get; set; }
        protected string ControlName { get; set; }

        #endregion

        #region Constructors

        protected EntitySingleSelectLookupBuilder() { }

        public EntitySingleSelectLookupBuilder([NotNull] HtmlHelper helper, ModelMetadata property, string propertyName,
            bool isForEdit = false)
        {
            HtmlHelper = helper ?? throw new ArgumentNullException(nameof(helper));
            Editable = isForEdit;
            PropertyName = propertyName;
            PropertyMetadata = property;

            // These entries stay set for anything rendered later with the same ViewData. Another
            // builder on the same helper overwrites them.
            helper.ViewData["PropertyName"] = propertyName;
            helper.ViewData["Tag"] = HtmlHelper.GenerateIdFromName(propertyName);
        }

        public EntitySingleSelectLookupBuilder(HtmlHelper helper, string propertyName, bool isForEdit = false)
            : this(helper, null, propertyName, isForEdit) { }

        #endregion

        #region Methods

        /// <summary>
        /// When metadata is present, it is the only source, and the attribute must be in
        /// AdditionalValues under keyName. Otherwise the view data model is searched by property
        /// name.
        /// </summary>
        private TAttribute GetAttribute<TAttribute>(string keyName) where TAttribute : Attribute
        {
            TAttribute attribute = null;
            if (PropertyMetadata == null)
            {
                attribute = HtmlHelper.ViewData.GetModelAttribute<TAttribute>(PropertyName);
            }
            else
            {
                object oAttr;
                if (PropertyMetadata.AdditionalValues.TryGetValue(keyName, out oAttr))
                {
                    attribute = oAttr as TAttribute;
                }
            }
            return attribute;
        }

        [NotNull]
        public virtual MvcHtmlString ToHtml()
        {
            ViewDataDictionary viewData = HtmlHelper.ViewData;
            #region Security (Readonly, DeletableOnly)
            bool editable;
            bool deletableOnly;
            SetEditability(out editable, out deletableOnly);
            #endregion


            // The dotted path is split at its last dot, so "Order.Customer" gives prefix "Order"
            // and name "Customer". With no dot the index is -1, which gives an empty prefix and
            // the whole name.
            int lastDotIndex = PropertyName.LastIndexOf('.');
            string parentPrefix = PropertyName.Substring(0, lastDotIndex < 0 ? 0 : lastDotIndex);
            string parentPrefixedPropertyName = PropertyName.Substring(lastDotIndex + 1);

            // When the prefix resolves to no metadata, the root model metadata is used as the
            // parent.
            var parentMetadata = HtmlHelper.ViewData.ModelMetadata.GetPropertyMetadata(parentPrefix) ?? HtmlHelper.ViewData.ModelMetadata;
            PropertyDescriptor propDescriptor =
                parentMetadata.ModelType.GetTypeDescriptor().GetProperties().Find(parentPrefixedPropertyName, false);

            var attribute = GetAttribute<SingleSelectLookupAttribute>("SingleSelectLookup");
            // A property the conventions gave no SingleSelectLookup attribute looks up its own type,
            // as the conventions' attribute names it.
            Type sourceEntityType = attribute?.SourceEntityType ?? PropertyMetadata?.ModelType ?? propDescriptor?.PropertyType;

            // The value is read from the parent model through the descriptor. The metadata's own
            // model is used only when no descriptor was found.
            object oEntity = propDescriptor == null && PropertyMetadata != null
                ? PropertyMetadata.Model
                : propDescriptor?.GetValue(parentMetadata.Model);

            var viewAttribute = GetAttribute<LookupPredefinedViewAttribute>("LookupPredefinedView");

            // The view attribute's id wins. A dependency entry alone gives the empty Guid as a
            // string, and otherwise the id stays empty.
            string dependantId = "";
            if (viewAttribute != null)
            {
                dependantId = viewAttribute.ViewId.ToStringInvariant();
            }
            else if (PropertyMetadata?.AdditionalValues.ContainsKey("PropertyDependancies") == true)
            {
                dependantId = Guid.Empty.ToString();
            }

            var lookupClassesStr = new Dictionary<string, Attribute>
            {
                {"LookupPropertyDisplayTextAttribute", GetAttribute<LookupPropertyDisplayTextAttribute>("LookupPropertyDisplayText")},
                {"OneWayRelationAttribute", GetAttribute<OneWayRelationAttribute>("OneWayRelationAttribute")},
                {"LookupSetCustomValueAttribute", GetAttribute<LookupSetCustomValueAttribute>("LookupSetCustomValueAttribute")}
            };

            // Exportable and Importable are true when the builder methods return non-empty
            // markers. NoValidation is null unless ViewData holds a bool under that key.
            return HtmlHelper.SingleSelectLookup(new SingleSelectLookupModel(
                    PropertyName,
                    sourceEntityType,
                    Editable ? null : null,
                    null,
                    editable,
                    deletableOnly,
                    !string.IsNullOrEmpty(BuildExportAttributeStr()),
                    !string.IsNullOrEmpty(BuildImportAttributeStr()),
                    viewData["NoValidation"] as bool?,
                    BuildAttributesStr(),
                    HtmlHelper.GetValidationAttributeString(PropertyMetadata, PropertyName),
                    null,
                    oEntity,
                    dependantId,
                    lookupClassesStr), viewData
            );
        }

        /// <summary>
        /// The pieces are joined with single spaces, so empty pieces leave extra spaces in the
        /// markup. Subclasses can override any piece.
        /// </summary>
        protected virtual string BuildAttributesStr()
        {
            string prefilterAttributeStr = BuildDependancyAttributeStr() + " " + BuildPrefilterAttributeStr() + " " +
                                           BuildAutocompleteAttributeStr() + " " + BuildImportAttributeStr() + " " +
                                           BuildExportAttributeStr() + " ";
            return prefilterAttributeStr;
        }

        protected virtual string BuildImportAttributeStr()
        {
            var importAttribute = GetAttribute<ImportablePropertyAttribute>("ImportableProperty");
            if (importAttribute == null)
            {
                return "";
            }
            return "data-importable";
        }

        protected virtual string BuildExportAttributeStr()
        {
            var exportAttribute = GetAttribute<ExportablePropertyAttribute>("ExportableProperty");
            if (exportAttribute == null)
            {
                return "";
            }
            return "data-exportable";
        }

        /// <summary>
        /// Only filters with the Equal operator are updated from the property's root entity, and
        /// only when their setter yields a non-null value for it. The filter parameters are
        /// serialized afterwards and HTML attribute encoded inside double quotes.
        /// </summary>
        protected virtual string BuildPrefilterAttributeStr()
        {
            var attribute = GetAttribute<LookupPropertyPrefilterAttribute>("LookupPropertyPrefilter");
            if (attribute?.FilterParameters?.Filters == null)
            {
                return "";
            }


            foreach (EntityFilterParameter prefilter in attribute.FilterParameters.Filters.Where(f=>f.Operator == FilterOperator.Equal))
            {
                object rootEntity = HtmlHelper.GetRootEntityForProperty(PropertyName);
                if (prefilter.FilterPropertySetter?.Invoke(rootEntity) != null)
                {
                    prefilter.FilterPropertySet(rootEntity);
                }
            }

            string prefilterAttributeStr = attribute.FilterParameters.SerializeJson();
            if (string.IsNullOrWhiteSpace(prefilterAttributeStr))
            {
                return "";
            }
            return "data-filterby-prefilter=" + "\"" + HttpUtility.HtmlAttributeEncode(prefilterAttributeStr) + "\"";
        }

        protected virtual string BuildDependancyAttributeStr()
        {
            var attribute = GetAttribute<PropertyDependanciesAttribute>("PropertyDependancies");
            if (attribute != null)
                return attribute.GetSerializedJson(HtmlHelper.ViewData);
            return string.Empty;
        }

        /// <summary>
        /// Without an autocomplete attribute, the display text attribute's sub-property paths are
        /// used with a Like operator. The result starts with a space, unlike the other pieces.
        /// </summary>
        protected virtual string BuildAutocompleteAttributeStr()
        {
            var attribute = GetAttribute<LookupPropertyAutocompleteAttribute>("LookupPropertyAutocomplete");
            if (attribute == null)
            {
                var pathes = GetAttribute<LookupPropertyDisplayTextAttribute>("LookupPropertyDisplayText");
                if (pathes != null)
                {
                    attribute = new LookupPropertyAutocompleteAttribute(FilterOperator.Like, pathes.SubPropertyPaths);
                }
            }
            if (attribute == null)
            {
                return "";
            }
            return " data-filterby-autocomplete=" + "\"" + HttpUtility.HtmlAttributeEncode(attribute.SerializeJson()) + "\"";
        }

        /// <summary>
        /// Without metadata, a ReadOnly attribute decides editability on its own, so it can make a
        /// non-editable builder editable, and deletable-only is off. With metadata, the control is
        /// editable only when Editable is true and the property is not read-only.
        /// </summary>
        protected void SetEditability(out bool _editable, out bool _deletableOnly)
        {
            ViewDataDictionary viewData = HtmlHelper.ViewData;
            if (PropertyMetadata == null)
            {
                var readOnlyAtt = viewData.GetModelAttribute<ReadOnlyAttribute>(this.PropertyName);
                _deletableOnly = false;
                _editable = readOnlyAtt != null ? !readOnlyAtt.IsReadOnly : this.Editable;
            }
            else
            {
                _deletableOnly = DeletableOnlyAttribute.IsDeletable(HtmlHelper, PropertyMetadata);
                _editable = Editable && !PropertyMetadata.IsReadOnly;
            }
        }

        #endregion
    }
}
