/*
 * Exposes the id of a related record as a flat property beside the relation itself, so a form can
 * read and post only that id. Reads go from the component through the source descriptor to the
 * related object's list id property. Writes go the other way: a posted id is turned back into a
 * related object, either through RepositoryHelper.GetProxy for IEntity types or as a fresh
 * instance with only its id set. The id property is found by the name that GetListIdPropertyName
 * returns for the source type.
 */
using System;
using System.Reflection;
using System.ComponentModel;

using MiroLin.BL;
using MiroLin.BL.NhibTune;

using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Tools;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ComponentModelManagement {
    public class ChildIdDynamicPropertyDescriptor : DynamicPropertyDescriptor {
        private PropertyInfo _listIdPropertyInfo;

        public ChildIdDynamicPropertyDescriptor(PropertyDescriptor listPropertyDescriptor, Type componentType, string name, Attribute[] attrs = null)
            : base(listPropertyDescriptor, componentType, name, null, null, null, attrs) {
            // The base constructor gets a null property type, so the type is filled in here; this
            // needs SourcePropertyDescriptor, which the base constructor has already set.
            _propertyType = this.GetPropertyType();

            this.GetDelegate = this.GetPropertyValue;
            // A related record without a setter (one derived from another) is read-only: a posted id is not set on it.
            this.SetDelegate = listPropertyDescriptor.IsReadOnly ? null : SetPropertyValue;
        }

        /// <summary>
        /// Looked up once and cached; a null result is looked up again on the next read, since the
        /// cache only keeps non-null values.
        /// </summary>
        public PropertyInfo ListIdPropertyInfo {
            get { return _listIdPropertyInfo ?? (_listIdPropertyInfo = this.GetListIdPropertyInfo()); }
        }

        private PropertyInfo GetListIdPropertyInfo() {
            if (this.SourcePropertyDescriptor == null) {
                return null;
            }

            // The id property is searched on the related type, not on the component, with an
            // exact, case-sensitive name match.
            var sourceEntityType = this.SourcePropertyType;
            var listIdPropertyName = sourceEntityType.GetListIdPropertyName();

            if (!string.IsNullOrWhiteSpace(listIdPropertyName)) {
                var sourceProperties = sourceEntityType.GetProperties();
                return Array.Find(sourceProperties, p => String.CompareOrdinal(p.Name, listIdPropertyName) == 0);
            }

            return null;
        }

        private Type GetPropertyType() {
            if (this.ListIdPropertyInfo == null) {
                return null;
            }

            // A value-type id is widened to its nullable form, for example int to int?, so a
            // missing relation can read as null.
            if (this.ListIdPropertyInfo.PropertyType.IsValueType && this.ListIdPropertyInfo.PropertyType != typeof(string)) {
                return typeof(Nullable<>).MakeGenericType(this.ListIdPropertyInfo.PropertyType);
            }

            return this.ListIdPropertyInfo.PropertyType;
        }

        public object GetListPropertyValue(object component) {
            return this.SourcePropertyDescriptor.GetValue(component);
        }

        private object GetPropertyValue(object component) {
            // Returns null when the related type has no list id property, and also when the
            // component's relation is currently null.
            var sourcePropInfo = this.GetListIdPropertyInfo();
            if (sourcePropInfo == null) {
                return null;
            }

            var sourceValue = this.GetListPropertyValue(component);
            if (sourceValue == null) {
                return null;
            }

            return sourcePropInfo.GetValue(sourceValue, null);
        }

        private void SetPropertyValue(object component, object newvalue) {
            // The component property to write is matched to the source descriptor's name ignoring
            // case; when none matches, the posted value is dropped without error.
            var componentProperties = component.GetType().GetProperties();
            var pi = Array.Find(componentProperties, p => String.Equals(p.Name, this.SourcePropertyDescriptor.Name, StringComparison.OrdinalIgnoreCase));
            if (pi == null) {
                return;
            }

            // Null, the select's empty option ("-1", as a string id too), or a non-positive long, int or short id,
            // clears the relation instead of resolving a record.
            if (newvalue == null || Equals(newvalue, PropertyHelper.EmptyListItem.Value) || (newvalue is int && Convert.ToInt32(newvalue) <= 0) || (newvalue is short && Convert.ToInt16(newvalue) <= 0) || (newvalue is long && Convert.ToInt64(newvalue) <= 0)) {
                pi.SetValue(component, null, null);
                return;
            }

            var sourceType = this.SourcePropertyDescriptor.PropertyType;
            object source;

            // An IEntity relation is resolved by id through RepositoryHelper.GetProxy; any other
            // type needs a parameterless constructor, because Activator.CreateInstance builds an
            // empty instance that gets only its id set.
            if (sourceType.IsImplementInterface(typeof(IEntity))) {
                source = RepositoryHelper.GetProxy(sourceType, newvalue);
            } else {
                source = Activator.CreateInstance(sourceType);
                this.ListIdPropertyInfo.SetValue(source, newvalue);
            }

            pi.SetValue(component, source, null);
        }
    }
}
