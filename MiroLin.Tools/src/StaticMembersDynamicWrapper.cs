/*
 * Gives dynamic access to the public static properties, fields and methods of a given type,
 * including those declared on its base types through FlattenHierarchy, so callers can reach them
 * through a dynamic variable.
 */
using System;
using System.Dynamic;
using System.Reflection;

namespace MiroLin.Tools
{
	public class StaticMembersDynamicWrapper : DynamicObject
	{
		private readonly Type _type;

		public StaticMembersDynamicWrapper(Type type)
		{
			_type = type;
		}
		public override bool TryGetMember(GetMemberBinder binder, out object result)
		{
			binder = binder ?? throw new ArgumentNullException(nameof(binder));

			// A property is tried before a field of the same name. Returning false when neither
			// exists lets the runtime binder report the member as missing.
			var prop = _type.GetProperty(binder.Name, BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy);
			if (prop == null)
			{
				var fld = _type.GetField(binder.Name, BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy);
				result = fld != null ? fld.GetValue(null) : null;
				return fld != null;
			}
			result = prop.GetValue(null, null);
			return true;
		}
		public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result)
		{
			binder = binder ?? throw new ArgumentNullException(nameof(binder));

			var mtd = Array.Find(_type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy), m => m.Name == binder.Name);
			if (mtd == null)
			{
				result = null;
				return false;
			}
			// Array.Find only checks that some method has this name; InvokeMember then chooses
			// among the overloads by the runtime types of args.
			result = _type.InvokeMember(binder.Name, BindingFlags.InvokeMethod | BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy, null, null, args);
			return true;
		}
	}
}
