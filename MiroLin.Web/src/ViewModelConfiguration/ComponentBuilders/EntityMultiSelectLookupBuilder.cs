/*
 * Renders a multi-select lookup for one property through the multi-select lookup partial view,
 * reusing the single-select lookup builder's helpers for editability, attribute strings and
 * metadata. ToHtml reads the property's attributes and takes the element type from the
 * MultiSelectLookupAttribute's source entity type. It passes the ids already held by the
 * property's collection into the view model. GetValuesToSelect also sets ControlName, choosing an
 * Id or Code sub-field the same way the list builder does.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using MiroLin.Tools;
using MiroLin.Web.Extenders;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.Metadata.Extensions;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders
{
    public class EntityMultiSelectLookupBuilder : EntitySingleSelectLookupBuilder
    {
        private EntityMultiSelectLookupBuilder() { }

        public EntityMultiSelectLookupBuilder(HtmlHelper helper, string propertyName, bool isForEdit = false) : base(helper, propertyName, isForEdit) { }

        public EntityMultiSelectLookupBuilder(HtmlHelper helper, ModelMetadata property, string propertyName, bool isForEdit = false) : base(helper, property, propertyName, isForEdit) { }

        public override MvcHtmlString ToHtml()
        {
            ViewDataDictionary viewData = HtmlHelper.ViewData;

            // isEdit and isRoProp come from the base class and go to the model unchanged.
            SetEditability(out bool isEdit, out bool isRoProp);

            var multiSelectLookupAttribute = viewData.GetModelAttribute<MultiSelectLookupAttribute>(PropertyName, false);
            var multiSelectLookupSettingsAttribute = viewData.GetModelAttribute<MultiSelectLookupSettingsAttribute>(PropertyName, false);
            var detailGridAttribute = viewData.GetModelAttribute<DetailGridAttribute>(PropertyName, false);
            var displayNameAttribute = viewData.GetModelAttribute<DisplayNameAttribute>(PropertyName, false);
            var suppressLabelAttribute = viewData.GetModelAttribute<LabelSupressAttribute>(PropertyName, false);

            // The MultiSelectLookupAttribute is required, since it is dereferenced without a
            // check. Its SourceEntityType must be generic, its first type argument being taken as
            // the entity type.
            var entityType = multiSelectLookupAttribute.SourceEntityType.GetGenericArguments()[0];

            // The Kendo widget's own view (MultiSelectLookupKendo) is in no source: both show through the
            // multi-select lookup's view, which takes the same model.
            string viewName = MultiSelectLookupModel.MULTI_SELECT_LOOKUP;

            var propertyDescription = displayNameAttribute == null ? viewData.ModelMetadata.GetPropertyMetadata(PropertyName).DisplayName : displayNameAttribute.DisplayName;

            // Arguments are evaluated left to right, so GetValuesToSelect sets ControlName before
            // the base-class attribute builders after it run. Export and import are flagged on
            // whenever their built attribute strings are non-empty; settings and detail-grid
            // values are null when those attributes are absent.
            var preparedModel = new MultiSelectLookupModel(
                PropertyName,
                entityType,
                propertyDescription,
                GetValuesToSelect(),
                isEdit,
                isRoProp,
                !string.IsNullOrEmpty(BuildExportAttributeStr()),
                !string.IsNullOrEmpty(BuildImportAttributeStr()),
                multiSelectLookupSettingsAttribute?.DisplayViewCommand,
                multiSelectLookupSettingsAttribute?.DisplayLayouts,
                detailGridAttribute?.SubPropertyPath,
                detailGridAttribute?.DisplayName,
                BuildAttributesStr(),
                HtmlHelper.GetValidationAttributeString(PropertyMetadata, PropertyName))
            {
                Metadata = PropertyMetadata,
                SuppressLabel = suppressLabelAttribute?.SupressStatus ?? false
            };

            return HtmlHelper.Partial(viewName, preparedModel, viewData);
        }

        /// <summary>
        /// Returns the raw id value of each non-null element of the property's collection, skipping
        /// elements that SkipListItemsAttribute marks for the property and elements with a blank id
        /// property name. Unlike the list builder, the ids are kept as objects, not strings. A null
        /// collection gives an empty array.
        /// </summary>
        private IReadOnlyCollection<object> GetValuesToSelect()
        {
            var childEntityMd = HtmlHelper.ViewData.ModelMetadata.GetPropertyMetadata(PropertyName);

            object lookupValue = childEntityMd?.Model;

            ControlName = PropertyName;

            if (lookupValue != null)
            {
                var lookupValueObjectList = new List<object>();

                // The cast to IEnumerable<object> needs a collection of reference types; a
                // collection of value types such as List<int> is not covariant and throws
                // InvalidCastException.
                foreach (object lookup in (IEnumerable<object>)lookupValue)
                {
                    if(lookup == null)
                        continue;
                    
                    if (SkipListItemsAttribute.IsToSkip(childEntityMd, lookup))
                        continue;

                    string propName = lookup.GetIdPropertyName();
                    
                    if(!string.IsNullOrWhiteSpace(propName))
                        lookupValueObjectList.Add(lookup.GetType().GetPropertyOrRaise(propName).GetValue(lookup));
                }

                SetControlNameBy(childEntityMd);

                return lookupValueObjectList;
            }

            SetControlNameBy(childEntityMd);

            return Array.Empty<object>();
        }

        /// <summary>
        /// Same rule as the list builder's version: Id before Code, names matched ignoring case,
        /// and ControlName left as it was when the metadata is null or has neither property.
        /// </summary>
        private void SetControlNameBy(ModelMetadata? childEntityMd)
        {
            if (childEntityMd == null)
                return;

            List<ModelMetadata> childEntityPropertiesMds = childEntityMd.Properties.ToList();

            if (childEntityPropertiesMds.Find(p => string.Equals(p.PropertyName, nameof(MiroLin.BL.IEntity.Id), StringComparison.OrdinalIgnoreCase)) != null)
            {
                ControlName = PropertyName + "." + nameof(MiroLin.BL.IEntity.Id);
                return;
            }

            if (childEntityPropertiesMds.Find(p => string.Equals(p.PropertyName, nameof(MiroLin.BL.IEntityWithCode.Code), StringComparison.OrdinalIgnoreCase)) != null)
                ControlName = PropertyName + "." + nameof(MiroLin.BL.IEntityWithCode.Code);
        }
    }
}
