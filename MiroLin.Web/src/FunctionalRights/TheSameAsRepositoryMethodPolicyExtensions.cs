namespace MiroLin.Web.FunctionalRights
{
	using System;
	using System.Linq.Expressions;
	using System.Reflection;
	using FluentSecurity;
	using FluentSecurity.Configuration;

	/// <summary>
	/// Extensions that bind a policy to a repository method chosen by a lambda.
	/// </summary>
	public static class TheSameAsRepositoryMethodPolicyExtensions
	{
		/// <summary>
		/// Using for action with not any parameters
		/// </summary>
		public static MethodInfo GetAction(this LambdaExpression actionExpression)
		{
			// Handles both x => x.M() and a call wrapped in a conversion to object.
			if (actionExpression == null)
				throw new ArgumentNullException(nameof(actionExpression));
			var unaryExpr = actionExpression.Body as UnaryExpression;
			// Value-type results are boxed by a Convert node, which is unwrapped here.
			var expression = unaryExpr != null ? unaryExpr.Operand : actionExpression.Body;
			// The cast throws InvalidCastException when the body is not a method call, such as a
			// property access.
			var expr = (MethodCallExpression)expression;
			return expr.Method;
		}

		/// <summary>
		/// For example [TheSameAs<AddressController>(x => x.Save(null))] 
		/// For example policyContainer.TheSameAs< MyEnt>(x => x.GetEntities()); 
		/// </summary>
		/// <typeparam name="T">Calling Type</typeparam>
		/// <param name="policyContainer"></param>
		/// <param name="funcExpression"></param>
		/// <returns></returns>
		public static IPolicyContainerConfiguration TheSameAsRepositoryMethod<T>(this IPolicyContainerConfiguration policyContainer, Expression<Action<T>> funcExpression)
		{
			if (policyContainer == null) 
				throw new ArgumentNullException(nameof(policyContainer));

			// Only the MethodInfo is kept; argument values written in the lambda are ignored.
			policyContainer.AddPolicy(new TheSameAsRepositoryMethodPolicy(typeof(T), funcExpression.GetAction()));
			return policyContainer;
		}

		/// <summary>
		/// Using for action with return value
		/// </summary>
		public static IPolicyContainerConfiguration TheSameAsRepositoryMethod<T, TResult>(this IPolicyContainerConfiguration policyContainer, Expression<Func<T, TResult>> funcExpression)
		{ 
			if (policyContainer == null) 
				throw new ArgumentNullException(nameof(policyContainer));

			policyContainer.AddPolicy(new TheSameAsRepositoryMethodPolicy(typeof(T), funcExpression.GetAction()));
			return policyContainer;
		}
	}
}
