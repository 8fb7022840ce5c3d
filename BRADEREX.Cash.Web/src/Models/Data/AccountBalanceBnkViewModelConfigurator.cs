/*
 * Builds the edit and detail card for AccountBalanceBnk after the base configurator's own display
 * setup. The fields are split into a general-info page and an additional-info page inside one page
 * group. TrnDate, ValueDate, BalTp, Notes and the amount take their display order from one running
 * counter. The amount is tied to the account's master currency and to the IsDebitI direction flag
 * through a cash direction converter taken from the IoC container.
 */
using BRADEREX.Cash.BL.Data;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Models.ViewModelConfiguration;
using MiroLin.BL;
using MiroLin.BL.Direction;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.Users;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Setup;

namespace BRADEREX.Cash.Web.Models.Data
{
	public class AccountBalanceBnkViewModelConfigurator : EntityWithWarnAndXEyeViewModelConfigurator<AccountBalanceBnk, long>
	{
		protected override void InitializeCustomDisplay()
		{
			// The base setup runs first, so every definition below is applied after it.
			base.InitializeCustomDisplay();
			
			// One counter numbers both the pages and the properties. The pages take 0 and 1, which
			// leaves order at 2. The first field below then gets 3.
			int order = 0;

			// Resolved once and handed to ConfigureCurrencyAmount, which uses it to interpret
			// IsDebitI.
			var converter = IocContainer.Get<ICashDirectionConverter>();

			var groupMain = new PropertyGroup(() => ALRIMEX.Web.Main.SR.General);

			var pageGeneralGroup = new PageGroup(order, true);
			var pageGeneralInfo = new Page(() => BRADEREX.GeneralSetup.Web.SR.GeneralInfo, order++, true);
			var pageAddInfo = new Page(() => SR.AdditionalInfo, order++);

			// Acc is pinned to order 0. The lookup displays the account's Master.Code, and the
			// currency id paths are listed as initialised properties.
			Define(e => e.Entity.Acc).SetPropertyOrder(0).SetGroup(groupMain).SetPageToGroup(pageGeneralGroup, pageGeneralInfo).SetInitialisedProperties(PropertyPathInfo.Create<AccountBalanceBnk, string>(e => e.Acc.Master.Currency.Id), PropertyPathInfo.Create<Account2Cash, string>(e => e.Master.Currency.Id), PropertyPathInfo.Create<Account2Cash, string>(e => e.Master.Currency.Id)).SetLookupDisplayProperty(PropertyPathInfo.Create<Account2Cash, string>(e => e.Master.Code));

			// The pre-increments give TrnDate 3, ValueDate 4, BalTp 5 and Notes 6. The amount then
			// gets 7.
			Define(e => e.Entity.TrnDate).SetPropertyOrder(++order).SetGroup(groupMain).SetPageToGroup(pageGeneralGroup, pageGeneralInfo);

			Define(e => e.Entity.ValueDate).SetPropertyOrder(++order).SetGroup(groupMain).SetPageToGroup(pageGeneralGroup, pageGeneralInfo);

			Define(e => e.Entity.BalTp).SetPropertyOrder(++order).SetGroup(groupMain).SetPageToGroup(pageGeneralGroup, pageGeneralInfo);

			Define(e => e.Entity.Notes).SetPropertyOrder(++order).SetGroup(groupMain).SetKendoEditor().SetPageToGroup(pageGeneralGroup, pageGeneralInfo);

			Define(e => e.Entity.User).SetHiddenInput(false, true);

			// currencyReadOnly makes the currency follow the selected account rather than being
			// edited separately.
			this.ConfigureCurrencyAmount(++order, e => e.Entity.AmountI, e => e.Entity.Acc.Master.Currency, e => e.Entity.IsDebitI, converter, categoryGoup: groupMain, pageGroup: pageGeneralGroup, page: pageGeneralInfo,
				currencyReadOnly: true);

			// The creation timestamp is put on the additional-info page and passes true and false
			// to SetDisabled.
			DefineOrdered(e => e.Entity.CreationDateTime).SetDisabled(true, false).SetPageToGroup(pageGeneralGroup, pageAddInfo);
		}
	}
}
