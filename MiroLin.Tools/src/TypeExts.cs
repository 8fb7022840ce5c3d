/*
 * Reflection helpers that answer questions about a Type: whether it is a collection, which open
 * generic definition it or one of its interfaces or base classes is built from, what its default
 * value is and whether it carries an attribute. Many checks compare GetGenericTypeDefinition()
 * against an open type such as typeof(List<>), looking at interfaces, the type itself and the
 * BaseType chain in varying order. Attribute lookups go through one static delegate built by
 * CacheHelper.MemoizeGlobal, and type paths come from ClassesByIdRegistry when the type has an
 * entry there.
 */
using System.Collections;
using MiroLin.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Castle.Components.DictionaryAdapter;

namespace MiroLin.Tools {
    public static class TypeExts {

        /// <summary>
        /// A type counts as enumerable when it implements IEnumerable, but string is excluded even
        /// though it does. GetInterfaces does not list a type itself, so typeof(IEnumerable) on its
        /// own returns false.
        /// </summary>
        public static bool IsEnumerable(this Type type) {
            if (type == null)
                throw new ArgumentNullException(nameof(type));

            return type != typeof(string) && type.GetInterfaces().Any(i => i == typeof(IEnumerable));
        }

        /// <summary>
        /// genericType has to be an open definition such as typeof(Nullable&lt;&gt;). With that,
        /// typeof(int?) matches, while a closed type passed as genericType matches nothing because
        /// a definition is never closed.
        /// </summary>
        public static bool IsGenericTypeOf(this Type entityType, Type genericType) {
            if (entityType == null)
                throw new ArgumentNullException(nameof(entityType));

            return entityType.IsGenericType && entityType.GetGenericTypeDefinition() == genericType;
        }

        /// <summary>
        /// With useClassId, the registry path is used when the type has an entry; otherwise, or
        /// when useClassId is false, the assembly-qualified name is returned.
        /// </summary>
        public static string GetFullPropertyPath(this Type propertyType, bool useClassId = true) {
            if (propertyType == null)
                throw new ArgumentNullException(nameof(propertyType));

            return useClassId && ClassesByIdRegistry.IdByType.TryGetValue(propertyType, out var typeData) ? typeData.Path : propertyType.AssemblyQualifiedName;
        }

        public static string GetAssemblyQualifiedNameWithoutVersion(this Type type) {
            if (type == null)
                throw new ArgumentNullException(nameof(type));

            var an = type.AssemblyQualifiedName;
            // For "Ns.Foo, Lib, Version=..., Culture=..., PublicKeyToken=..." the part after
            // FullName splits into an empty first entry, " Lib" and the rest, so parts[1] trimmed
            // is "Lib" and the result is "Ns.Foo, Lib".
            var parts = an.Substring(type.FullName.Length).Split(',');
            
            // Keeps only the type and assembly names, dropping Version, Culture and
            // PublicKeyToken; names of generic types contain commas themselves, so only the
            // assembly part is split.
            return parts.Length > 2 ? type.FullName + ", " + parts[1].Trim() : an;
        }

        public static IReadOnlyList<PropertyInfo> GetPublicInstanceProperties(this Type type) {
            if (type == null)
                throw new ArgumentNullException(nameof(type));
            return type.GetProperties(BindingFlags.Instance | BindingFlags.Public);
        }

        /// <summary>
        /// Looks for a closed form of genericType among the interfaces, then in the type itself,
        /// then recursively up BaseType until it is null; List&lt;int&gt; with
        /// typeof(IEnumerable&lt;&gt;) succeeds through its interfaces.
        /// </summary>
        public static bool IsAssignableToGenericType(this Type givenType, Type genericType) {
            if (givenType == null)
                throw new ArgumentNullException(nameof(givenType));

            foreach (var it in givenType.GetInterfaces()) {
                if (it.IsGenericType && it.GetGenericTypeDefinition() == genericType)
                    return true;
            }

            if (givenType.IsGenericType && givenType.GetGenericTypeDefinition() == genericType)
                return true;

            var baseType = givenType.BaseType;

            return baseType != null && IsAssignableToGenericType(baseType, genericType);
        }

        /// <summary>
        /// Only properties declared on this exact type count, so a public property inherited from a
        /// base class returns false.
        /// </summary>
        public static bool HasDeclaredOnlyProperty(this Type type, string propertyName) {
            if (type == null)
                throw new ArgumentNullException(nameof(type));
            return type.GetProperty(propertyName, BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance) != null;
        }

