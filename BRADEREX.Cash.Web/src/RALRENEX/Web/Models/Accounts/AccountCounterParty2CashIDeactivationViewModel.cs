/*
 * Defines the deactivation extender view model for AccountCounterParty2Cash records with long
 * keys, tying them to the shared counterparty account deactivation view model through generic
 * arguments.
 */
using System.Web.Mvc;
using BRADEREX.Cash.BL.Setup.Accounts;
using BRADEREX.GeneralSetup.Web.Models.Account;
using MiroLin.Web.ViewModels;

namespace RALRENEX.Web.Models.Accounts
{
    public class AccountCounterParty2CashIDeactivationViewModel : DeactivationExtenderViewModel<CounterPartyAccountDeactivationViewModel,
        AccountCounterParty2Cash, long, AccountCounterParty2CashIDeactivationModel>
    {
        public override void MapToModel()
        {
        }
    }
}
