/*
 * Display setup for AccountCounterParty2Cash as an extender entity. The base display setup runs
 * first, and then Notes is defined at order 0 with a Kendo editor.
 */
using BRADEREX.Cash.BL.Setup.Accounts;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;


namespace BRADEREX.Cash.Web.Models.Accounts
{
	public class AccountCounterParty2CashVmConfigurator : ExtenderVMConfigurator<AccountCounterParty2Cash, long>
	{
		protected override void InitializeCustomDisplay()
		{
			base.InitializeCustomDisplay();

			DefineOrdered(entity => entity.Notes)
				.SetPropertyOrder(0)
				.SetKendoEditor();

		}
	}
}
