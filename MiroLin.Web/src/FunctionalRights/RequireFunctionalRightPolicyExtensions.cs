/*
 * Extension methods that add a policy requiring all listed functional rights, given either as Ids
 * or as right types inside one container type, and return the container for chaining.
 */
namespace MiroLin.Web.FunctionalRights
{
	using System;
	using FluentSecurity;
	using FluentSecurity.Configuration;
	using JetBrains.Annotations;
	using MiroLin.Tech.BL.Security;

	public static class RequireFunctionalRightPolicyExtensions
	{
		/// <param name="requiredFRs">ID of Required FRs</param>
		public static IPolicyContainerConfiguration RequireFunctionalRight(this IPolicyContainerConfiguration policyContainer, params String[] requiredFRs)
		{
			if (policyContainer == null) 
				throw new ArgumentNullException(nameof(policyContainer));

			policyContainer.AddPolicy(new RequireFunctionalRightsPolicy(requiredFRs));
			return policyContainer;
		}

		public static IPolicyContainerConfiguration RequireFunctionalRight<TFRContainer>(this IPolicyContainerConfiguration policyContainer, params Type[] requiredFRs)
			where TFRContainer : FunctionalRightsContainer
		{
			if (policyContainer == null) 
				throw new ArgumentNullException(nameof(policyContainer));

			// Types are turned into Ids and copied into a list before the policy is built.
			policyContainer.AddPolicy(
                new RequireFunctionalRightsPolicy(
                    System.Linq.Enumerable.ToList(FunctionalRightsContainer.FunctionalRightExpressions2Ids<TFRContainer>(requiredFRs))
                    ));
			return policyContainer;
		}
	} // class
}
