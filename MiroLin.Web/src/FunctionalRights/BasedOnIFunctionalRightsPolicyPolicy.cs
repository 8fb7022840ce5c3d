/*
 * Adapts a business-layer functional right policy to the FluentSecurity policy interface. Enforce
 * pulls the entity that the current action works on out of the security context's data, hands it
 * to the wrapped policy, and turns a NoViolation answer into a success and anything else into a
 * failure carrying the policy's message.
 */
namespace MiroLin.Web.FunctionalRights
{
	using System;
	using System.Collections.Generic;
    using System.Linq;
    using FluentSecurity;
    using FluentSecurity.Policy;
    using JetBrains.Annotations;
    using MiroLin.BL;
    using MiroLin.Tech.BL.Security.RightPolicy;

	/// <summary>
	/// from metapropperty to IFunctionalRightPolicy  like: metaproperty => entity => modifuRight => FR(NoViolation)|SecurityViolation
	/// </summary>
	public abstract class BasedOnIFunctionalRightsPolicyPolicy : ISecurityPolicy
	{
		/// <summary>
		/// Decides the outcome; derived classes choose which policy is wrapped.
		/// </summary>
		protected readonly IFunctionalRightPolicy _frPolicy;

		/// <summary>
		/// Created on the first success and reused for later successes of this instance.
		/// </summary>
		private PolicyResult _successResult;

		protected BasedOnIFunctionalRightsPolicyPolicy(IFunctionalRightPolicy frPolicy)
		{
			this._frPolicy = frPolicy;
		}

		/// <summary>
		/// Reads the "ActionEntity" entry; Data must be null or a string-keyed dictionary,
		/// otherwise the cast throws.
		/// </summary>
		private static Object DetectEntFromContext(ISecurityContext context)
		{
			if (context == null)
				throw new ArgumentNullException(nameof(context));
			Object actionEnt = null;
			((IDictionary<string, object>) context.Data)?.TryGetValue("ActionEntity", out actionEnt);

			//Entity свойство которое может быть декоратором - из декаратора берем наш объект!
			if (actionEnt is IEntityWithExtenders entityWithExtenders) 
				actionEnt = entityWithExtenders.MasterEntity;

			return actionEnt;
		}

		public PolicyResult Enforce([NotNull]ISecurityContext context)
		{
			if (context == null) 
				throw new ArgumentNullException(nameof(context));

			var actionEnt = BasedOnIFunctionalRightsPolicyPolicy.DetectEntFromContext(context);
			// A value that is not an IEntity, or no entry at all, reaches the policy as null.
			var frPolicyResult = this._frPolicy.Enforce(actionEnt as IEntity);
			return frPolicyResult != MiroLin.Tech.BL.Security.FunctionalRightPolicyResultHlp.NoViolation
				? PolicyResult.CreateFailureResult(this, frPolicyResult.Message)
				: _successResult ?? (_successResult = PolicyResult.CreateSuccessResult(this));

		} // method
	} // class
}
