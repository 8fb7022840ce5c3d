/*
 * Marks the reconciliation rule's Code property as excluded from batch updates.
 */
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.EntityConfiguration.Attributes;

namespace BRADEREX.Reconciliation.BL.Setup
{
    public class RcnRuleConfiguration : EntityConfiguration<RcnRule>
    {
        protected override void Initialize()
        {
            Define(c => c.Code).SetExcludeFromBatchUpdate();
        }
    }
}