        /// <summary>
        /// Returns queryType itself when it is built from interfaceType, otherwise the first
        /// matching entry of GetInterfaces, whose order reflection does not fix, or null.
        /// Dictionary&lt;string,int&gt; with typeof(IEnumerable&lt;&gt;) gives
        /// IEnumerable&lt;KeyValuePair&lt;string,int&gt;&gt;.
        /// </summary>
        public static Type ExtractGenericInterface(this Type queryType, Type interfaceType) {
            if (queryType == null)
                throw new ArgumentNullException(nameof(queryType));

            bool Predicate(Type t, Type gt) => t.IsGenericTypeOf(gt);
            if (Predicate(queryType, interfaceType))
                return queryType;
            var interfaces = queryType.GetInterfaces();
            for (var i = 0; i < interfaces.Length; i++) {
                if (Predicate(interfaces[i], interfaceType))
                    return interfaces[i];
            }
            return null;
        }

        /// <summary>
        /// Walks BaseType starting at the type itself, so a type counts as derived from itself;
        /// interfaces are not consulted and a null type2Check returns false.
        /// </summary>
        public static bool IsDerivedFrom(this Type type2Check, Type baseClass) {
            for (var b = type2Check; b != null; b = b.BaseType) {
                if (b == baseClass)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// A null, non-interface or identical interfaceType gives false. When neither type is
        /// generic, IsAssignableFrom decides; otherwise the interface must appear in GetInterfaces
        /// by exact equality, so a closed form such as IList&lt;int&gt; is needed rather than
        /// IList&lt;&gt;.
        /// </summary>
        public static bool IsImplementInterface(this Type typeToCheck, Type interfaceType) {
            if (typeToCheck == null)
                throw new ArgumentNullException(nameof(typeToCheck));

            if (interfaceType == null || !interfaceType.IsInterface)
                return false;

            if (typeToCheck == interfaceType)
                return false;

            if (!typeToCheck.IsGenericType && !interfaceType.IsGenericType)
                return interfaceType.IsAssignableFrom(typeToCheck);

            foreach (var existingInterface in typeToCheck.GetInterfaces()) {
                if (existingInterface == interfaceType)
                    return true;
            }

            return false;
        }

        public static bool IsGenericInterfaceImplementation(this Type toCheck, Type generic) {
            if (toCheck == null)
                throw new ArgumentNullException(nameof(toCheck));

            // True when the type implements a closed form of the open definition generic, or is
            // itself a closed form of it.
            return toCheck.GetImplementedGenericInterface(generic) != null || toCheck.IsGenericType && toCheck.GetGenericTypeDefinition() == generic;
        }

        /// <summary>
        /// A null argument returns null instead of throwing; otherwise the result is the first
        /// interface built from generic.
        /// </summary>
        public static Type GetImplementedGenericInterface(this Type toCheck, Type generic) {
            if (generic == null || toCheck == null)
                return null;

            foreach (var it in toCheck.GetInterfaces()) {
                if (it.IsGenericType && it.GetGenericTypeDefinition() == generic)
                    return it;
            }
            return null;
        }
        /// <summary>
        /// Throws on null arguments through GetGenericSubclassLike, unlike IsGenericSubclassLike,
        /// which returns false for them.
        /// </summary>
        public static bool IsSubclassOfGeneric(this Type type, Type getericType) => GetGenericSubclassLike(type, getericType) != null;


        public static bool IsGenericSubclassLike(this Type type, Type genericType) => type != null && genericType != null && GetGenericSubclassLike(type, genericType) != null;

        /// <summary>
        /// Checks the type itself, then each class up the BaseType chain, stopping before object,
        /// and returns the first one built from genericType. A non-generic genericType returns null
        /// at once, as does a type with no base, such as an interface.
        /// </summary>
        public static Type GetGenericSubclassLike(this Type type, Type genericType) {
            if (type == null)
                throw new ArgumentNullException(nameof(type));
            if (genericType == null)
                throw new ArgumentNullException(nameof(genericType));

            if (!genericType.IsGenericType)
                return null;
            
            if (type.IsGenericType && type.GetGenericTypeDefinition() == genericType)
                return type;

            var baseType = type.BaseType;
            if (baseType == null)
                return null;

            while (baseType != typeof(object)) {
                if (baseType.IsGenericType && baseType.GetGenericTypeDefinition() == genericType)
                    return baseType;
                var nextBase = baseType.BaseType;
                if (nextBase != null) baseType = nextBase;
            }
            return null;
        }

        /// <summary>
        /// Value types get a fresh zeroed instance from Activator.CreateInstance, so int gives a
        /// boxed 0, and reference types give null. Nullable&lt;T&gt; also yields null, since an
        /// empty nullable boxes to null.
        /// </summary>
        public static object GetDefault(this Type type) {
            if (type == null)
                throw new ArgumentNullException(nameof(type));
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }

        /// <summary>
        /// The result depends only on the static type T inferred from the argument, not on the
        /// runtime type of a.
        /// </summary>
        public static T GetDefaultGeneric<T>(this T a) => default(T);

        public static bool IsInstanceAttribute(this Type attributeType) {
            if (attributeType == null)
                throw new ArgumentNullException(nameof(attributeType));

            // Reads AttributeUsage on the attribute type, inherited ones included, and is true
            // when its ValidOn includes Class.
            return attributeType.GetCustomAttributes(true).OfType<AttributeUsageAttribute>().Any(a => (a.ValidOn & AttributeTargets.Class) == AttributeTargets.Class);
        }

        /// <summary>
        /// GetMethod on an interface does not see members of the interfaces it extends, so each of
        /// those is searched recursively and the first match is returned. A non-interface type
        /// throws ArgumentException.
        /// </summary>
        public static MethodInfo GetInterfaceMethodFlattenHierarchy(this Type type, string name) {
            if (type == null)
                throw new ArgumentNullException(nameof(type));
            if (!type.IsInterface)
                throw new ArgumentException("Should be interface type", nameof(type));

            var method = type.GetMethod(name, BindingFlags.Public | BindingFlags.Instance);
            if (method != null)
                return method;

            foreach (var it in type.GetInterfaces()) {
                method = GetInterfaceMethodFlattenHierarchy(it, name);
                if (method != null)
                    return method;
            }

            return null;
        }

        public static bool IsEnumExt(this Type propertyType) {
            if (propertyType == null)
                throw new ArgumentNullException(nameof(propertyType));

            // Nullable wrappers are looked through, so MyEnum? counts as an enum. Types marked
            // with TypeAsEnumAttribute, on themselves or on an interface they implement, count as
            // well.
            return (Nullable.GetUnderlyingType(propertyType) ?? propertyType).IsEnum || propertyType.HasAttribute<TypeAsEnumAttribute>();
        }

        public static bool HasAttribute<TAttribute>(this Type type) where TAttribute : Attribute => _hasAtrivute(type, typeof(TAttribute));
        /// <summary>
        /// Checks the type, then each interface it implements, for tAttribute via TypeReflection;
        /// the ?. and == true make a null type report false on the interface step. The lambda is
        /// passed to CacheHelper.MemoizeGlobal under the key "TypeExts#_hasAtrivute".
        /// </summary>
        private static readonly Func<Type, Type, bool> _hasAtrivute = CacheHelper.MemoizeGlobal((Type type, Type tAttribute) => {
            if (TypeReflection.GetCustomAttribute(type, tAttribute) != null) return true;
            return type?.GetInterfaces().Any(ii => TypeReflection.GetCustomAttribute(ii, tAttribute) != null) == true;
        }, nameof(TypeExts) + "#" + nameof(_hasAtrivute), true);

        /// <summary>
        /// True only for the eleven boxed numeric primitives, so char, bool, BigInteger and null
        /// give false. A boxed int? that has a value counts, because it boxes as int.
        /// </summary>
        public static bool IsNumber(this object value) {
            return value is sbyte
                    || value is byte
                    || value is short
                    || value is ushort
                    || value is int
                    || value is uint
                    || value is long
                    || value is ulong
                    || value is float
                    || value is double
                    || value is decimal;
        }

        /// <summary>
        /// Walks from the type itself up its base classes, stopping before object, and reduces each
        /// generic type to its definition before comparing. A class deriving from List&lt;int&gt;
        /// therefore matches typeof(List&lt;&gt;), and a non-generic base class matches directly.
        /// </summary>
        public static bool IsSubclassOfRawGeneric(this Type toCheck, Type generic) {
            while (toCheck != null && toCheck != typeof(object)) {
                var cur = toCheck.IsGenericType ? toCheck.GetGenericTypeDefinition() : toCheck;
                if (generic == cur) {
                    return true;
                }

                toCheck = toCheck.BaseType;
            }

            return false;
        }
    }
}
