/*
 * Supplies System.ComponentModel descriptions of entity types that follow a view model
 * configuration, so MVC sees a reshaped list of properties and extra class attributes. A
 * configuration is chosen from the current view model id, or passed in fixed through the Vmc
 * variants. For each description the original properties are filtered by the exclude list, then
 * each configured property replaces its original with a wrapper that carries merged attributes and
 * sometimes a new name, and last, indexed properties for entity extenders are added. The owner
 * path in ViewModelFactory.ComponentPropertyName narrows which configured properties apply, and
 * its lookup also sets the in-extender flag read later.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using System.Collections;
using MiroLin.BL.NhibTune;
using MiroLin.BL;
using MiroLin.Tools;
using System.Linq;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;
using System.Reflection;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ComponentModelManagement {
    public class EntityCustomTypeDescriptor : CustomTypeDescriptor {
        /// <summary>
        /// Null until GetOwnerPropertyName has run with a non-blank extenders property name;
        /// IsInExtender reads null as false.
        /// </summary>
        protected bool? _isInExtender;

        public EntityCustomTypeDescriptor(ICustomTypeDescriptor parent, Type objectType, string viewModelId)
            : base(parent) {
            if(objectType == null) {
                throw new ArgumentNullException(nameof(objectType));
            }

            // With a blank id neither ObjectType nor ViewModelConfiguration is set, so this
            // descriptor passes the parent's attributes and properties through unchanged.
            if(string.IsNullOrWhiteSpace(viewModelId)) {
                return;
            }

            // NHibernate proxy types are replaced by their base type, so the configuration and
            // later type comparisons use the mapped entity class.
            this.ObjectType = objectType.IsNHibProxy() ? objectType.BaseType : objectType;
            this.ViewModelConfiguration = ViewModelConfigurationHelper.GetConfiguration(viewModelId, this.ObjectType);
        }

        internal ComplexTypeViewModelConfiguration ViewModelConfiguration { get; set; }
        protected Type ObjectType { get; set; }
        protected bool IsInExtender {
            get {
                return this._isInExtender ?? false;
            }
        }

        public override AttributeCollection GetAttributes() {
            if(this.ViewModelConfiguration == null) {
                return base.GetAttributes();
            }

            var originalAttributes = base.GetAttributes();
            var vmcAttributes = this.ViewModelConfiguration.Attributes;

            if (vmcAttributes != null && vmcAttributes.Count > 0) {
                // Configured attributes come after the type's own attributes in the returned
                // collection.
                List<Attribute> result = new List<Attribute>(originalAttributes.Cast<Attribute>());
                result.AddRange(vmcAttributes);
                return new AttributeCollection(result.ToArray());
            }

            return originalAttributes;
        }

        /// <summary>
        /// For each original property holding an extenders dictionary on an entity with extenders,
        /// adds one indexed, read-only descriptor per extender type. For a Dictionary property
        /// named X and extender index 1 the new name is "X[1].Value"; for other extenders
        /// collections it is "X[1]". An extender type that already appears as the type of an
        /// original property is skipped.
        /// </summary>
        private void AddEnumerablePropertiyDescriptors(List<PropertyDescriptor> originalProperties, IList<PropertyDescriptor> newProperties) {
            if(this.ViewModelConfiguration.ModelType == null) {
                return;
            }

            var extenderTypes = this.ObjectType.GetExtenderTypes();
            if(extenderTypes.Count == 0) {
                return;
            }

            foreach(PropertyDescriptor property in originalProperties) {
                if(property.PropertyType.IsExtendersDictionary() && property.ComponentType.IsEntityWithExtenders()) {
                    var propName = property.Name;
                    var valuePart = property.PropertyType.IsGenericTypeOf(typeof(Dictionary<,>)) ? ".Value" : string.Empty;

                    for(int i = 0; i < extenderTypes.Count; i++) {
                        if (originalProperties.Find(pd => pd.PropertyType == extenderTypes[i]) == null) {
                            newProperties.Add(new EnumerableDynamicPropertyDescriptor(property, property.ComponentType, propName + "[" + i.ToStringInvariant() + "]" + valuePart, extenderTypes[i]));
                        }
                    }
                }
            }
        }

        private bool TryGetOldPropertyDescriptor(List<PropertyDescriptor> originalProperties, PropertyMetadataDescriptor propertyMetadataDescriptor, out PropertyDescriptor oldPropertyDescriptor) {
            oldPropertyDescriptor = null;

            foreach(var original in originalProperties) {
                // Only originals declared on the owner type named by the configuration, or on a
                // base type of ObjectType, can be matched.
                if(original.ComponentType != propertyMetadataDescriptor.OwnerPropertyType && !original.ComponentType.IsAssignableFrom(this.ObjectType)) {
                    continue;
                }

                // Both casts bind at compile time to the DynamicPropertyDescriptor overload, which
                // matches a wrapper by its source property and gives false for a null cast result;
                // the last call matches any descriptor by its own type and case-insensitive name.
                // The first match in list order wins.
                if (IsPropertyDeacriptorTheSame(original as ChildIdDynamicPropertyDescriptor, propertyMetadataDescriptor) ||
                    IsPropertyDeacriptorTheSame(original as DynamicPropertyDescriptor, propertyMetadataDescriptor) ||
                    IsPropertyDeacriptorTheSame(original, propertyMetadataDescriptor)) {
                    oldPropertyDescriptor = original;
                    break;
                }
            }

            return (oldPropertyDescriptor != null);
        }

        private static bool IsPropertyDeacriptorTheSame(PropertyDescriptor pd, PropertyMetadataDescriptor propertyMetadataDescriptor) {
            return pd.PropertyType == propertyMetadataDescriptor.PropertyType &&
                   string.Equals(pd.Name, propertyMetadataDescriptor.PropertyName, System.StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsPropertyDeacriptorTheSame(DynamicPropertyDescriptor pd, PropertyMetadataDescriptor propertyMetadataDescriptor) {
            return pd != null &&
                   pd.SourcePropertyType == propertyMetadataDescriptor.PropertyType &&
                   string.Equals(pd.SourcePropertyName, propertyMetadataDescriptor.PropertyName, System.StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Unwraps a dynamic descriptor to the descriptor it wraps, so the new wrapper is built on
        /// the original property and wrappers do not nest.
        /// </summary>
        private static PropertyDescriptor GetSourcePropertyDescriptor(PropertyDescriptor oldPropertyDescriptor) {
            var childIdPropertyDescriptor = oldPropertyDescriptor as ChildIdDynamicPropertyDescriptor;
            if(childIdPropertyDescriptor != null) {
                return childIdPropertyDescriptor.SourcePropertyDescriptor;
            }

            var dyPropertyDescriptor = oldPropertyDescriptor as DynamicPropertyDescriptor;
            if (dyPropertyDescriptor != null) {
                return dyPropertyDescriptor.SourcePropertyDescriptor;
            }

            return oldPropertyDescriptor;
        }

        private void ProcessProperty(List<PropertyDescriptor> originalProperties, IList<PropertyDescriptor> newProperties, PropertyMetadataDescriptor propertyMetadataDescriptor) {
            PropertyDescriptor oldPropertyDescriptor;
            if (!this.TryGetOldPropertyDescriptor(originalProperties, propertyMetadataDescriptor, out oldPropertyDescriptor)) {
                return;
            }

            // Removal is by reference, and the replacement is appended, so reshaped properties
            // move to the end of the list in configuration order.
            newProperties.Remove(oldPropertyDescriptor);

            oldPropertyDescriptor = GetSourcePropertyDescriptor(oldPropertyDescriptor);
            var newPropertyDescriptor = GetNewPropertyDescriptorBy(oldPropertyDescriptor, propertyMetadataDescriptor);
            newProperties.Add(newPropertyDescriptor);
        }

        private static PropertyDescriptor GetNewPropertyDescriptorBy(PropertyDescriptor propertyDescriptor, PropertyMetadataDescriptor propertyMetadataDescriptor) {
            // The wrapped descriptor's attributes come first and the configured ones are appended
            // after them.
            var attrs = propertyDescriptor.Attributes.OfType<Attribute>().ToList();
            attrs.AddRange(propertyMetadataDescriptor.GetAttributesOfType<Attribute>());
            var atts = attrs.ToArray();

            var sslAtt = propertyMetadataDescriptor.GetAttributesOfType<ConventionalAttributePropertyDescriptors.SingleSelectLookupAttribute>().FirstOrDefault();
            var ddlAtt = propertyMetadataDescriptor.GetAttributesOfType<ConventionalAttributePropertyDescriptors.DropDownListEntityAttribute>().FirstOrDefault();

            // Properties declared on an EntityWithExtenders type always get a plain wrapper under
            // the same name, even if a lookup attribute is configured.
            if(propertyDescriptor.ComponentType.IsGenericTypeOf(typeof(EntityWithExtenders<,>))){
                return new DynamicPropertyDescriptor(propertyDescriptor, propertyDescriptor.Name, atts);
            } else if (sslAtt != null) {
                // A single-select lookup property named Owner becomes an id property named
                // "Owner_SSL_Id"; a drop-down over an entity type becomes "Owner_DDL_Id".
                return new ChildIdDynamicPropertyDescriptor(propertyDescriptor, propertyDescriptor.ComponentType, propertyDescriptor.Name + "_SSL_Id", atts);
            } else if (ddlAtt?.SourceEntityType.IsEnum == false) {
                return new ChildIdDynamicPropertyDescriptor(propertyDescriptor, propertyDescriptor.ComponentType, propertyDescriptor.Name + "_DDL_Id", atts);
            }

            return new DynamicPropertyDescriptor(propertyDescriptor, propertyDescriptor.Name, atts);
        }

        /// <summary>
        /// Returns the component path only when ViewModelFactory.ComponentPropertyName holds an
        /// entry keyed by ObjectType, otherwise null. With extenders property name "Ext", the path
        /// "Ext.Address" sets the in-extender flag and yields "Address"; a configured view model
        /// prefix "P" then gives "P.Address". This call sets _isInExtender, so it must run before
        /// IsInExtender is read.
        /// </summary>
        private string GetOwnerPropertyName() {
            var extendersProrepertyName = BasePropertyHelper.GetExtendersNameOfEntityWithExtenders();
            string result;
            var componentPropertyName = ViewModelFactory.ComponentPropertyName;

            if(componentPropertyName == null || !componentPropertyName.Value.HasValue || componentPropertyName.Value.Value.Key != this.ObjectType) {
                return null;
            }

            if (string.IsNullOrWhiteSpace(extendersProrepertyName)) {
                result = componentPropertyName.Value.Value.Value;
            } else {
                var pathToChildPropTmp = componentPropertyName.Value.Value.Value;
                // The path counts as inside the extender only when it starts with the extenders
                // name followed by a dot, compared with invariant culture.
                this._isInExtender = pathToChildPropTmp.IndexOf(extendersProrepertyName + ".", StringComparison.InvariantCulture) == 0;
                result = this._isInExtender.GetValueOrDefault() ? pathToChildPropTmp.Substring(extendersProrepertyName.Length + 1) : pathToChildPropTmp;
            }

            if (!string.IsNullOrWhiteSpace(result)) {
                var prefix = this.ViewModelConfiguration.Attributes.OfType<ViewModelAttributes.ViewModelPrefixAttribute>().FirstOrDefault()?.Prefix;

                if(!string.IsNullOrWhiteSpace(prefix)) {
                    return prefix + "." + result;
                }
            }

            return result;
        }

        /// <summary>
        /// Keeps the metadata descriptors owned by ObjectType; a non-blank component name further
        /// requires an exact, case-sensitive match on the owner property name, and a blank one
        /// keeps all of them.
        /// </summary>
        private IReadOnlyCollection<PropertyMetadataDescriptor> GetPropertiesFrom(IEnumerable<PropertyMetadataDescriptor> list, string componentPropertyName) {
            return list.Where(pd => this.ObjectType == pd.OwnerPropertyType &&
                                                  (string.IsNullOrWhiteSpace(componentPropertyName) || String.CompareOrdinal(pd.OwnerPropertyName, componentPropertyName) == 0))
                       .ToList();
        }

        private PropertyDescriptorCollection GetViewModelProperties(PropertyDescriptorCollection originalProperties) {
            var componentPropertyName = this.GetOwnerPropertyName();

            var excludeList = this.GetPropertiesFrom(this.ViewModelConfiguration.ExcludePropertyiesDescriptors, componentPropertyName);
            // Excluded properties are removed by type and case-insensitive name; since matching
            // later runs on this filtered list, an excluded property cannot be brought back by a
            // configured one.
            var origianlPromList = originalProperties
                .Cast<PropertyDescriptor>()
                .Where(p => !excludeList.Any(ex => ex.PropertyType == p.PropertyType && string.Equals(ex.PropertyName, p.Name, StringComparison.OrdinalIgnoreCase)))
                .ToList();

            var preNewPromList = new List<PropertyDescriptor>(origianlPromList);
            IReadOnlyCollection<PropertyMetadataDescriptor> modifyPropList = Array.Empty<PropertyMetadataDescriptor>();

            // The main configuration's properties apply outside extenders or when the model type
            // is itself an entity extender; inside an extender the first extender configuration
            // with any matching property is used, and if none has one nothing is reshaped.
            if(string.IsNullOrWhiteSpace(componentPropertyName) || !this.IsInExtender || this.ViewModelConfiguration.ModelType.IsEntityExtender()) {
                modifyPropList = this.GetPropertiesFrom(this.ViewModelConfiguration.PropertyiesDescriptors, componentPropertyName);
            } else {
                foreach(var extenderKeyValue in this.ViewModelConfiguration.ExtendersVmConfigurations) {
                    modifyPropList = this.GetPropertiesFrom(extenderKeyValue.Value.PropertyiesDescriptors, componentPropertyName);
                    if(modifyPropList.Count > 0) {
                        break;
                    }
                }

            }

            foreach (var propertyMetadataDescriptor in modifyPropList) {
                this.ProcessProperty(origianlPromList, preNewPromList, propertyMetadataDescriptor);
            }

            this.AddEnumerablePropertiyDescriptors(origianlPromList, preNewPromList);

            // The collection is created read-only.
            return new PropertyDescriptorCollection(preNewPromList.ToArray(), true);
        }

        public override PropertyDescriptorCollection GetProperties() {
            if(this.ViewModelConfiguration != null) {
                return this.GetViewModelProperties(base.GetProperties());
            }

            return base.GetProperties();
        }

        /// <summary>
        /// Gives the parent's properties without applying the view model configuration.
        /// </summary>
        public PropertyDescriptorCollection GetBaseProperties() {
            return base.GetProperties();
        }

        public static PropertyDescriptorCollection GetProperties(Type type) {
            // The static IsCustomTypesExcluded flag is raised only for this lookup and is reset to
            // false in finally, also when the lookup throws.
            ViewModelFactory.IsCustomTypesExcluded = type.IsCustomProviderAdded();
            try {
                return TypeDescriptor.GetProvider(type).GetTypeDescriptor(type).GetProperties();
            } finally {
                ViewModelFactory.IsCustomTypesExcluded = false;
            }
        }
    }

    /// <summary>
    /// Creates a new descriptor on every request, using whatever view model id is current for the
    /// type at that moment.
    /// </summary>
    public sealed class CustomTypeDescriptionProvider : TypeDescriptionProvider {
        public CustomTypeDescriptionProvider(TypeDescriptionProvider parent)
            : base(parent) {
        }

        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance) {
            return new EntityCustomTypeDescriptor(base.GetTypeDescriptor(objectType, instance), objectType, ViewModelConfigurationHelper.GetCurrentViewModelId(objectType));
        }
    }

    public sealed class VmcEntityCustomTypeDescriptor : EntityCustomTypeDescriptor {
        public VmcEntityCustomTypeDescriptor(ICustomTypeDescriptor parent, Type objectType, ComplexTypeViewModelConfiguration viewModelConfiguration)
            : base(parent, objectType, null) {
            if(objectType == null) {
                throw new ArgumentNullException(nameof(objectType));
            }

            this.ObjectType = objectType.IsNHibProxy() ? objectType.BaseType : objectType;
            this.ViewModelConfiguration = viewModelConfiguration ?? throw new ArgumentNullException(nameof(viewModelConfiguration));
        }
    }

    /// <summary>
    /// Holds one configuration and applies it to every type it describes.
    /// </summary>
    public sealed class CustomVmcTypeDescriptionProvider : TypeDescriptionProvider {
        public CustomVmcTypeDescriptionProvider(TypeDescriptionProvider parent, ComplexTypeViewModelConfiguration viewModelConfiguration)
            : base(parent) {
            this.ViewModelConfiguration = viewModelConfiguration ?? throw new ArgumentNullException(nameof(viewModelConfiguration));
        }

        internal ComplexTypeViewModelConfiguration ViewModelConfiguration { get; set; }

        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance) {
            return new VmcEntityCustomTypeDescriptor(base.GetTypeDescriptor(objectType, instance), objectType, this.ViewModelConfiguration);
        }
    }
}
