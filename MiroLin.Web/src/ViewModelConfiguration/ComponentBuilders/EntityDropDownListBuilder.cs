/*
 * Renders a select element for a property marked with a drop-down list attribute. ToHtml looks up
 * that attribute and registers an optional script data source. It then builds the items from the
 * attribute, marks the item matching the property's current value and passes the list to the MVC
 * DropDownList helper. Finding the current value also decides the control's name, which is kept in
 * ControlName, so GetValueToSelect must run before GetDropDownList. A missing attribute or a null
 * list gives an empty string instead of markup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using JetBrains.Annotations;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.Metadata.Extensions;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders
{
    public class EntityDropDownListBuilder
    {
        #region Properties

        [NotNull]
        private HtmlHelper HtmlHelper { get; }
        public bool Editable { get; set; }
        public string PropertyName { get; set; }
        public ModelMetadata PropertyMetadata { get; set; }
        /// <summary>
        /// This is set by GetValueToSelect and SetControlNameBy and holds the form field name, such
        /// as "Customer" or "Customer.Id".
        /// </summary>
        private string ControlName { get; set; }

        #endregion

        #region Constructors

        private EntityDropDownListBuilder() { }

        public EntityDropDownListBuilder([NotNull] HtmlHelper helper, ModelMetadata property, string propertyName,
            bool isForEdit = false)
        {
            HtmlHelper = helper;
            Editable = isForEdit;
            PropertyMetadata = property;
            PropertyName = propertyName;
        }

        public EntityDropDownListBuilder(HtmlHelper helper, string propertyName, bool isForEdit = false)
            : this(helper, null, propertyName, isForEdit) { }

        #endregion

        #region Methods

        /// <summary>
        /// Without property metadata, the attribute is read from the view data model by property
        /// name and keyName is ignored. With metadata, it comes from AdditionalValues under
        /// keyName, and a value of another type gives null.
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


        public MvcHtmlString ToHtml()
        {
            var js = JavascriptHelper.Create(System.Web.WebPages.WebPageContext.Current);
            js.Std("dropDownList");
            var attribute = GetAttribute<DropDownListEntityAttribute>("DropDownList");
            if (attribute == null)
            {
                return MvcHtmlString.Empty;
            }

            string ddlDsAttr = attribute.DdlDataSourceAttributeName;
            // The script is registered under the attribute's data source name and assigns to
            // window.kendoDropDownList, creating that object if it is absent. The same name later
            // goes into the data-ddl-data-source attribute.
            if (attribute.GetCustomDropDownListDataSource != null)
            {
                js.AddScript(ddlDsAttr,
                    "window.kendoDropDownList = window.kendoDropDownList || { };" +
                    "window.kendoDropDownList." + ddlDsAttr + " = " +
                    attribute.GetCustomDropDownListDataSource(HtmlHelper), true);
            }

            IList<SelectListItem> selectList;
            // A custom list delegate takes priority over the filtered list. Its result is only
            // checked for null in GetDropDownList.
            if (attribute.GetCustomListEntity != null)
            {
                selectList = attribute.GetCustomListEntity(HtmlHelper, PropertyName);
            }
            else
            {
                selectList = attribute.GetFilteredSelectList();
                if (selectList == null)
                {
                    return MvcHtmlString.Empty;
                }
            }

            Type itemValueType = attribute.GetDDLValueType();
            SetSelectedItem(selectList, GetValueToSelect(itemValueType));

            return GetDropDownList(selectList, ddlDsAttr);
        }

        private MvcHtmlString GetDropDownList(IList<SelectListItem> selectList, string ddlDsAttr)
        {
            if (selectList == null)
            {
                return MvcHtmlString.Empty;
            }

            var htmlAttributes = new Dictionary<string, object>();
            // A non-blank data source name adds a class, so an editable control gets "listBox
            // state editor field customDataSource".
            string classAttr = string.IsNullOrWhiteSpace(ddlDsAttr) ? string.Empty : " customDataSource";

            if (Editable)
            {
                htmlAttributes.Add("class", "listBox state editor field" + classAttr);
            }
            else
            {
                htmlAttributes.Add("class", "listBox state editor label" + classAttr);
                htmlAttributes.Add("disabled", "disabled");
            }
            if (!string.IsNullOrWhiteSpace(ddlDsAttr))
            {
                htmlAttributes.Add("data-ddl-data-source", ddlDsAttr);
            }
            return HtmlHelper.DropDownList(ControlName, selectList, htmlAttributes);
        }

        /// <summary>
        /// Returns the value to select as a string and sets ControlName along the way. An enum is
        /// converted to the item value type or, when that is null, to its underlying type, so a
        /// value whose underlying int is 2 gives "2". A null enum falls back to the ViewData entry
        /// of the same name, or to the value type's default when that entry is null. A child entity
        /// gives the value of its list id property. A null child gives null and a control name
        /// chosen from its metadata.
        /// </summary>
        [CanBeNull]
        private string GetValueToSelect(Type itemValueType)
        {
            var entityMetadata = HtmlHelper.ViewData.ModelMetadata.GetPropertyMetadata(PropertyName);
            ControlName = PropertyName;
            if (entityMetadata == null)
            {
                return null;
            }

            if (entityMetadata.ModelType.IsEnum)
            {
                var enumValue = entityMetadata.Model;
                Type valueType = itemValueType ?? Enum.GetUnderlyingType(entityMetadata.ModelType);
                if (enumValue == null)
                {
                    if (HtmlHelper.ViewData.ContainsKey(PropertyName))
                    {
                        enumValue = HtmlHelper.ViewData[PropertyName] ?? Activator.CreateInstance(valueType);
                    }
                }

                return enumValue != null ? Convert.ChangeType(enumValue, valueType).ToString() : string.Empty;
            }

            var childEntity = entityMetadata.Model;
            if (childEntity != null)
            {
                string valueIdPropName = childEntity.GetListIdPropertyName();
                // Without an id property name, the child's ToString is the value and the control
                // name stays PropertyName.
                if (string.IsNullOrWhiteSpace(valueIdPropName))
                {
                    return childEntity.ToString();
                }

                // With an id property such as "Id" on property "Customer", the field is posted as
                // "Customer.Id".
                ControlName = PropertyName + "." + valueIdPropName;
                return childEntity.GetType().GetPropertyOrRaise(valueIdPropName).GetValue(childEntity, null)
                    .ToString();
            }

            SetControlNameBy(entityMetadata);
            return null;
        }

        /// <summary>
        /// An "Id" property is preferred over "Code", and both are matched case-insensitively. With
        /// neither present, ControlName stays the bare property name.
        /// </summary>
        private void SetControlNameBy([CanBeNull] ModelMetadata childEntityMd)
        {
            if (childEntityMd == null)
            {
                return;
            }
            var childMdPropertyList = childEntityMd.Properties.ToList();
            if (childMdPropertyList.Find(p => string.Equals(p.PropertyName, "Id", StringComparison.OrdinalIgnoreCase)) !=
                null)
            {
                ControlName = PropertyName + "." + "Id";
            }
            else if (childMdPropertyList.Find(p =>
                string.Equals(p.PropertyName, "Code", StringComparison.OrdinalIgnoreCase)) != null)
            {
                ControlName = PropertyName + "." + "Code";
            }
        }

        /// <summary>
        /// Every item's Selected flag is cleared first, and then the item whose value matches
        /// case-insensitively is selected. With no match, an item with a null Value is selected
        /// instead, if there is one. SingleOrDefault throws when two items match.
        /// </summary>
        private static void SetSelectedItem(IEnumerable<SelectListItem> selectList, [CanBeNull] string valueToSelect)
        {
            if (selectList == null)
            {
                return;
            }
            var itemsList = selectList.ToList();
            itemsList.ForEach(item => item.Selected = false);

            var itemToSelect =
                itemsList.SingleOrDefault(item => string.Equals(item.Value, valueToSelect, StringComparison.OrdinalIgnoreCase));
            if (itemToSelect != null)
            {
                itemToSelect.Selected = true;
            }
            else
            {
                itemToSelect =
                    itemsList.SingleOrDefault(item => string.Equals(item.Value, null, StringComparison.OrdinalIgnoreCase));
                if (itemToSelect != null)
                {
                    itemToSelect.Selected = true;
                }
            }
        }

        #endregion
    }
}
