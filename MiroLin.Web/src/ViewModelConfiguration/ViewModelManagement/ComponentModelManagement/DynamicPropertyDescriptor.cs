/*
 * Wraps a property descriptor, or a getter and setter pair, under a name and attribute set of its
 * own, so a property can be renamed or given extra metadata without changing the entity. Reads go
 * through GetDelegate and DateTime values are converted from UTC to the user's time unless the
 * source property carries UTCDateTimeAttribute. Writes go through SetDelegate, and a missing
 * setter makes the property read-only.
 */
using System;
using System.Reflection;
using System.ComponentModel;

using MiroLin.Tools;
using MiroLin.BL.Localization;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ComponentModelManagement {
    public class DynamicPropertyDescriptor : PropertyDescriptor {
        private readonly Type _componentType;
        /// <summary>
        /// Protected so derived descriptors can set the type after construction, or change it when
        /// a value is read.
        /// </summary>
        protected Type _propertyType;

        public DynamicPropertyDescriptor(PropertyDescriptor sourcePropertyDescriptor, string name, Attribute[] attrs = null)
            : base(name, attrs) {
            // This constructor needs a source descriptor and copies its component type, property
            // type, getter and setter.
            this.SourcePropertyDescriptor = sourcePropertyDescriptor ?? throw new ArgumentNullException(nameof(sourcePropertyDescriptor));

            _componentType = sourcePropertyDescriptor.ComponentType;
            _propertyType = sourcePropertyDescriptor.PropertyType;
            this.GetDelegate = sourcePropertyDescriptor.GetValue;
            this.SetDelegate = sourcePropertyDescriptor.SetValue;
        }

        public DynamicPropertyDescriptor(PropertyDescriptor sourcePropertyDescriptor, Type componentType, string name, Type propertyType, DynamicGetValue getDelegate, DynamicSetValue setDelegate, Attribute[] attrs = null)
            : base(name, attrs) {
            // Here the source descriptor may be null; derived classes pass null delegates and set
            // their own after the base constructor runs.
            this.SourcePropertyDescriptor = sourcePropertyDescriptor;
            _componentType = componentType;
            _propertyType = propertyType;
            this.GetDelegate = getDelegate;
            this.SetDelegate = setDelegate;
        }

        public override Type PropertyType {
            get { return _propertyType; }
        }

        internal PropertyDescriptor SourcePropertyDescriptor { get; set; }

        protected DynamicGetValue GetDelegate { get; set; }
        protected DynamicSetValue SetDelegate { get; set; }

        internal Type SourcePropertyType {
            get { return this.SourcePropertyDescriptor.PropertyType; }
        }

        internal String SourcePropertyName {
            get { return this.SourcePropertyDescriptor.Name; }
        }

        internal AttributeCollection SourceAttributes {
            get {
                return this.SourcePropertyDescriptor.Attributes;
            }
        }

        public override bool CanResetValue(object component) {
            return false;
        }

        public override Type ComponentType {
            get { return _componentType; }
        }

        public override object GetValue(object component) {
            if (this.GetDelegate == null) {
                // Without a getter every read yields null.
                return null;
            }

            var value = this.GetDelegate(component);

            if (value != null && (this.PropertyType == typeof(DateTime) || this.PropertyType == typeof(DateTime?))) {
                // The UTC check looks up the source property by name on ComponentType through
                // TypeReflection.GetPropertyOrRaise, not on the component's runtime type.
                if (!TypeReflection.GetPropertyOrRaise(this.ComponentType, this.SourcePropertyName).IsDefined(typeof(UTCDateTimeAttribute))) {
                    value = DateTimeHelper.FromUTCToUserDateTime((DateTime)value);
                }
            }

            return value;
        }

        public override bool IsReadOnly {
            get { return this.SetDelegate == null; }
        }

        public override void ResetValue(object component) {
        }

        public override void SetValue(object component, object value) {
            this.SetDelegate?.Invoke(component, value);
        }

        public override bool ShouldSerializeValue(object component) {
            return true;
        }
    }
}
