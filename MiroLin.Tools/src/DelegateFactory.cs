/*
 * Compiles a reflected method into a delegate that takes the target as object and the arguments as
 * an object array, so the method can be called without reflection on each call. Create builds an
 * instance delegate and CreateStatic a static one. Both share CreateParameterExpressions, which
 * turns array slot i into the method's i-th parameter type.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace MiroLin.Tools
{
	public static class DelegateFactory
	{
		public static LateBoundMethod Create(MethodInfo method)
		{
			if (method == null)
			{
				throw new ArgumentNullException("method");
			}
			ParameterExpression targetParameter = Expression.Parameter(typeof(object), "target");
			ParameterExpression argumentsParameter = Expression.Parameter(typeof(object[]), "arguments");
			// The target is cast to the method's declaring type, so a target of an unrelated type
			// throws InvalidCastException when the delegate runs, not when it is built.
			Expression call = Expression.Call(Expression.Convert(targetParameter, method.DeclaringType), method, CreateParameterExpressions(method, argumentsParameter));
			// A void call cannot be boxed, so a block runs it and yields null; any other result is
			// converted to object, boxing value types.
			Expression body = method.ReturnType == typeof(void) ? Expression.Block(call, Expression.Constant(null, typeof(object))) : Expression.Convert(call, typeof(object));
			return Expression.Lambda<LateBoundMethod>(body, new ParameterExpression[]
			{
				targetParameter,
				argumentsParameter
			}).Compile();
		}

		public static LateBoundMethod Create(Type type, string methodName, params Type[] parameterTypes)
		{
			if (type == null)
			{
				throw new ArgumentNullException("type");
			}
			// Type.GetMethod returns null when no method matches the name and parameter types, and
			// that null reaches Create as an ArgumentNullException for "method".
			return DelegateFactory.Create(type.GetMethod(methodName, parameterTypes));
		}

		public static LateBoundMethodStatic CreateStatic(MethodInfo method)
		{
			if (method == null)
			{
				throw new ArgumentNullException("method");
			}
			ParameterExpression argumentsParameter = Expression.Parameter(typeof(object[]), "arguments");
			return Expression.Lambda<LateBoundMethodStatic>(Expression.Convert(Expression.Call(method, DelegateFactory.CreateParameterExpressions(method, argumentsParameter)), typeof(object)), new ParameterExpression[]
			{
				argumentsParameter
			}).Compile();
		}

		private static Expression[] CreateParameterExpressions(MethodInfo method, Expression argumentsParameter)
		{
			// Arguments are matched by position: element 0 goes to the first parameter, and so on.
			// Extra array elements are ignored, and an array shorter than the parameter list
			// throws when the delegate is invoked.
			Expression[] array = (from parameter in method.GetParameters().Select((ParameterInfo parameter, int index) => Expression.Convert(Expression.ArrayIndex(argumentsParameter, Expression.Constant(index)), parameter.ParameterType))
			select parameter).ToArray<UnaryExpression>();
			return array;
		}
	}
}
