/*
 * Carries what the single-select lookup view needs: the names, the looked-up type, the selected
 * value and text, the editability flags, the attribute markup and the extra attribute objects. The
 * full constructor checks that the name and type are present, derives Tag from the name and
 * resolves the lookup controller and area for the type through ControllerTools. The short
 * constructor fills each optional value with null or false and an empty attribute dictionary.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using MiroLin.Tools;
using MiroLin.Web.Controllers.Tools;

namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders
{
    public class SingleSelectLookupModel
    {
        public const string SingleSelectLookup = "SingleSelectLookup";

        #region Properties

        /// <summary>
        /// The constructor sets this to the same value as LookupControllerName.
        /// </summary>
        public string LookupPath { get; set; }
        public string LookupControllerName { get; set; }
        public string LookupControllerAreaName { get; set; }
        public string Tag { get; set; }
        public string PropertyName { get; set; }
        public Type PropertyType { get; set; }

        public string ValidationAttributesStr { get; set; }
        public string AttributesStr { get; set; }

        public string LookupClassesStr { get; set; }
        public string LookupCssClass { get; set; }

        public bool Editable { get; set; }
        public bool DeletableOnly { get; set; }
        public bool? Exportable { get; set; }
        public bool? Importable { get; set; }
        public bool? ViewMode { get; set; }

        public string DataLookupDependantId { get; set; }
        public string LookupPropertyDisplayView { get; set; }


        public bool LookupConfigurationDisabled { get; set; }

        public bool? NoValidation { get; set; } //it's set via ViewData["NoValidation"]

        public string SelectedText { get; set; }
        public string SelectedValue { get; set; }
        public object EntityModel { get; set; }

        /// <summary>
        /// Attribute objects are keyed by attribute class name. The lookup builder passes its
        /// display text, one-way relation and set-custom-value attributes, and any of them can be
        /// null.
        /// </summary>
        public Dictionary<string, Attribute> Attributes { get; set; }

        #endregion

        #region Copnstructors

        /// <summary>
        /// This is private, so every instance goes through the null checks on name and type.
        /// </summary>
        private SingleSelectLookupModel() { }

        public SingleSelectLookupModel(string propertyName, Type propertyType, string selectedValue, string selectedText,
            bool editable)
            : this(propertyName, propertyType, selectedValue, selectedText, editable, false, null, null, null, null,
                null, null, null, null, new Dictionary<string, Attribute>()) { }

        public SingleSelectLookupModel(
            string propertyName,
            Type propertyType,
            string selectedValue,
            string selectedText,
            bool editable,
            bool deletableOnly,
            bool? exportable,
            bool? importable,
            bool? noValidation,
            string attributesStr,
            string validationAttributesStr,
            string lookupClassesStr,
            object entityModel,
            string lookupPropertyDisplayView,
            Dictionary<string, Attribute> attributes
        )
        {
            // Both checks throw ArgumentNullException before anything else is derived.
            PropertyName = propertyName ?? throw new ArgumentNullException(nameof(propertyName));
            PropertyType = propertyType ?? throw new ArgumentNullException(nameof(propertyType));
            // GenerateIdFromName replaces dots with underscores, so "Order.Customer" gives the tag
            // "Order_Customer".
            Tag = HtmlHelper.GenerateIdFromName(PropertyName);

            string lookupControllerAreaName;
            string lookupControllerName;
            if (!ControllerTools.GetAreaAndControllerNameForProperty(PropertyType, out lookupControllerAreaName,
                    out lookupControllerName) && Editable)
            {
                throw new Exception("Cannot determine controller and area for type '" + PropertyType.FullName + "'");
            }

            // The out values are stored even when the resolving call returned false.
            LookupControllerAreaName = lookupControllerAreaName;
            LookupControllerName = lookupControllerName;
            LookupPath = lookupControllerName;
            Editable = editable;
            DeletableOnly = deletableOnly;
            Exportable = exportable;
            Importable = importable;
            NoValidation = noValidation;
            AttributesStr = attributesStr;
            ValidationAttributesStr = validationAttributesStr;

            LookupClassesStr = lookupClassesStr;
            LookupPropertyDisplayView = lookupPropertyDisplayView;
            EntityModel = entityModel;
            Attributes = attributes;
            SelectedValue = selectedValue;
            SelectedText = selectedText;
        }
        #endregion
    }
}
