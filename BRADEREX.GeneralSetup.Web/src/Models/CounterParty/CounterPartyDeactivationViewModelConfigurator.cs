/*
 * Closes the generic deactivation configurator over CounterPartyDeactivationViewModel,
 * CounterParty and an int key, and adds nothing to the base behaviour.
 */
namespace BRADEREX.GeneralSetup.Web.Models.CounterParty
{
    using BRADEREX.GeneralSetup.BL;
    using MiroLin.BL;
    using MiroLin.Web.ViewModels;

    public class CounterPartyDeactivationViewModelConfigurator : DeactivationMainViewModelConfigurator<CounterPartyDeactivationViewModel, BRADEREX.GeneralSetup.BL.CounterParty, int>
    {
    }
}
