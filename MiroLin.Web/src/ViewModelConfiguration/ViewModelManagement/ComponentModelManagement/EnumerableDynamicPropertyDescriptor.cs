/*
 * Exposes one element of an enumerable property, or one property of that element, as a separate
 * read-only property whose name encodes the position. The part of the name before the first dot is
 * passed to PropertyHelper.TryGetEnumerablePropertyInfoBy to obtain the element index, and the
 * part after it names a property to read on that element.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;

using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.Metadata;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ComponentModelManagement {
    public class EnumerableDynamicPropertyDescriptor : DynamicPropertyDescriptor {
        public EnumerableDynamicPropertyDescriptor(PropertyDescriptor listPropertyDescriptor, Type componentType, string name, Type propertyType)
            : base(listPropertyDescriptor, componentType, name, propertyType, null, null) {
            // Only a getter is set, so this descriptor is always read-only.
            this.GetDelegate = this.GetPropertyValue;
        }

        public object GetPropertyValue(object component) {
            (string elementPropName, int elementPropIndex) enumerablePi;

            var value = SourcePropertyDescriptor?.GetValue(component);
            if(!(value is IEnumerable enumerable)) {
                return null;
            }

            var dotPostfixIndex = Name.IndexOf('.');
            var enumerableProName = dotPostfixIndex > 0 ? Name.Substring(0, dotPostfixIndex) : Name;
            // The increment runs before the length is computed, so "X[0].Value" splits into "X[0]"
            // and "Value"; a name without a dot, or starting with one, has no postfix.
            var postfix = dotPostfixIndex > 0 ? Name.Substring(++dotPostfixIndex, Name.Length - dotPostfixIndex) : null;

            if (!PropertyHelper.TryGetEnumerablePropertyInfoBy(enumerableProName, out enumerablePi)) {
                return null;
            }

            var propIndex = 0;
            // The element is found by counting during enumeration; an index past the end, or a
            // null element at that index, gives null.
            var obj = enumerable.Cast<object>().FirstOrDefault(_ => propIndex++ == enumerablePi.elementPropIndex);
            if(obj == null) {
                return null;
            }

            if(string.IsNullOrWhiteSpace(postfix)) {
                // PropertyType follows the runtime type of the last value read; a null postfix
                // value leaves the previous type in place.
                this._propertyType = obj.GetType();
                return obj;
            }

            var postfixPropertyValue = obj.GetType().GetProperty(postfix)?.GetValue(obj, null);
            this._propertyType = postfixPropertyValue != null ? postfixPropertyValue.GetType() : this._propertyType;

            return postfixPropertyValue;
        }
    }
}
