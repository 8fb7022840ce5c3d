/*
 * Wraps an existing Type in a Type subclass whose FullName, AssemblyQualifiedName and ToString all
 * return the SafeSerializedType text of the wrapped type. Most reflection members forward to the
 * wrapped type, but single-member lookups by signature return null and the Is...Impl shape checks
 * return false. The stub therefore answers name, attribute and member-list queries like the
 * wrapped type while describing itself as a plain, non-array type.
 */
using System;
using System.Reflection;
using System.Globalization;

namespace MiroLin.BL.Serialization
{
    /// <summary>
    /// Типа-заглушка, выполняющая только функцию сериализации в строку в виде AssemblyQualifiedName
    /// </summary>
    public class JSONTypeSerializationStub : Type
    {
        private JSONTypeSerializationStub() { }

        /// <summary>
        /// Типа-заглушка, выполняющая только функцию сериализации в строку в виде AssemblyQualifiedName
        /// </summary>
        public JSONTypeSerializationStub(Type tp)
        {
            _type = tp;
        }

        private Type _type { get; }

        /// <summary>
        /// Every string identity of the stub goes through this one conversion, so FullName and
        /// AssemblyQualifiedName below give the same text.
        /// </summary>
        public override string ToString() { return ((SafeSerializedType)_type).ToString(); }

        public override Guid GUID => _type.GUID;
        public override Module Module => _type.Module;
        public override Assembly Assembly => _type.Assembly;
        public override string FullName => this.ToString();
        public override string Namespace => _type.Namespace;
        public override string AssemblyQualifiedName => this.ToString();
        public override Type BaseType => _type.BaseType;
        /// <summary>
        /// This is forwarded, so code that asks for the system type reaches the wrapped type's
        /// underlying type rather than the stub.
        /// </summary>
        public override Type UnderlyingSystemType => _type.UnderlyingSystemType;
        public override string Name => _type.Name;

        /// <summary>
        /// Type.GetConstructor and its overloads route here, so they return null for the stub even
        /// though GetConstructors lists the wrapped type's constructors.
        /// </summary>
        protected override ConstructorInfo GetConstructorImpl(BindingFlags bindingAttr, Binder binder, CallingConventions callConvention, Type[] types, ParameterModifier[] modifiers)
        {
            return null;
        }

        public override ConstructorInfo[] GetConstructors(BindingFlags bindingAttr)
        {
            return _type.GetConstructors(bindingAttr);
        }

        /// <summary>
        /// Type.GetMethod by name or signature ends here and returns null, while GetMethods below
        /// forwards to the wrapped type.
        /// </summary>
        protected override MethodInfo GetMethodImpl(string name, BindingFlags bindingAttr, Binder binder, CallingConventions callConvention, Type[] types, ParameterModifier[] modifiers)
        {
            return null;
        }

        public override MethodInfo[] GetMethods(BindingFlags bindingAttr)
        {
            return _type.GetMethods(bindingAttr);
        }

        public override FieldInfo GetField(string name, BindingFlags bindingAttr)
        {
            return _type.GetField(name, bindingAttr);
        }

        public override FieldInfo[] GetFields(BindingFlags bindingAttr)
        {
            return _type.GetFields(bindingAttr);
        }

        public override Type GetInterface(string name, bool ignoreCase)
        {
            return _type.GetInterface(name, ignoreCase);
        }

        public override Type[] GetInterfaces()
        {
            return _type.GetInterfaces();
        }

        public override EventInfo GetEvent(string name, BindingFlags bindingAttr)
        {
            return _type.GetEvent(name, bindingAttr);
        }

        public override EventInfo[] GetEvents(BindingFlags bindingAttr)
        {
            return _type.GetEvents(bindingAttr);
        }

        /// <summary>
        /// GetProperty by name comes here and returns null, while GetProperties lists the wrapped
        /// type's properties.
        /// </summary>
        protected override PropertyInfo GetPropertyImpl(string name, BindingFlags bindingAttr, Binder binder, Type returnType, Type[] types, ParameterModifier[] modifiers)
        {
            return null;
        }

        public override PropertyInfo[] GetProperties(BindingFlags bindingAttr)
        {
            return _type.GetProperties(bindingAttr);
        }

        public override Type[] GetNestedTypes(BindingFlags bindingAttr)
        {
            return _type.GetNestedTypes(bindingAttr);
        }

        public override Type GetNestedType(string name, BindingFlags bindingAttr)
        {
            return _type.GetNestedType(name, bindingAttr);
        }

        public override MemberInfo[] GetMembers(BindingFlags bindingAttr)
        {
            return _type.GetMembers(bindingAttr);
        }

        /// <summary>
        /// Forwarding the attribute flags makes IsPublic, IsSealed, IsAbstract and similar checks
        /// follow the wrapped type.
        /// </summary>
        protected override TypeAttributes GetAttributeFlagsImpl()
        {
            return _type.Attributes;
        }

        /// <summary>
        /// These shape checks are fixed to false, so a stub around int[] reports IsArray false
        /// while GetElementType below still returns int.
        /// </summary>
        protected override bool IsArrayImpl()
        {
            return false;
        }

        protected override bool IsByRefImpl()
        {
            return false;
        }

        protected override bool IsPointerImpl()
        {
            return false;
        }

        /// <summary>
        /// IsPrimitive is false even when the wrapped type is int.
        /// </summary>
        protected override bool IsPrimitiveImpl()
        {
            return false;
        }

        protected override bool IsCOMObjectImpl()
        {
            return false;
        }

        public override Type GetElementType()
        {
            return _type.GetElementType();
        }

        protected override bool HasElementTypeImpl()
        {
            return false;
        }

        public override object[] GetCustomAttributes(bool inherit)
        {
            return _type.GetCustomAttributes(inherit);
        }

        public override object[] GetCustomAttributes(Type attributeType, bool inherit)
        {
            return _type.GetCustomAttributes(attributeType, inherit);
        }

        public override bool IsDefined(Type attributeType, bool inherit)
        {
            return _type.IsDefined(attributeType, inherit);
        }

        /// <summary>
        /// Late-bound calls run against the wrapped type, so member invocation still works although
        /// the single-member lookups above return null.
        /// </summary>
        public override object InvokeMember(string name, BindingFlags invokeAttr, Binder binder, object target, object[] args, ParameterModifier[] modifiers, CultureInfo culture, string[] namedParameters)
        {
            return _type.InvokeMember(name, invokeAttr, binder, target, args, modifiers, culture, namedParameters);
        }
    }
}
