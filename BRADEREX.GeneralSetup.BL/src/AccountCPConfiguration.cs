/*
 * Sets per-property entity configuration for counterparty accounts by overriding Initialize, where
 * the Code property is flagged through Define.
 */
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.EntityConfiguration.Attributes;

namespace BRADEREX.GeneralSetup.BL
{
    public class AccountCPConfiguration : EntityConfiguration<CounterPartyAccount>
    {
        protected override void Initialize()
        {
            // The code cannot be changed through batch update.
            Define(c => c.Code)
                .SetExcludeFromBatchUpdate();

        }
    }
}
