/*
 * Configures how the UserTechInfo extender is shown on a user card and marks that extender as
 * mandatory. The group profile is a lookup that shows profile codes and offers only profiles of
 * the Group type. The two date fields go in a read-only Information group, and the remaining
 * fields are hidden or skipped. Card actions are placed in a bottom panel.
 */
using System;
using System.Linq.Expressions;

using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using ALRIMEX.Web.Main;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace BRADEREX.Administration.Web.Models.User
{
    using UserProfile = global::MiroLin.Tech.BL.Users.UserProfile;
	public class UserTechInfoVmConfigurator : ExtenderVMConfigurator<UserTechInfo, int>
	{
		protected override bool IsExtenderMandatory => true;

		protected override void InitializeCustomDisplay()
		{
			// The base setup runs first, so the Define calls below are applied after it.
			base.InitializeCustomDisplay();

			// Id is defined twice in this method: here it is marked as mandatory for the
			// extension, and further down it is made a hidden input.
			Define<int>(e => e.Id)
				.SetExtensionMandatory(true);

			// Shared order counter: GrpPrfl gets 0, LastLoginDateTime 1 and
			// LastPasswordChangedDateTime 2, following the order of the calls.
			int i = 0;

			var prfGrp = new PropertyGroup(() => ALRIMEX.Web.Main.SR.General);

			// Limits the profile lookup to entries whose Type equals the string value of
			// UserProfileType.Group.
			var prfTypeFilter = new EntityFilterParametersBuilder<UserProfile, long>();
			prfTypeFilter.Add(
				e => e.Type,
				MiroLin.BL.FilterOperator.Equal,
				UserProfileType.Group.ToStringEnumVal());

			Define<UserProfile>(e => e.GrpPrfl)
				.SetPropertyOrder(i++)
				.SetGroup(prfGrp)
				.SetLookupDisplayProperty<UserProfile>(e => e.Code)
				.SetLookupPropertyFilters(prfTypeFilter);

			var infGrp = new PropertyGroup(() => SR.Information);

			Define<DateTime?>(e => e.LastLoginDateTime)
				.SetPropertyOrder(i++)
				.SetGroup(infGrp)
				.SetDisabled(true, false)
				.SetDisplayName(MiroLin.Tech.BL.SR.LastLoginDateTime);

			Define<DateTime?>(e => e.LastPasswordChangedDateTime)
				.SetPropertyOrder(i++)
				.SetGroup(infGrp)
				.SetDisabled(true, false)
				.SetDisplayName(MiroLin.Tech.BL.SR.LastPasswordChangedDateTime);

			Define<DateTime>(e => e.LastNotifsReceivedDateTime)
				.SetHiddenInput(false, true);

			Define<MiroLin.BL.Localization.LocalCultureEnum>(e => e.LocalCultureID)
				.SetToSkip(true);

			Define<RegionalSettingsEnum>(e => e.RegionalSettings)
				.SetToSkip(true);

			Define<int>(e => e.Id)
				.SetHiddenInput(false, true);

			Define<UserProfile>(e => e.PersPrfl)
				.SetHiddenInput(false, true);
		}

		protected override void InitializeActions(UserCardActionsModel model, int customAvailability = 0)
		{
			// The argument is checked before the base call, so base never receives a null model.
			if (model == null)
			{
				throw new ArgumentNullException(nameof(model));
			}

			base.InitializeActions(model, customAvailability);

			// This is set after the base call, so this placement applies after whatever the base
			// configured.
			model.SetPanelPlacement(ActionPanelPlacement.Bottom);
		}
	}
}
