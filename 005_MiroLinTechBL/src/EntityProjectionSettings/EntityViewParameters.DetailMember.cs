using System;
using System.Linq.Expressions;
using MiroLin.BL;

namespace MiroLin.Tech.BL.EntityProjectionSettings
{
    public partial class EntityViewParameters
    {
        /// <summary>Adds the detail entities that point back at the row (e.g. a job's logs through their Job); layoutId is the saved view the detail grid opens with.</summary>
        public virtual EntityViewDetailParameter AddDetailMember<TEntity, TId, TDetail, TDetailId>(Expression<Func<TEntity, TDetail, object>> member, long? layoutId = null)
        {
            var path = PropertyPathInfo.New<TDetail>(Expression.Lambda<Func<TDetail, object>>(member.Body, member.Parameters[1]));
            var detail = new EntityViewDetailParameter { PropertyPath = (string)path, Owner = this, Order = Details.Count, LayoutId = layoutId };
            Details.Add(detail);
            return detail;
        }
    }
}
