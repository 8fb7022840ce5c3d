/*
 * Lets a property descriptor carry a replacement type into MVC metadata: SetFakeType attaches the
 * attribute, and Process stores the type in ModelMetadata.AdditionalValues under "FakeType".
 */
using System;
using System.Web.Mvc;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;
using MiroLin.Tools;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement {
    public sealed class FakeTypeAttribute : Attribute, IMetadataAttribute {
        public const string FakeType = "FakeType";
        private readonly Type _type;

        public FakeTypeAttribute(Type type) {
            _type = type;
        }

        public void Process(ModelMetadata metadata) {
            if (metadata == null) {
                throw new ArgumentNullException(nameof(metadata));
            }

            // AdditionalValues is a dictionary, so processing the attribute twice for the same
            // metadata throws on the duplicate key.
            metadata.AdditionalValues.Add(FakeType, _type);
        }
    }

    public static class FakeTypePropertyDescriptor {
        /// <summary>
        /// Returns the same descriptor, so calls can be chained.
        /// </summary>
        public static PropertyMetadataDescriptor SetFakeType(this PropertyMetadataDescriptor propertyDescriptor, Type type) {
            if(propertyDescriptor == null) {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }

            propertyDescriptor.AddAttribute(new FakeTypeAttribute(type));
            return propertyDescriptor;
        }
    }
}
