/*
 * Declares the counter-party account deactivation view model and its configurator, keyed by long.
 * All behaviour comes from the generic deactivation base types, and MapToModel is overridden with
 * an empty body.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.Web.ViewModels;

namespace BRADEREX.GeneralSetup.Web.Models.Account
{
    public class CounterPartyAccountDeactivationViewModel : DeactivationMainViewModel<CounterPartyAccount, long, CounterPartyAccountDeactivationModel>
    {
        public override void MapToModel()
        {
        }
    }

    public class CounterPartyAccountDeactivationViewModelConfigurator : DeactivationMainViewModelConfigurator<CounterPartyAccountDeactivationViewModel, CounterPartyAccount, long>
    {
    }
}
