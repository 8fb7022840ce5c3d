/*
 * Declares a deactivation configurator tying BankAccountDeactivationViewModel to BankAccount with
 * long keys, with nothing added.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.Web.ViewModels;

namespace BRADEREX.GeneralSetup.Web.Models.Account
{
    public class BankAccountDeactivationViewModelConfigurator : DeactivationMainViewModelConfigurator<BankAccountDeactivationViewModel, BankAccount, long>
    {
    }
}
