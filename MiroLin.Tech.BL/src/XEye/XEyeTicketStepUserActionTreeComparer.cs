/*
 * Sets the tree comparison order for XEyeTicketStepUserAction: user, on-behalf-of user, action,
 * origin, comment and date form one group placed before any other properties.
 */
using MiroLin.Tech.BL.EntityTree;

namespace MiroLin.Tech.BL.XEye
{
    public class XEyeTicketStepUserActionTreeComparer : EntityTreeComparer<XEyeTicketStepUserAction>
    {
        protected override void Init()
        {
            var sortGroup = new EntityTreeSortGroup<XEyeTicketStepUserAction>();
            sortGroup.AddProperty(e => e.User);
            sortGroup.AddProperty(e => e.OnBehalfOf);
            sortGroup.AddProperty(e => e.Action);
            sortGroup.AddProperty(e => e.Origin);
            sortGroup.AddProperty(e => e.Comment);
            sortGroup.AddProperty(e => e.DateTime);
            AddBeforeOtherGroup(sortGroup);
        }
    }
}
