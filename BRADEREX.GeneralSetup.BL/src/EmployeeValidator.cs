/*
 * Validates Employee records in stages: field rules require a unique non-empty Code, a Position
 * and a valid Contact, and an instance rule requires the contact's last name. Two
 * business-logic-only rules follow. One queries the repository so that no other employee holds the
 * same UserLogin. The other checks the relation list for a repeated manager, a repeated
 * subordinate, or someone who is both. Each failing rule records its message on the validation
 * context and returns false.
 */
using System;
using System.Linq;
using NHibernate.Validator.Engine;
using MiroLin.BL;
using MiroLin.BL.Validation;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL
{
	public class EmployeeValidator : ValidationDefEx<Employee>
	{
		public EmployeeValidator()
		{
			DefineUniqueIndex(x => x.Code);
			Define(x => x.Code).NotNullableAndNotEmpty();
			Define(x => x.Position).NotNullable();
			Define(x => x.Contact).NotNullable().And.IsValid();
			ValidateInstance.By((e, validationContext) =>
			{
				// Whitespace-only last names fail as well as empty ones.
				if (string.IsNullOrWhiteSpace(e.Contact.Person.Last))
				{
					validationContext.AddInvalid<Employee, string>(SR.LastNameIsRequired,
						ee => ee.Contact.Person.Last);
					return false;
				}
				return true;
			});
			ValidateInstance.ByForBusinessLogicOnly((e, validationContext) =>
			{
				if(e.UserLogin != null)
                {
                    // The lookup excludes this employee by Id, so a record never matches itself.
                    Employee employee = IocContainer.Get<IRepository<Employee, int>>().Queryable
                        .FirstOrDefault(x => x.Id != e.Id && x.UserLogin == e.UserLogin);
                    if (employee != null)
                    {
                        // The message names the Code of the employee that already holds the login,
                        // so the user can see the conflicting record.
                        validationContext.AddInvalid(string.Format(Cult.Inv(), SR.UserAlreadyInUse, employee.Code), nameof(e.UserLogin));
                        return false;
                    }
                }

				return true;
			});
			ValidateInstance.ByForBusinessLogicOnly((e, validationContext) =>
			{
				bool isValid = true;
				// The ?. operator makes a null list compare as not greater than zero, so all three
				// relation checks are skipped.
				if (e.EmployeeRelations?.Count > 0)
				{
					// Counts this employee's managers with and without Distinct by Code. For
					// example, managers A, B, A give 2 distinct against 3 in all, so the Manager
					// field is flagged.
					if (e.EmployeeRelations
						.Where(s => s.Subordinate.Id == e.Id)
						.Select(m => m.Manager)
						.Distinct(new EmployeeComparer()).Count() !=
						e.EmployeeRelations
							.Where(s => s.Subordinate.Id == e.Id)
							.Select(m => m.Manager)
							.Count())
					{
						isValid = false;
						validationContext.AddInvalid<EmployeeRelation, Employee>(
							string.Format(Cult.Inv(), SR.FieldNotUnique, SR.EmployeeManager),
							x => x.Manager);
					}

					// Same test for relations where this employee is the manager, flagging a
					// subordinate repeated by Code.
					if (e.EmployeeRelations
							.Where(s => s.Manager.Id == e.Id)
							.Select(m => m.Subordinate)
							.Distinct(new EmployeeComparer()).Count() !=
						e.EmployeeRelations
							.Where(s => s.Manager.Id == e.Id)
							.Select(m => m.Subordinate)
							.Count())
					{
						isValid = false;
						validationContext.AddInvalid<EmployeeRelation, Employee>(
							string.Format(Cult.Inv(), SR.FieldNotUnique, SR.EmployeeSubordinate),
							x => x.Subordinate);
					}
					// Both lists drop this employee by Code, so each relation contributes only its
					// other party.
					var managers =
						e.EmployeeRelations
							.Select(m => m.Manager)
							.Where(m => m.Code != e.Code)
							.ToList();
					var subordinates =
						e.EmployeeRelations
							.Select(s => s.Subordinate)
							.Where(s => s.Code != e.Code)
							.ToList();
					// List.Contains here uses Employee's own equality rather than
					// EmployeeComparer. A person found both as a manager and as a subordinate is
					// reported on the Manager field.
					if (managers.Count > 0
						&& subordinates.Count > 0
						&& managers.Any(m => subordinates.Contains(m)))
					{
						isValid = false;
						validationContext.AddInvalid<EmployeeRelation, Employee>(
							string.Format(Cult.Inv(), SR.FieldsNotUnique, SR.EmployeeManager, SR.EmployeeSubordinate),
							x => x.Manager);
					}
				}

				// No check returns early, so every failing relation rule adds its message before
				// this single result.
				return isValid;
			});
		}
	}
}
