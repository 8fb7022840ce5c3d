/*
 * Adds a user list and a date step to the reconciliation statistics filter DTO and filter model.
 * FillFilterEntity parses the comma-separated UserIds and the DateStep name into the filter entity
 * after the base class fills it. SetRegularValues writes the entity's users back into UserIds, so
 * the two convert in opposite directions.
 */
using System;
using System.Collections.Generic;

using FastEnumUtility;

using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using MiroLin.Tools.ExtensionClasses;
using MiroLin.Web.Models;

namespace ALRIMEX.Web.Main.Models.RecPortlets.RecStatsByDate
{
	public class RcnStatsByDateFilterDtoBase<TRcnFilterType> : RcnStatsFilterDtoBase<TRcnFilterType> where TRcnFilterType : struct, Enum
	{
		public virtual IEnumerable<int> Users { get; set; }
	}

	public abstract class RcnStatsByDateFilterModelBase<TFilter, TAccount, TRcnFilterType, TFRContainer> : RcnStatsFilerModelBase<TFilter, TAccount, TRcnFilterType, TFRContainer>
		where TAccount : Entity<long>, IEntityExtender
		where TFilter : RcnStatsByDateFilterBase<TAccount, TRcnFilterType, TFRContainer>, new()
		where TRcnFilterType : struct, Enum
		where TFRContainer : FunctionalRightsContainer
	{
		public string UserIds { get; set; }
		public string DateStep { get; set; }


		protected override TFilter FillFilterEntity(TFilter dest = default)
		{
			var rcv = base.FillFilterEntity(dest);

			if (!string.IsNullOrWhiteSpace(UserIds))
			{
				// The whole string is trimmed once and split on commas; each id goes to
				// GetEntityProxyById as it stands, except "-1", which becomes the current session
				// user's id.
				foreach (var id in UserIds.Trim().Split(','))
				{

					rcv.Users.Add(id == "-1"
						? this.GetEntityProxyById<User, int>(IocContainer.Get<IUserSession>().CurrentUserId.ToStringInvariant()) /*В активные пользователи попадут только пользователи за определенный скоуп, поэтому берем текущего.*/
						: this.GetEntityProxyById<User, int>(id));
				}
			}

			if (!string.IsNullOrWhiteSpace(DateStep))
			{
				// A name that is not a DateStep member makes Parse throw.
				rcv.DateStep = FastEnum.Parse<DateStep>(DateStep);
			}

			return rcv;
		}

		protected override void SetRegularValues<T>(T filter) 
		{
			if (filter == null)
			{
				throw new ArgumentNullException(nameof(filter));
			}

			base.SetRegularValues(filter);

			// The cast goes through object because T is only a generic parameter; filter must be a
			// TFilter or the cast throws.
			var filterAnlev = (TFilter)(object)filter;

			UserIds = FromListToStringIds<int>(filterAnlev.Users.AsReadOnlyCollection());
		}
	}
}
