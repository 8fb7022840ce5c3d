/*
 * Helpers that link MVC actions and entities to FluentSecurity checks. IsActionAllowded runs all
 * policies configured for a controller action against the current security context, and
 * AddEntityToSecurityContext stores the entity being shown so that entity-aware policies can read
 * it back. FunctionalRightProcessorHelper exposes the action check through a lazily resolved
 * processor.
 */
namespace MiroLin.Web.FunctionalRights
{
	using System;
	using System.Linq;
	using FluentSecurity;
	using JetBrains.Annotations;
	using MiroLin.BL;
	using MiroLin.Tech.BL.Security;
	using MiroLin.Web.ViewModels;

	public static class FunctionalRightProcessorExtensions
	{
        /// <summary>
        /// An action with no policy container, or with no violated policy, counts as allowed.
        /// </summary>
        public static bool IsActionAllowded([NotNull]this IFunctionalRightProcessor processor, String controllerTypeName, String actionName)
        {
	        var policyConfuguration = SecurityConfiguration.Current.PolicyContainers.GetContainerFor(controllerTypeName, actionName);
	        var enforcedPolicies1 = policyConfuguration?.EnforcePolicies(SecurityContext.Current);
	        var violatons2 = enforcedPolicies1?.FirstOrDefault(x => x.ViolationOccured);
	        return violatons2 == null;
        }
        
		/// <summary>
		/// New entity replaces in DIalog  or item view 
		/// </summary>
		/// <param name="entity"></param>
		public static void AddEntityToSecurityContext(this object entity)
		{
			try
			{
				// A view wrapper is replaced by its Source, so policies receive the underlying
				// object.
				var extendedEntity = entity as IViewEntityWithExtenders;
				if (extendedEntity?.Source != null)
					entity = extendedEntity.Source;
				// Stored under the key that BasedOnIFunctionalRightsPolicyPolicy reads.
				SecurityContext.Current.Data.ActionEntity = entity;
			}
			catch (InvalidOperationException e)
			{
				// Only the library's "not configured" error is ignored, by exact message text; any
				// other InvalidOperationException is rethrown.
				if (e.Message == "Security has not been configured!")
					return;
				throw;
			}
		}
	}

	public class FunctionalRightProcessorHelper : IFunctionalRightProcessorHelper
	{
		/// <summary>
		/// Resolving the processor waits until the first check.
		/// </summary>
		private readonly Lazy<IFunctionalRightProcessor> _functionalRightProcessor;

		public IFunctionalRightProcessor FunctionalRightProcessor => this._functionalRightProcessor.Value;

	    public FunctionalRightProcessorHelper(Lazy<IFunctionalRightProcessor> functionalRightProc)
		{
			_functionalRightProcessor = functionalRightProc;
		}

		public bool IsActionAllowded(string controllerTypeName, String actionName)
		{
			return this.FunctionalRightProcessor.IsActionAllowded(controllerTypeName, actionName);
		}
	}
}
