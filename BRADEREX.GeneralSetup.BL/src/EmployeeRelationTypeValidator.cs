/*
 * Requires Code and Description to be non-null and non-empty, and Code to be unique among
 * EmployeeRelationType records.
 */
using System.Linq.Expressions;
using MiroLin.BL.Validation;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL
{
	public class EmployeeRelationTypeValidator : ValidationDefEx<EmployeeRelationType>
	{
		public EmployeeRelationTypeValidator()
			: base()
		{
			Define(x => x.Code).NotNullableAndNotEmpty();
			DefineUniqueIndex(x => x.Code);
			Define(x => x.Description).NotNullableAndNotEmpty();
		}
	}
}
