/*
 * Deactivation model for Account2Cash entities, keyed by long.
 */
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;

namespace BRADEREX.Cash.BL.Setup
{
    public class Account2CashDeactivationModel : BaseDeativationModel<Account2Cash, long> {}
}
