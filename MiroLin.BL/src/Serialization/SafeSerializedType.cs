/*
 * Wraps a Type so that it converts to and from an id in ClassesByIdRegistry: ToString and the Guid
 * conversion look up the type's id, and the explicit conversions from Guid or string look the type
 * up by that id. Equality and hashing go by the wrapped Type alone, and a default instance holds a
 * null Type that hashes to 0.
 */
using System;
using MiroLin.Tools;

namespace MiroLin.BL.Serialization
{
    /// <summary>
    /// A type written by its class id (ClassIdAttribute) instead of its name, so serialized data can only
    /// name registered classes.
    /// </summary>
    public readonly struct SafeSerializedType : IEquatable<SafeSerializedType>
    {
        public Type Type { get; }

        public SafeSerializedType(Type type) => Type = type;

        /// <summary>
        /// Closes EntityWithExtenders&lt;,&gt; over the wrapped type and the first type argument of
        /// the IEntity&lt;&gt; interface found on it.
        /// </summary>
        public Type GetEntityWithExtendersType() =>
            typeof(EntityWithExtenders<,>).MakeGenericType(Type, Type.GetImplementedGenericInterface(typeof(IEntity<>)).GetGenericArguments()[0]);

        public override string ToString() => ClassesByIdRegistry.GetIdByTypeAsStr(Type);

        public bool Equals(SafeSerializedType other) => Type == other.Type;
        public override bool Equals(object obj) => obj is SafeSerializedType other && Equals(other);
        public override int GetHashCode() => Type?.GetHashCode() ?? 0;

        public static implicit operator Type(SafeSerializedType t) => t.Type;
        public static explicit operator SafeSerializedType(Type type) => new SafeSerializedType(type);
        public static implicit operator Guid(SafeSerializedType t) => ClassesByIdRegistry.GetIdByTypeAsGuid(t.Type);
        public static explicit operator SafeSerializedType(Guid id) => new SafeSerializedType(ClassesByIdRegistry.GetTypeById(id));
        public static explicit operator SafeSerializedType(string id) => new SafeSerializedType(ClassesByIdRegistry.GetTypeById(id));
    }
}
