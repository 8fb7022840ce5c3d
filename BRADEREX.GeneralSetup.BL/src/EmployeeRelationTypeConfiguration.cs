/*
 * Adds the ExcludeFromBatchUpdate attribute to EmployeeRelationType through entity configuration,
 * alongside the same attribute on the class.
 */
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.EntityConfiguration.Attributes;

namespace BRADEREX.GeneralSetup.BL
{
	public class EmployeeRelationTypeConfiguration : EntityConfiguration<EmployeeRelationType>
	{
		protected override void Initialize()
		{
			AddCustomAttribute(new ExcludeFromBatchUpdateAttribute());
		}
	}
}
