/*
 * Sets up entity configuration for Currency so its Id is excluded from batch updates.
 */
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.EntityConfiguration.Attributes;

namespace BRADEREX.GeneralSetup.BL
{
    public class CurrencyConfiguration : EntityConfiguration<Currency>
    {
        protected override void Initialize()
        {
            Define(c => c.Id).SetExcludeFromBatchUpdate();
        }
    }
}
