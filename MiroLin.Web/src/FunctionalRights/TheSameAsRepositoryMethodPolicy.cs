/*
 * Grants an action only if the current user may execute a given method on a given type. Anonymous
 * users fail at once with a fixed message; otherwise the functional right processor judges the
 * method, and its message is used on failure.
 */
namespace MiroLin.Web.FunctionalRights
{
	using System;
    using System.Linq.Expressions;
    using System.Reflection;
    using FluentSecurity;
    using FluentSecurity.Policy;
    using MiroLin.BL;
    using MiroLin.Tech.BL.Security;

	public class TheSameAsRepositoryMethodPolicy : ISecurityPolicy
	{
		private readonly MethodInfo _method;
		private readonly Type _callingType;

		/// <summary>
		/// Created on the first success and reused for this instance.
		/// </summary>
		private PolicyResult _successResult;

		public TheSameAsRepositoryMethodPolicy(Type callingType, MethodInfo method)
		{
			_method = method;
			_callingType = callingType;
        }

		public PolicyResult Enforce(ISecurityContext context)
		{
			if (context == null)
				throw new ArgumentNullException(nameof(context));

			if (!context.CurrentUserIsAuthenticated())
				return PolicyResult.CreateFailureResult(this, MiroLin.Web.SR.AnonymousAccessDenied);

			// Resolves the processor from the container on each call.
			var explicitTargetOperationMeta = IocContainer.Get<IFunctionalRightProcessor>().CanExecut(_callingType, _method);
			return !explicitTargetOperationMeta.ViolationOccured
				? (_successResult ?? (_successResult = PolicyResult.CreateSuccessResult(this)))
				: PolicyResult.CreateFailureResult(this, explicitTargetOperationMeta.Message);
		}
	} // class
}
