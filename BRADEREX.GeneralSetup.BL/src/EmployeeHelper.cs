/*
 * Finds the users linked to a given user through employee records. It looks up the employee whose
 * login Code matches the user. It then returns the logins of that employee's managers,
 * subordinates or currently delegated-to employees. Related employees with no login are left out.
 * If no employee matches, the method returns a new empty list.
 */
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.Tech.BL.Users;

using MiroLin.Tech.BL.XEye;
namespace BRADEREX.GeneralSetup.BL
{
    public class EmployeeHelper : IUserGetterHelper
    {
        public IList<User> GetUserManagers(User entity)
        {
            // Matched by login Code. FirstOrDefault takes the first match if several employees
            // share a login.
            var curEmp = IocContainer.Get<IRepository<Employee, int>>().Queryable.FirstOrDefault(x => x.UserLogin.Code == entity.Code);
            if (curEmp != null)
            {
                // Managers come from relations in which this employee is the subordinate, and
                // GetManagers runs its own repository query.
                return curEmp.GetManagers()
                    .Where(x => x.Manager.UserLogin != null)
                    .Select(x => x.Manager.UserLogin)
                    .ToList();
            }

            return new List<User>();
        }

        public IList<User> GetUserSubordinates(User entity)
        {
            var curEmp = IocContainer.Get<IRepository<Employee, int>>().Queryable.FirstOrDefault(x => x.UserLogin.Code == entity.Code);
            if (curEmp != null)
            {
                // Subordinates come from relations in which this employee is the manager.
                return curEmp.GetSubordinates()
                    .Where(x => x.Subordinate.UserLogin != null)
                    .Select(x => x.Subordinate.UserLogin)
                    .ToList();
            }

            return new List<User>();
        }

        public IList<User> GetUserDelegatees(User entity)
        {
            var repDelgation = IocContainer.Get<IRepository<EmployeeDelegations, long>>();
            var repEmpl = IocContainer.Get<IRepository<Employee, int>>();

            var employee = repEmpl.Queryable.FirstOrDefault(x => x.UserLogin.Code == entity.Code);
            if (employee != null)
            {
                // Only delegations where this employee is the delegator count. A delegation is
                // active when EndDate is null or not yet past the local current time. StartDate is
                // not checked, so delegations that start in the future are included.
                return repDelgation.Queryable.Where(x =>
                        x.Delegator.Code == employee.Code &&
                        x.Delegatee.UserLogin != null &&
                        (
                          x.EndDate >= System.DateTime.Now ||
                          x.EndDate == null
                        )
                    )
                    .Select(x => x.Delegatee.UserLogin)
                    .ToList();
            }
            
            return new List<User>();
        }
    }
}
