using System;
using System.Collections.Generic;
using System.Linq;
using FluentSecurity.Configuration;
using MiroLin.BL;
using MiroLin.Tech.BL.Security.RightPolicy;
using MiroLin.Tech.BL.Security;

namespace MiroLin.Web.FunctionalRights
{
	/// <summary>
	/// Policy where every listed right is checked for the given entity through its own check
	/// function, with negative reversing the requirement.
	/// </summary>
	public class RequireConditionalFunctionalRightsPolicy : BasedOnIFunctionalRightsPolicyPolicy
	{
		public RequireConditionalFunctionalRightsPolicy(IReadOnlyCollection<(string frId, Func<IEntity, CheckRightsMode> checkOutlook, bool negative)> requiredFRs)
			: base(new RequireAllConditionalRightPolicy(requiredFRs))
		{
		}
	}
	

	/// <summary>
	/// Расширения для регистрации права по классу
	/// </summary>
	public static class RequireConditionalFunctionalRightPolicyExtensions
	{
		/// <summary>
		///   Регистрация условного права, когда оно должно выдаваться для каждого экземпляра по своему.
		///   Т.е. касается методов, не получающих в обязательном порядке идентификатор.
		/// </summary>
		/// <param name="requiredFRs">like (typeof(ProcedurePosition), ((Procedure)entity).GetCheckRights, negative: true)</param>
		/// <param name="policyContainer"></param>
		/// <returns></returns>
		public static IPolicyContainerConfiguration RequireConditionalFunctionalRight(
			this IPolicyContainerConfiguration policyContainer, params (string frId, Func<IEntity, CheckRightsMode>, bool negative)[] requiredFRs)
 		{
			// Each tuple holds a right id, a per-entity function choosing the check mode, and a
			// negative flag; all are passed to the policy as they are.
			if (policyContainer == null) throw new ArgumentNullException(nameof(policyContainer));
			policyContainer.AddPolicy(new RequireConditionalFunctionalRightsPolicy(requiredFRs));
			return policyContainer;
 		}

		/// <summary>
		///   Регистрация условного права, когда оно должно выдаваться для каждого экземпляра по своему.
		///   Т.е. касается методов, не получающих в обязательном порядке идентификатор.
		/// </summary>
		/// <param name="requiredFRs">like (typeof(ProcedurePosition), ((Procedure)entity).GetCheckRights, negative: true)</param>
		/// <param name="policyContainer"></param>
		/// <returns></returns>
		public static IPolicyContainerConfiguration RequireConditionalFunctionalRight<TFRContainer>(
			this IPolicyContainerConfiguration policyContainer, params (Type frType, Func<IEntity, CheckRightsMode> methodCheckRights, bool negative)[] requiredFRs)
			where TFRContainer : FunctionalRightsContainer
		{
			if (policyContainer == null) throw new ArgumentNullException(nameof(policyContainer));
			// Each right type is mapped to its id within TFRContainer; types with no right there
			// give a null id and are dropped, so an all-unknown list leaves a policy with nothing
			// to require.
			policyContainer.AddPolicy(new RequireConditionalFunctionalRightsPolicy(requiredFRs
				.Select(x => ValueTuple.Create(FunctionalRightsContainer.FunctionalRightByType<TFRContainer>(x.frType, true)?.Id, x.methodCheckRights, x.negative))
				.Where(x => x.Item1 != null) // обязательно, если тип классов ФП разный - а ид - одинаковый
				.ToList()));
			return policyContainer;
		}
	}
}
