using System.ComponentModel.DataAnnotations;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.ExportImport;

namespace MiroLin.Web.Extenders
{
    public static class StructureFieldsHelper
    {
        /// <summary>
        /// The detailed hint of a property path: its full caption (every step of the path) and, when the property has
        /// one, its description; parts are joined by newLine. Null for a path that does not resolve.
        /// </summary>
        public static string GetDetailedHint(string propertyPath, string newLine)
        {
            var ppi = PropertyPathInfo.TryCreatePropertyPathInfo(propertyPath);
            if (ppi is null) return null;
            var caption = LocalizationHelper.GetPropertyCaption(ppi, true);
            var description = ppi.PropertyEntityType?.GetProperty(ppi.PropertyName)?.GetCustomAttributes(typeof(DisplayAttribute), true) is DisplayAttribute[] d && d.Length > 0
                ? d[0].GetDescription() : null;
            return string.IsNullOrEmpty(description) ? caption : caption + newLine + description;
        }

        /// <summary>
        /// The detailed hint of a structure's row field: that of its property path from the structure's entity (null for
        /// a field that is no property).
        /// </summary>
        public static string GetDetailedHint(StructureRowField field, string newLine) => field.FieldType == StructureFieldType.Property
            ? GetDetailedHint(PropertyPathInfo.TryCreatePropertyPathInfo(field.Owner?.EntityType, field.Path)?.PropertyPathWithRoot, newLine) : null;
    }
}
