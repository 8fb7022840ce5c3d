using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using NHibernate.Mapping.ByCode;

namespace ALRIMEX.Web.Main.Models.ReadOnlyModel
{
    /// <summary>Detail grids under the rows of a view: what each loads and its header.</summary>
    public static class DetailsHelper
    {
        /// <summary>
        /// The request of a detail grid: the rows of the detail collection's entity whose owner is the
        /// master row (its key comes from the row template, "#=Id#"), in the detail's saved view and
        /// filter; and that entity, whose controller loads the grid.
        /// </summary>
        public static (Dictionary<string, string> LinkModel, Type DetailModelType) GetDetailGridLinkModel(EntityViewParameters view, EntityViewDetailParameter detail)
        {
            if (view == null) throw new ArgumentNullException(nameof(view));
            if (detail == null) throw new ArgumentNullException(nameof(detail));

            var collection = detail.GetPropertyPathInfo();
            var detailType = collection.PropertyType.DetermineCollectionElementOrDictionaryValueType() ?? collection.PropertyType;
            PropertyPathInfo byOwner;
            // A detail member (AddDetailMember): the path is rooted at the detail entity and leads to the master.
            if (view.GetEntityType() != null && collection.RootEntityType != view.GetEntityType())
            {
                detailType = collection.RootEntityType;
                byOwner = new PropertyPathInfo(detailType, collection.PropertyPathFromRoot + ".Id");
            }
            else if (detailType.GetProperties().Any(p => p.Name == "Owner"))
                byOwner = new PropertyPathInfo(detailType, "Owner.Id");
            // A collection whose entities name no owner (a group's members): the master's key, anchored at the collection.
            else
                byOwner = new PropertyPathInfo(collection.RootEntityType, "Id", collection.PropertyPathFromRoot);
            var linkModel = new Dictionary<string, string>
            {
                ["filterRootEntity"] = byOwner.RootEntityType.AssemblyQualifiedName,
                ["filterPropertyPath"] = byOwner.PropertyPathFromRoot,
                ["filterAddValue"] = byOwner.AdditionalValue ?? byOwner.PropertyName,
                ["filterOperator"] = FilterOperator.Equal.ToStringEnum(),
                ["filterValue"] = "#=" + new PropertyPathInfo(view.GetEntityType() ?? collection.RootEntityType).PropertyPath_AsFieldName + "#",
                ["filterId"] = (detail.FilterId ?? 0).ToString(System.Globalization.CultureInfo.InvariantCulture),
                ["viewId"] = (detail.LayoutId ?? 0).ToString(System.Globalization.CultureInfo.InvariantCulture)
            };
            return (linkModel, detailType);
        }

        /// <summary>The detail collection's caption, as the tab or page of the grid shows it.</summary>
        public static string GetDetailGridLocalizedHeader(EntityViewDetailParameter detail) =>
            LocalizationHelper.GetPropertyCaption(detail.GetPropertyPathInfo());
    }
}
