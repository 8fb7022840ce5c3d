/*
 * Builds the string prefix for a metadata attribute from its id and the property's order, which is
 * read through PropertyOrderAttribute when only ModelMetadata is at hand.
 */
using System.Web.Mvc;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces {
    public static class MetadataAttributeHelper {
        public static string GetPrefix(ModelMetadata metadata, string attributeId) {
            var propertyOrder = PropertyOrderAttribute.GetOrder(metadata);

            return GetPrefix(attributeId, propertyOrder);
        }

        /// <summary>
        /// The order is formatted invariantly, so id "Lookup" with order 3 gives "Lookup_3"
        /// whatever the culture.
        /// </summary>
        public static string GetPrefix(string attributeId, int propertyOrder) {
            return attributeId + "_" + propertyOrder.ToStringInvariant();
        }
    }
}
