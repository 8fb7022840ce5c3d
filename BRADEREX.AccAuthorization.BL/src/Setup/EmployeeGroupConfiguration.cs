/*
 * Marks only EmployeeGroup.Code as excluded from batch updates, and configures no other property.
 */
using MiroLin.BL.EntityConfiguration.Attributes;

namespace BRADEREX.AccAuthorization.BL.Setup
{
    public class EmployeeGroupConfiguration : MiroLin.BL.EntityConfiguration.EntityConfiguration<EmployeeGroup>
    {
        protected override void Initialize()
        {
            this.Define(c => c.Code).SetExcludeFromBatchUpdate();
        }
    }
}
