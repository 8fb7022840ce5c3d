/*
 * Configures the display of account rows. Notes comes first and uses the Kendo editor. LockState
 * is shown or hidden depending on DebugElementsSetting, which is read from the IoC container each
 * time the display is configured.
 */
using BRADEREX.AccAuthorization.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web;
using MiroLin.BL;
using MiroLin.Tech.BL.Settings;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace BRADEREX.AccAuthorization.Web.Models.AccountAuthorization
{
	public class Account2AuthVmConfigurator : ExtenderVMConfigurator<Account2Auth, long>
	{
		protected override void InitializeCustomDisplay()
		{
			base.InitializeCustomDisplay();
			int index = 0;
			Define(e => e.Notes).SetPropertyOrder(index++).SetKendoEditor();
			// When the setting is true, LockState takes order 1 with a debug-only label. Otherwise
			// it becomes a hidden input.
			if (IocContainer.Get<DebugElementsSetting>().Value)
				Define(e => e.LockState).SetPropertyOrder(index).SetDisplayName("Global lock state (!Debug only!)");
			else
				Define(e => e.LockState).SetHiddenInput(false, true);
		}
	}
}
