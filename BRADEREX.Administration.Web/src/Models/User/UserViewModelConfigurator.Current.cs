/*
 * Adjusts the shared user view settings for the current user. Code stays visible but disabled.
 * FcsCode, lock state, roles and the three profiles are skipped. The action list is rebuilt to
 * hold only the user actions.
 */
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration;


namespace BRADEREX.Administration.Web.Models.User
{
	public class UserViewModelConfiguratorCurrent : BaseUserViewModelConfigurator
	{
		protected override void InitializeCustomDisplay()
		{
			// Runs the shared display setup first; the Define calls after it then adjust
			// individual properties.
			base.InitializeCustomDisplay();

			Define(e => e.Entity.Code).SetDisabled();
			Define(e => e.Entity.FcsCode).SetToSkip();
			Define(e => e.Entity.IsLocked).SetToSkip();
			Define(e => e.Entity.UserRoles).SetToSkip();
			Define(e => e.Entity.PrivateProfile).SetToSkip();
			Define(e => e.Entity.GroupProfile).SetToSkip();
			Define(e => e.Entity.PublicProfile).SetToSkip();
		}

		protected override void InitializeActions(UserCardActionsModel model, int customAvailability = 0)
		{
			if (model == null)
			{
				throw new System.ArgumentNullException("model");
			}
			// Clearing first drops any actions already in the list, so afterwards it holds only
			// what InitializeUserActions adds.
			model.UserActionsList.Clear();

			// Доступно всем (как для новых, так и для созданных):
			this.InitializeUserActions(model);
		}
	}
}
