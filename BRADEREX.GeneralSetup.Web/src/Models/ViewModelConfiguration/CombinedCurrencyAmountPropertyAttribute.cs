/*
 * Carries the settings for a combined currency-and-amount editor into MVC model metadata. The
 * extension method sets the property's custom data type to a view name and attaches an attribute.
 * That attribute holds the paths to the related currency, debit flag, direction, dependent amount
 * and currency value properties, plus read-only and mandatory flags and a direction converter.
 * When the attribute is processed, it stores itself in the metadata's additional values under a
 * fixed key, where the editor view can read it back.
 */
using System;
using MiroLin.BL.Direction;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace BRADEREX.GeneralSetup.Web.Models.ViewModelConfiguration
{
    using System.Web.Mvc;
    using MiroLin.Web.ViewModelConfiguration;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
    using MiroLin.Web.ViewModelConfiguration.Metadata;

    public sealed class CombinedCurrencyAmountPropertyAttribute : Attribute, IMetadataAttribute
    {
        /// <summary>
        /// Key under which Process stores the attribute in ModelMetadata.AdditionalValues, so
        /// readers must look it up with the same string.
        /// </summary>
        public const string KEY_NAME = "CombinedCurrencyAmountProperty";
        public PropertyPathInfo CurrencyPropertyPath { get; set; }
        public PropertyPathInfo CurrencyValuePropertyPath { get; set; }
        public PropertyPathInfo IsDebitPropertyPath { get; set; }
        public PropertyPathInfo DirectionPropertyPath { get; set; }
        public bool IsDebitReadOnly { get; set; }
        public bool IsCurrencyReadOnly { get; set; }
        public bool IsAmountReadOnly { get; set; }

        public bool IsCurrencyMandatory { get; set; }
        public PropertyPathInfo DependantAmountPath { get; set; }

        public IDirectionConverter DirectionConverter { get; set; }

        public CombinedCurrencyAmountPropertyAttribute(PropertyPathInfo currencyPropertyPath, PropertyPathInfo isDebitPropertyPath, IDirectionConverter directionConverter, PropertyPathInfo directionPropertyPath, bool currencyReadOnly, bool isDebitReadOnly, bool isAmountReadOnly, bool isCurrencyMandatory, PropertyPathInfo dependantAmountPath, PropertyPathInfo currencyValuePropertyPath)
        {
            CurrencyPropertyPath = currencyPropertyPath;
            IsDebitPropertyPath = isDebitPropertyPath;
            DirectionPropertyPath = directionPropertyPath;
            IsDebitReadOnly = isDebitReadOnly;
            IsCurrencyReadOnly = currencyReadOnly;
            IsAmountReadOnly = isAmountReadOnly;
            IsCurrencyMandatory = isCurrencyMandatory;
            DependantAmountPath = dependantAmountPath;
            DirectionConverter = directionConverter;
            CurrencyValuePropertyPath = currencyValuePropertyPath;
        }
        /// <summary>
        /// AdditionalValues is a dictionary, so Add throws if this key is already present on the
        /// same metadata instance.
        /// </summary>
        public void Process(ModelMetadata metadata)
        {
            if (metadata == null)
            {
                throw new ArgumentNullException("metadata");
            }
            metadata.AdditionalValues.Add(KEY_NAME, this);
        }
    }

    internal static class CombinedCurrencyAmountDescriptor
    {
        /// <summary>
        /// By default the debit flag is read-only and the currency is mandatory, while currency and
        /// amount stay editable. Arguments go to the attribute constructor in its own positional
        /// order, so currencyReadOnly lands in IsCurrencyReadOnly.
        /// </summary>
        internal static PropertyMetadataDescriptor SetCombinedCurrencyAmountProperty(this PropertyMetadataDescriptor propertyDescriptor, PropertyPathInfo currencyPropertyPath, PropertyPathInfo isDebitPropertyPath, IDirectionConverter converter, PropertyPathInfo directionPropertyPath = null, bool currencyReadOnly = false, bool isDebitReadOnly = true, bool isAmountReadOnly = false, bool isCurrencyMandatory = true, PropertyPathInfo dependantAmountPath = null, string viewName = null, PropertyPathInfo currencyValuePropertyPath = null)
        {
            // When no view name is given, the editor template "CurrencyAmount" is used.
            if (viewName == null)
            {
                viewName = "CurrencyAmount";
            }
            propertyDescriptor.SetCustomDataType(viewName).
                AddAttribute(new CombinedCurrencyAmountPropertyAttribute(currencyPropertyPath, isDebitPropertyPath, converter, directionPropertyPath, currencyReadOnly, isDebitReadOnly, isAmountReadOnly, isCurrencyMandatory, dependantAmountPath, currencyValuePropertyPath));

            return propertyDescriptor;
        }
    }
}
