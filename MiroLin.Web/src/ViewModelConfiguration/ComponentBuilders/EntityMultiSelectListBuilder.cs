/*
 * Renders a multi-select control for one view-model property. When the property carries
 * KendoMultiSelectAttribute it goes through the multi-select lookup partial view; otherwise it is
 * a plain MVC list box fed by a MultiSelectListBoxAttribute's list entity. For the list box, the
 * ids already held by the property's collection decide which options are selected, both through
 * the items' Selected flags and by patching the rendered markup. GetValuesToSelect also sets
 * ControlName, so it has to run before the list box is rendered.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using MiroLin.Tools;
using MiroLin.Web.Extenders;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.Metadata.Extensions;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders
{
    public class EntityMultiSelectListBuilder
    {
        private HtmlHelper HtmlHelper { get; }
        public bool Editable { get; set; }
        public string PropertyName { get; set; }
        /// <summary>
        /// Name given to the rendered list box: PropertyName, or PropertyName with ".Id" or ".Code"
        /// appended, as set by GetValuesToSelect and SetControlNameBy.
        /// </summary>
        private string ControlName { get; set; }

        private EntityMultiSelectListBuilder() { }

        public EntityMultiSelectListBuilder(HtmlHelper helper, string propertyName, bool isForEdit = false)
        {
            HtmlHelper = helper;
            Editable = isForEdit;
            PropertyName = propertyName;
        }

        public MvcHtmlString ToHtml()
        {
            ViewDataDictionary viewData = HtmlHelper.ViewData;

            if (viewData.GetModelAttribute<KendoMultiSelectAttribute>(PropertyName, false) != null)
                return ToKendoMultiselect();

            MultiSelectListBoxAttribute attribute = viewData.GetModelAttribute<MultiSelectListBoxAttribute>(PropertyName, false);

            ISelectListEntity listEntity = attribute?.ListEntity;

            // A missing attribute or list entity renders an empty string instead of failing.
            if (listEntity == null)
                return new MvcHtmlString(string.Empty);

            IList<SelectListItem> selectList = listEntity.SelectList;

            var valuesToSelect = GetValuesToSelect();

            SetSelectedItems(selectList, valuesToSelect);

            // The read-only form is the same list box with disabled added, so the selection still
            // shows but cannot be changed.
            var html = Editable ? HtmlHelper.ListBox(ControlName, selectList, new { @class = "multiselectEditor", style = "width: 50%; height: 150px" }).ToString()
                : HtmlHelper.ListBox(ControlName, selectList, new { disabled = "disabled", @class = "multiselectEditor", style = "width: 50%; height: 150px" }).ToString();

            // Each value is also forced into the markup by plain text replacement, so its option
            // gets selected="selected" even if ListBox left it out. Only options written exactly
            // as <option value="x">, with the value in the same case, are matched.
            foreach (string valueToSelect in valuesToSelect)
            {
                var optionStart = $"<option value=\"{valueToSelect}\">";
                var optionStartNew = $"<option value=\"{valueToSelect}\" selected=\"selected\">";

                html = html.Replace(optionStart, optionStartNew);
            }

            return new MvcHtmlString(html);
        }

        /// <summary>
        /// Reads each current element's id through its list-id property and returns it as a string,
        /// so elements holding 5 and 7 give "5" and "7". Elements with a blank list-id property
        /// name are left out, and a null value gives an empty list. A non-null value must be
        /// enumerable, since it is cast to IEnumerable.
        /// </summary>
        private IList<string> GetValuesToSelect()
        {
            var childEntityMd = HtmlHelper.ViewData.ModelMetadata.GetPropertyMetadata(PropertyName);

            object lookupValue = childEntityMd?.Model;

            ControlName = PropertyName;

            if (lookupValue == null)
            {
                SetControlNameBy(childEntityMd);

                return ImmutableList<string>.Empty;
            }

            var lookupValueObjectList = new List<string>();

            foreach (object lookup in (IEnumerable)lookupValue)
            {
                string propName = lookup.GetListIdPropertyName();
                
                if(!string.IsNullOrWhiteSpace(propName))
                    lookupValueObjectList.Add(lookup.GetType().GetPropertyOrRaise(propName).GetValue(lookup).ToString());
            }

            SetControlNameBy(childEntityMd);

            return lookupValueObjectList;
        }

        /// <summary>
        /// Prefers Id over Code and matches names ignoring case, so for PropertyName "Roles" a
        /// child with an "id" property gives "Roles.Id"; null metadata or neither property leaves
        /// ControlName unchanged.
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
        
        /// <summary>
        /// Clears every Selected flag first, so earlier flags never survive, then sets it on each
        /// item whose Value matches a given value ignoring case; the items passed in are changed in
        /// place.
        /// </summary>
        private static void SetSelectedItems(IList<SelectListItem> selectList, IEnumerable<string> valuesToSelect)
        {
            if (selectList.Count == 0)
                return;

            selectList.ForEach(item => item.Selected = false);

            var itemsToSelect = selectList.Where(item => valuesToSelect.Any(a => string.Equals(a, item.Value, StringComparison.OrdinalIgnoreCase))).ToList();

            itemsToSelect.ForEach(item => item.Selected = true);
        }

        /// <summary>
        /// Takes the first generic argument of the property's type as the element type, so the
        /// property must be a generic collection. Each current value becomes a string: an
        /// IListEntityEnum through ToString(null, null), anything else by conversion to the enum's
        /// underlying type, so an int-backed member with value 3 gives "3".
        /// </summary>
        private MvcHtmlString ToKendoMultiselect()
        {
            ViewDataDictionary viewData = HtmlHelper.ViewData;

            var attribute = viewData.GetModelAttribute<DisplayNameAttribute>(PropertyName, false);
            var suppressLabelAttribute = viewData.GetModelAttribute<LabelSupressAttribute>(PropertyName, false);

            ModelMetadata propertyMetadata = HtmlHelper.ViewData.ModelMetadata.GetPropertyMetadata(PropertyName);

            Type enumType = propertyMetadata.ModelType.GetGenericArguments()[0];

            var lookupValue = propertyMetadata.Model;

            string propertyDescription = attribute?.DisplayName ?? propertyMetadata.DisplayName;

            List<string> selectedValues = new List<string>();

            if (lookupValue != null)
            {
                // Non-enum element types have no underlying type, so their values must all be
                // IListEntityEnum, as Convert.ChangeType throws on a null target type.
                Type? underlyingType = enumType.IsEnum ? enumType.GetEnumUnderlyingType() : null;

                foreach (object value in (IEnumerable)lookupValue)
                {
                    var id = value is IListEntityEnum lookupValueEnum ? lookupValueEnum.ToString(null, null) : Convert.ChangeType(value, underlyingType).ToString();

                    selectedValues.Add(id);
                }
            }

            var model = new MultiSelectLookupModel(
                PropertyName,
                enumType,
                propertyDescription, 
                selectedValues, 
                Editable)
            {
                ValidationAttributesStr = HtmlHelper.GetValidationAttributeString(propertyMetadata, PropertyName),
                Metadata = propertyMetadata,
                SuppressLabel = suppressLabelAttribute?.SupressStatus ?? false
            };

            // The Kendo widget's own view is in no source: the multi-select lookup's view takes the same model.
            return HtmlHelper.Partial(MultiSelectLookupModel.MULTI_SELECT_LOOKUP, model, viewData);
        }

        /// <summary>
        /// Creates the given type through its parameterless constructor and sets its Id; a type not
        /// implementing IListEntityEnum makes the cast throw InvalidCastException.
        /// </summary>
        public static IListEntityEnum Parse(Type type, string id)
        {
            var inst = (IListEntityEnum)Activator.CreateInstance(type);

            inst.Id = id;

            return inst;
        }
    }
}
