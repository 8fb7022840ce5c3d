/*
 * Adds two extra view parameters, ledger currency and balance date, to the GL account list view.
 * The VM stores them as typed properties and also exposes them as string getter/setter pairs keyed
 * by code. The AutoMapper profile skips both properties when mapping from EntityViewParameters,
 * and the configurator places them in the entity-specific group with their own labels.
 */
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web;
using MiroLin.Web.GridConfiguration;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web.ViewModels;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using BRADEREX.Reconciliation.Web.Models.Data;

namespace BRADEREX.Reconciliation.Web.Models.Setup
{
	public class GlAccount2RecEntityViewParametersVM : ExtendedEntityViewParametersBaseVM<GlAccount2RecEntityViewParametersVM>
	{
		public Currency Currency { get; set; }
		public string BalanceDate { get; set; }

		public GlAccount2RecEntityViewParametersVM()
		{
			// Each entry links a code to a string getter and setter on the VM, so both values can
			// be read and written as plain strings.
			_params = new ExtederPropertyGetterSetter<GlAccount2RecEntityViewParametersVM>[]
				{
					new ExtederPropertyGetterSetter<GlAccount2RecEntityViewParametersVM>
					{
						// A null Currency reads as an empty string. Setting a value creates a new
						// Currency with only its Id filled in.
						Code = "Currency", GetVmProp = vm => vm.Currency?.Id ?? "", SetVmProp = (vm, val) => vm.Currency = new Currency{Id = val}, LocalizedName = MiroLin.BL.SR.LedgerCurrency
					},
					new ExtederPropertyGetterSetter<GlAccount2RecEntityViewParametersVM>
					{
						Code = "BalanceDate", GetVmProp = vm => vm.BalanceDate, SetVmProp = (vm, val) => vm.BalanceDate = val, LocalizedName = SR.BalanceDate
					}
				};
		}

	}

	public class GlAcc2RecViewParametersMapper : BaseViewModelProfile<EntityViewParameters, GlAccount2RecEntityViewParametersVM>
	{
		/// <summary>
		/// EntityViewParameters has no matching values for these two properties, so they are
		/// ignored and left as they were.
		/// </summary>
		public GlAcc2RecViewParametersMapper(): base()
		{
			MapEntitytoVM.ForMember(t => t.Currency, config => config.Ignore());
			MapEntitytoVM.ForMember(t => t.BalanceDate, config => config.Ignore());
		}
	}

	public class GlAccount2RecViewParametersVmConfigurator : EntitySpecificViewParametersVmConfigurator<GlAccount2RecEntityViewParametersVM>
	{
		protected override void InitializeCustomDisplay()
		{
			base.InitializeCustomDisplay();

			// Both fields go into the entity-specific group returned by the base configurator.
			var dp = GetEntitySpecificGroup();
			// The fields are numbered from 20, so Currency gets 20 and BalanceDate gets 21.
			int nr = 20;
			Define(t => t.Id).SetHiddenInput();

			Define(t => t.Currency)
			.SetDisplayName(MiroLin.BL.SR.LedgerCurrency)
			.SetPropertyOrder(nr)
			.SetGroup(dp)
			.SetAdditionalHtmlAttributes(new { FilterName = "Currency" }, additionType: AdditionType.KeepExisting)
			.SetHelpText(MiroLin.Web.SR.Help_LedgerCurrency(SR.CurrentBalanceInSingleCurrency));

			Define(t => t.BalanceDate)
			.SetDisplayName(SR.BalanceDate)
			.SetPropertyOrder(++nr)
			.SetGroup(dp)
			.SetAdditionalHtmlAttributes(new { FilterName = "BalanceDate" },additionType: AdditionType.KeepExisting)
			.SetCustomType(MiroLin.Web.ViewModelConfiguration.Metadata.CustomType.SlidingDate);
		}
	}
}
