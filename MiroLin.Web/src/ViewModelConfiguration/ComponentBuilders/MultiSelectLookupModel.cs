/*
 * Validates and stores what a multi-select lookup needs. The main constructor rejects a null
 * property name or type, derives the element id tag from the name, and resolves the lookup
 * controller and area for the property type. Enum types and types implementing IListEntityEnum
 * skip that resolution. When a detail sub-property is supplied, it also resolves a detail
 * controller and a title. All other flags and strings are copied unchanged, and every property
 * keeps a public setter, so callers can still alter any of them after construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using MiroLin.Web.Controllers.Tools;

namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders
{
    /// <summary>
    /// Data passed to the multi-select lookup templates, with an optional detail controller for a
    /// sub-property.
    /// </summary>
    public class MultiSelectLookupModel
    {
        public const string MULTI_SELECT_LOOKUP_KENDO = "MultiSelectLookupKendo";
        public const string MULTI_SELECT_LOOKUP = "MultiSelectLookup";

        #region Properties

        /// <summary>
        /// Neither constructor assigns this, so it stays null unless set afterwards.
        /// </summary>
        public ModelMetadata Metadata { get; set; }
        public string LookupControllerName { get; set; }
        public string LookupControllerAreaName { get; set; }

        /// <summary>
        /// Set from PropertyName with MVC's id generation; with the default dot replacement,
        /// "Order.Customer" becomes "Order_Customer".
        /// </summary>
        public string Tag { get; set; }
        public string PropertyName { get; set; }
        public Type PropertyType { get; set; }

        public string DisplayName { get; set; }
        public bool SuppressLabel { get; set; }

        public string DetailControllerName { get; set; }
        public string DetailControllerAreaName { get; set; }

        public string ClientDetailTemplateId { get; set; }
        public string DetailTitle { get; set; }
        public PropertyPathInfo DetailSubPropertyInfo { get; set; }

        public string ValidationAttributesStr { get; set; }
        public string AttributesStr { get; set; }

        public bool Editable { get; set; }
        public bool DeletableOnly { get; set; }
        /// <summary>
        /// The minimal constructor passes null for this and the next three flags, so null here
        /// means "not specified", which is distinct from false.
        /// </summary>
        public bool? Exportable { get; set; }
        public bool? Importable { get; set; }
        public bool? DisplayViewCommand { get; set; }
        public bool? DisplayLayouts { get; set; }

        /// <summary>
        /// The caller's collection is assigned directly, null included.
        /// </summary>
        public IReadOnlyCollection<object> SelectedIds { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Forces outside code through the public constructors, which run the null checks and the
        /// controller resolution.
        /// </summary>
        private MultiSelectLookupModel() { }

        /// <summary>
        /// Minimal form: no export, import, view command, layout or detail settings.
        /// </summary>
        public MultiSelectLookupModel(string propertyName, Type propertyType, string displayName,
            IReadOnlyCollection<object> selectedIds, bool editable) : this(propertyName, propertyType, displayName,
            selectedIds, editable, false, null, null, null, null, null, null, null, null) { }

        /// <summary>
        /// The null checks come first because PropertyType is needed by the controller lookup that
        /// follows.
        /// </summary>
        public MultiSelectLookupModel(
            string propertyName,
            Type propertyType,
            string displayName,
            IReadOnlyCollection<object> selectedIds,
            bool editable,
            bool deletableOnly,
            bool? exportable,
            bool? importable,
            bool? displayViewCommand,
            bool? displayLayouts,
            PropertyPathInfo detailSubPropertyInfo,
            string detailTitle,
            string attributesStr,
            string validationAttributesStr
        )
        {
            PropertyName = propertyName ?? throw new ArgumentNullException(nameof(propertyName));
            PropertyType = propertyType ?? throw new ArgumentNullException(nameof(propertyType));
            Tag = HtmlHelper.GenerateIdFromName(PropertyName);

            // Initialized to null because the && chain short-circuits for enums and
            // IListEntityEnum types. For an enum property, GetAreaAndControllerNameForProperty
            // never runs and both names stay null.
            string lookupControllerAreaName = null;
            string lookupControllerName = null;
            // Enum-like types and enums need no lookup controller; any other type without one
            // throws.
            if (!PropertyType.IsImplementInterface(typeof(IListEntityEnum)) && !PropertyType.IsEnum &&
                !ControllerTools.GetAreaAndControllerNameForProperty(PropertyType, out lookupControllerAreaName,
                    out lookupControllerName))
            {
                throw new Exception("Cannot determine controller and area for type '" + PropertyType.FullName + "'");
            }

            LookupControllerName = lookupControllerName;
            LookupControllerAreaName = lookupControllerAreaName;
            // Falls back to the controller name as the caption, which is null for enum types.
            DisplayName = displayName ?? lookupControllerName;
            // Without a sub-property, DetailSubPropertyInfo, DetailTitle and both detail
            // controller fields all remain null.
            if (detailSubPropertyInfo is not null)
            {
                DetailSubPropertyInfo = detailSubPropertyInfo;
                Type detailType = DetailSubPropertyInfo.PropertyType;
                // For a generic type such as a list the first type argument is used, otherwise the
                // type itself.
                var detailListType =
                    detailType.GetGenericArguments().ElementAtOrDefault(0) ??
                    detailType; //if it's list, let the second param be at 0, otherwise --> property itself

                string detailControllerAreaName;
                string detailControllerName;
                // A failure throws before any detail property is assigned, so construction aborts
                // with no partial detail state kept.
                if (!ControllerTools.GetAreaAndControllerNameForProperty(detailListType, out detailControllerAreaName,
                    out detailControllerName))
                {
                    throw new Exception("Cannot determine controller and area for type '" + detailListType.FullName +
                                        "'");
                }
                // An explicit title wins over the localized caption of the sub-property.
                DetailTitle = detailTitle ??
                              LocalizationHelper.GetPropertyCaption(DetailSubPropertyInfo, false);
                DetailControllerName = detailControllerName;
                DetailControllerAreaName = detailControllerAreaName;
            }

            // These values are stored exactly as given, with no checks or defaults applied.
            Editable = editable;
            DeletableOnly = deletableOnly;
            Exportable = exportable;
            Importable = importable;
            DisplayViewCommand = displayViewCommand;
            DisplayLayouts = displayLayouts;
            SelectedIds = selectedIds;

            AttributesStr = attributesStr;
            ValidationAttributesStr = validationAttributesStr;
        }

        #endregion
    }
}
