/*
 * Adds a ledger currency parameter to cash flow view settings and wires it into mapping and
 * display. The view model exposes Currency through one extended accessor keyed by the code
 * "Currency", which turns the value into a currency Id string and back. The AutoMapper profile
 * ignores Currency when mapping EntityViewParameters to the view model, and the configurator shows
 * it in the entity-specific group while Id stays a hidden input.
 */
using System.ComponentModel.DataAnnotations;

using AutoMapper;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Web.GridConfiguration;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using MiroLin.BL;
using MiroLin.Web.ViewModels;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Cash.Web.Models.CashFlowModels
{
	/// <summary>
	/// ViewModel параметров представления над CashFlow
	/// </summary>
	public class CashFlowEntityViewParametersVM : ExtendedEntityViewParametersBaseVM<CashFlowEntityViewParametersVM>
    {
        public Currency Currency { get; set; }

        public CashFlowEntityViewParametersVM()
        {
            // The getter yields an empty string when no currency is set, and the setter builds a
            // new Currency holding only the Id, so no other Currency field survives a round trip
            // through this parameter.
            _params = new ExtederPropertyGetterSetter<CashFlowEntityViewParametersVM>[]
            {
                new ExtederPropertyGetterSetter<CashFlowEntityViewParametersVM>
                {
                    // This code must match the Currency property defined in the
                    // configurator.
                    Code = "Currency",
                    GetVmProp = vm => vm.Currency?.Id ?? "",
                    SetVmProp = (vm, val) => vm.Currency = new Currency { Id = val },
                    LocalizedName = MiroLin.BL.SR.LedgerCurrency,
                },
            };
        }
    }

	/// <summary>
	/// Маппер параметров представления EntityViewParameters над CashFlow. Отображает параметры представления из модели представления CashFlowEntityViewParametersVM в модель BL
	/// </summary>
	public class CashFlowViewParametersMapper : BaseViewModelProfile<EntityViewParameters, CashFlowEntityViewParametersVM>
	{
		public CashFlowViewParametersMapper()
		{
            MapEntitytoVM
                .ForMember(t => t.Currency, config => config.Ignore());
		}
	}

	/// <summary>
	/// Configurator параметров представления над CashFlow
	/// </summary>
	public class CashFlowViewParametersVmConfigurator: EntitySpecificViewParametersVmConfigurator<CashFlowEntityViewParametersVM>
	{
		protected override void InitializeCustomDisplay()
		{
			base.InitializeCustomDisplay();

			var group = GetEntitySpecificGroup();

            Define(t => t.Id)
                .SetHiddenInput(false, true);
            // Order 20 and the entity-specific group place the field among the view parameters,
            // and the help text is built from the single-currency transaction amount resource.
            Define(t => t.Currency)
                .SetDisplayName(MiroLin.BL.SR.LedgerCurrency)
                .SetPropertyOrder(20)
                .SetGroup(group)
                .SetHelpText(MiroLin.Web.SR.Help_LedgerCurrency(Cash.BL.SR.TrnAmountInSingleCurrency));
        }
	}
}
