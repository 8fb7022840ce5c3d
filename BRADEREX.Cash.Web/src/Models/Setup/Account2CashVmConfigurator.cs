/*
 * Configures the Account2Cash extender form. Notes comes first with a Kendo editor, and Name is
 * skipped. LockState gets a visible debug label only when the debug-elements setting is on. The
 * Id's extension is made mandatory by the UsedInChart check, which looks up the account's chart
 * use itself.
 */
using System.Web.Mvc;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.Intercompany;
using MiroLin.BL;
using MiroLin.Tech.BL.Settings;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace BRADEREX.Cash.Web.Models.Setup
{
    public class Account2CashVmConfigurator : ExtenderVMConfigurator<Account2Cash, long>
    {
        protected override void InitializeCustomDisplay()
        {
			base.InitializeCustomDisplay();

			Define(e => e.Id)
				.SetExtensionMandatory(UsedInChart);

			var orderNo = 0;
			Define(e => e.Notes)
				.SetPropertyOrder(orderNo)
				.SetKendoEditor();

			Define(e => e.Name)
				.SetToSkip(true);


			if (IocContainer.Get<DebugElementsSetting>().Value)
			{
				// ++orderNo puts LockState right after Notes, at order 1.
				Define(e => e.LockState)
					.SetPropertyOrder(++orderNo)
					.SetDisplayName("Global lock state (!Debug only!)");
			}
			else
			{
				Define(e => e.LockState)
					.SetHiddenInput(false);
			}
		}

		private static bool UsedInChart(HtmlHelper html, object model)
		{
			// The unboxing cast needs a boxed long under Entity.Id; a null or any other type there
			// throws.
			var entityId = (long) html.ViewData.ModelMetadata.GetPropertyMetadata("Entity.Id").Model;
			var account2CashRepository = IocContainer.Get<IAccount2CashRepository>();
			return account2CashRepository.IsAccountUsedInChart(entityId);
		}
	}
}
