/*
 * Holds a property's name and type together with the name and type of the property that owns it,
 * and compares instances by value across all four fields. Equals, GetHashCode and both operators
 * all go through the same four-field check, so equal instances hash alike. Setters are internal,
 * so only this assembly fills them in.
 */
using System;
using System.Collections.Generic;

namespace MiroLin.Web.ViewModelConfiguration {

    public struct PropertyMetadata : IEquatable<PropertyMetadata> {

        public string PropertyName { get; internal set; }

        public Type PropertyType { get; internal set; }

        public string OwnerPropertyName { get; internal set; }

        public Type OwnerPropertyType { get; internal set; }

        /// <summary>
        /// A null or any other boxed type returns false; a boxed PropertyMetadata is unboxed and
        /// compared field by field.
        /// </summary>
        public override bool Equals(object obj) {
            if (obj is PropertyMetadata) {
                PropertyMetadata other = (PropertyMetadata)obj;
                return this.Equals(other);
            }
            return false;
        }

        /// <summary>
        /// String fields compare ordinally and nulls match each other, so two default instances are
        /// equal.
        /// </summary>
        public bool Equals(PropertyMetadata other) {
            return this.PropertyName == other.PropertyName &&
                EqualityComparer<Type>.Default.Equals(this.PropertyType, other.PropertyType) &&
                this.OwnerPropertyName == other.OwnerPropertyName &&
                EqualityComparer<Type>.Default.Equals(this.OwnerPropertyType, other.OwnerPropertyType);
        }

        public override int GetHashCode() {
            var hashCode = -851257834;
            // Each step multiplies the running hash and adds the next field's hash, so field order
            // matters; overflow wraps in the default unchecked context.
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(PropertyName);
            hashCode = hashCode * -1521134295 + EqualityComparer<Type>.Default.GetHashCode(PropertyType);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(OwnerPropertyName);
            hashCode = hashCode * -1521134295 + EqualityComparer<Type>.Default.GetHashCode(OwnerPropertyType);
            return hashCode;
        }

        /// <summary>
        /// Structs cannot be null, so no null check is needed before calling Equals.
        /// </summary>
        public static bool operator ==(PropertyMetadata left, PropertyMetadata right) {
            return left.Equals(right);
        }

        public static bool operator !=(PropertyMetadata left, PropertyMetadata right) {
            return !(left == right);
        }
    }
}
