/*
 * Binds the generic deactivation view model to the CounterParty entity with an int key and
 * CounterPartyDeactivationModel, so all its behaviour comes from the DeactivationMainViewModel
 * base class.
 */
namespace BRADEREX.GeneralSetup.Web.Models.CounterParty
{
    using BRADEREX.GeneralSetup.BL;
    using MiroLin.Web.Models;
    using MiroLin.Web.ViewModelConfiguration;
    using MiroLin.Web.ViewModels;

    public class CounterPartyDeactivationViewModel : DeactivationMainViewModel<BRADEREX.GeneralSetup.BL.CounterParty, int, BRADEREX.GeneralSetup.BL.CounterPartyDeactivationModel>
    {
        public override void MapToModel()
        {
        }

        public CounterPartyDeactivationViewModel()
        {
        }
    }
}
