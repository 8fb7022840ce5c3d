/*
 * Sets the tree comparison order for XEyeTicketStep: its step definition, status and user actions
 * are grouped ahead of any other properties.
 */
using MiroLin.Tech.BL.EntityTree;

namespace MiroLin.Tech.BL.XEye
{
    public class XEyeTicketStepTreeComparer : EntityTreeComparer<XEyeTicketStep>
    {
        protected override void Init()
        {
            var sortGroup = new EntityTreeSortGroup<XEyeTicketStep>();
            sortGroup.AddProperty(e => e.StepDefinition);
            sortGroup.AddProperty(e => e.Status);
            sortGroup.AddProperty(e => e.UsersActions);
            sortGroup.AddProperty(e => e.Status);
            AddBeforeOtherGroup(sortGroup);
        }
    }
}
