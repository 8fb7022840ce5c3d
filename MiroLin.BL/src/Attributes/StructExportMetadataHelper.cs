/*
 * Gathers per-property export metadata from attributes and stores it on a record object. The
 * reflection overload asks every IStructExportMetadataProvider attribute on the property for
 * metadata about the exported object. It merges the pairs into the record's dictionary field under
 * the property's field name. The format lookups list what IStructExportFormatProvider attributes
 * offer, such as BY_CURRENCY from AmountForCurrencyAttribute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MiroLin.BL.Attributes
{

    /// <summary>
    /// Outer key is the property field name, inner key the metadata name.
    /// </summary>
    [Serializable]
    public class StructExportMetadataHelperDictType : Dictionary<string, Dictionary<string, object>> { }

    public static class StructExportMetadataHelper
    {
        public const string METADATA = nameof(METADATA);

        public static void IncorporateMetadata(IEnumerable<PropertyMetadata> mds, string propName,
            ref StructExportMetadataHelperDictType allMetadata)
        {
            if (mds != null)
            {
                foreach (var m in mds)
                {
                    // Created only when a first item arrives, so with no metadata a null
                    // dictionary stays null.
                    allMetadata = allMetadata ?? new StructExportMetadataHelperDictType();
                    if (!allMetadata.ContainsKey(propName))
                    {
                        allMetadata.Add(propName, new Dictionary<string, object>());
                    }

                    // A later item with the same name overwrites the earlier value.
                    allMetadata[propName][m?.MetadataName] = m?.MetadataValue;
                }
            }
        }

        public static void IncorporateMetadata(FieldInfo metadataField, object recordObject,
            PropertyPathInfo pInfo, object exportedObject, string formatSelected, byte structDecimalNumbers)
        {
            if (pInfo is null || metadataField == null || exportedObject == null)
            {
                return;
            }

            // Example: an amount exported with format BY_CURRENCY yields DecimalsNumber from its
            // currency, e.g. 2, giving metadata[fieldName]["DecimalsNumber"] = 2.
            var mds = pInfo.PropInfo.GetCustomAttributes().OfType<IStructExportMetadataProvider>().SelectMany(
                attr => attr.GetMetadata(exportedObject, formatSelected, structDecimalNumbers));
            var metadata = metadataField.GetValue(recordObject) as StructExportMetadataHelperDictType;
            IncorporateMetadata(mds, pInfo.PropertyPath_AsFieldName, ref metadata);
            // Written back because the ref call may have replaced a null field value with a new
            // dictionary.
            metadataField.SetValue(recordObject, metadata);
        }

        public static IReadOnlyCollection<string> GetAvailableFormatsForProperty(string propPath)
        {
            try
            {
                // Any exception while resolving the path yields an empty list.
                return GetAvailableFormatsForPropertyPath(propPath);
            }
            catch (Exception)
            {
                //Not critical
                return Array.Empty<string>();
            }
        }

        public static IReadOnlyCollection<string> GetAvailableFormatsForPropertyPath(PropertyPathInfo pInfo)
        {
            IReadOnlyCollection<string> availableFormats = pInfo?.TryGetPropInfo()?.GetCustomAttributes()?
                .OfType<IStructExportFormatProvider>().SelectMany(attr => attr.Formats).ToList();
            return availableFormats ?? Array.Empty<string>();
        }
    }
}
