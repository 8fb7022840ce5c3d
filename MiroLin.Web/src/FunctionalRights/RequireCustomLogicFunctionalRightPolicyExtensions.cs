/*
 * Extension methods that attach a custom-logic functional right policy to a FluentSecurity policy
 * container and return the container for chaining. The generic overload names the rights through
 * one container type; the other accepts several containers, each with its own set of right types,
 * and checks every container type before adding the policy. Both reject a null container.
 */
namespace MiroLin.Web.FunctionalRights
{
	using System;
	using System.Collections.Generic;
	using FluentSecurity.Configuration;
	using JetBrains.Annotations;
	using MiroLin.Tech.BL.Security;

	public static class RequireCustomLogicFunctionalRightPolicyExtensions
	{
		/// <param name="expression">
		/// Every param is a list enable or disable access, for every required FR.
		/// <remarks>
		/// Самописна custom логіка
		/// </remarks>
		/// </param>
		public static IPolicyContainerConfiguration RequireFunctionalRight<TFRContainer>(this IPolicyContainerConfiguration policyContainer, [NotNull]Func<Dictionary<Type, bool>, bool> expression, params Type[] requiredFRs)
			where TFRContainer : FunctionalRightsContainer
		{
			if (policyContainer == null) 
				throw new ArgumentNullException(nameof(policyContainer));

			policyContainer.AddPolicy(new RequireCustomLogicRightPolicy<TFRContainer>(expression, requiredFRs));
			return policyContainer;
		}

		public static IPolicyContainerConfiguration RequireFunctionalRight([NotNull]this IPolicyContainerConfiguration policyContainer, [NotNull]Predicate<Dictionary<Type, Dictionary<Type, bool>>> expression, [NotNull]Dictionary<Type, ISet<Type>> requiredFRs)
		{
			if (policyContainer == null) 
				throw new ArgumentNullException(nameof(policyContainer));
			if (requiredFRs == null) 
				throw new ArgumentNullException(nameof(requiredFRs));

			// IsSubclassOf is false for FunctionalRightsContainer itself, so only derived types
			// pass; the first bad key throws and no policy is added.
			foreach (var frType in requiredFRs)
			{
				if (!frType.Key.IsSubclassOf(typeof(FunctionalRightsContainer)))
					throw new ArgumentException(String.Format("{0} must be derrived from {1}", frType.Key, typeof (FunctionalRightsContainer)));
			}

			// The dictionary is kept by reference, so later changes to it affect the policy.
			policyContainer.AddPolicy(new RequireCustomLogicRightPolicy(expression, requiredFRs));
			return policyContainer;
		}
	}
}
