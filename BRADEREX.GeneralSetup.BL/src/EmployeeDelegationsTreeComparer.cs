/*
 * Sets how delegation trees are compared, putting notes, both employees and the date range into
 * one sort group that goes before the other group.
 */
using MiroLin.Tech.BL.EntityTree;

namespace BRADEREX.GeneralSetup.BL
{
    public class EmployeeDelegationsTreeComparer : EntityTreeComparer<EmployeeDelegations>
    {
        protected override void Init()
        {
            var groupNesessaryFields = new EntityTreeSortGroup<EmployeeDelegations>();

            // Properties are added in this order: Notes, Delegator, Delegatee, StartDate, EndDate.
            groupNesessaryFields.AddProperty(e => e.Notes);
            groupNesessaryFields.AddProperty(e => e.Delegator);
            groupNesessaryFields.AddProperty(e => e.Delegatee);
            groupNesessaryFields.AddProperty(e => e.StartDate);
            groupNesessaryFields.AddProperty(e => e.EndDate);

            AddBeforeOtherGroup(groupNesessaryFields);
        }
    }
}
