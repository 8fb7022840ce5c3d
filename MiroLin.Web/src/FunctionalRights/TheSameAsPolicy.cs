/*
 * Makes one action's access follow another action's policies. It resolves the target's controller
 * and action names from an expression once, then at enforcement runs the target's policy container
 * against the same context and fails with the first violation's message.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Mvc;
using FluentSecurity;
using FluentSecurity.Policy;
using JetBrains.Annotations;

namespace MiroLin.Web.FunctionalRights
{
	/// <summary>
	/// For example [TheSameAs<AddressController>(x => x.Save(null))]
	/// </summary>
	public class TheSameAsPolicy<TController> : ISecurityPolicy
		where TController : Controller
	{
		private readonly String _controllerName;
		private readonly String _actionName;
		private PolicyResult _successResult;
		public TheSameAsPolicy([NotNull]Expression<Func<TController, object>> propertyExpression)
		{
			// Names are resolved when the policy is built, not per request.
			_controllerName = FluentSecurity.Extensions.GetControllerName(typeof (TController));
			_actionName = FluentSecurity.Extensions.GetActionName(propertyExpression);
		}

		public PolicyResult Enforce([NotNull]ISecurityContext context)
		{
			// If the target action has no container, the result is success.
			var container = FluentSecurity.SecurityConfiguration.Current.PolicyContainers.GetContainerFor(_controllerName, _actionName);
			var enforcedPolicies = container?.EnforcePolicies(context);
			var violatons = enforcedPolicies?.FirstOrDefault(x => x.ViolationOccured);
			return violatons != null
					   ? PolicyResult.CreateFailureResult(this, violatons.Message)
					   : _successResult ?? (_successResult = PolicyResult.CreateSuccessResult(this));
		}
    } // class
}
