/*
 * Configures a property for a Kendo multi-select. SetKendoMultiSelect adds an attribute with no
 * items URL. SetKendoMultiSelectCustom requires a URL and a generic property type whose first
 * generic argument implements IListEntityEnum. It always allows empty values and makes the field
 * not required. Process stores the attribute under "KendoMultiSelect".
 */
using System;
using System.Web.Mvc;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public sealed class KendoMultiSelectAttribute : Attribute, IMetadataAttribute
    {
        public const String Key = "KendoMultiSelect";

        public String GetItemsUrl { get; }
        public String PropertyTypeAdditionalValue { get; }
        public Boolean AllowEmtyValues { get; }
        public Boolean IsRequired { get; }

        /// <summary>
        /// Private, so every outside construction goes through a constructor that takes parameters.
        /// </summary>
        private KendoMultiSelectAttribute()
        {
        }

        public KendoMultiSelectAttribute(String propertyTypeAdditionalValue, Boolean allowEmptyVal = true, Boolean isRequired = false)
        {
            PropertyTypeAdditionalValue = propertyTypeAdditionalValue;
            AllowEmtyValues = allowEmptyVal;
            IsRequired = isRequired;
        }


        /// <summary>
        /// Chains to the shorter constructor, which sets the three shared values first; the URL is
        /// assigned afterwards.
        /// </summary>
        public KendoMultiSelectAttribute(String getItemsUrl, String propertyTypeAdditionalValue, Boolean allowEmptyVal  = true, Boolean isRequired = false) : this(propertyTypeAdditionalValue,allowEmptyVal, isRequired)
        {
            GetItemsUrl = getItemsUrl;
        }

        public void Process(ModelMetadata metadata)
        {
            if (metadata == null)
            {
                throw new ArgumentNullException(nameof(metadata));
            }
            metadata.AdditionalValues.Add(Key, this);
        }
    }

    public static class KendoMultiSelectAttributeDescriptor
    {
        public static PropertyMetadataDescriptor SetKendoMultiSelect(
            this PropertyMetadataDescriptor propertyDescriptor,
            String propertyTypeAdditionalValue = null,
            Boolean allowEmtyValues = true,
            Boolean isRequired = false
            )
        {
            if (propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }

            return propertyDescriptor.AddAttribute(new KendoMultiSelectAttribute(propertyTypeAdditionalValue, allowEmtyValues, isRequired));
        }

        public static PropertyMetadataDescriptor SetKendoMultiSelectCustom(
            this PropertyMetadataDescriptor propertyDescriptor,
            String getItemsUrl,
            String propertyTypeAdditionalValue = null
            )
        {
            if (propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }

            // The type check runs before the URL check. A string property fails because it is not
            // generic. For a generic type with several arguments, only the first is checked with
            // IsImplementInterface.
            if (!propertyDescriptor.PropertyType.IsGenericType || !propertyDescriptor.PropertyType.GetGenericArguments()[0].IsImplementInterface(typeof(IListEntityEnum)))
            {
                throw new ArgumentException("Property type should be ISet<> with generic argument type implementing IListEntityEnum interface");
            }
            // A null, empty or whitespace URL is rejected here, so a URL-less attribute comes only
            // from SetKendoMultiSelect.
            if (String.IsNullOrWhiteSpace(getItemsUrl))
            {
                throw new ArgumentException("Must not mbe empty.", nameof(getItemsUrl));
            }

            return propertyDescriptor.AddAttribute(new KendoMultiSelectAttribute(getItemsUrl, propertyTypeAdditionalValue, true, false));
        }
    }
}
