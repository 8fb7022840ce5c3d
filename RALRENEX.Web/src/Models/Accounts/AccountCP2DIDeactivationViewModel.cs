/*
 * Binds the counterparty account deactivation view model to the AccountCP2DI extender entity keyed
 * by long, and adds a configurator with an empty body over the same generic types.
 */
using BRADEREX.GeneralSetup.Web.Models.Account;
using RALRENEX.BL.Setup.Accounts;
using MiroLin.Web.ViewModels;

namespace RALRENEX.Web.Models.Accounts
{
    public class AccountCP2DIDeactivationViewModel : DeactivationExtenderViewModel<CounterPartyAccountDeactivationViewModel, AccountCP2DI, long, AccountCP2DIDeactivationModel>
    {
        /// <summary>
        /// This override is left empty, so it maps nothing onto the deactivation model.
        /// </summary>
        public override void MapToModel()
        {}
    }

    public class AccountCP2DIDeactivationViewModelConfigurator 
        : DeactivationExtenderViewModelConfigurator<AccountCP2DIDeactivationViewModel, CounterPartyAccountDeactivationViewModel, AccountCP2DI, long>
    {}
}
