/*
 * Extension methods that read an employee's manager and subordinate relations. GetRelations
 * queries every relation in which the employee is the manager or the subordinate. GetManagers and
 * GetSubordinates then filter that set in memory by which side the employee is on, comparing by
 * Id.
 */
using System.Collections.Generic;
using System.Linq;

using MiroLin.BL;

namespace BRADEREX.GeneralSetup.BL
{
    public static class EmployeeExtension
    {
        /// <summary>
        /// Every call runs a fresh repository query through GetRelations.
        /// </summary>
        public static ISet<EmployeeRelation> GetManagers(this Employee employee)
        {
            return employee.GetRelations().Where(q => q.Subordinate.Id == employee.Id).ToHashSet();
        }

        public static ISet<EmployeeRelation> GetSubordinates(this Employee employee)
        {
            return employee.GetRelations().Where(q => q.Manager.Id == employee.Id).ToHashSet();
        }
        
        public static ISet<EmployeeRelation> GetRelations(this Employee employee)
        {
            return IocContainer.Get<IRepository<EmployeeRelation, long>>().Queryable
                .Where(q => q.Manager.Id == employee.Id ||
                            q.Subordinate.Id == employee.Id)
                .ToHashSet();
        }
    }
}
