/*
 * Deactivation model for AccountCounterParty2Cash that takes all its behaviour from
 * BaseDeativationModel.
 */
using MiroLin.BL;

namespace BRADEREX.Cash.BL.Setup.Accounts
{
    public class AccountCounterParty2CashIDeactivationModel : BaseDeativationModel<AccountCounterParty2Cash, long>
    {
    }
}
