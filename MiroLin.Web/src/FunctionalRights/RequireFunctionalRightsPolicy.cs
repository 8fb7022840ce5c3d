/*
 * Requires every given functional right Id by wrapping a RequireAllFunctionalRightPolicy in the
 * shared adapter.
 */
namespace MiroLin.Web.FunctionalRights
{
	using System;
	using System.Collections.Generic;
	using FluentSecurity;
	using FluentSecurity.Policy;
	using JetBrains.Annotations;
	using MiroLin.Tech.BL.Security;
	using MiroLin.Tech.BL.Security.RightPolicy;

	public class RequireFunctionalRightsPolicy : BasedOnIFunctionalRightsPolicyPolicy
	{
		public RequireFunctionalRightsPolicy(IReadOnlyCollection<String> requiredFRs)
			: base(new RequireAllFunctionalRightPolicy(requiredFRs))
		{
		}
	}
}
