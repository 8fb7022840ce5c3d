using System;
using System.Collections.Generic;
using System.Linq;
using FluentSecurity;
using FluentSecurity.Policy;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tools;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;

namespace MiroLin.Web.FunctionalRights
{
	/// <summary>
	///   Позволяющая требовать, чтобы функцию могли вызывать пользователи имеющие определённое ФП устанавливаемое по какой-то
	///   хитрой логике. Например, доступ к ДУиП при определённом отборе 
	/// </summary>
	public class RequireCustomLogicRightPolicy<TFRContainer> : ISecurityPolicy where TFRContainer : FunctionalRightsContainer
	{
		/// <summary>
		/// Receives, for each right type, whether the current user holds it, and returns whether
		/// access is granted.
		/// </summary>
		private readonly Func<Dictionary<Type, bool>, bool> _expression;
		private readonly IEnumerable<Type> _types;

		public RequireCustomLogicRightPolicy(Func<Dictionary<Type, bool>, bool> expression, IEnumerable<Type> types)
		{
			_expression = expression;
			_types = types;
		}

		public PolicyResult Enforce(ISecurityContext context)
		{
			// во время определения прав условного права - условные подмешанные ФП возвращают "да" всегда, надо оставить так, 
			// иначе будет редиректить с "доступ запрещён"
			if (typeof (TFRContainer) == typeof (AllRights))
				return PolicyResult.CreateSuccessResult(this);

			if (context == null) throw new ArgumentNullException(nameof(context));
			var currentRights = context.CurrentUserRoles().AsReadOnlyCollection();
			var policyResults = new Dictionary<Type, bool>();
			var timeIds = new List<string>();
			foreach (var type in _types)
			{
				// With the false argument, a type missing from TFRContainer is not tolerated here,
				// unlike the conditional registration that skips such types.
				var timeId = FunctionalRightsContainer.FunctionalRightByType<TFRContainer>(type, false).Id;
				timeIds.Add(timeId);
				var requiredRightPassed = currentRights.Contains(timeId);
				policyResults.Add(type, requiredRightPassed);
			}

			// The rights list is loaded only on failure, to name the missing rights in the
			// message.
			if (_expression(policyResults)) return PolicyResult.CreateSuccessResult(this);

			var repo = IocContainer.Get<IRepository<FunctionalRight, string>>();
			// Reading the rights catalogue needs a temporary read right on SecurityPolicy, which
			// ends when the using block is left.
			using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryEnableRightsFor(typeof (SecurityPolicy), SimpleRight<ReadRight>.Inst))
			{
				// репо нужно для того, чтобы получить sessionId чтобы не попортить сессию
				var rights = repo.GetByIds(timeIds);

				// Full names of all checked rights are listed one per line, whether or not the
				// user holds them, e.g. two rights give three line breaks around two names.
				var failedRightsTitle = Environment.NewLine +
				                        String.Join(Environment.NewLine, rights.Select(fr => fr.FullName)) +
				                        Environment.NewLine;

				return
					PolicyResult.CreateFailureResult(this,
						String.Format(Cult.Inv(), Tech.BL.SR.FR_FailedMessage, failedRightsTitle));
			}
		}
	}
}
