/*
 * Validates AccountCounterParty2Cash against its CounterPartyAccount with the generic extender
 * rules only.
 */
using MiroLin.BL;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.Setup.Accounts
{
    public class CounterPartyAccount2CashValidator : EntityExtenderValidator<AccountCounterParty2Cash, CounterPartyAccount, long>
    {
    }
}
