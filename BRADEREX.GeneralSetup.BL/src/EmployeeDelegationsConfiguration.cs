/*
 * Entity configuration for delegations that adds the exclude-from-batch-update attribute when it
 * initializes.
 */
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.EntityConfiguration.Attributes;

namespace BRADEREX.GeneralSetup.BL
{
    public class EmployeeDelegationsConfiguration : EntityConfiguration<EmployeeDelegations>
    {
        protected override void Initialize()
        {
            AddCustomAttribute(new ExcludeFromBatchUpdateAttribute());
        }
    }
}
