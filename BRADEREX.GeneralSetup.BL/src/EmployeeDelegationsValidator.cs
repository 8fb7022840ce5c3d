/*
 * Validates delegations with declarative rules, which need both employees and a non-empty
 * description, plus one instance rule that runs only for business logic. The instance rule does
 * not stop at its first failure. Each failed check adds its own message, tied to EndDate, to
 * StartDate, or to no property at all, and the rule returns false if any check failed. End-date
 * checks run only when an end date is set. Start-date checks compare against each employee's
 * StrtWorkRelDate whether or not an end date is set. The last check queries the repository for
 * another delegation between the same two employee codes.
 */
using NHibernate.Validator.Engine;

using System.Linq;
using MiroLin.BL;
using MiroLin.BL.Validation;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL
{
    public class EmployeeDelegationsValidator : ValidationDefEx<EmployeeDelegations>
    {
        public EmployeeDelegationsValidator()
        {
            // The instance rule below still null-checks both employees before it reads them.
            this.Define(x => x.Delegator).NotNullable();
            this.Define(x => x.Delegatee).NotNullable();
            this.Define(x => x.Description).NotNullableAndNotEmpty();

            // result starts true and becomes false on any failed check. All checks run, so one
            // save can report several messages.
            this.ValidateInstance.ByForBusinessLogicOnly((delegation, validationContext) =>
            {
                bool result = true;

                // A null instance passes with no messages.
                if (delegation != null)
                {
                    if (delegation.EndDate != null)
                    {
                        // Equal dates pass; only a start strictly after the end fails.
                        if (delegation.StartDate > delegation.EndDate)
                        {
                            result = false;
                            validationContext.AddInvalid<EmployeeDelegations, System.DateTime?>(
                                string.Format(MiroLin.Tools.Cult.Inv(), SR.DateCannotBeLessThan, $"{SR.EndDate}", $"{SR.StartDate}"), x => x.EndDate);
                        }

                        // The delegatee's StrtWorkRelDate is added to the format text itself, so
                        // the message shows the actual date. The two null checks guard both the
                        // employee and its date.
                        if (delegation.Delegatee != null && delegation.Delegatee.StrtWorkRelDate != null &&
                            delegation.Delegatee.StrtWorkRelDate > delegation.EndDate)
                        {
                            result = false;
                            validationContext.AddInvalid<EmployeeDelegations, System.DateTime?>(
                                string.Format(
                                    MiroLin.Tools.Cult.Inv(), 
                                    SR.DateCannotBeLessThan + " : " + delegation.Delegatee.StrtWorkRelDate,
                                    $"{SR.EndDate}", $"{SR.Delegatee} {SR.StrtWorkRelDate}"), x => x.EndDate);
                        }

                        // Same check for the delegator: a work-relation start after the end date
                        // fails.
                        if (delegation.Delegator != null && delegation.Delegator.StrtWorkRelDate != null &&
                            delegation.Delegator.StrtWorkRelDate > delegation.EndDate)
                        {
                            result = false;
                            validationContext.AddInvalid<EmployeeDelegations, System.DateTime?>(
                                string.Format(
                                    MiroLin.Tools.Cult.Inv(), 
                                    SR.DateCannotBeLessThan + " : " + delegation.Delegator.StrtWorkRelDate,
                                    $"{SR.EndDate}", $"{SR.Delegator} {SR.StrtWorkRelDate}"), x => x.EndDate);
                        }
                    }

                    // A delegatee whose StrtWorkRelDate is later than StartDate fails, so a
                    // delegation cannot begin before that employee's work relation starts.
                    if (delegation.Delegatee != null && delegation.Delegatee.StrtWorkRelDate != null &&
                        delegation.Delegatee.StrtWorkRelDate > delegation.StartDate)
                    {
                        result = false;
                        validationContext.AddInvalid<EmployeeDelegations, System.DateTime>(
                            string.Format(
                                MiroLin.Tools.Cult.Inv(),
                                SR.DateCannotBeLessThan + " : " + delegation.Delegatee.StrtWorkRelDate,
                                $"{SR.StartDate}", $"{SR.Delegatee} {SR.StrtWorkRelDate}"), x => x.StartDate);
                    }

                    // Same start-date check applied to the delegator.
                    if (delegation.Delegator != null && delegation.Delegator.StrtWorkRelDate != null &&
                        delegation.Delegator.StrtWorkRelDate > delegation.StartDate)
                    {
                        result = false;
                        validationContext.AddInvalid<EmployeeDelegations, System.DateTime>(
                            string.Format(
                                MiroLin.Tools.Cult.Inv(),
                                SR.DateCannotBeLessThan + " : " + delegation.Delegator.StrtWorkRelDate,
                                $"{SR.StartDate}", $"{SR.Delegator} {SR.StrtWorkRelDate}"), x => x.StartDate);
                    }

                    // Skipping the record's own Id lets an existing delegation be saved again.
                    // Matching by Code rather than by reference finds the same employees even when
                    // they are loaded as different objects. Dates are not compared, so any other
                    // delegation from this delegator to this delegatee fails, in this direction
                    // only.
                    if (delegation.Delegator != null && delegation.Delegatee != null &&
                        IocContainer.Get<MiroLin.BL.IRepository<EmployeeDelegations, long>>().Queryable.Any(x =>
                            x.Id != delegation.Id && 
                            x.Delegator.Code == delegation.Delegator.Code &&
                            x.Delegatee.Code == delegation.Delegatee.Code))
                    {
                        result = false;
                        // Unlike the checks above, this message names no property.
                        validationContext.AddInvalid(SR.DelegationAlreadyExist);
                    }
                }

                return result;
            });
        }
    }
}
