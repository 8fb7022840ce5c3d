/*
 * A predefined filter over Notification entities with filter applicability id "1". The base class
 * builds it by calling FillFilter. FillFilter gives the filter the NotClosed code and adds two
 * separate detail conditions on the UserNotifications collection: one on the target user's Id,
 * matched against the %CURRENT_USER% token, and one on IsClosed equal to false.
 */
using System;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Tech.BL.Notifications;

namespace BRADEREX.Administration.Web.Models.Notifications
{
    /// <summary>
    /// Фильтр незакрытых уведомлений текущего пользователя.
    /// </summary>
    [FilterApplicability(Id = "1")]
    public class FilterNotificationNotClosed : BasePredefinedFilter<Notification, EntityFilterParameters>
    {
        public FilterNotificationNotClosed(string entityPathSuffix)
            : base(entityPathSuffix)
        {
        }

        protected override void FillFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException(nameof(parametersFilter));
            }

            // The code comes from the shared MiroLin.Web resources rather than from this project's
            // own.
            parametersFilter.Code = MiroLin.Web.SR.NotClosed;
            parametersFilter.AddFilterDetail<Notification, long, UserNotification, long>(
                e => e.UserNotifications,
                d => d.TargetUser.Id,
                FilterOperator.Equal, "%CURRENT_USER%");
            // The value is passed as text, like the user token above, so false is converted with
            // ToStringInvariant before it goes into the condition.
            parametersFilter.AddFilterDetail<Notification, long, UserNotification, long>(
                e => e.UserNotifications,
                d => d.IsClosed,
                FilterOperator.Equal, false.ToStringInvariant());
        }
    }
}
