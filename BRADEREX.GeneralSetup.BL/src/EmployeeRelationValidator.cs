/*
 * Business-logic validation for relations. It needs both a manager and a subordinate, and it
 * rejects a relation whose two sides have the same employee code. Every check runs, so a relation
 * missing both employees gets two messages.
 */
using MiroLin.BL.Validation;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL
{
    public class EmployeeRelationValidator : ValidationDefEx<EmployeeRelation>
    {
        public EmployeeRelationValidator()
        {
            ValidateInstance.ByForBusinessLogicOnly((item, validationContext) =>
            {
                bool result = true;

                if (item.Manager == null)
                {
                    result = false;
                    // The message is the localized field name followed by fixed English text.
                    validationContext.AddInvalid<EmployeeRelation, Employee>(SR.EmployeeManager + " is mandatory", x => x.Manager);
                }

                if (item.Subordinate == null)
                {
                    result = false;
                    validationContext.AddInvalid<EmployeeRelation, Employee>(SR.EmployeeSubordinate + " is mandatory", x => x.Subordinate);
                }

                // Comparing codes rather than references also catches the same employee loaded as
                // two objects. The message is tied to Employee's EmployeeRelations collection, not
                // to a property of the relation.
                if(item.Manager != null && item.Subordinate != null && item.Manager.Code == item.Subordinate.Code)
                {
                    result = false;
                    validationContext.AddInvalid<Employee, System.Collections.Generic.ISet<EmployeeRelation>>(
                        string.Format(Cult.Inv(), SR.FieldsNotUnique, SR.EmployeeManager, SR.EmployeeSubordinate), x => x.EmployeeRelations);
                }

                return result;
            });
        }
    }
}
