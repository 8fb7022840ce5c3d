/*
 * Sets up the default list view of users for a read-only model: four columns, a user-roles detail,
 * an ascending sort by Code, and four quick filters. The view setup sits in a static method that
 * does not touch instance state, and the instance override only forwards to it. The constructor
 * passes the entity path suffix and the context-dependent filters straight to the base model.
 */
using System;
using System.Collections.Generic;

using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Administration.Web.Models.User
{
	public class UserIndexModel : BaseReadOnlyModel<MiroLin.Tech.BL.Users.User, int>
	{
		public UserIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters): base(entityPathSuffix, contextDependentFilters)
		{
		}

		protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
		{
			FillDefPredefinedSettingsView(parametersView);
		}

		/// <summary>
		/// Being internal and static, this can fill any EntityViewParameters with the same user
		/// defaults without an instance of the model.
		/// </summary>
		internal static void FillDefPredefinedSettingsView(EntityViewParameters parametersView)
		{
			// The argument is checked before any column is added, so a null argument leaves
			// nothing half-configured.
			if (parametersView == null)
			{
				throw new ArgumentNullException(nameof(parametersView));
			}

			parametersView.AddColumn<MiroLin.Tech.BL.Users.User, int>(entity => entity.Code);
			parametersView.AddColumn<MiroLin.Tech.BL.Users.User, int>(entity => entity.Description);
			parametersView.AddColumn<MiroLin.Tech.BL.Users.User, int>(entity => entity.Email);
			parametersView.AddColumn<MiroLin.Tech.BL.Users.User, int>(entity => entity.IsLocked);

			parametersView.AddDetail<MiroLin.Tech.BL.Users.User, int>(entity => entity.UserRoles);

			parametersView.AddSorting<MiroLin.Tech.BL.Users.User, int>(entity => entity.Code, OrderDirection.Asc);
		}

		protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
		{
			if (parametersFilter == null)
			{
				throw new ArgumentNullException(nameof(parametersFilter));
			}

			// Each quick filter uses the Equal operator on its property.
			parametersFilter.AddFilter<MiroLin.Tech.BL.Users.User, int>(entity => entity.Code, FilterOperator.Equal, "");
			parametersFilter.AddFilter<MiroLin.Tech.BL.Users.User, int>(entity => entity.FcsCode, FilterOperator.Equal, "");
			parametersFilter.AddFilter<MiroLin.Tech.BL.Users.User, int>(entity => entity.IsLocked, FilterOperator.Equal, "");
			parametersFilter.AddFilter<MiroLin.Tech.BL.Users.User, int>(entity => entity.Name, FilterOperator.Equal, "");
		}
	}
}
