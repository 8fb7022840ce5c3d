/*
 * Requires EmployeeGroup.Code to be non-null, non-empty and unique.
 */
namespace BRADEREX.AccAuthorization.BL.Setup
{
    public class EmployeeGroupValidator : MiroLin.BL.Validation.ValidationDefEx<EmployeeGroup>
    {
        public EmployeeGroupValidator()
        {
            this.Define(x => x.Code).NotNullable().And.NotEmpty();
            this.DefineUniqueIndex(x => x.Code);
            // A group needs at least one employee, and each employee in the set must itself pass
            // validation.
            this.Define<Employee2Auth>(x => x.Employees).HasValidElements().And.NotEmpty();
        }
    }
}
