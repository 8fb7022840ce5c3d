/*
 * Provides reflection helpers: name-to-type and name-to-property lookups passed through
 * CacheHelper.MemoizeGlobal, attribute readers, extraction of MethodInfo and PropertyInfo from
 * lambda expressions, interface-aware property listing, and building of controller action URLs.
 * The URL and GetMethodName helpers all go through GetMethodInfo, so their expressions must have a
 * method call as the body. The Get...OrRaise wrappers turn a null reflection result into a
 * TypeReflectionException that names the missing member and the type.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace MiroLin.Tools
{
    [Serializable]
    public class TypeReflectionException : Exception
    {
        public TypeReflectionException()
        {
        }

        public TypeReflectionException(String message) : base(message)
        {
        }

        public TypeReflectionException(String message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Serialization constructor, which lets the [Serializable] exception be rebuilt from
        /// SerializationInfo.
        /// </summary>
        protected TypeReflectionException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

	public static class TypeReflection
	{
		/// <summary>
		/// Captured once when the class is initialized, so GetTypeByName does not search assemblies
		/// loaded into the domain later.
		/// </summary>
		private static readonly List<Assembly> _assemblies = AppDomain.CurrentDomain.GetAssemblies().ToList();

        public static readonly Func<string, Type> GetTypeByName = CacheHelper.MemoizeGlobal<string, Type>(delegate(string typeName)
        {
            // Assemblies are tried in the captured order. The first one that defines the full type
            // name wins, and null comes back when none does.
            foreach (var asm in _assemblies)
            {
                var tp = asm.GetType(typeName, false);
                if (tp != null)
                    return tp;
            }

            return null;
        }, "TypeReflection#GetTypeByName", true);

		/// <summary>
		/// The cache key puts the type's hash code in the high 32 bits and the name's hash in the
		/// low 32. The mask keeps a negative name hash from sign-extending over the high half; e.g.
		/// type hash 1 and name hash -1 give 0x00000001FFFFFFFF.
		/// </summary>
		public static readonly Func<Type, string, PropertyInfo> GetPropertyByName = CacheHelper.MemoizeGlobal
            ((Type type, string propName) => type.GetProperty(propName), 
             (type, propName) => unchecked(((long)type.GetHashCode() << 32) | (propName.GetHashCode() & 0xFFFFFFFF)),
             "TypeReflection#GetPropertyByName",
             true
            );

        public const string SQL_FUNC_TYPE_STRING = "string";
        public const string SQL_FUNC_TYPE_NUMERIC = "numeric";
        public const string SQL_FUNC_TYPE_DATE_TIME = "datetime";
        public const string SQL_FUNC_TYPE_PROPERTY_PATH_TYPE = "propertypath";

        public static TAttr GetCustomAttribute<TAttr>(this Type type) where TAttr : Attribute
        {
            return (TAttr)GetCustomAttribute(type, typeof(TAttr));
        }

		public static object GetCustomAttribute(this Type type, Type tAttribute)
		{
			if(type == null)
				throw new ArgumentNullException("type");
			// Only attributes declared directly on the type are read, because inherit is false.
			// The first match is returned, or null when there is none.
			return type.GetCustomAttributes(tAttribute, false).FirstOrDefault();
        }

        public static bool TryGetCustomAttribute<T>(this Type type, out T attribute) where T : Attribute
        {
            if (type == null)
                throw new ArgumentNullException("type");
            attribute = type.GetCustomAttributes(typeof (T), false).FirstOrDefault() as T;
            return attribute != null;
        }

		public static MethodInfo GetMethodInfo<T>(Expression<Action<T>> expression)
		{
			return GetMethodInfo((LambdaExpression)expression);
		}

		public static MethodInfo GetMethodInfo(LambdaExpression expression)
		{
			if(expression == null)
				throw new ArgumentNullException("expression");
			// Only a lambda whose body is itself a method call qualifies, e.g. x => x.Save(1). For
			// x => x.Save(1).ToString() the result is ToString, the outermost call.
			var mce = expression.Body as MethodCallExpression;
			if(mce == null)
				throw new ArgumentException("Invalid Expression. Expression should consist of a Method call only.", "expression");
			return mce.Method;
		}

		public static PropertyInfo GetPropertyFromExpression<T, TProperty>(Expression<Func<T, TProperty>> getPropertyLambda)
		{
			if(getPropertyLambda == null)
				throw new ArgumentNullException("getPropertyLambda");
			MemberExpression me;
			// A UnaryExpression is the Convert node the compiler adds when the property is boxed
			// or converted to TProperty, e.g. x => (object)x.Id. Its operand holds the member
			// access.
			var ue = getPropertyLambda.Body as UnaryExpression;
			if(ue != null)
			{
				me = ue.Operand as MemberExpression;
				if(me == null)
					throw new ArgumentException("Wrong Operand type", "getPropertyLambda");
			}
			else
			{
				me = getPropertyLambda.Body as MemberExpression;
				if(me == null)
					throw new ArgumentException("Wrong Body type", "getPropertyLambda");
			}

			// An access to a field passes the checks above, but this cast then throws
			// InvalidCastException.
			return (PropertyInfo)me.Member;
		}

		public static PropertyInfo[] GetPublicProperties(this Type type, BindingFlags bindFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy)
		{
			// Type.GetProperties on an interface leaves out properties of the interfaces it
			// extends. So the interfaces are walked breadth-first over GetInterfaces, and
			// considered stops any repeats.
			if(!type.IsInterface)
				return type.GetProperties(bindFlags);

			var propertyInfos = new List<PropertyInfo>();
			var considered = new List<Type>();
			var queue = new Queue<Type>();
			considered.Add(type);
			queue.Enqueue(type);
			while (queue.Count > 0)
			{
				var subType = queue.Dequeue();
				foreach (var subInterface in subType.GetInterfaces())
				{
					if (considered.Contains(subInterface))
						continue;

					considered.Add(subInterface);
					queue.Enqueue(subInterface);
				}

				var typeProperties = subType.GetProperties(bindFlags).Where(x => propertyInfos.Contains(x) == false);
				// Each later interface's properties are inserted at the front, so those of the
				// interfaces visited last come first in the result. PropertyInfo objects already
				// collected are skipped.
				propertyInfos.InsertRange(0, typeProperties);
			}

			return propertyInfos.ToArray();
		}

		public static string GetMethodName<T>(Expression<Action<T>> expression, object[] actionParamsValues)
		{
			var met = GetMethodInfo(expression);
			var paramsInfos = met.GetParameters();
			// With a single parameter, a null array is wrapped as one null argument, so the result
			// is name?p= rather than an exception.
			if(paramsInfos.Length == 1 && (actionParamsValues == null || !(actionParamsValues.GetType().IsEnumerable())))
				actionParamsValues = new object[] {actionParamsValues};
			if(actionParamsValues == null)
				throw new ArgumentNullException("actionParamsValues");
			var name = met.Name;
			if(paramsInfos.Length == 0 || paramsInfos.Length != actionParamsValues.Length)
				return name;
			var sb = PooledStringBuilder.Get(512).Append(name).Append('?');
			var i = 0;
			// Parameters are paired with values by position through the shared counter i. Values
			// are escaped with Uri.EscapeDataString and null becomes empty; e.g. Find(int id,
			// string q) with {5, "a b"} gives Find?id=5&q=a%20b once the trailing & is dropped
			// below.
			Array.ForEach(paramsInfos, p => sb.Append(p.Name).Append('=').Append(Uri.EscapeDataString(actionParamsValues[i++]?.ToString() ?? String.Empty)).Append('&'));
			sb.Length -= 1;
			return PooledStringBuilder.GetStringAndRelease(sb);
		}

		public static string GetMethodName<T>(Expression<Action<T>> expression)
		{
			return GetMethodInfo(expression).Name;
		}

		public static string GetMethodName(LambdaExpression expression)
		{
			if(expression == null)
				throw new ArgumentNullException("expression");
			var mce = expression.Body as MethodCallExpression;
			if(mce == null)
				throw new ArgumentException("Invalid Expression. Expression should consist of a Method call only.", "expression");
			return mce.Method.Name;
		}

		public static string GetControllerActionUrl<T>(Expression<Action<T>> expression, string area)
		{
			return GetControllerActionUrl<T>(GetMethodName(expression), area);
		}

		public static string GetControllerActionUrl<T>(string actionName, string area)
		{
			// http://localhost:61582/SearchApiTest/TestSearch
			var ctrlName = typeof(T).IsGenericType ? typeof(T).GetGenericArguments()[0].Name : typeof(T).Name;
			// For a generic T the controller name comes from its first type argument, not from T
			// itself. A blank or whitespace area leaves the route as /controller/action; otherwise
			// the route is prefixed with /area.
			var areaRoute = "/" + ctrlName.TrimEnd("Controller") + "/" + actionName;
			return String.IsNullOrWhiteSpace(area) ? areaRoute : "/" + area + areaRoute;
		}

        public static string GetControllerActionUrl<T>(Expression<Action<T>> expression, string area, object[] actionParamsValues)
		{
			// This builds the same route shape as the overload above, but the action part carries
			// the escaped query that GetMethodName builds.
			var ctrlName = typeof(T).IsGenericType ? typeof(T).GetGenericArguments()[0].Name : typeof(T).Name;
			var areaRoute = "/" + ctrlName.TrimEnd("Controller") + "/" + GetMethodName(expression, actionParamsValues);
			return String.IsNullOrWhiteSpace(area) ? areaRoute : "/" + area + areaRoute;
		}

		public static ConstructorInfo GetConstructorOrRaise(this Type tp, BindingFlags bindingAttr, Binder binder, CallingConventions callConvention, Type[] types, ParameterModifier[] modifiers)
		{
			var ci = tp.GetConstructor(bindingAttr, binder, callConvention, types, modifiers);
			if(ci == null)
				throw new TypeReflectionException("No constructor with " + (types?.Length.ToStringInvariant() ?? "0") + " in type " + tp.FullName + " found.");
			return ci;
		}

		public static ConstructorInfo GetConstructorOrRaise(this Type tp, BindingFlags bindingAttr, Binder binder, Type[] types, ParameterModifier[] modifiers)
		{
			var ci = tp.GetConstructor(bindingAttr, binder, types, modifiers);
			if(ci == null)
				throw new TypeReflectionException("No constructor with " + (types?.Length.ToStringInvariant() ?? "0") + " in type " + tp.FullName + " found.");
			return ci;
		}
		
		public static ConstructorInfo GetConstructorOrRaise(this Type tp, Type[] types)
		{
			var ci = tp.GetConstructor(types);
			if(ci == null)
				throw new TypeReflectionException("No constructor with " + (types?.Length.ToStringInvariant() ?? "0") + " in type " + tp.FullName + " found.");
			return ci;
		    
		}

		public static PropertyInfo GetPropertyOrRaise(this Type tp, string name)
		{
			var pi = tp.GetProperty(name);
			if(pi == null)
				throw new TypeReflectionException("No property " + name + " in type " + tp.FullName + " found.");
			return pi;
		}

		public static PropertyInfo GetPropertyOrRaise(this Type tp, string name, BindingFlags bindingAttr)
		{
			var pi = tp.GetProperty(name, bindingAttr);
			if(pi == null)
				throw new TypeReflectionException("No property " + name + " in type " + tp.FullName + " found.");
			return pi;
		}
		
		public static FieldInfo GetFieldOrRaise(this Type tp, string name)
		{
			var pi = tp.GetField(name);
			if(pi == null)
				throw new TypeReflectionException("No field " + name + " in type " + tp.FullName + " found.");
			return pi;
		}

		public static FieldInfo GetFieldOrRaise(this Type tp, string name, BindingFlags bindingAttr)
		{
			var pi = tp.GetField(name, bindingAttr);
			if(pi == null)
				throw new TypeReflectionException("No field " + name + " in type " + tp.FullName + " found.");
			return pi;
		}
		
		public static MethodInfo GetMethodOrRaise(this Type tp, string name)
		{
			// Type.GetMethod(name) throws AmbiguousMatchException when the name is overloaded, so
			// overloaded methods need the overload that takes types.
			var pi = tp.GetMethod(name);
			if(pi == null)
				throw new TypeReflectionException("No method " + name + " in type " + tp.FullName + " found.");
			return pi;
		}

		public static MethodInfo GetMethodOrRaise(this Type tp, string name, BindingFlags bindingAttr)
		{
			var pi = tp.GetMethod(name, bindingAttr);
			if(pi == null)
				throw new TypeReflectionException("No method " + name + " in type " + tp.FullName + " found.");
			return pi;
		}

		public static MethodInfo GetMethodOrRaise(this Type tp, string name, BindingFlags bindingAttr, Binder binder, Type[] types, ParameterModifier[] modifiers)
		{
			var pi = tp.GetMethod(name, bindingAttr, binder, types, modifiers);
			if(pi == null)
				throw new TypeReflectionException("No method " + name + " in type " + tp.FullName + " found.");
			return pi;
		}
	}
}
