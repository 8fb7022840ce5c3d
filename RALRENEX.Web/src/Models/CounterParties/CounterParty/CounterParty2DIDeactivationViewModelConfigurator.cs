/*
 * Gives the CounterParty2DI deactivation view model its configurator by inheriting the generic
 * deactivation extender configurator unchanged.
 */
using MiroLin.Web.ViewModels;
using BRADEREX.GeneralSetup.Web.Models.CounterParty;
using RALRENEX.BL.Setup.Parties;

namespace RALRENEX.Web.Models.CounterParties.CounterParty
{
	public class CounterParty2DIDeactivationViewModelConfigurator : DeactivationExtenderViewModelConfigurator<CounterParty2DIDeactivationViewModel, CounterPartyDeactivationViewModel, CounterParty2DI, int>
	{
	}
}
