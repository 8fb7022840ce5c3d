/*
 * Builds MVC model metadata on top of the data-annotations provider. It creates the base metadata
 * first and then applies each IMetadataAttribute found on the property. A PropertyHintAttribute
 * becomes tooltip help text unless the property is a hidden input: it either updates an existing
 * HelpTextAttribute or adds a new one. Decimal properties without an edit format get one from the
 * declaring entity's decimal configuration, and an empty display name is replaced by the localized
 * property caption. GetMetadataForProperties prepares ViewModelFactory for the container and
 * property path before it hands over to the base provider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using PropertyDescriptor = System.ComponentModel.PropertyDescriptor;

namespace MiroLin.Web.ViewModelConfiguration.Metadata
{
    /// <summary>
    /// Метаинформация о моделях для MVC
    /// </summary>
    public class EntityModelMetadataProvider : DataAnnotationsModelMetadataProvider
    {
        /// <summary>
        /// The order of steps matters. The first PropertyOrderAttribute is processed before all
        /// other metadata attributes, and the decimal format and display-name fallback run last so
        /// they see what the attributes set.
        /// </summary>
        protected override ModelMetadata CreateMetadata(
            IEnumerable<Attribute> attributes,
            Type containerType,
            Func<object> modelAccessor,
            Type modelType,
            string propertyName)
        {
            // Without a model type there is nothing to describe, so null is returned and the base
            // provider is never called.
            if (modelType == null)
            {
                return null;
            }
            // The attributes are materialized once because they are enumerated several times
            // below.
            var readOnlyAttributes = attributes.AsReadOnlyCollection();
            var metadata = base.CreateMetadata(readOnlyAttributes, containerType, modelAccessor, modelType, propertyName);
            // A List is used so that a generated HelpTextAttribute can be appended and Find and
            // ForEach can be called.
            var metadataAttributes = readOnlyAttributes.OfType<IMetadataAttribute>().ToList();
            var hintAttribute = readOnlyAttributes.FirstOrDefault(a => a is PropertyHintAttribute) as PropertyHintAttribute;
            if (hintAttribute != null && !readOnlyAttributes.Any(a => a is HiddenInputAttribute))
            {
                const string tooltipFormat =
                    "<div class=\"tooltip bigger\" role=\"tooltip\"><div class=\"arrow\"></div><div class=\"tooltip-inner\"></div></div>";
                // Line breaks in the localized hint become HTML breaks so that multiline hints
                // show in the tooltip markup.
                var helpText = hintAttribute.GetLocalizedMessage().Replace(Environment.NewLine, "<br/>");
                var attributeInitializer = metadataAttributes.Find(a => a is HelpTextAttribute) as HelpTextAttribute;
                if (attributeInitializer != null)
                {
                    // An existing HelpTextAttribute is handed the hint instead of being replaced
                    // by a new attribute.
                    attributeInitializer.ModifyByPropertyHint(helpText);
                }
                else
                {
                    // The new attribute joins the list, so the ForEach below processes it like any
                    // declared one, with the tooltip markup above and "top" placement.
                    metadataAttributes.Add(new HelpTextAttribute(
                        helpText,
                        true,
                        tooltipFormat,
                        "top",
                        TooltipFloating.None,
                        SettingOption.Replace));
                }
            }
            // Only the first PropertyOrderAttribute found is applied here, ahead of all the
            // others.
            var orderAttr = metadataAttributes.Find(a => a is PropertyOrderAttribute) as PropertyOrderAttribute;
            if (orderAttr != null)
            {
                orderAttr.Process(metadata);
            }
            metadataAttributes
                .ForEach(x =>
                {
                    // Every PropertyOrderAttribute is skipped in this pass, so only the first one
                    // ever takes effect.
                    if (x is PropertyOrderAttribute)
                    {
                        return;
                    }
                    x.Process(metadata);
                });

            // MVC's editor writes a decimal with two places: it is written with the configured decimals of the entity declaring it, else with all its value holds.
            if (metadata.EditFormatString == null && modelType.GetUnderlyingTypeIfNullable() == typeof(decimal))
            {
                // The declaring type of the named public property is taken so that an inherited
                // property is configured on the entity that declares it. It is null when there is
                // no container or no such property.
                var entityType = containerType?.GetProperties().FirstOrDefault(p => p.Name == propertyName)?.DeclaringType;
                // Types from dynamic assemblies are excluded. For example, 3 configured decimals
                // give "{0:F3}", while no configuration gives "{0:0.00" plus 26 '#', which shows
                // at least 2 and at most 28 decimals.
                metadata.EditFormatString = entityType is { Assembly: { IsDynamic: false } } && PropertyPathInfo.TryCreatePropertyPathInfo(entityType, propertyName) is { } ppi
                    && EntityConfigurationHelper.TryGetDecimalConfiguration(ppi, out var decimals) ? "{0:F" + decimals.ToStringInvariant() + "}" : "{0:0.00" + new string('#', 26) + "}";
            }

            // The property name is passed as the default caption for when localization has none.
            metadata.DisplayName = metadata.DisplayName.IsNullOrWhiteSpace()
                ? LocalizationHelper.GetPropertyCaption(containerType, propertyName, propertyName)
                : metadata.DisplayName;
            return metadata;
        }

        /// <summary>
        /// Returns plain data-annotations metadata, without any of the hint, attribute, decimal or
        /// caption handling done in CreateMetadata.
        /// </summary>
        public ModelMetadata CreateMetadataEx(
            IEnumerable<Attribute> attributes,
            Type containerType,
            Func<object> modelAccessor,
            Type modelType,
            string propertyName)
        {
            return base.CreateMetadata(attributes, containerType, modelAccessor, modelType, propertyName);
        }

        /// <summary>
        /// The factory is prepared before the base provider is asked for the property metadata.
        /// </summary>
        public IEnumerable<ModelMetadata> GetMetadataForProperties(object container, Type containerType, string propertyPath, bool isInExtender = false)
        {
            ViewModelFactory.PrepareForGettingPropertiesMetadata(containerType, propertyPath, isInExtender);
            return base.GetMetadataForProperties(container, containerType);            
        }
    }
}
