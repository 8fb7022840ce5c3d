/*
 * Reflection helpers in two groups. The first finds a method by name and parameter types.
 * IsSimilarType compares each parameter by stripping by-ref and recursing into array elements and
 * generic arguments, and it lets the nested placeholder class T stand for any generic parameter.
 * This group also looks for open generic types in a class's base chain or interface list. The
 * second group finds the generic method definition that matches the method in a lambda expression
 * by name and parameter names, closes it over the given type arguments and invokes it. It rethrows
 * the exception raised inside the call instead of the reflection wrapper.
 */
using MiroLin;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace MiroLin.Tools
{
    public static class GenericTools
    {
        #region Assembly MetaData extensions

        public static MethodInfo GetMethodExt(this Type thisType, string name, params Type[] parameterTypes)
        {
            return GetMethodExt(thisType, name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy, parameterTypes);
        }

        public static MethodInfo GetMethodExt(this Type thisType, string name, BindingFlags bindingFlags, params Type[] parameterTypes)
        {
            if (thisType == null) throw new ArgumentNullException(nameof(thisType));
            if (parameterTypes == null) throw new ArgumentNullException(nameof(parameterTypes));

            // Reflection on an interface leaves out members of the interfaces it extends, so those
            // are searched below, and only when the interface itself had no match. The result is
            // shared by reference, so matches in two inherited interfaces throw as ambiguous.
            MethodInfo matchingMethod = null;

            // Check all methods with the specified name, including in base classes
            GetMethodExt(ref matchingMethod, thisType, name, bindingFlags, parameterTypes);

            // If we didn't find it and the original type is an interface, check all inherited interfaces
            if (matchingMethod == null && thisType.IsInterface)
                foreach (var i in thisType.GetInterfaces())
                    GetMethodExt(ref matchingMethod, i, name, bindingFlags, parameterTypes);

            return matchingMethod;
        }

        /// <summary>
        /// Keeps the one method on this type whose parameter count equals the length of
        /// parameterTypes and whose every parameter is similar to the entry at the same position.
        /// Finding another match while matchingMethod is already set throws.
        /// </summary>
        private static void GetMethodExt(ref MethodInfo matchingMethod, Type type, string name, BindingFlags bindingFlags, params Type[] parameterTypes)
        {
            foreach (MethodInfo methodInfo in type.GetMember(name, MemberTypes.Method, bindingFlags))
            {
                var parameters = methodInfo.GetParameters();
                if (parameters.Length != parameterTypes.Length)
                    continue;

                int i;
                for (i = 0; i < parameters.Length; i++)
                    if (!parameters[i].ParameterType.IsSimilarType(parameterTypes[i]))
                        break;

                if (i != parameters.Length)
                    continue;

                if (matchingMethod != null)
                    throw new AmbiguousMatchException("More than one matching method found!");

                matchingMethod = methodInfo;
            }
        }

        /// <summary>
        /// Loose comparison for method lookup: by-ref wrappers are removed, two arrays compare by
        /// element type only, and constructed generics compare argument by argument. So
        /// List&lt;U&gt; from a generic method's signature is similar to
        /// typeof(List&lt;GenericTools.T&gt;), because U is a generic parameter and T is the
        /// placeholder.
        /// </summary>
        public static bool IsSimilarType(this Type thisType, Type type)
        {
            if (thisType == null) throw new ArgumentNullException(nameof(thisType));
            if (type == null) throw new ArgumentNullException(nameof(type));

            // Ignore any 'ref' types
            if (thisType.IsByRef)
                thisType = thisType.GetElementType();
            if (type.IsByRef)
                type = type.GetElementType();

            if (thisType.IsArray && type.IsArray)
                return IsSimilarType(thisType.GetElementType(), type.GetElementType());

            // Read as plain equality OR both sides being a generic parameter or the placeholder T,
            // so a generic parameter never matches a concrete type such as int.
            if (thisType == type || (thisType.IsGenericParameter || thisType == typeof(T)) &&
                (type.IsGenericParameter || type == typeof(T)))
                return true;

            if (!thisType.IsGenericType || !type.IsGenericType)
                return false;

            var thisArguments = thisType.GetGenericArguments();
            var arguments = type.GetGenericArguments();
            if (thisArguments.Length != arguments.Length)
                return false;

            for (int i = 0; i < thisArguments.Length; i++)
                if (!thisArguments[i].IsSimilarType(arguments[i]))
                    return false;

            return true;
        }

        /// <summary>
        /// Walks toCheck and then its base classes, comparing each one's open definition with
        /// generic, so toCheck itself counts and implemented interfaces are not examined. For class
        /// B : A&lt;int&gt;, IsSubclassOfGeneric(typeof(A&lt;&gt;), typeof(B)) is true.
        /// </summary>
        public static bool IsSubclassOfGeneric(Type generic, Type toCheck)
        {
            if (toCheck == null)
                throw new ArgumentNullException(nameof(toCheck));

            while (toCheck != typeof(object))
            {
                var cur = toCheck.IsGenericType
                                      ? toCheck.GetGenericTypeDefinition()
                                      : toCheck;

                if (generic == cur)
                    return true;

                toCheck = toCheck.BaseType;
                if (toCheck == null)
                    return false;
            }

            return false;
        }

        /// <summary>
        /// Дает уровень иерархии, в которой обнаружен указанный обобщенный тип. Для 0 - указанный тип и есть обобщенный.
        /// </summary>
        public static int SubclassOfGenericLevel(Type generic, Type toCheck)
        {
            // Counts the steps up the base-class chain to the first type whose open definition
            // equals generic: for class B : A<int> and typeof(A<>) the result is 1. A null or
            // interface toCheck, or no match at all, also gives 0, the same value as a direct
            // match.
            if (toCheck == null)
                return 0;

            int i = 0;
            while (toCheck != null && toCheck != typeof(object) && !toCheck.IsInterface)
            {
                var cur = toCheck.IsGenericType
                     ? toCheck.GetGenericTypeDefinition()
                     : toCheck;

                if (generic == cur)
                    return i;

                toCheck = toCheck.BaseType;
                i++;
            }
            return 0;
        }

        /// <summary>
        /// True when toCheck is a non-generic class whose unbroken run of generic base classes
        /// reaches generic. For C : B&lt;int&gt; : A&lt;int&gt; and typeof(A&lt;&gt;), the walk
        /// passes B&lt;&gt; and then A&lt;&gt; and returns true. With a non-generic class between C
        /// and A&lt;int&gt;, it returns false.
        /// </summary>
        public static bool IsFirstConcreteSubclassOfGeneric(Type generic, Type toCheck)
        {
            if (toCheck == null)
                return false;
            if (toCheck.IsGenericType || toCheck == typeof(object))
                return false;

            toCheck = toCheck.BaseType;
            while (toCheck != null && toCheck != typeof(object))
            {
                if (!toCheck.IsGenericType)
                    return false;

                toCheck = toCheck.GetGenericTypeDefinition();
                if (generic == toCheck)
                    return true;

                toCheck = toCheck.BaseType;
            }
            return false;
        }

        /// <summary>
        /// GetInterfaces also lists interfaces inherited from base types and from other interfaces;
        /// generic must be an open definition such as typeof(IEnumerable&lt;&gt;) to match.
        /// </summary>
        public static bool IsImplementsGenericInterface(this Type type, Type generic)
        {
            if (type == null)
                throw new ArgumentNullException(nameof(type));
            return type.GetInterfaces().Where(x => x.IsGenericType)
                        .Select(x => x.GetGenericTypeDefinition()).Any(y => y == generic);
        }
        #endregion

        #region Assembly Metadata, Generics

        /// <summary>
        /// first must be a generic method. It matches second on ordinal name, parameter count and
        /// pairwise parameter names, but not on parameter types, so Foo&lt;U&gt;(U value) matches
        /// Foo&lt;int&gt;(int value). With no parameters, the name alone decides.
        /// </summary>
        private static bool IsMethodInfoCompatable(MethodBase first, MethodBase second)
        {
            var firstParams = first.GetParameters();
            var secondParams = second.GetParameters();

            var res = first.IsGenericMethod && string.CompareOrdinal(first.Name, second.Name) == 0 &&
                firstParams.Length == secondParams.Length;
            if (!res)
                return false;
            for (var i = 0; i < firstParams.Length; i++)
            {
                res = string.CompareOrdinal(firstParams[i].Name, secondParams[i].Name) == 0;
                // если находим несоответсвующий парметр, то останавливаемся
                if (!res)
                    break;
            }
            return res;
        }

        private static MethodInfo GetGenericMethodImpl(Type t, BindingFlags bindingAttr, Expression<Action> expression, Type[] genericTypes)
        {
            var gmi = expression.GetMethodInfo();
            if (gmi == null)
                return null;
            // SingleOrDefault throws InvalidOperationException when several generic methods share
            // the name and the parameter names; with no match the result is null.
            var info = t.GetMethods(bindingAttr).SingleOrDefault(mi => IsMethodInfoCompatable(mi, gmi));
            return info?.MakeGenericMethod(genericTypes);
        }

        private static MethodInfo GetGenericMethodImpl<TP>(BindingFlags bindingAttr, Expression<Action> expression, Type[] genericTypes)
        {
            return GetGenericMethodImpl(typeof(TP), bindingAttr, expression, genericTypes);
        }

        /// <summary>
        /// Searches the compile-time type TP, not the runtime type of baseObj, and looks at
        /// instance methods only.
        /// </summary>
        private static MethodInfo GetGenericMethod<TP>(Expression<Action> expression, Type[] genericTypes)
        {
            const BindingFlags instanceMethod = BindingFlags.Instance | BindingFlags.Public |
                                                BindingFlags.NonPublic;

            return GetGenericMethodImpl<TP>(instanceMethod, expression, genericTypes);
        }

        /// <summary>
        /// Despite the constant's name, the flags cover both static and instance methods.
        /// </summary>
        private static MethodInfo GetGenericStaticMethod(Type baseObjType, Expression<Action> expression, Type[] genericTypes)
        {
            const BindingFlags instanceMethod = BindingFlags.Instance |
                                                BindingFlags.Static |
                                                BindingFlags.Public |
                                                BindingFlags.NonPublic |
                                                BindingFlags.FlattenHierarchy;
            return GetGenericMethodImpl(baseObjType, instanceMethod, expression, genericTypes);
        }

        public static void CallGenericMethod<TP>(TP baseObj, Expression<Action> expression, Type[] genericTypes,
            object[] parameters)
        {
            var method = GetGenericMethod<TP>(expression, genericTypes);
            try
            {
                method.Invoke(baseObj, parameters);
            }
            catch (TargetInvocationException e)
            {
                // Invoke wraps anything the target throws in TargetInvocationException; rethrowing
                // the inner exception lets callers catch the target's own exception type.
                if (e.InnerException != null)
                    throw e.InnerException;
                else
                    throw;
            }
        }

        public static TResult CallGenericMethod<TP, TResult>(TP baseObj, Expression<Action> expression, Type[] genericTypes, object[] parameters)
        {
            var method = GetGenericMethod<TP>(expression, genericTypes);
            try
            {
                return (TResult)method.Invoke(baseObj, parameters);
            }
            catch (TargetInvocationException e)
            {
                if (e.InnerException != null)
                    throw e.InnerException;
                else
                    throw;
            }
        }

        public static TResult CallGenericStaticMethod<TResult>(Type baseObjType, Expression<Action> expression, Type[] genericTypes,
            object[] parameters)
        {
            var method = GetGenericStaticMethod(baseObjType, expression, genericTypes);
            try
            {
                return (TResult)method.Invoke(null, parameters);
            }
            catch (TargetInvocationException e)
            {
                if (e.InnerException != null)
                    throw e.InnerException;
                else
                    throw;
            }
        }

        public static void CallGenericStaticMethod(Type baseObjType, Expression<Action> expression, Type[] genericTypes,
            object[] parameters)
        {
            var method = GetGenericStaticMethod(baseObjType, expression, genericTypes);
            try
            {
                method.Invoke(null, parameters);
            }
            catch (TargetInvocationException e)
            {
                if (e.InnerException != null)
                    throw e.InnerException;
                else
                    throw;
            }
        }

        #endregion Reflection

        /// <summary>
        /// Placeholder that IsSimilarType treats as equal to any generic parameter, used to
        /// describe generic signatures in parameterTypes.
        /// </summary>
        public class T { }
    }
}
