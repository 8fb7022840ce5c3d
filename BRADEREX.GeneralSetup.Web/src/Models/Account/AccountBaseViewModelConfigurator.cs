/*
 * Declares a configurator for AccountBase view models keyed by long that adds nothing to its base
 * class.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.Web.ViewModelConfiguration;

namespace BRADEREX.GeneralSetup.Web.Models.Account
{
    public class AccountBaseViewModelConfigurator : ViewModelConfigurator<AccountBase, long>
    {

    }
}
