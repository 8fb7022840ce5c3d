/*
 * Sets how the entity-specific view parameters are displayed. The base setup runs first, then Id
 * gets a hidden-input setting, and Currency and BalanceDate each get a label, a data_bind
 * attribute and a place in the entity-specific group.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using ALRIMEX.Web.Main.Models.FilterGridModel;

namespace BRADEREX.Cash.Web.Models.Setup
{
    public class Account2CashViewParametersVmConfigurator : EntitySpecificViewParametersVmConfigurator<Account2CashEntityViewParametersVM>
    {
        protected override void InitializeCustomDisplay()
        {
			base.InitializeCustomDisplay();

			PropertyGroup entitySpecificGroup = GetEntitySpecificGroup();

			Define(t => t.Id).SetHiddenInput(false);
			// The data_bind names "Currency" and "BalanceDate" match the keys the by-bank chart
			// view presets, so renaming one side means renaming the other. Both properties use
			// order 20, so order alone does not decide which comes first.
			Define(t => t.Currency)
				.SetPropertyOrder(20)
				.SetHelpText(MiroLin.Web.SR.Help_LedgerCurrency(SR.BankBalanceByValueDateInSingleCurrency), true)
				.SetAdditionalHtmlAttributes(
					new
					{
						data_bind = "Currency"
					})
				.SetDisplayName(MiroLin.BL.SR.LedgerCurrency)
				.SetGroup(entitySpecificGroup);

			Define(t => t.BalanceDate)
				.SetPropertyOrder(20)
				.SetDisplayName(SR.BalanceDate)
				.SetAdditionalHtmlAttributes(
					new
					{
						data_bind = "BalanceDate"
					})
				.SetGroup(entitySpecificGroup)
				.SetCustomType(CustomType.SlidingDate);

        }
    }
}
