/*
 * A FluentSecurity policy whose outcome comes from a caller-supplied predicate over the user's
 * possession of rights. Enforce maps each required right type to its Id, marks which Ids are among
 * the current user's roles, and passes the nested map to the predicate. If the predicate rejects
 * it, the failure message lists the full names of all required rights, read under a temporary read
 * right.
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
	using MiroLin.Tech.BL.Security;
	using MiroLin.Tech.BL.Security.Rights;
	using MiroLin.Tools;

	/// <summary>
	/// Самописна custom логіка
	/// </summary>
	public class RequireCustomLogicRightPolicy : ISecurityPolicy
	{
		/// <summary>
		/// Receives container type, then right type, then whether the user holds it.
		/// </summary>
		private readonly Predicate<Dictionary<Type, Dictionary<Type, bool>>> _expression;
		
		private readonly Dictionary<Type, ISet<Type>> _requiredFRs;

		public RequireCustomLogicRightPolicy([NotNull]Predicate<Dictionary<Type, Dictionary<Type, bool>>> expression, [NotNull]Dictionary<Type, ISet<Type>> requiredFRs)
		{
			_expression = expression;
			_requiredFRs = requiredFRs;
		}

		public PolicyResult Enforce([NotNull]ISecurityContext context)
		{
			if (context == null) 
				throw new ArgumentNullException(nameof(context));

			// Read once per call; the roles are right Ids as supplied by the bootstrapper.
			var currentUserRights = context.CurrentUserRoles().AsReadOnlyCollection();
			var typeFrPosessCheckRezult = new Dictionary<Type, Dictionary<Type, bool>>();
			var requiredFrIds = new List<string>();

			// Example: required {A: {X, Y}} with the user holding only X gives {A: {X: true, Y:
			// false}}; a predicate that needs both returns false.
			foreach (var containerAndTypes in _requiredFRs)
			{
				var typeFrPosessCheckRezultVal = new Dictionary<Type, bool>();
				typeFrPosessCheckRezult.Add(containerAndTypes.Key, typeFrPosessCheckRezultVal);

				foreach (Type type in containerAndTypes.Value)
				{
					var reuiredFRId = FunctionalRightsContainer.FunctionalRightByType(containerAndTypes.Key, type).Id;
					requiredFrIds.Add(reuiredFRId);

					var hasAccess = currentUserRights.Contains(reuiredFRId);
					typeFrPosessCheckRezultVal.Add(type, hasAccess);
				}
			}

			//Якщо задовільняється умова "notViolationOccured" повідомляєм що все ок і обриваєм подальшу обригку
			if (_expression.Invoke(typeFrPosessCheckRezult))
				return PolicyResult.CreateSuccessResult(this);
			
			var fr = IocContainer.Get<IRepository<FunctionalRight, string>>();
			// Grants read access on SecurityPolicy only for the lookup of names; disposal ends it.
			using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryEnableRightsFor(typeof(SecurityPolicy), SimpleRight<ReadRight>.Inst))
			{
				// Names every required right, held or not, one per line between leading and
				// trailing line breaks.
				var res = Environment.NewLine + String.Join(Environment.NewLine, fr.GetByIds(requiredFrIds).Select(fr1 => fr1.FullName)) + Environment.NewLine;
				return PolicyResult.CreateFailureResult(this, String.Format(Cult.Inv(), MiroLin.Tech.BL.SR.FR_FailedMessage, res));
			}
		}
	}
}
