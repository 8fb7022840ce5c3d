/*
 * Deactivation configurator for bank branch accounts, taking all its settings from the generic
 * base configurator.
 */
using MiroLin.Web.ViewModels;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.GeneralSetup.Web.Models.Account
{
    public class BankBranchAccountDeactivationViewModelConfigurator : DeactivationMainViewModelConfigurator<BankBranchAccountDeactivationViewModel, BankBranchAccount, long>
    {
    }
}
