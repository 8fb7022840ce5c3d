/*
 * Extends the base user card: hides FcsCode, skips DefaultLanguage, puts IsLocked in a user
 * settings group and moves UserRoles to a new Roles page as a multi-select list with a grid of
 * each role's security policies. Actions are the base set plus the SageID actions.
 */
using System.Collections.Generic;

using MiroLin.BL;
using MiroLin.Web.Models;
using MiroLin.Tech.BL.Users;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using ALRIMEX.Web.Main;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Administration.Web.Models.User
{
    using UserRole = global::MiroLin.Tech.BL.Users.UserRole;
	public class UserViewModelConfigurator : BaseUserViewModelConfigurator
	{
		protected override void InitializeCustomDisplay()
		{
			base.InitializeCustomDisplay();

			//скрываем код в FCS
			Define(e => e.Entity.FcsCode).SetHiddenInput(false, true);

			var g4 = new PropertyGroup(() => SR.UserSettings);

			Define(e => e.Entity.IsLocked)
				.SetDisplayName(SR.IsLocked)
				.SetGroup(g4);

			// Continues the base page counter, so Roles comes after the contacts page.
			var page4 = new Page(() => SR.Roles, ++pi);

			//роли пользователя из списка, внутри роли грид из своих полномочий
			Define(e => e.Entity.UserRoles)
				.SetMultiSelectListBox(typeof(ISet<UserRole>))
				.SetDetailGrid<UserRole>(u => u.SecurityPolicies, SR.UserRolesListCaption)
				.SetDisplayName(SR.Roles)
				.SetPageToGroup(pageGroup, page4);

			// The role lookup is filtered to roles whose Code equals the fixed literal below.
			var userRoles = Define(e => e.Entity.UserRoles);
			var filterBuilder = new EntityFilterParametersBuilder<UserRole, int>();
			filterBuilder.Add(entity => entity.Code, FilterOperator.Equal, "NONONO", true);
			userRoles.SetLookupPropertyFilters(filterBuilder);

			Define(e => e.Entity.DefaultLanguage).SetToSkip();
		}

		protected override void InitializeActions(UserCardActionsModel model, int customAvailability = 0)
		{
			// 56 sets the same bits as 8, 16 and 32, the availability modes of the SageID actions;
			// a value of 0 becomes 56.
			customAvailability |= 56;

			base.InitializeActions(model, customAvailability);

			InitializeUserActions(model);
		}
	}
}
