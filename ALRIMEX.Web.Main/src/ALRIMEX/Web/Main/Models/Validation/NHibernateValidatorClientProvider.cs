/*
 * Supplies MVC client-side validators for model metadata by asking a ClientValidationRuleHelper
 * for rules and wrapping any it returns in one NHibernateValidatorClientValidator. The explicit
 * ICustomClientValidatorProvider entry checks its arguments and then takes one of three paths.
 * Type-level metadata goes to GetValidatorsForType, which gathers the type's attributes. A
 * property whose container has attributes from ViewModelConfigurationHelper uses those. Any other
 * property uses the base AssociatedValidatorProvider discovery. Each path ends in the overridden
 * GetValidators, which is an iterator, so nothing runs until the result is enumerated.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using MiroLin.Web.Models.Validation;
using MiroLin.Web.ViewModelConfiguration;

namespace ALRIMEX.Web.Main.Models.Validation
{
    public class NHibernateValidatorClientProvider : AssociatedValidatorProvider, ICustomClientValidatorProvider
    {
        /// <summary>
        /// Static, so one lock serializes rule building across every provider instance, not just
        /// within one.
        /// </summary>
        private static readonly object _lockObj = new object();
        private readonly ClientValidationRuleHelper _clientValidationRuleHelper;

        /// <summary>
        /// Constructor
        /// </summary>
        public NHibernateValidatorClientProvider()
        {
            _clientValidationRuleHelper = new ClientValidationRuleHelper();
        }

        protected override IEnumerable<ModelValidator> GetValidators(ModelMetadata metadata, ControllerContext context,
            IEnumerable<Attribute> attributes)
        {
            lock (_lockObj)
            {
                var rules = _clientValidationRuleHelper.GetRules(metadata, context);
                // An empty rule set yields nothing, so the member gets no client validator from
                // this provider rather than an empty one.
                if (rules.Count != 0)
                {
                    yield return new NHibernateValidatorClientValidator(metadata, context, rules);
                }
            }
        }

        IEnumerable<ModelValidator> ICustomClientValidatorProvider.GetValidators(ModelMetadata metadata, ControllerContext context)
        {
            if (metadata == null)
            {
                throw new ArgumentNullException(nameof(metadata));
            }
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }
            // Metadata with no container type or no property name describes a whole model type,
            // not a property.
            if (metadata.ContainerType == null || string.IsNullOrEmpty(metadata.PropertyName))
            {
                // ReSharper disable once ExplicitCallerInfoArgument
                return GetValidatorsForType(metadata, context);
            }
            // Attributes registered for the container through view-model configuration take
            // precedence; when none come back, the base provider's own attribute discovery is used
            // instead.
            var attributes = ViewModelConfigurationHelper.GetAttributes(metadata.ContainerType);
            if (attributes != null)
            {
                return GetValidators(metadata, context, attributes);
            }
            // ReSharper disable once ExplicitCallerInfoArgument
            return GetValidators(metadata, context);
        }

        /// <summary>
        /// Method invoked when the metadata relates to a type rather than a property
        /// </summary>
        private IEnumerable<ModelValidator> GetValidatorsForType(ModelMetadata metadata, ControllerContext context)
        {
            List<Attribute> attrs = new List<Attribute>();
            var type = metadata.ModelType;
            // This descriptor provider also returns attributes declared on a MetadataTypeAttribute
            // buddy class, not only those on the type itself.
            var provider = new System.ComponentModel.DataAnnotations.AssociatedMetadataTypeTypeDescriptionProvider(type);
            var descriptor = provider.GetTypeDescriptor(type);
            var attrReadOnly = descriptor.GetAttributes();
            // The AttributeCollection is untyped, so its items are copied into a List<Attribute>
            // to match the GetValidators signature.
            foreach (Attribute a in attrReadOnly)
            {
                attrs.Add(a);
            }

            return GetValidators(metadata, context, attrs);
        }
    }
}
