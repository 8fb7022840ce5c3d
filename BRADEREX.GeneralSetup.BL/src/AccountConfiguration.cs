/*
 * Configures the Account entity so that its Code property is left out of batch updates.
 */
#region using

using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.EntityConfiguration.Attributes;

#endregion

namespace BRADEREX.GeneralSetup.BL
{
    public class AccountConfiguration : EntityConfiguration<Account>
    {
        protected override void Initialize()
        {
            Define(c => c.Code).SetExcludeFromBatchUpdate();
        }
    }
}
